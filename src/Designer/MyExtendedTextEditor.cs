using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using FenreVan.Project;

namespace FenreVan.Designer
{
    /// <summary>
    /// Property grid editor of a caption: the ExtendedTextEditor, for a component with the
    /// component, otherwise (a screen's name) without one. Cancel keeps the old value.
    /// </summary>
    public class MyExtendedTextEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            CTComponent component = context.Instance as CTComponent;
            using (ExtendedTextEditor editor = component != null ? new ExtendedTextEditor(component, new string[] { context.PropertyDescriptor.Name }) : new ExtendedTextEditor())
            {
                editor.StartPosition = FormStartPosition.CenterParent;
                editor.SetValue(value as string);
                if (editor.ShowDialog() == DialogResult.OK)
                {
                    value = editor.GetValue();
                }
            }
            return value;
        }
    }
}
