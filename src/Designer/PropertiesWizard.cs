/*
 * Edits a chosen subset of a component's properties. Each property is looked up by name through
 * TypeDescriptor, so display names and type converters apply. Each one gets a label and a text box
 * holding its current value as text, recorded in fields. The OK click converts each text back with
 * the property's converter and sets it on the component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FenreVan.Project;

namespace FenreVan.Designer
{
    /// <summary>
    /// Edits just the named properties of a component, a text box for each under its display
    /// name. OK writes them all to the component.
    /// </summary>
    public class PropertiesWizard : Form
    {
        private CTComponent component;
        /// <summary>
        /// Keyed by descriptor, so a name listed twice makes Add throw.
        /// </summary>
        private Dictionary<PropertyDescriptor, TextBox> fields = new Dictionary<PropertyDescriptor, TextBox>();

        public PropertiesWizard(CTComponent component, string[] propertyNames)
        {
            this.component = component;

            Text = component.ToolboxCaption + " " + component.Id;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;

            int y = 12;
            foreach (string name in propertyNames)
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(component)[name];
                // A null value shows as an empty box.
                TextBox field = new TextBox() { Text = Convert.ToString(property.GetValue(component)), Location = new Point(110, y), Width = 250 };
                Controls.Add(new Label() { Text = property.DisplayName + ":", Location = new Point(12, y + 3), Width = 95 });
                Controls.Add(field);
                fields.Add(property, field);
                // Rows are 30 pixels apart. With three names, y ends at 102, the client area is
                // 138 high and the buttons sit at 108.
                y += 30;
            }
            ClientSize = new Size(372, y + 36);

            Button btnOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(204, y + 6) };
            Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(285, y + 6) };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (KeyValuePair<PropertyDescriptor, TextBox> field in fields)
            {
                // Text the converter cannot parse, such as "abc" for an integer, throws.
                // Properties are set in dictionary order, so any set before the throw keep their
                // new values.
                field.Key.SetValue(component, field.Key.Converter.ConvertFromString(field.Value.Text));
            }
        }
    }
}
