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
    }
}
