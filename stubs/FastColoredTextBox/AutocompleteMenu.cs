// Part of the stand-in for FastColoredTextBox (not served on NuGet): the autocomplete drop-down of a text box. While
// the user types, the word before the caret (the characters that match SearchPattern, at least two) is offered to
// every item's Compare; the visible items are listed under the caret. Up and Down choose, Enter, Tab or a double
// click put the chosen item's Text in place of the word, Escape closes the list.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public enum CompareResult
    {
        Hidden,
        Visible
    }

    public class AutocompleteItem
    {
        public AutocompleteItem(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
        public int ImageIndex { get; set; } = -1;

        /// <summary>Whether the item is listed for the word typed so far: by default when its Text starts with it.</summary>
        public virtual CompareResult Compare(string fragmentText)
        {
            return Text.StartsWith(fragmentText, StringComparison.OrdinalIgnoreCase) ? CompareResult.Visible : CompareResult.Hidden;
        }

        public override string ToString()
        {
            return Text;
        }
    }

    public class AutocompleteMenu
    {
        private const int MinFragmentLength = 2;

        private readonly FastColoredTextBox tb;
        private bool typed;
        private int fragmentStart;

        public AutocompleteMenu(FastColoredTextBox tb)
        {
            this.tb = tb;
            SearchPattern = @"[\w\.]";
            Items = new AutocompleteListView();
            Items.Visible = false;
            Items.DoubleClick += (s, e) => InsertSelected();
            tb.Controls.Add(Items);
            tb.Editor.KeyPress += (s, e) => typed = true;
            tb.Editor.TextChanged += Editor_TextChanged;
            tb.Editor.KeyDown += Editor_KeyDown;
            tb.Editor.MouseDown += (s, e) => Items.Visible = false;
        }

        public AutocompleteListView Items { get; private set; }

        public ImageList ImageList
        {
            get { return Items.ImageList; }
            set { Items.ImageList = value; }
        }

        /// <summary>A regular expression that each character of the word before the caret matches.</summary>
        public string SearchPattern { get; set; }

        private void Editor_TextChanged(object sender, EventArgs e)
        {
            if (!typed)
            {
                return;
            }
            typed = false;

            RichTextBox editor = tb.Editor;
            string text = editor.Text;
            int caret = Math.Min(editor.SelectionStart, text.Length);
            Regex regex = new Regex(SearchPattern);
            fragmentStart = caret;
            while (fragmentStart > 0 && regex.IsMatch(text[fragmentStart - 1].ToString()))
            {
                fragmentStart--;
            }
            string fragment = text.Substring(fragmentStart, caret - fragmentStart);

            if (fragment.Length < MinFragmentLength || Items.Filter(fragment) == 0)
            {
                Items.Visible = false;
                return;
            }
            Point p = tb.PointToClient(editor.PointToScreen(editor.GetPositionFromCharIndex(fragmentStart)));
            p.Y += editor.Font.Height + 2;
            if (p.Y + Items.Height > tb.ClientSize.Height)
            {
                p.Y = Math.Max(0, p.Y - editor.Font.Height - 4 - Items.Height);
            }
            p.X = Math.Max(0, Math.Min(p.X, tb.ClientSize.Width - Items.Width));
            Items.Location = p;
            Items.Visible = true;
            Items.BringToFront();
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (!Items.Visible)
            {
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Up:
                    Items.SelectedIndex = Math.Max(0, Items.SelectedIndex - 1);
                    break;
                case Keys.Down:
                    Items.SelectedIndex = Math.Min(Items.Items.Count - 1, Items.SelectedIndex + 1);
                    break;
                case Keys.Enter:
                case Keys.Tab:
                    InsertSelected();
                    break;
                case Keys.Escape:
                    Items.Visible = false;
                    break;
                default:
                    return;
            }
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        /// <summary>Puts the chosen item's Text in place of the word before the caret.</summary>
        private void InsertSelected()
        {
            AutocompleteItem item = Items.SelectedItem as AutocompleteItem;
            Items.Visible = false;
            if (item == null)
            {
                return;
            }
            RichTextBox editor = tb.Editor;
            editor.Select(fragmentStart, Math.Max(0, editor.SelectionStart - fragmentStart));
            editor.SelectedText = item.Text;
            editor.Focus();
        }
    }

    /// <summary>The list of the autocomplete menu: each item with its image from ImageList.</summary>
    public class AutocompleteListView : ListBox
    {
        private List<AutocompleteItem> sourceItems = new List<AutocompleteItem>();

        public AutocompleteListView()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 18;
            IntegralHeight = false;
            TabStop = false;
        }

        public ImageList ImageList { get; set; }

        public void SetAutocompleteItems(IEnumerable<AutocompleteItem> items)
        {
            sourceItems = items.ToList();
        }

        /// <summary>Lists the items that Compare shows for the fragment, selects the first, and returns how many there are.</summary>
        internal int Filter(string fragment)
        {
            BeginUpdate();
            Items.Clear();
            foreach (AutocompleteItem item in sourceItems)
            {
                if (item.Compare(fragment) == CompareResult.Visible)
                {
                    Items.Add(item);
                }
            }
            EndUpdate();
            if (Items.Count > 0)
            {
                SelectedIndex = 0;
            }
            Height = Math.Min(Items.Count * ItemHeight + 4, MaximumSize.Height > 0 ? MaximumSize.Height : 300);
            return Items.Count;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
            {
                return;
            }
            AutocompleteItem item = (AutocompleteItem)Items[e.Index];
            int x = e.Bounds.Left + 2;
            if (ImageList != null && item.ImageIndex >= 0 && item.ImageIndex < ImageList.Images.Count)
            {
                e.Graphics.DrawImage(ImageList.Images[item.ImageIndex], x, e.Bounds.Top + (e.Bounds.Height - ImageList.ImageSize.Height) / 2);
            }
            x += ImageList != null ? ImageList.ImageSize.Width + 4 : 0;
            TextRenderer.DrawText(e.Graphics, item.Text, e.Font, new Point(x, e.Bounds.Top + 2), e.ForeColor);
        }
    }
}
