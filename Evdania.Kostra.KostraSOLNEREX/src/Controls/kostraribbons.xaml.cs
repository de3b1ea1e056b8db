/*
 * Code-behind for the ribbon. Once the control has loaded, it replaces the application menu
 * button's content with the menu label in white text and collapses the menu's auxiliary pane
 * column. The same relabelling is done for the toggle button inside the menu popup, once, the
 * first time the popup opens. It also handles the exit menu item and filters the two coordinate
 * text boxes down to number-like input. Each box keeps its last non-empty value in a field so it
 * can be restored when filtering leaves the box empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Documents;
using System.Windows.Media;
using Evdania.Kostra.KostraSOLNEREX.Common;

namespace Evdania.Kostra.KostraSOLNEREX.Controls
{
	/// <summary>
	///   The Ribbon Toolbar and Ribbon Button Handling
	/// </summary>
	public partial class KOSTRARibbons
	{
		#region global variables

		/// <summary>
		/// The last non-empty filtered text of each coordinate box, put back when the box would
		/// otherwise become empty.
		/// </summary>
		private string m_oldKoordY;
		private string m_oldKoordX;

		#endregion

		#region Constructor

		/// <summary>
		///   The ribbon user control constructor
		/// </summary>
		public KOSTRARibbons()
		{
			InitializeComponent();
			// The template lookups below need the control's applied visual tree, so they run in
			// Loaded rather than in the constructor.
			this.Loaded += KOSTRARibbons_Loaded;
		}

		private void KOSTRARibbons_Loaded(object sender, RoutedEventArgs e)
		{
			ReplaceRibbonApplicationMenuButtonContent(this.ram);
			DisableApplicationMenuAuxPane();
		}

		private void ReplaceRibbonApplicationMenuButtonContent(RibbonApplicationMenu menu)
		{
			// These lookups depend on the menu template's layout: a Grid as first child, holding
			// the toggle button at index 0 and the popup at index 2. A different template makes
			// these casts throw.
			Grid menuGrid = (Grid)VisualTreeHelper.GetChild(menu, 0);

			RibbonToggleButton toggleButton = (RibbonToggleButton)menuGrid.Children[0];
			ReplaceRibbonToggleButtonContent(toggleButton, menu.Label);

			Popup popup = (Popup)menuGrid.Children[2];
			// The handler is declared as null first so the lambda can refer to itself and
			// unsubscribe after the first opening.
			EventHandler popupOpenedHandler = null;
			popupOpenedHandler = (object sender, EventArgs args) =>
					{
						// The popup's content is read only once the popup opens. The toggle button
						// drawn inside it is relabelled the same way as the outer one.
						Decorator border = (Decorator)popup.Child;
						Grid popupGrid = (Grid)border.Child;
						Canvas canvas = (Canvas)popupGrid.Children[1];
						UIElementCollection canvasChildren = canvas.Children;
						RibbonToggleButton innerToggleButton = (RibbonToggleButton)canvasChildren[0];
						ReplaceRibbonToggleButtonContent(innerToggleButton, menu.Label);

						// Unregister the Opened event handler to avoid having it called multiple times
						popup.Opened -= popupOpenedHandler;
					};

			popup.Opened += popupOpenedHandler;
		}

		private void ReplaceRibbonToggleButtonContent(RibbonToggleButton toggleButton, string text)
		{
			Grid toggleButtonGrid = (Grid)VisualTreeHelper.GetChild(toggleButton, 0);

			Border border = (Border)toggleButtonGrid.Children[1];
			border.Opacity = 0.5;

			StackPanel stackPanel = (StackPanel)toggleButtonGrid.Children[2];
			UIElementCollection childrenElements = stackPanel.Children;
			// All existing content of the button's stack panel is removed, leaving only the single
			// white TextBlock added below.
			childrenElements.RemoveRange(0, childrenElements.Count);

			TextBlock textBlock = new TextBlock(new Run(text));
			textBlock.Foreground = Brushes.White;
			childrenElements.Add(textBlock);
		}

		#endregion

		#region Neue Versionen

		private void mnuDateiBeenden_Click(object sender, RoutedEventArgs e)
		{
			WindowHelper.ExitApplication(0);
		}

		/// <summary>
		///   Disables the Application Menu's auxilary pane by setting the width of the column to zero
		/// </summary>
		private void DisableApplicationMenuAuxPane()
		{
			var auxPaneGrid = (ram.Template.FindName("MainPaneBorder", ram) as Border).Parent as Grid;
			// Column index 2 of the grid around MainPaneBorder is treated as the auxiliary pane. A
			// width of zero hides it without removing it.
			auxPaneGrid.ColumnDefinitions[2].Width = new GridLength(0);
		}

		#endregion

		/// <summary>
		///   Checks wether the entry in the map scale textBox and Coordinates Textboxes are numbers
		/// </summary>
		/// <param name="sender">The Texbox</param>
		/// <param name="e"></param>
		private void CheckIsNumeric(object sender, RoutedEventArgs e)
		{
			var tb = sender as TextBox;
			int cp = tb.SelectionStart;
			int sl = tb.SelectionLength;
			string newtext = string.Empty;
			int decimals = 0;
			int thousands = 0;

			// The text is rebuilt keeping digits, control characters, at most one comma, at most
			// one dot, and a minus only as the first kept character. For example, "-12.3,4,5a"
			// becomes "-12.3,45": the second comma and the letter are dropped.
			foreach (char c in tb.Text.ToCharArray())
			{
				if ((Char.IsDigit(c)) || (Char.IsControl(c)) || (c == ',' && decimals == 0) || (c == '.' && thousands < 1) || (c == '-' && newtext.Length == 0))
				{
					newtext += c.ToString();
					if (c == ',')
						decimals++;
					if (c == '.')
						thousands++;
				}
			}

			tb.Text = newtext;

			// The caret goes back to its old index, clamped to the shorter text. Characters
			// removed before the caret therefore shift its visible position, and any selection is
			// lost.
			tb.SelectionStart = cp <= tb.Text.Length ? cp : tb.Text.Length;
		}

		private void tbKoordinateX_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			CheckIsNumeric(sender, e);

			var tb = sender as TextBox;
			// If filtering left nothing, for example after deleting everything or typing only
			// letters, the previous value is written back. Once a box has had a value, it cannot
			// stay empty.
			if (tb.Text.Length > 0)
			{
				m_oldKoordX = tb.Text;
			}
			else
			{
				tb.Text = m_oldKoordX;
			}
		}

		private void tbKoordinateY_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			// Same handling as the X box, using the Y box's own saved value.
			CheckIsNumeric(sender, e);

			var tb = sender as TextBox;
			if (tb.Text.Length > 0)
			{
				m_oldKoordY = tb.Text;
			}
			else
			{
				tb.Text = m_oldKoordY;
			}
		}
	}
}
