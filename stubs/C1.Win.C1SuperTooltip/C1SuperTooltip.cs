/*
 * Stand-in for the ComponentOne C1SuperTooltip (C1.Win.C1SuperTooltip), used by the licence wizard
 * (001 BasisSeite, PageCodeFestlegen). Only the members these call: the text is shown in a plain
 * WinForms ToolTip beside the control; rounded corners and fading are only kept.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1SuperTooltip
{
    public class C1SuperTooltipBase : Component
    {
        private readonly ToolTip toolTip = new ToolTip();
        private Control shownOn;

        public Font Font { get; set; }

        public bool RoundedCorners { get; set; }

        public bool UseFading { get; set; }

        /// <summary>Shows the text below the control for the given milliseconds.</summary>
        public void Show(string text, Control control, int duration)
        {
            shownOn = control;
            toolTip.Show(text, control, 0, control.Height, duration);
        }

        public void Hide()
        {
            if (shownOn != null)
                toolTip.Hide(shownOn);
            shownOn = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    public class C1SuperTooltip : C1SuperTooltipBase
    {
        public C1SuperTooltip() { }

        public C1SuperTooltip(IContainer container)
        {
            container.Add(this);
        }

        public RightToLeft RightToLeft { get; set; }
    }
}
