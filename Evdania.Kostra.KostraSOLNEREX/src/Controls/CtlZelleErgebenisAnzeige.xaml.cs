/*
 * Shows three text values and a background brush for one grid cell. Each dependency property's
 * change callback copies the new value into a named element from the XAML: WertOben, WertMitte,
 * WertUnten, or grid1's background. Setting RectangleColor through its CLR setter also picks black
 * or white text for all three labels from the brush's brightness.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evdania.Kostra.KostraSOLNEREX.Controls
{
	/// <summary>
	///   A control to view results for a grid-cell
	/// </summary>
	public partial class CtlZelleErgebenisAnzeige
	{
		#region DependencyProperty

		public static readonly DependencyProperty MittlererWertProperty =
				DependencyProperty.Register("MittlererWert", typeof(string), typeof(CtlZelleErgebenisAnzeige), new
						UIPropertyMetadata(string.Empty, ChangeMittlererWert));

		private static void ChangeMittlererWert(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			var control = source as CtlZelleErgebenisAnzeige;
			// The callback puts the new value straight into the label's Content, so the label
			// always matches the property, including its default empty string.
			control.WertMitte.Content = e.NewValue;
		}

		public string MittlererWert
		{
			get { return (string)this.GetValue(MittlererWertProperty); }
			set { this.SetValue(MittlererWertProperty, value); }
		}


		public static readonly DependencyProperty UntererWertProperty =
				DependencyProperty.Register("UntererWert", typeof(string), typeof(CtlZelleErgebenisAnzeige), new
						UIPropertyMetadata(string.Empty, ChangeUntererWert));

		private static void ChangeUntererWert(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			var control = source as CtlZelleErgebenisAnzeige;
			control.WertUnten.Content = e.NewValue;
		}

		public string UntererWert
		{
			get { return (string)this.GetValue(UntererWertProperty); }
			set { this.SetValue(UntererWertProperty, value); }
		}

		public static readonly DependencyProperty ObererWertProperty =
				DependencyProperty.Register("ObererWert", typeof(string), typeof(CtlZelleErgebenisAnzeige), new
						UIPropertyMetadata(string.Empty, ChangeObererWert));

		private static void ChangeObererWert(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			var control = source as CtlZelleErgebenisAnzeige;
			control.WertOben.Content = e.NewValue;
		}

		public string ObererWert
		{
			get { return (string)this.GetValue(ObererWertProperty); }
			set { this.SetValue(ObererWertProperty, value.ToString()); }
		}

		public static readonly DependencyProperty RectangleColorProperty =
				DependencyProperty.Register("RectangleColor", typeof(Brush), typeof(CtlZelleErgebenisAnzeige), new
						UIPropertyMetadata(null, ChangeColor));

		private static void ChangeColor(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			var control = source as CtlZelleErgebenisAnzeige;
			// Anything that is not a Brush, including null, clears the grid background.
			control.grid1.Background = e.NewValue as Brush;
		}

		public Brush RectangleColor
		{
			get { return (Brush)this.GetValue(RectangleColorProperty); }
			set
			{
				SetValue(RectangleColorProperty, value);
				// Only this setter adjusts the text colour. ChangeColor does not, so a value that
				// reaches the property without this setter leaves the label foregrounds as they
				// were.
				SetFontColor(value);
			}
		}

		#endregion

		/// <summary>
		///   The public constructor
		/// </summary>
		public CtlZelleErgebenisAnzeige()
		{
			InitializeComponent();
		}

		/// <summary>
		///   Sets the color of the font based on the color of the background
		/// </summary>
		/// <param name="bru"></param>
		private void SetFontColor(Brush bru)
		{
			// Gradient, image or null brushes have no single colour to judge, so the text colours
			// stay unchanged.
			if (!(bru is SolidColorBrush))
				return;
			SolidColorBrush sbr = (SolidColorBrush)bru;

			Color c = sbr.Color;

			// Weighted brightness runs from 0 to 2040 (255 × 8), and 1024 is about the middle.
			// Pure red (255,0,0) gives 510, so the text turns white. Yellow (255,255,0) gives
			// 1785, so it turns black. Mid grey 128 gives exactly 1024, so it also turns black.
			int helligkeit = c.R * 2 + c.G * 5 + c.B;

			if (helligkeit < 1024)
			{
				// The three labels share one new brush instance.
				WertOben.Foreground = WertUnten.Foreground = WertMitte.Foreground = new SolidColorBrush(Colors.White);
			}
			else
			{
				WertOben.Foreground = WertUnten.Foreground = WertMitte.Foreground = new SolidColorBrush(Colors.Black);
			}

		}
	}
}
