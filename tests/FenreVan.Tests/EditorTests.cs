/*
 * Tests editor controls on their own, with no MainForm: the script compiler, the tree view's label
 * validation and the suggesting combo box. Subclasses expose protected On methods, so a test can
 * raise an end of edit or a text update as the user would. The controls sit on a shown form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FenreVan.Designer;
using Xunit;

namespace FenreVan.Tests
{
    public class EditorTests
    {
        [Fact]
        public void CompilerReportsBrokenScriptOnly()
        {
            // One compiler is reused: each Compile resets its state, so a valid script after a
            // broken one clears HasErrors and sets ErrorMessage back to null.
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
                // A label that is blank after trimming is cancelled, so the two-space edit sets
                // CancelEdit and AfterLabelEdit is never raised, while "Intro" passes through.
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

                // Lowercase "play" finds both Play entries, so the default matching ignores case.
                // The entries keep their leading spaces, and the list is a ListBox added to the
                // form itself.
                combo.Type("play");
                ListBox suggestions = form.Controls.OfType<ListBox>().Single();
                Assert.True(suggestions.Visible);
                Assert.Equal(new[] { "   PlaySound", "   PlayFile" }, suggestions.Items.Cast<string>());

                // The custom rule trims an entry and tests its start, so "h" matches Hangup only:
                // Telephony starts with T.
                combo.FilterRule = (entry, typed) => entry.Trim().StartsWith(typed, StringComparison.OrdinalIgnoreCase);
                combo.Type("h");
                Assert.Equal(new[] { "   Hangup" }, suggestions.Items.Cast<string>());

                // When nothing matches, the list is hidden.
                combo.Type("xyz");
                Assert.False(suggestions.Visible);
            }
        }
    }
}
