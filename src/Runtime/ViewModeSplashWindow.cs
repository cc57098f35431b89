/*
 * Shows a splash window with a single status label. SetMessage replaces the label's text and must
 * run on the window's own thread.
 */
using System.Windows.Forms;

namespace FenreVan.Runtime
{
    public partial class ViewModeSplashWindow : Form
    {
        public ViewModeSplashWindow()
        {
            InitializeComponent();
        }
        public void SetMessage(string msg)
        {
            lblStatus.Text = msg;
        }
    }
}
