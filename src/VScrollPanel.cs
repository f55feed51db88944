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
	}
}
