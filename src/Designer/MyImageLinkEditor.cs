using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using FenreVan.Project;

namespace FenreVan.Designer
{
    /// <summary>
    /// Property grid editor of an image's location: the ImageWizard, which gives the link on OK.
    /// Cancel keeps the old value.
    /// </summary>
    public class MyImageLinkEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (ImageWizard wizard = new ImageWizard((CTComponent)context.Instance))
            {
                wizard.StartPosition = FormStartPosition.CenterParent;
                if (wizard.ShowDialog() == DialogResult.OK)
                {
                    value = wizard.imagelink;
                }
            }
            return value;
        }
    }
}
