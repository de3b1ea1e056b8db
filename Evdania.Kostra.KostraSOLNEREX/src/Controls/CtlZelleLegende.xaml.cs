using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evdania.Kostra.KostraSOLNEREX.Controls
{
	/// <summary>
	///   A legend control
	/// </summary>
	public partial class CtlZelleLegende
	{
		/// <summary>
		///   The Public Constructor
		/// </summary>
		public CtlZelleLegende()
		{
			InitializeComponent();
		}

		/// <summary>
		///   Gets or sets the tooltip text
		/// </summary>
		public string ToolTipText
		{
			set
			{
				rectangle.ToolTip = value;
			}

			get
			{
				return rectangle.ToolTip.ToString();
			}
		}

		/// <summary>
		///   The dependency property for the color of the control
		/// </summary>
		public static readonly DependencyProperty RectangleColorProperty =
				DependencyProperty.Register("RectangleColor", typeof(Brush), typeof(CtlZelleLegende), new UIPropertyMetadata(null, ChangeColor));

		private static void ChangeColor(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			var control = source as CtlZelleLegende;
			control.rectangle.Fill = e.NewValue as Brush;
		}

		/// <summary>
		///   Gets or sets the Color of the control
		/// </summary>
		public Brush RectangleColor
		{
			get { return (Brush)this.GetValue(RectangleColorProperty); }
			set { this.SetValue(RectangleColorProperty, value); }
		}



		/// <summary>
		///   The dependency property for the legend text
		/// </summary>
		public static readonly DependencyProperty LegendenTextProperty =
				DependencyProperty.Register("LegendenText", typeof(string), typeof(CtlZelleLegende), new
						UIPropertyMetadata("Test", ChangeLegendenText));

		private static void ChangeLegendenText(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			var control = source as CtlZelleLegende;
			control.label1.Content = e.NewValue;
		}

		/// <summary>
		///   Gets or sets the legend text
		/// </summary>
		public string LegendenText
		{
			get { return (string)this.GetValue(LegendenTextProperty); }
			set { this.SetValue(LegendenTextProperty, value); }
		}

	}
}
