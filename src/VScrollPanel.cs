using System.Windows.Forms;

namespace Commonplace
{
	public class VScrollPanel : Panel
	{
		public VScrollPanel()
		{
			this.AutoScroll = true;
			// Vertical auto-scroll only; horizontal scrolling is turned off.
			this.HScroll = false;
		}

		protected override void OnLayout (LayoutEventArgs levent)
		{
			base.OnLayout (levent);
			// Auto-scroll layout brings the horizontal scrollbar back for children wider than the panel.
			this.HorizontalScroll.Visible = false;
		}
	}
}
