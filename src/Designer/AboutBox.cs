/*
 * Shows a fixed-size dialog with the name and version of the assembly that holds this code, read
 * through reflection.
 */
using System.Reflection;
using System.Windows.Forms;

namespace FenreVan.Designer
{
    /// <summary>
    /// Help ▸ About: the program's name and version.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            AssemblyName assembly = Assembly.GetExecutingAssembly().GetName();
            Text = "About " + assembly.Name;
            ClientSize = new System.Drawing.Size(300, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            Controls.Add(new Label() { Text = assembly.Name + " Designer\nVersion " + assembly.Version, Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(276, 50) });
            Button buttonOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(213, 75) };
            Controls.Add(buttonOK);
            // The one button is both accept and cancel button, so Enter and Escape both close the
            // dialog with OK.
            AcceptButton = buttonOK;
            CancelButton = buttonOK;
        }
    }
}
