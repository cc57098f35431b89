using System;
using System.IO;
using System.Linq;
using FenreVan.Designer;
using FenreVan.Project;

namespace FenreVan.Tests
{
    /// <summary>
    /// A designer MainForm with default settings and a folder of the test's own; what the test
    /// opened is closed unsaved and the folder removed afterwards.
    /// </summary>
    public abstract class DesignerTestBase : IDisposable
    {
        protected readonly string folder;
        protected readonly MainForm main;

        protected DesignerTestBase()
        {
            folder = Path.Combine(Path.GetTempPath(), GetType().Name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            main = new MainForm(new string[0]);
            main.Settings = new CTSettings();
        }

        public void Dispose()
        {
            foreach (CTProject p in main.Projects.ToList())
            {
                p.Changed = false;
                // A message box from a failed close is answered, so the test's own failure is reported.
                ExplorerTests.WhileModal(() => main.CloseProject(p), box => box.Close());
            }
            // A shown designer's windows would take later tests' calls through MainForm.Current: a new one takes its place.
            if (main.Visible) new MainForm(new string[0]);
            main.Dispose();
            Directory.Delete(folder, true);
        }
    }
}
