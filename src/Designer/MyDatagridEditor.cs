/*
 * Opens the datagrid wizard as a modal dialog for the datagrid whose property is being edited,
 * taken from the grid's context.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using FenreVan.Project.Components;

namespace FenreVan.Designer
{
    /// <summary>
    /// Property grid editor of a datagrid's columns: the DatagridWizard, which changes the
    /// collection itself.
    /// </summary>
    public class MyDatagridEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // context.Instance must be a CTDatagrid; any other instance makes the cast throw.
            using (DatagridWizard wizard = new DatagridWizard((CTDatagrid)context.Instance))
            {
                wizard.StartPosition = FormStartPosition.CenterParent;
                wizard.ShowDialog();
            }
            // The same value comes back whatever the dialog result, since the wizard edits the
            // datagrid's columns directly.
            return value;
        }
    }
}
