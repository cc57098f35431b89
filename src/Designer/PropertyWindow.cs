using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace FenreVan.Designer
{
    /// <summary>
    /// Docked property grid for whatever the explorers select; null clears it.
    /// </summary>
    public class PropertyWindow : DockContent
    {
        private PropertyGrid propertyGrid;

        public PropertyWindow()
        {
            propertyGrid = new PropertyGrid();
            propertyGrid.Dock = DockStyle.Fill;
            propertyGrid.ToolbarVisible = false;
            Controls.Add(propertyGrid);
            Text = "Properties";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowHint = DockState.DockRight;
        }

        public void LoadPropertygrid(object obj)
        {
            propertyGrid.SelectedObject = obj;
        }

        /// <summary>
        /// Shows the values as they are now, after the selected object changed outside the grid.
        /// </summary>
        public void ReloadPropertygrid()
        {
            propertyGrid.Refresh();
        }
    }
}
