using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using FenreVan.Designer;
using Xunit;

namespace FenreVan.Tests
{
    public class EditorTests
    {
        /// <summary>
        /// The colour that the code editor shows for the first character of part in its text.
        /// </summary>
        private static int ColorOf(FastColoredTextBox tb, string part, int from = 0)
        {
            RichTextBox editor = tb.Controls.OfType<RichTextBox>().Single();
            editor.Select(tb.Text.IndexOf(part, from, StringComparison.Ordinal), 1);
            return editor.SelectionColor.ToArgb();
        }

        [Fact]
        public void HtmlHighlightingColoursTagsAttributesAndComments()
        {
            FastColoredTextBox tb = new FastColoredTextBox();
            tb.Text = "<!-- <b>old</b> -->\n<div id=\"x\">text</div>";
            tb.SyntaxHighlighter.HTMLSyntaxHighlight(tb.Range);

            int plain = ColorOf(tb, "text");
            int comment = ColorOf(tb, "old");
            Assert.NotEqual(plain, comment);
            Assert.Equal(comment, ColorOf(tb, "b>"));
            Assert.NotEqual(plain, ColorOf(tb, "div"));
            Assert.NotEqual(plain, ColorOf(tb, "id"));
            Assert.NotEqual(plain, ColorOf(tb, "\"x\""));
            Assert.NotEqual(ColorOf(tb, "div"), ColorOf(tb, "id"));
        }

        [Fact]
        public void ScriptHighlightingColoursKeywordsButNotInStringsOrComments()
        {
            FastColoredTextBox tb = new FastColoredTextBox();
            tb.Text = "if (a) { s = \"if\"; } // if";
            tb.SyntaxHighlighter.JScriptSyntaxHighlight(tb.Range);

            int keyword = ColorOf(tb, "if");
            Assert.NotEqual(ColorOf(tb, "a"), keyword);
            Assert.NotEqual(keyword, ColorOf(tb, "\"if\""));
            Assert.Equal(ColorOf(tb, "\"if\""), ColorOf(tb, "if", 14));
            Assert.NotEqual(keyword, ColorOf(tb, "if", 20));
            Assert.Equal(ColorOf(tb, "//"), ColorOf(tb, "if", 20));
        }

        [Fact]
        public void CompilerReportsBrokenScriptOnly()
        {
            using (JavaScriptCompiler c = new JavaScriptCompiler())
            {
                c.Compile("FenreVan.PlaySound(\"a.wav\");");
                Assert.False(c.HasErrors);

                c.Compile("if(^)\n{\n;\n}");
                Assert.True(c.HasErrors);
                Assert.Contains("Line 1", c.ErrorMessage);

                c.Compile("var x = 1;");
                Assert.False(c.HasErrors);
                Assert.Null(c.ErrorMessage);
            }
        }

        private class EditedTree : TreeViewLE
        {
            public void EndEdit(NodeLabelEditEventArgs e)
            {
                OnAfterLabelEdit(e);
            }
        }

        [Fact]
        public void TreeLabelEditIsCancelledWhenValidationCancels()
        {
            using (Form form = new Form())
            {
                EditedTree tree = new EditedTree() { LabelEdit = true };
                form.Controls.Add(tree);
                form.Show();
                TreeNode node = tree.Nodes.Add("Screen1");
                string after = null;
                tree.AfterLabelEdit += (s, e) => after = e.Label;
                tree.ValidateLabelEdit += (s, e) => e.Cancel = e.Label.Trim() == "";

                node.BeginEdit();
                NodeLabelEditEventArgs blank = new NodeLabelEditEventArgs(node, "  ");
                tree.EndEdit(blank);
                Assert.True(blank.CancelEdit);
                Assert.Null(after);

                node.BeginEdit();
                NodeLabelEditEventArgs named = new NodeLabelEditEventArgs(node, "Intro");
                tree.EndEdit(named);
                Assert.False(named.CancelEdit);
                Assert.Equal("Intro", after);
            }
        }

        private class TypedCombo : SuggestComboBox
        {
            public void Type(string text)
            {
                Text = text;
                OnTextUpdate(EventArgs.Empty);
            }
        }

        [Fact]
        public void SuggestionsListTheEntriesMatchingWhatIsTyped()
        {
            using (Form form = new Form())
            {
                TypedCombo combo = new TypedCombo();
                combo.Items.AddRange(new object[] { "Telephony", "   PlaySound", "   Hangup", "   PlayFile" });
                form.Controls.Add(combo);
                form.Show();

                combo.Type("play");
                ListBox suggestions = form.Controls.OfType<ListBox>().Single();
                Assert.True(suggestions.Visible);
                Assert.Equal(new[] { "   PlaySound", "   PlayFile" }, suggestions.Items.Cast<string>());

                combo.FilterRule = (entry, typed) => entry.Trim().StartsWith(typed, StringComparison.OrdinalIgnoreCase);
                combo.Type("h");
                Assert.Equal(new[] { "   Hangup" }, suggestions.Items.Cast<string>());

                combo.Type("xyz");
                Assert.False(suggestions.Visible);
            }
        }
    }
}
