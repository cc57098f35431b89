using System.Runtime.InteropServices;
using System.Security.Permissions;
using FenreVan.Project;

namespace FenreVan.Designer
{
    /// <summary>
    /// The object the designer's screen preview reaches through window.external.
    /// </summary>
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class DesignerScriptingObject : ScriptingObject
    {
        public DesignerScriptingObject(MainForm designerForm)
        {
            this.designerForm = designerForm;
        }

        /// <summary>
        /// Keeps the component selected in the explorer for Paste.
        /// </summary>
        public void Copy()
        {
            designerForm.clipboard = designerForm.GetSelectedComponent();
        }

        /// <summary>
        /// Inserts a copy of the copied component into the screen, with a new id.
        /// </summary>
        public void Paste(string screenId)
        {
            CTScreen screen = designerForm.GetScreenById(screenId);
            if (designerForm.clipboard == null || screen == null)
            {
                return;
            }
            CTComponent comp = designerForm.clipboard.Duplicate("", true, screen);
            comp.Parent = screen;
            designerForm.OpenScreen(screen);
            screen.ScreenWindow.InsertComponent(comp, false);
        }

        public void Undo(string screenId)
        {
            CTScreen screen = designerForm.GetScreenById(screenId);
            if (screen != null)
            {
                screen.SetPreviousHtml();
            }
        }

        public void Redo(string screenId)
        {
            CTScreen screen = designerForm.GetScreenById(screenId);
            if (screen != null)
            {
                screen.SetNextHtml();
            }
        }

        /// <summary>
        /// The preview reports a clicked component (or the screen, for an empty id): it is selected in the explorer.
        /// </summary>
        public void SelectComponent(string screenId, string componentId)
        {
            CTScreen screen = designerForm.GetScreenById(screenId);
            if (screen == null)
            {
                return;
            }
            CTComponent comp = screen.GetComponentById(componentId);
            designerForm.SelectExplorerNode(comp != null ? comp.ExplorerNode : screen.ExplorerNode);
        }

        /// <summary>
        /// The preview reports a component's style after it was dragged or resized.
        /// </summary>
        public void SetComponentStyle(string screenId, string componentId, string style)
        {
            CTScreen screen = designerForm.GetScreenById(screenId);
            if (screen != null)
            {
                screen.SetStyle(componentId, style);
            }
        }

        /// <summary>
        /// The preview reports where it was right-clicked; the context menu inserts components there.
        /// </summary>
        public void SetClickPosition(string screenId, int x, int y)
        {
            CTScreen screen = designerForm.GetScreenById(screenId);
            if (screen != null && screen.ScreenWindow != null)
            {
                screen.ScreenWindow.clickX = x;
                screen.ScreenWindow.clickY = y;
            }
        }
    }
}
