/*
 * Lets a property grid edit a string property in a modal dialog with a multi-line text box.
 * GetEditStyle reports Modal, so the grid calls EditValue. EditValue opens ShowTextDialog, titled
 * with the property's display name, and returns either the edited text or the untouched value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace FenreVan.Designer
{
    /// <summary>
    /// Property grid editor of a multi-line text: a dialog with the text in a text box. Cancel
    /// keeps the old value.
    /// </summary>
    public class MyTextEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A value that is not a string arrives as null and opens an empty box.
            string text = ShowTextDialog(context.PropertyDescriptor.DisplayName, value as string);
            // Cancel yields null, so the old value is returned and the grid sees no change.
            return text ?? value;
        }

        /// <summary>
        /// Returns the edited text on OK and null on Cancel.
        /// </summary>
        protected static string ShowTextDialog(string title, string text)
        {
            using (Form form = new Form())
            {
                form.Text = title;
                form.ClientSize = new Size(460, 300);
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                TextBox textBox = new TextBox() { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Both, WordWrap = false, Text = text, Dock = DockStyle.Fill };
                FlowLayoutPanel panel = new FlowLayoutPanel() { Height = 34, Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft };
                Button buttonOK = new Button() { Text = "OK", DialogResult = DialogResult.OK };
                Button buttonCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
                // Right-to-left flow puts the first control at the right edge, so Cancel sits
                // rightmost with OK to its left.
                panel.Controls.AddRange(new Control[] { buttonCancel, buttonOK });
                form.Controls.AddRange(new Control[] { textBox, panel });
                form.CancelButton = buttonCancel;
                // Closing by the title bar also gives Cancel, and so null. The text is read before
                // the using block disposes the form.
                return form.ShowDialog() == DialogResult.OK ? textBox.Text : null;
            }
        }
    }
}
