using System.Drawing;
using System.Windows.Forms;

namespace FenreVan.Runtime
{
    /// <summary>
    /// Toolbar notice, in debug mode, that a page script reported an error; clicking it shows or
    /// hides the output window.
    /// </summary>
    public class JSAlert : UserControl
    {
        public JSAlert(MainForm mainForm)
        {
            var btnAlert = new Button { Dock = DockStyle.Fill, Text = "Script error", ForeColor = Color.White, BackColor = Color.Firebrick, FlatStyle = FlatStyle.Flat };
            btnAlert.Click += (s, e) => mainForm.ToggleOutputWindow();
            Controls.Add(btnAlert);
            Size = new Size(70, 52);
            MinimumSize = Size;
        }
    }
}
