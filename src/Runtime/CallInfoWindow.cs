/*
 * Shows a dockable tool window, which can float or dock to any edge, holding the call-info screen.
 * While it is open it registers itself as mainForm.CallInfoWindow. On load it passes on the
 * current scripting object if there is one, then shows a screen. On close it clears that
 * reference.
 */
using System;
using System.Windows.Forms;

namespace FenreVan.Runtime
{
   public class CallInfoWindow : ScreenWindow
    {
       public CallInfoWindow(MainForm mainForm) : base(mainForm)
       {
            this.Text ="Call Information";
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)  | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)  | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
       }
       protected override void OnLoad(object sender, EventArgs e)
       {
           mainForm.CallInfoWindow = this;
           OnLoad();
       }

       protected override void OnLoad()
       {
           if (mainForm.CurrentScriptingObject != null)
           {
               this.SetScriptingObject(mainForm.CurrentScriptingObject);

           }
           // With no current screen, the project's DefaultCallInfoScreen is shown; otherwise the
           // screen supplies its own call-info screen.
           var callInfoScreen = (mainForm.CurrentScreen==null) ? mainForm.Project.DefaultCallInfoScreen : mainForm.CurrentScreen.GetCallInfoScreen();
           SetScreen(callInfoScreen);
       }

       protected override void OnFormClosed(object sender, FormClosedEventArgs e)
       {
           // Only the main form's reference is cleared here; nothing else is torn down.
           mainForm.CallInfoWindow = null;
       }
    }
}
