using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using FenreVan.Project;

namespace FenreVan.Designer
{
    /// <summary>
    /// Property grid editor of the items of a checkbox group, radio group or listbox: the
    /// GroupWizardEx, which changes the collection itself.
    /// </summary>
    public class MyGroupCollectionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (GroupWizardEx wizard = new GroupWizardEx((CTComponent)context.Instance))
            {
                wizard.StartPosition = FormStartPosition.CenterParent;
                wizard.ShowDialog();
            }
            return value;
        }
    }
}
