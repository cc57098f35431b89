// A stand-in for FastColoredTextBox (namespace FastColoredTextBoxNS), the code editor control with syntax colouring,
// because that library is not served on NuGet. It is a UserControl around a RichTextBox: the text, the caret and
// the selection are the RichTextBox's; colours set on ranges are kept one per character and written into the
// RichTextBox as RTF (EndUpdate writes them once for all the colouring done since BeginUpdate). TextChangedDelayed
// is raised once typing has paused. Only the members that the program uses are here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public class FastColoredTextBox : UserControl, ISupportInitialize
    {
        private readonly RichTextBox editor;
        private readonly Timer delayTimer;

        /// <summary>The colour of each character of the text; Color.Empty is the default fore colour.</summary>
        private Color[] colors = new Color[0];

        private int updateCount;
        private bool colorsChanged;

        /// <summary>True while the colours are written into the editor, so that this is not taken for typing.</summary>
        private bool writingColors;

        /// <summary>The colours last written into the editor; null after the text changed.</summary>
        private Color[] writtenColors;

        private int zoom = 100;

        public event EventHandler<TextChangedEventArgs> TextChangedDelayed;

        public FastColoredTextBox()
        {
            editor = new RichTextBox();
            editor.Dock = DockStyle.Fill;
            editor.BorderStyle = BorderStyle.None;
            editor.AcceptsTab = true;
            editor.WordWrap = false;
            editor.DetectUrls = false;
            editor.HideSelection = false;
            editor.AllowDrop = true;
            editor.TextChanged += editor_TextChanged;
            editor.HandleCreated += editor_HandleCreated;
            editor.DragEnter += (s, e) => OnDragEnter(e);
            editor.DragOver += (s, e) => OnDragOver(e);
            editor.DragDrop += (s, e) => OnDragDrop(e);
            editor.DragLeave += (s, e) => OnDragLeave(e);
            Controls.Add(editor);

            delayTimer = new Timer();
            delayTimer.Interval = 300;
            delayTimer.Tick += delayTimer_Tick;

            SyntaxHighlighter = new SyntaxHighlighter();
            Font = new Font("Courier New", 9.75f);
            BackColor = Color.White;
            AllowDrop = true;
        }

        public SyntaxHighlighter SyntaxHighlighter { get; private set; }

        public Brush BackBrush { get; set; }
        public int CharHeight { get; set; }
        public int CharWidth { get; set; }
        public Color DisabledColor { get; set; }
        public bool IsReplaceMode { get; set; }
        public Padding Paddings { get; set; }
        public Color SelectionColor { get; set; }

        public int Zoom
        {
            get { return zoom; }
            set
            {
                zoom = value;
                editor.ZoomFactor = value / 100f;
            }
        }

        public override string Text
        {
            get { return editor.Text; }
            set
            {
                editor.Text = value == null ? "" : value.Replace("\r\n", "\n").Replace('\r', '\n');
                writtenColors = null;
                // Setting the same text again raises no TextChanged in the RichTextBox, but it is a change here too.
                delayTimer.Stop();
                delayTimer.Start();
            }
        }

        public IList<string> Lines
        {
            get { return Text.Split('\n'); }
        }

        public bool WordWrap
        {
            get { return editor.WordWrap; }
            set { editor.WordWrap = value; }
        }

        /// <summary>The whole text.</summary>
        public Range Range
        {
            get { return new Range(this, 0, Text.Length); }
        }

        public Range Selection
        {
            get { return new Range(this, editor.SelectionStart, editor.SelectionStart + editor.SelectionLength); }
            set { editor.Select(value.From, value.To - value.From); }
        }

        public int SelectionStart
        {
            get { return editor.SelectionStart; }
            set { editor.SelectionStart = value; }
        }

        /// <summary>The ranges of the text that match the pattern.</summary>
        public IEnumerable<Range> GetRanges(string regexPattern, RegexOptions options)
        {
            List<Range> ranges = new List<Range>();
            foreach (Match m in Regex.Matches(Text, regexPattern, options))
            {
                ranges.Add(new Range(this, m.Index, m.Index + m.Length));
            }
            return ranges;
        }

        /// <summary>Holds back writing the colours until the matching EndUpdate.</summary>
        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            if (updateCount > 0)
            {
                updateCount--;
            }
            WriteColors();
        }

        public void DoSelectionVisible()
        {
            editor.ScrollToCaret();
        }

        /// <summary>Replaces the selection by the text (inserts it at the caret when nothing is selected).</summary>
        public void InsertText(string text)
        {
            editor.SelectedText = text.Replace("\r\n", "\n").Replace('\r', '\n');
            writtenColors = null;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal RichTextBox Editor
        {
            get { return editor; }
        }

        /// <summary>The position in Text of a line and a character in it; both are kept inside the text.</summary>
        internal int PlaceToPosition(Place place)
        {
            string text = Text;
            int pos = 0;
            for (int line = 0; line < place.iLine; line++)
            {
                int next = text.IndexOf('\n', pos);
                if (next < 0)
                {
                    break;
                }
                pos = next + 1;
            }
            int end = text.IndexOf('\n', pos);
            int length = (end < 0 ? text.Length : end) - pos;
            return pos + Math.Max(0, Math.Min(place.iChar, length));
        }

        internal Place PositionToPlace(int position)
        {
            string text = Text;
            position = Math.Max(0, Math.Min(position, text.Length));
            int lineStart = text.LastIndexOf('\n', Math.Max(0, position - 1), position) + 1;
            int line = 0;
            for (int i = 0; i < lineStart; i++)
            {
                if (text[i] == '\n')
                {
                    line++;
                }
            }
            return new Place(position - lineStart, line);
        }

        /// <summary>
        /// Colours the characters from start to end (not included). With onlyUncoloured, characters that already
        /// have a colour keep it, so that the first rule that matches a character decides its colour.
        /// </summary>
        internal void SetColor(int start, int end, Color color, bool onlyUncoloured)
        {
            int length = Text.Length;
            if (colors.Length != length)
            {
                colors = new Color[length];
            }
            for (int i = Math.Max(0, start); i < Math.Min(end, length); i++)
            {
                if (!onlyUncoloured || colors[i].IsEmpty)
                {
                    colors[i] = color;
                }
            }
            colorsChanged = true;
        }

        internal bool HasColor(int position)
        {
            return position < colors.Length && !colors[position].IsEmpty;
        }

        /// <summary>Writes the colours into the editor as RTF, keeping the selection and the first visible line.</summary>
        internal void WriteColors()
        {
            if (updateCount > 0 || !colorsChanged)
            {
                return;
            }
            colorsChanged = false;
            string text = Text;
            if (colors.Length != text.Length)
            {
                colors = new Color[text.Length];
            }
            if (writtenColors != null && writtenColors.SequenceEqual(colors))
            {
                return;
            }
            writtenColors = (Color[])colors.Clone();

            List<Color> table = new List<Color>();
            StringBuilder body = new StringBuilder();
            Color current = Color.Empty;
            for (int i = 0; i < text.Length; i++)
            {
                if (colors[i] != current)
                {
                    current = colors[i];
                    int index = 0;
                    if (!current.IsEmpty)
                    {
                        index = table.IndexOf(current) + 1;
                        if (index == 0)
                        {
                            table.Add(current);
                            index = table.Count;
                        }
                    }
                    body.Append(@"\cf").Append(index).Append(' ');
                }
                char c = text[i];
                if (c == '\\' || c == '{' || c == '}')
                {
                    body.Append('\\').Append(c);
                }
                else if (c == '\n')
                {
                    body.Append("\\par\n");
                }
                else if (c == '\t')
                {
                    body.Append(@"\tab ");
                }
                else if (c > 127)
                {
                    body.Append(@"\u").Append((short)c).Append('?');
                }
                else
                {
                    body.Append(c);
                }
            }

            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 ").Append(Font.Name).Append(@";}}{\colortbl ;");
            foreach (Color color in table)
            {
                rtf.Append(@"\red").Append(color.R).Append(@"\green").Append(color.G).Append(@"\blue").Append(color.B).Append(';');
            }
            rtf.Append(@"}\f0\fs").Append((int)Math.Round(Font.SizeInPoints * 2)).Append(' ').Append(body).Append('}');

            int selectionStart = editor.SelectionStart;
            int selectionLength = editor.SelectionLength;
            int firstVisible = editor.IsHandleCreated ? editor.GetCharIndexFromPosition(new Point(1, 1)) : 0;
            writingColors = true;
            try
            {
                editor.Rtf = rtf.ToString();
                // Mono's RTF reader leaves a piece of one character in the colour of the piece before it: there the
                // colours are set again per run, with Mono's line measuring held back.
                BindingFlags inner = BindingFlags.NonPublic | BindingFlags.Instance;
                object doc = typeof(TextBoxBase).GetField("document", inner)?.GetValue(editor);
                doc?.GetType().GetMethod("SuspendUpdate", inner).Invoke(doc, null);
                for (int i = 0, end = 0; doc != null && i < text.Length; i = end)
                {
                    while (++end < text.Length && colors[end] == colors[i]) { }
                    editor.Select(i, end - i);
                    editor.SelectionColor = colors[i].IsEmpty ? ForeColor : colors[i];
                }
                doc?.GetType().GetMethod("ResumeUpdate", inner).Invoke(doc, new object[] { true });
                if (editor.IsHandleCreated)
                {
                    // Scrolling to the end and back up to the first visible character puts that line on top again.
                    editor.Select(editor.TextLength, 0);
                    editor.ScrollToCaret();
                    editor.Select(firstVisible, 0);
                    editor.ScrollToCaret();
                }
                editor.Select(selectionStart, selectionLength);
            }
            finally
            {
                writingColors = false;
            }
        }

        /// <summary>
        /// Mono's RichTextBox drops the colours of text set before its window was made, so they are written again
        /// once the window is done.
        /// </summary>
        private void editor_HandleCreated(object sender, EventArgs e)
        {
            editor.BeginInvoke((MethodInvoker)delegate
            {
                if (writtenColors != null)
                {
                    writtenColors = null;
                    colorsChanged = true;
                    WriteColors();
                }
            });
        }

        private void editor_TextChanged(object sender, EventArgs e)
        {
            if (writingColors)
            {
                return;
            }
            writtenColors = null;
            delayTimer.Stop();
            delayTimer.Start();
        }

        private void delayTimer_Tick(object sender, EventArgs e)
        {
            delayTimer.Stop();
            TextChangedDelayed?.Invoke(this, new TextChangedEventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                delayTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
    }

    /// <summary>A place in the text: a character of a line, both counted from 0.</summary>
    public struct Place
    {
        public int iChar;
        public int iLine;

        public Place(int iChar, int iLine)
        {
            this.iChar = iChar;
            this.iLine = iLine;
        }
    }

    [Flags]
    public enum StyleIndex : ushort
    {
        All = 0xffff
    }

    /// <summary>A part of the text of a FastColoredTextBox, from Start to End (either way round).</summary>
    public class Range
    {
        private readonly FastColoredTextBox tb;

        public Range(FastColoredTextBox tb, int iStartChar, int iStartLine, int iEndChar, int iEndLine)
        {
            this.tb = tb;
            Start = new Place(iStartChar, iStartLine);
            End = new Place(iEndChar, iEndLine);
        }

        internal Range(FastColoredTextBox tb, int startPosition, int endPosition)
        {
            this.tb = tb;
            Start = tb.PositionToPlace(startPosition);
            End = tb.PositionToPlace(endPosition);
        }

        public Place Start { get; set; }
        public Place End { get; set; }

        internal FastColoredTextBox TextBox
        {
            get { return tb; }
        }

        /// <summary>The position in the text of the first character.</summary>
        internal int From
        {
            get { return Math.Min(tb.PlaceToPosition(Start), tb.PlaceToPosition(End)); }
        }

        /// <summary>The position in the text after the last character.</summary>
        internal int To
        {
            get { return Math.Max(tb.PlaceToPosition(Start), tb.PlaceToPosition(End)); }
        }

        internal string Text
        {
            get { return tb.Text.Substring(From, To - From); }
        }

        /// <summary>Takes the colours off the range.</summary>
        public void ClearStyle(StyleIndex styleIndex)
        {
            tb.SetColor(From, To, Color.Empty, false);
            tb.WriteColors();
        }
    }
}
