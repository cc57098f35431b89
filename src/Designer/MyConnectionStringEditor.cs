/*
 * A property grid editor that opens a modal dialog for editing a string value in a multi-line text
 * box. EditValue builds a new form on each call, returns the typed text on OK and the value it was
 * given on Cancel or when the window is closed, and disposes the form before returning.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace FenreVan.Designer
{
    /// <summary>
    /// Settings grid editor of the connection string to the FenreVan database: a dialog with the
    /// string in a text box. Cancel keeps the old value.
    /// </summary>
    public class MyConnectionStringEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show a button beside the value that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (Form form = new Form())
            {
                form.Text = "Connection string";
                form.ClientSize = new System.Drawing.Size(460, 130);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                // A value that is not a string shows as an empty box; clicking OK then returns a
                // string, possibly empty, in place of the old value.
                TextBox textBox = new TextBox() { Multiline = true, ScrollBars = ScrollBars.Vertical, Text = value as string, Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(440, 80) };
                Button buttonOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(294, 98) };
                Button buttonCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(375, 98) };
                form.Controls.AddRange(new Control[] { textBox, buttonOK, buttonCancel });
                form.AcceptButton = buttonOK;
                form.CancelButton = buttonCancel;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    value = textBox.Text;
                }
            }
            return value;
        }
    }
}
