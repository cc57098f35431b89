using System;
using System.Collections.Generic;
using System.IO;
using FenreVan.Project;
using Xunit;

namespace FenreVan.Tests
{
    public class WebFilesTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "WebFilesTests-" + Guid.NewGuid().ToString("N"));
        private readonly List<CTProject> projects = new List<CTProject>();

        public void Dispose()
        {
            foreach (CTProject p in projects)
            {
                p.removeLock();
                if (Directory.Exists(p.TempFolder)) Directory.Delete(p.TempFolder, true);
            }
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        /// <summary>
        /// A screen saved by the designer and opened as the runtime (and the designer) opens it: every
        /// file its page references is in the working folder, beside the designer's own pages.
        /// </summary>
        [Fact]
        public void OpenedScreenFindsEveryReferencedFileInTheWorkingFolder()
        {
            string template = Path.Combine(folder, "template");
            Directory.CreateDirectory(template);
            File.WriteAllText(Path.Combine(template, CTProject.ProjectFile), "<Project Name=\"Template\" />");
            CTProject project = CTProject.Create(template);
            projects.Add(project);
            CTScreen screen = new CTScreen() { Parent = project };
            project.Screens.Add(screen);
            screen.Html = "<html><head></head><body id=\"" + screen.Id + "\"><div id=\"content\"></div></body></html>";
            string ctx = Path.Combine(folder, "saved.ctx");
            Assert.True(project.SaveAs(ctx));

            foreach (bool designer in new[] { false, true })
            {
                CTProject opened = CTProject.Open(ctx, designer);
                projects.Add(opened);
                CTScreen page = opened.Screens[0];
                Assert.True(File.Exists(Path.Combine(opened.TempFolder, "Screens", page.Id + ".html")));
                foreach (CTExtension extension in page.Extensions)
                {
                    string file = Path.GetFullPath(Path.Combine(opened.TempFolder, "Screens", extension.Source));
                    Assert.True(File.Exists(file) && new FileInfo(file).Length > 0, extension.Source);
                }
            }
            foreach (string name in new[] { "designer/blank.html", "designer/grid.png", "designer/hruler.png", "designer/vruler.png", "designer/blank.js", "designer/blank.css", "designer/firebug-lite.js" })
                Assert.True(File.Exists(project.GetResourceString(name, true)), name);
        }
    }
}
