using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace FenreVan.Designer
{
    /// <summary>
    /// The drag image of the script explorer's drag and drop, under the names of the comctl32 image list drag
    /// functions (comctl32 is not there under Mono). It is drawn in managed code on the window that DragEnter locks,
    /// with its hotspot at the given point of that window; DragShowNolock(false), DragLeave and EndDrag take it off
    /// again. Mono's image lists have no real handle, so the image is taken from the locked tree: its selected node
    /// (the dragged one when the drag enters) as the tree draws it, from one indent left of the node, which is where
    /// the explorer's drag bitmap starts as well.
    /// </summary>
    public static class DragHelper
    {
        private static Point hotspot;
        private static Bitmap image;
        private static Control lockedControl;
        private static Point position;
        private static Rectangle shownBounds = Rectangle.Empty;

        public static bool ImageList_BeginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot)
        {
            ImageList_EndDrag();
            hotspot = new Point(dxHotspot, dyHotspot);
            return true;
        }

        public static bool ImageList_EndDrag()
        {
            Hide();
            lockedControl = null;
            if (image != null)
            {
                image.Dispose();
                image = null;
            }
            return true;
        }

        public static bool ImageList_DragEnter(IntPtr hwndLock, int x, int y)
        {
            Hide();
            lockedControl = Control.FromHandle(hwndLock);
            if (image == null)
            {
                image = TakeImage(lockedControl as TreeView);
            }
            position = new Point(x, y);
            Show();
            return true;
        }

        public static bool ImageList_DragLeave(IntPtr hwndLock)
        {
            Hide();
            lockedControl = null;
            return true;
        }

        public static bool ImageList_DragMove(int x, int y)
        {
            bool shown = !shownBounds.IsEmpty;
            Hide();
            position = new Point(x, y);
            if (shown)
            {
                Show();
            }
            return true;
        }

        public static bool ImageList_DragShowNolock(bool fShow)
        {
            if (fShow)
            {
                Show();
            }
            else
            {
                Hide();
            }
            return true;
        }

        private static void Show()
        {
            if (lockedControl == null || image == null || !shownBounds.IsEmpty)
            {
                return;
            }
            shownBounds = new Rectangle(position.X - hotspot.X, position.Y - hotspot.Y, image.Width, image.Height);
            using (Graphics g = lockedControl.CreateGraphics())
            {
                g.DrawImage(image, shownBounds);
            }
        }

        /// <summary>
        /// Takes the image off by having the locked window repaint where it was.
        /// </summary>
        private static void Hide()
        {
            if (lockedControl != null && !shownBounds.IsEmpty && !lockedControl.IsDisposed)
            {
                lockedControl.Invalidate(shownBounds);
                lockedControl.Update();
            }
            shownBounds = Rectangle.Empty;
        }

        private static Bitmap TakeImage(TreeView tree)
        {
            if (tree == null || tree.SelectedNode == null)
            {
                return null;
            }
            Rectangle node = tree.SelectedNode.Bounds;
            Rectangle area = Rectangle.Intersect(new Rectangle(node.Left - tree.Indent, node.Top, node.Width + tree.Indent, node.Height), tree.ClientRectangle);
            if (area.Width <= 0 || area.Height <= 0)
            {
                return null;
            }
            using (Bitmap whole = new Bitmap(tree.Width, tree.Height))
            {
                tree.DrawToBitmap(whole, new Rectangle(0, 0, tree.Width, tree.Height));
                return whole.Clone(area, PixelFormat.Format32bppArgb);
            }
        }
    }
}
