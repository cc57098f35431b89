/*
 * Shows the main form's current Settings object in an alphabetical property grid, bound at load,
 * so grid edits change that object directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace FenreVan.Designer
{
    public partial class SettingsWindow : Form
    {
        public SettingsWindow()
        {
            InitializeComponent();
        }

        private void SettingsWindow_Load(object sender, EventArgs e)
        {
            propertyGridSettings.SelectedObject = MainForm.Current.Settings;
        }



    }
}
