/*
 * A label on a horizontal tool strip widens to fill the space the strip's other visible items
 * leave free, and several such labels share that space equally.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenreVan.Runtime
{
    public class ToolStripSpringLabel : ToolStripLabel
    {
        public override Size GetPreferredSize(Size constrainingSize)
        {
            // On the overflow menu or a vertical strip the label keeps its default size.
            if (this.IsOnOverflow || this.Owner.Orientation == Orientation.Vertical)
            {
                return this.DefaultSize;
            }

            int width = this.Owner.DisplayRectangle.Width;
            if (this.Owner.OverflowButton.Visible)
            {
                width = width - this.Owner.OverflowButton.Width - this.Owner.OverflowButton.Margin.Horizontal;
            }

            // Example: a 500-wide strip with no overflow button, items 100 and 60 wide, zero
            // margins and two spring labels gives (500 - 160) / 2 = 170 each.
            int springs = 0;
            foreach (ToolStripItem item in this.Owner.Items)
            {
                if (item.IsOnOverflow)
                {
                    continue;
                }

                if (item is ToolStripSpringLabel)
                {
                    springs++;
                    width -= item.Margin.Horizontal;
                    continue;
                }

                width = width - item.Width - item.Margin.Horizontal;
            }

            if (springs > 1)
            {
                width /= springs;
            }

            // Never narrower than the default width, even when the other items leave less room.
            if (width < this.DefaultSize.Width)
            {
                width = this.DefaultSize.Width;
            }

            Size size = base.GetPreferredSize(constrainingSize);
            size.Width = width;
            return size;
        }
    }
}
