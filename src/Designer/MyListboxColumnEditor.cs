using System;
using System.ComponentModel;

namespace FenreVan.Designer
{
    /// <summary>
    /// Property grid editor of a listbox's columns: one column a line in the dialog, kept in the
    /// property separated by commas. Empty lines are dropped.
    /// </summary>
    public class MyListboxColumnEditor : MyTextEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            string text = ShowTextDialog(context.PropertyDescriptor.DisplayName, (value as string ?? "").Replace(",", Environment.NewLine));
            if (text == null)
            {
                return value;
            }
            return string.Join(",", text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
