using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FenreVan.Designer
{
    /// <summary>
    /// A ComboBox that, while the user types, lists under itself the entries that match the typed text. A click or
    /// Enter on a suggestion selects that entry; Up and Down move through the suggestions and Escape closes them.
    /// </summary>
    public class SuggestComboBox : ComboBox
    {
        private readonly ListBox suggestBox = new ListBox();

        /// <summary>
        /// The index in Items of each entry listed in suggestBox.
        /// </summary>
        private List<int> suggestedIndexes = new List<int>();

        public SuggestComboBox()
        {
            suggestBox.Visible = false;
            suggestBox.IntegralHeight = false;
            suggestBox.TabStop = false;
            suggestBox.Click += (s, e) => SelectSuggestion();
            SuggestBoxHeight = 96;
        }

        /// <summary>
        /// Gives the text of each entry of Items, in their order. Null takes the displayed text of each entry.
        /// </summary>
        public Func<ObjectCollection, IEnumerable<string>> PropertySelector { get; set; }

        /// <summary>
        /// Whether an entry's text (first argument) matches the typed text (second). Null: the entry contains the
        /// typed text, ignoring case.
        /// </summary>
        public Func<string, string, bool> FilterRule { get; set; }

        /// <summary>
        /// The key the suggestions are sorted by. Null keeps the order of Items.
        /// </summary>
        public Func<string, string> SuggestListOrderRule { get; set; }

        public int SuggestBoxHeight { get; set; }

        /// <summary>
        /// Raised for the user's typing, not for text set by code.
        /// </summary>
        protected override void OnTextUpdate(EventArgs e)
        {
            base.OnTextUpdate(e);

            string typed = Text;
            List<string> texts = (PropertySelector != null ? PropertySelector(Items) : Items.Cast<object>().Select(GetItemText)).ToList();
            Func<string, string, bool> filter = FilterRule ?? ((entry, text) => entry.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            IEnumerable<int> matches = Enumerable.Range(0, texts.Count).Where(i => typed.Length > 0 && filter(texts[i], typed));
            if (SuggestListOrderRule != null)
            {
                matches = matches.OrderBy(i => SuggestListOrderRule(texts[i]));
            }
            suggestedIndexes = matches.ToList();

            Form form = FindForm();
            if (suggestedIndexes.Count == 0 || form == null)
            {
                suggestBox.Visible = false;
                return;
            }
            suggestBox.Items.Clear();
            suggestBox.Items.AddRange(suggestedIndexes.Select(i => texts[i]).ToArray());
            if (suggestBox.Parent != form)
            {
                form.Controls.Add(suggestBox);
            }
            suggestBox.Bounds = new Rectangle(form.PointToClient(Parent.PointToScreen(new Point(Left, Bottom))), new Size(Width, SuggestBoxHeight));
            suggestBox.Visible = true;
            suggestBox.BringToFront();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (suggestBox.Visible)
            {
                switch (e.KeyCode)
                {
                    case Keys.Down:
                        suggestBox.SelectedIndex = Math.Min(suggestBox.Items.Count - 1, suggestBox.SelectedIndex + 1);
                        e.Handled = true;
                        return;
                    case Keys.Up:
                        suggestBox.SelectedIndex = Math.Max(0, suggestBox.SelectedIndex - 1);
                        e.Handled = true;
                        return;
                    case Keys.Enter:
                        SelectSuggestion();
                        e.Handled = true;
                        return;
                    case Keys.Escape:
                        suggestBox.Visible = false;
                        e.Handled = true;
                        return;
                }
            }
            base.OnKeyDown(e);
        }

        private void SelectSuggestion()
        {
            suggestBox.Visible = false;
            if (suggestBox.SelectedIndex >= 0)
            {
                SelectedIndex = suggestedIndexes[suggestBox.SelectedIndex];
            }
            Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                suggestBox.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
