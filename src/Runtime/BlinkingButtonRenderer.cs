/*
 * Draws tool strip buttons with the system renderer and overlays a translucent green fill on the
 * chosen buttons. BlinkButton adds or removes buttons and runs the timer only while any are
 * blinking. Each tick flips the shared lit flag and invalidates the blinking buttons, whose
 * repaint reaches OnRenderButtonBackground, where the flag decides the fill.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FenreVan.Runtime
{
    /// <summary>
    /// Renders the tool strip as before and lets chosen buttons blink (every half second their
    /// background turns green and back), e.g. the take-call button while a call comes in.
    /// </summary>
    public class BlinkingButtonRenderer : ToolStripSystemRenderer
    {
        private List<ToolStripItem> blinking = new List<ToolStripItem>();
        private Timer timer = new Timer { Interval = 500 };
        private bool lit;

        public BlinkingButtonRenderer(ToolStrip toolStrip)
        {
            // Constructing the renderer installs it on the strip, so callers need no separate
            // assignment.
            toolStrip.Renderer = this;
            timer.Tick += (s, e) =>
            {
                lit = !lit;
                foreach (ToolStripItem item in blinking)
                {
                    item.Invalidate();
                }
            };
        }

        public void BlinkButton(ToolStripItem button, bool blink)
        {
            if (blink && !blinking.Contains(button))
            {
                blinking.Add(button);
            }
            if (!blink)
            {
                blinking.Remove(button);
                // Repaints at once so a button removed while lit loses its green fill.
                button.Invalidate();
            }
            timer.Enabled = blinking.Count > 0;
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderButtonBackground(e);
            if (lit && blinking.Contains(e.Item))
            {
                // An alpha of 100 out of 255 lets the system background show through the green.
                using (var brush = new SolidBrush(Color.FromArgb(100, 14, 144, 11)))
                {
                    e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, e.Item.Size));
                }
            }
        }
    }
}
