// A stand-in for the CustomTabControl library (a TabControl drawn by a DisplayStyleProvider), because it is not
// served on NuGet. The tabs are drawn by the plain TabControl; the provider holds the style settings that the
// designer files assign. ActiveIndex is the tab under the mouse pointer, -1 when there is none.
using System.Drawing;

namespace System.Windows.Forms
{
    public class CustomTabControl : TabControl
    {
        private readonly TabStyleProvider displayStyleProvider = new TabStyleProvider();

        public TabStyleProvider DisplayStyleProvider
        {
            get { return displayStyleProvider; }
        }

        public int ActiveIndex
        {
            get
            {
                Point p = PointToClient(MousePosition);
                for (int i = 0; i < TabCount; i++)
                {
                    if (GetTabRect(i).Contains(p))
                    {
                        return i;
                    }
                }
                return -1;
            }
        }
    }

    public class TabStyleProvider
    {
        public Color BorderColor { get; set; }
        public Color BorderColorHot { get; set; }
        public Color BorderColorSelected { get; set; }
        public Color CloserColor { get; set; }
        public bool FocusTrack { get; set; }
        public bool HotTrack { get; set; }
        public ContentAlignment ImageAlign { get; set; }
        public float Opacity { get; set; }
        public int Overlap { get; set; }
        public Point Padding { get; set; }
        public int Radius { get; set; }
        public bool ShowTabCloser { get; set; }
        public Color TextColor { get; set; }
        public Color TextColorDisabled { get; set; }
        public Color TextColorSelected { get; set; }
    }
}
