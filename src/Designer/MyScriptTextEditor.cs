using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace FenreVan.Designer
{
    /// <summary>
    /// Property grid editor of an event's script: the ScriptPropertyEditor in a dialog, whose own
    /// OK and Cancel buttons close it. Cancel keeps the old value.
    /// </summary>
    public class MyScriptTextEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (Form form = new Form())
            using (ScriptPropertyEditor editor = new ScriptPropertyEditor())
            {
                form.Text = context.PropertyDescriptor.DisplayName;
                form.ClientSize = editor.Size;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                editor.Dock = DockStyle.Fill;
                // Set before the dialog shows: the editor's Load opens simple mode for a given text.
                editor.SetValue(value as string);
                form.Controls.Add(editor);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    value = editor.GetValue();
                }
            }
            return value;
        }
    }
}
