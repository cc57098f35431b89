// A stand-in for a DockPanelSuite 3.x theme (the ThemeVS2005..2015 packages), because those packages are not
// served on NuGet and DockPanelSuite 3.1.1 shows nothing docked without a theme. PlainDockTheme configures every
// factory of its Extender and draws tabs, captions, auto-hide tabs, splitters and the drag indicators plainly,
// with the colours and fonts of its DockPanelSkin (the system colours by default).
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockTheme
{
    public class PlainDockTheme : ThemeBase
    {
        public PlainDockTheme() : this(new DockPanelSkin()) { }

        /// <summary>A theme that draws with the given skin (e.g. the one a form's designer code builds).</summary>
        public PlainDockTheme(DockPanelSkin skin)
        {
            Skin = skin;
            var f = new Factories();
            Extender.DockPaneStripFactory = f;
            Extender.DockPaneCaptionFactory = f;
            Extender.AutoHideStripFactory = f;
            Extender.AutoHideWindowFactory = f;
            Extender.DockPaneSplitterControlFactory = f;
            Extender.WindowSplitterControlFactory = f;
            Extender.DockWindowFactory = f;
            Extender.FloatWindowFactory = f;
            Extender.DockIndicatorFactory = f;
            Extender.PaneIndicatorFactory = f;
            Extender.PanelIndicatorFactory = f;
            Extender.DockOutlineFactory = f;
        }

        internal static void Fill(Graphics g, Rectangle rect, Color start, Color end, LinearGradientMode mode)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            using (var brush = new LinearGradientBrush(rect, start, end, mode))
                g.FillRectangle(brush, rect);
        }

        private class Factories : DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
            DockPanelExtender.IDockPaneSplitterControlFactory, DockPanelExtender.IWindowSplitterControlFactory,
            DockPanelExtender.IDockWindowFactory, DockPanelExtender.IFloatWindowFactory,
            DockPanelExtender.IDockIndicatorFactory, DockPanelExtender.IPaneIndicatorFactory,
            DockPanelExtender.IPanelIndicatorFactory, DockPanelExtender.IDockOutlineFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) => new PlainDockPaneStrip(pane);
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) => new PlainDockPaneCaption(pane);
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) => new PlainAutoHideStrip(panel);
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) => new PlainAutoHideWindow(panel);
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) => new PlainPaneSplitter(pane);
            public SplitterBase CreateSplitterControl(ISplitterHost host) => new PlainWindowSplitter(host);
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) => new PlainDockWindow(dockPanel, dockState);
            public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane) => new PlainFloatWindow(dockPanel, pane);
            public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane, Rectangle bounds) => new PlainFloatWindow(dockPanel, pane, bounds);
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) => new DockPanel.DockDragHandler.DockIndicator(dockDragHandler);
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) => new PaneIndicator();
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) => new PanelIndicator(style);
            public DockOutlineBase CreateDockOutline() => new PlainDockOutline();
        }
    }

    /// <summary>A small "x" button; used on pane captions and on the document tab strip.</summary>
    internal class CloseButton : Control
    {
        public CloseButton()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Size = new Size(16, 16);
        }

        protected override void OnMouseEnter(System.EventArgs e) { base.OnMouseEnter(e); Invalidate(); }
        protected override void OnMouseLeave(System.EventArgs e) { base.OnMouseLeave(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            using (var pen = new Pen(ForeColor, 1.6f))
            {
                if (r.Contains(PointToClient(MousePosition)))
                    e.Graphics.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
                e.Graphics.DrawLine(pen, 4, 4, r.Width - 5, r.Height - 5);
                e.Graphics.DrawLine(pen, r.Width - 5, 4, 4, r.Height - 5);
            }
        }
    }

    internal class PlainDockPaneStrip : DockPaneStripBase
    {
        private const int TabPadding = 8;
        private readonly CloseButton closeButton = new CloseButton();

        public PlainDockPaneStrip(DockPane pane) : base(pane)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            closeButton.Click += (s, e) => DockPane.CloseActiveContent();
            Controls.Add(closeButton);
        }

        private bool IsDocument => Appearance == DockPane.AppearanceStyle.Document;
        private DockPaneStripSkin Skin => DockPane.DockPanel.Theme.Skin.DockPaneStripSkin;

        protected override int MeasureHeight() => Skin.TextFont.Height + 8;

        /// <summary>
        /// Only repaints. The VS2005-style document strips of the theme packages scroll their tabs
        /// to bring the given one into view. This strip never scrolls, because TabRectangles
        /// squeezes every tab into the visible width.
        /// </summary>
        protected override void EnsureTabVisible(IDockContent content) => Invalidate();

        protected override int HitTest(Point point)
        {
            Rectangle[] rects = TabRectangles();
            for (int i = 0; i < rects.Length; i++)
                if (rects[i].Contains(point))
                    return i;
            return -1;
        }

        protected override Rectangle GetTabBounds(Tab tab) => TabRectangles()[Tabs.IndexOf(tab)];

        public override GraphicsPath GetOutline(int index)
        {
            var path = new GraphicsPath(FillMode.Winding);
            path.AddRectangle(DockPane.RectangleToScreen(DockPane.DisplayingRectangle));
            if (index >= 0 && index < Tabs.Count)
                path.AddRectangle(RectangleToScreen(TabRectangles()[index]));
            return path;
        }

        /// <summary>Tabs side by side from the left; they share the width when they don't all fit.</summary>
        private Rectangle[] TabRectangles()
        {
            // The VS2005-style document strips keep each tab's width and offer a window-list
            // button for tabs that don't fit. This strip instead scales every width by
            // available/total. For example, with 150 px available and tabs of 100 and 200 px, the
            // tabs get 50 and 100 px, placed from x = 2.
            var rects = new Rectangle[Tabs.Count];
            int available = ClientSize.Width - 2 - (IsDocument ? closeButton.Width + 4 : 0);
            int total = 0;
            for (int i = 0; i < Tabs.Count; i++)
            {
                rects[i].Width = TextRenderer.MeasureText(Tabs[i].Content.DockHandler.TabText ?? "", Skin.TextFont).Width + 2 * TabPadding;
                total += rects[i].Width;
            }
            int x = 2;
            for (int i = 0; i < rects.Length; i++)
            {
                if (total > available && total > 0)
                    rects[i].Width = rects[i].Width * available / total;
                rects[i] = IsDocument ? new Rectangle(x, 2, rects[i].Width, Height - 2) : new Rectangle(x, 0, rects[i].Width, Height - 2);
                x += rects[i].Width;
            }
            return rects;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            closeButton.Visible = IsDocument && DockPane.ActiveContent != null && DockPane.ActiveContent.DockHandler.CloseButtonVisible;
            closeButton.ForeColor = SystemColors.ControlText;
            closeButton.Location = new Point(ClientSize.Width - closeButton.Width - 4, (ClientSize.Height - closeButton.Height) / 2 + 1);
            base.OnLayout(levent);
        }

        protected override void OnRefreshChanges()
        {
            PerformLayout();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            DockPanelGradient strip = IsDocument ? Skin.DocumentGradient.DockStripGradient : Skin.ToolWindowGradient.DockStripGradient;
            PlainDockTheme.Fill(g, ClientRectangle, strip.StartColor, strip.EndColor, strip.LinearGradientMode);
            Rectangle[] rects = TabRectangles();
            for (int i = 0; i < rects.Length; i++)
            {
                IDockContent content = Tabs[i].Content;
                bool active = content == DockPane.ActiveContent;
                TabGradient tab = IsDocument
                    ? (active ? Skin.DocumentGradient.ActiveTabGradient : Skin.DocumentGradient.InactiveTabGradient)
                    : (active ? Skin.ToolWindowGradient.ActiveTabGradient : Skin.ToolWindowGradient.InactiveTabGradient);
                Rectangle r = rects[i];
                PlainDockTheme.Fill(g, r, tab.StartColor, tab.EndColor, tab.LinearGradientMode);
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, IsDocument ? r.Height : r.Height - 1);
                var text = new Rectangle(r.X + TabPadding, r.Y, r.Width - TabPadding, r.Height);
                TextRenderer.DrawText(g, content.DockHandler.TabText, Skin.TextFont, text, tab.TextColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }
        }
    }

    internal class PlainDockPaneCaption : DockPaneCaptionBase
    {
        /// <summary>
        /// This caption has only a close button. The captions of the VS2005-style themes also carry
        /// an auto-hide (pin) button and an options button, so here no caption button switches a
        /// tool window to auto-hide.
        /// </summary>
        private readonly CloseButton closeButton = new CloseButton();

        public PlainDockPaneCaption(DockPane pane) : base(pane)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            closeButton.Click += (s, e) => DockPane.CloseActiveContent();
            Controls.Add(closeButton);
        }

        private DockPaneStripSkin Skin => DockPane.DockPanel.Theme.Skin.DockPaneStripSkin;
        private TabGradient Gradient => DockPane.IsActivated ? Skin.ToolWindowGradient.ActiveCaptionGradient : Skin.ToolWindowGradient.InactiveCaptionGradient;

        protected override int MeasureHeight() => Skin.TextFont.Height + 6;

        protected override void OnLayout(LayoutEventArgs levent)
        {
            closeButton.Visible = DockPane.ActiveContent != null && DockPane.ActiveContent.DockHandler.CloseButtonVisible;
            closeButton.Enabled = DockPane.ActiveContent != null && DockPane.ActiveContent.DockHandler.CloseButton;
            closeButton.ForeColor = Gradient.TextColor;
            closeButton.Location = new Point(ClientSize.Width - closeButton.Width - 3, (ClientSize.Height - closeButton.Height) / 2);
            base.OnLayout(levent);
        }

        protected override void OnRefreshChanges()
        {
            PerformLayout();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TabGradient gradient = Gradient;
            PlainDockTheme.Fill(e.Graphics, ClientRectangle, gradient.StartColor, gradient.EndColor, gradient.LinearGradientMode);
            var text = new Rectangle(4, 0, ClientSize.Width - closeButton.Width - 10, ClientSize.Height);
            TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Skin.TextFont, text, gradient.TextColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }
    }

    internal class PlainAutoHideStrip : AutoHideStripBase
    {
        private static readonly DockState[] States = { DockState.DockTopAutoHide, DockState.DockBottomAutoHide, DockState.DockLeftAutoHide, DockState.DockRightAutoHide };

        public PlainAutoHideStrip(DockPanel panel) : base(panel)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        private AutoHideStripSkin Skin => DockPanel.Theme.Skin.AutoHideStripSkin;

        // The strip spans the whole dock panel and only its Region (the four edges) should show. Mono does not clip
        // sibling controls by that Region, so the strip is kept behind the dock windows, which never overlap its edges.
        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent == null)
                return;
            Parent.ControlAdded += (s, a) => SendToBack();
            SendToBack();
        }

        protected override int MeasureHeight() => Skin.TextFont.Height + 8;

        /// <summary>The tabs of each side, one after another along its strip, with a gap between panes.</summary>
        private List<KeyValuePair<Tab, Rectangle>> TabRectangles()
        {
            var list = new List<KeyValuePair<Tab, Rectangle>>();
            foreach (DockState state in States)
            {
                Rectangle strip = GetTabStripRectangle(state);
                bool vertical = state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;
                int pos = vertical ? strip.Top : strip.Left;
                foreach (Pane pane in GetPanes(state))
                {
                    foreach (Tab tab in pane.AutoHideTabs)
                    {
                        int length = TextRenderer.MeasureText(tab.Content.DockHandler.TabText ?? "", Skin.TextFont).Width + 16;
                        var r = vertical ? new Rectangle(strip.X, pos, strip.Width, length) : new Rectangle(pos, strip.Y, length, strip.Height);
                        list.Add(new KeyValuePair<Tab, Rectangle>(tab, r));
                        pos += length + 2;
                    }
                    pos += 8;
                }
            }
            return list;
        }

        protected override IDockContent HitTest(Point point)
        {
            foreach (var pair in TabRectangles())
                if (pair.Value.Contains(point))
                    return pair.Key.Content;
            return null;
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            foreach (var pair in TabRectangles())
                if (pair.Key == tab)
                    return pair.Value;
            return Rectangle.Empty;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            PlainDockTheme.Fill(g, ClientRectangle, Skin.DockStripGradient.StartColor, Skin.DockStripGradient.EndColor, Skin.DockStripGradient.LinearGradientMode);
            TabGradient gradient = Skin.TabGradient;
            using (var brush = new SolidBrush(gradient.TextColor))
            using (var format = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                foreach (var pair in TabRectangles())
                {
                    Rectangle r = pair.Value;
                    PlainDockTheme.Fill(g, r, gradient.StartColor, gradient.EndColor, gradient.LinearGradientMode);
                    g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                    GraphicsState state = g.Save();
                    if (r.Height > r.Width)
                    {
                        // left and right strips: the text runs downwards
                        g.TranslateTransform(r.Right, r.Y);
                        g.RotateTransform(90);
                        r = new Rectangle(0, 0, r.Height, r.Width);
                    }
                    g.DrawString(pair.Key.Content.DockHandler.TabText, Skin.TextFont, brush, r, format);
                    g.Restore(state);
                }
            }
        }
    }

    /// <summary>The window an auto-hide tab slides out; the base class leaves placing its splitter and panes to the theme.</summary>
    internal class PlainAutoHideWindow : DockPanel.AutoHideWindowControl
    {
        public PlainAutoHideWindow(DockPanel panel) : base(panel) { }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            DockStyle splitterDock = DockState == DockState.DockLeftAutoHide ? DockStyle.Right
                : DockState == DockState.DockRightAutoHide ? DockStyle.Left
                : DockState == DockState.DockTopAutoHide ? DockStyle.Bottom : DockStyle.Top;
            if (m_splitter.Dock != splitterDock)
                m_splitter.Dock = splitterDock;
            Rectangle shown = DisplayingRectangle;
            var hidden = new Rectangle(-shown.Width, shown.Y, shown.Width, shown.Height);
            foreach (Control c in Controls)
                if (c is DockPane pane)
                    pane.Bounds = pane == ActivePane ? shown : hidden;
            base.OnLayout(levent);
        }
    }

    internal class PlainPaneSplitter : DockPane.SplitterControlBase
    {
        public PlainPaneSplitter(DockPane pane) : base(pane)
        {
            BackColor = SystemColors.Control;
        }
    }

    /// <summary>The splitter of a dock window or of the auto-hide window: drags through the dock panel.</summary>
    internal class PlainWindowSplitter : SplitterBase
    {
        private readonly ISplitterHost host;

        public PlainWindowSplitter(ISplitterHost host)
        {
            this.host = host;
            BackColor = SystemColors.Control;
        }

        protected override int SplitterSize => host.IsDockWindow ? host.DockPanel.Theme.Measures.SplitterSize : host.DockPanel.Theme.Measures.AutoHideSplitterSize;

        protected override void StartDrag() => host.DockPanel.BeginDrag(host, RectangleToScreen(ClientRectangle));
    }

    internal class PlainDockWindow : DockWindow
    {
        public PlainDockWindow(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
    }

    internal class PlainFloatWindow : FloatWindow
    {
        public PlainFloatWindow(DockPanel dockPanel, DockPane pane) : base(dockPanel, pane) { }
        public PlainFloatWindow(DockPanel dockPanel, DockPane pane, Rectangle bounds) : base(dockPanel, pane, bounds) { }
    }

    /// <summary>Shows where a dragged window would go as a half-transparent rectangle.</summary>
    internal class PlainDockOutline : DockOutlineBase
    {
        private DragForm form;

        protected override void OnShow()
        {
            if (form == null)
                form = new DragForm { BackgroundColor = SystemColors.Highlight, Opacity = 0.5 };
            if (DockTo is DockPane pane)
                form.Bounds = Part(pane.RectangleToScreen(pane.DisplayingRectangle), Dock);
            else if (DockTo is DockPanel panel)
                form.Bounds = Part(panel.RectangleToScreen(panel.ClientRectangle), Dock);
            else
                form.Bounds = FloatWindowBounds;
            if (!form.Visible)
                form.Show(false);
        }

        protected override void OnClose()
        {
            form?.Close();
            form = null;
        }

        private static Rectangle Part(Rectangle r, DockStyle dock)
        {
            switch (dock)
            {
                case DockStyle.Left: return new Rectangle(r.X, r.Y, r.Width / 3, r.Height);
                case DockStyle.Right: return new Rectangle(r.Right - r.Width / 3, r.Y, r.Width / 3, r.Height);
                case DockStyle.Top: return new Rectangle(r.X, r.Y, r.Width, r.Height / 3);
                case DockStyle.Bottom: return new Rectangle(r.X, r.Bottom - r.Height / 3, r.Width, r.Height / 3);
                default: return r;
            }
        }
    }

    /// <summary>One square of the drag indicators, with a bar on the side it docks to (a box for Fill).</summary>
    internal static class IndicatorDrawing
    {
        public const int Cell = 26;

        public static void Draw(Graphics g, Rectangle cell, DockStyle dock, bool hot)
        {
            g.FillRectangle(hot ? SystemBrushes.Highlight : SystemBrushes.Control, cell);
            g.DrawRectangle(SystemPens.ControlDark, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
            Rectangle inner = Rectangle.Inflate(cell, -6, -6);
            Rectangle bar;
            switch (dock)
            {
                case DockStyle.Left: bar = new Rectangle(inner.X, inner.Y, inner.Width / 3, inner.Height); break;
                case DockStyle.Right: bar = new Rectangle(inner.Right - inner.Width / 3, inner.Y, inner.Width / 3, inner.Height); break;
                case DockStyle.Top: bar = new Rectangle(inner.X, inner.Y, inner.Width, inner.Height / 3); break;
                case DockStyle.Bottom: bar = new Rectangle(inner.X, inner.Bottom - inner.Height / 3, inner.Width, inner.Height / 3); break;
                default: bar = inner; break;
            }
            g.DrawRectangle(SystemPens.ControlText, inner.X, inner.Y, inner.Width - 1, inner.Height - 1);
            g.FillRectangle(hot ? SystemBrushes.HighlightText : SystemBrushes.ControlDarkDark, bar);
        }
    }

    /// <summary>The indicator at a panel edge (or the document area, for Fill).</summary>
    internal class PanelIndicator : Control, DockPanel.IPanelIndicator
    {
        private readonly DockStyle dock;
        private DockStyle status = DockStyle.None;

        public PanelIndicator(DockStyle dock)
        {
            this.dock = dock;
            Size = new Size(IndicatorDrawing.Cell, IndicatorDrawing.Cell);
        }

        public DockStyle Status
        {
            get => status;
            set { status = value; Invalidate(); }
        }

        public DockStyle HitTest(Point pt) => Visible && ClientRectangle.Contains(PointToClient(pt)) ? dock : DockStyle.None;

        protected override void OnPaint(PaintEventArgs e) => IndicatorDrawing.Draw(e.Graphics, ClientRectangle, dock, status == dock);
    }

    /// <summary>The cross of five squares over a pane: top, left, fill, right, bottom.</summary>
    internal class PaneIndicator : Control, DockPanel.IPaneIndicator
    {
        private const int C = IndicatorDrawing.Cell;
        private static readonly DockStyle[] Docks = { DockStyle.Top, DockStyle.Left, DockStyle.Fill, DockStyle.Right, DockStyle.Bottom };
        private static readonly Rectangle[] Cells = { new Rectangle(C, 0, C, C), new Rectangle(0, C, C, C), new Rectangle(C, C, C, C), new Rectangle(2 * C, C, C, C), new Rectangle(C, 2 * C, C, C) };
        private DockStyle status = DockStyle.None;

        public PaneIndicator()
        {
            Size = new Size(3 * C, 3 * C);
            DisplayingGraphicsPath = new GraphicsPath(FillMode.Winding);
            DisplayingGraphicsPath.AddRectangles(Cells);
        }

        public GraphicsPath DisplayingGraphicsPath { get; }

        public DockStyle Status
        {
            get => status;
            set { status = value; Invalidate(); }
        }

        public DockStyle HitTest(Point pt)
        {
            if (!Visible)
                return DockStyle.None;
            Point p = PointToClient(pt);
            for (int i = 0; i < Cells.Length; i++)
                if (Cells[i].Contains(p))
                    return Docks[i];
            return DockStyle.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            for (int i = 0; i < Cells.Length; i++)
                IndicatorDrawing.Draw(e.Graphics, Cells[i], Docks[i], status == Docks[i]);
        }
    }
}
