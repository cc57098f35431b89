/*
 * Checks that saving a project to a .ctx file and opening it again writes working pages into the
 * opened project's temp folder. Each test builds a project from a template folder, adds a screen,
 * saves it with SaveAs and reopens it with CTProject.Open, whose second argument selects designer
 * or runtime mode. The test then reads the generated Screens/<id>.html files. Every project a test
 * creates or opens goes into the shared list, and Dispose releases each project's lock and deletes
 * the folders they leave behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FenreVan.Project;
using Xunit;

namespace FenreVan.Tests
{
    public class WebFilesTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder; the GUID in
        /// "N" format (32 hex digits, no hyphens) keeps runs from colliding.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "WebFilesTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Projects are registered as soon as they exist, so Dispose can clean up after them even
        /// when a later assertion fails.
        /// </summary>
        private readonly List<CTProject> projects = new List<CTProject>();

        public void Dispose()
        {
            foreach (CTProject p in projects)
            {
                // Each project's lock is released first, and only then is its temp folder deleted.
                p.removeLock();
                // Directory.Delete throws when the folder is missing, so the existence checks keep
                // Dispose from failing on a folder that is already gone.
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
            // A one-element project file is the smallest template that CTProject.Create is given
            // here.
            File.WriteAllText(Path.Combine(template, CTProject.ProjectFile), "<Project Name=\"Template\" />");
            CTProject project = CTProject.Create(template);
            projects.Add(project);
            CTScreen screen = new CTScreen() { Parent = project };
            project.Screens.Add(screen);
            // The body id is set to the screen's Id, the same form the renamed-screen test relies
            // on.
            screen.Html = "<html><head></head><body id=\"" + screen.Id + "\"><div id=\"content\"></div></body></html>";
            string ctx = Path.Combine(folder, "saved.ctx");
            Assert.True(project.SaveAs(ctx));

            // The same saved file is opened twice, first for the runtime (false) and then for the
            // designer (true). Both opened copies must produce the page and its extension files.
            foreach (bool designer in new[] { false, true })
            {
                CTProject opened = CTProject.Open(ctx, designer);
                projects.Add(opened);
                CTScreen page = opened.Screens[0];
                Assert.True(File.Exists(Path.Combine(opened.TempFolder, "Screens", page.Id + ".html")));
                foreach (CTExtension extension in page.Extensions)
                {
                    // Extension sources are relative to the Screens folder. GetFullPath resolves
                    // any ".." segments before the file is checked, and passing the source as the
                    // message names the failing extension.
                    string file = Path.GetFullPath(Path.Combine(opened.TempFolder, "Screens", extension.Source));
                    Assert.True(File.Exists(file) && new FileInfo(file).Length > 0, extension.Source);
                }
            }
            // These designer resources are resolved through the original project's
            // GetResourceString with true, and the returned path must exist on disk.
            foreach (string name in new[] { "designer/blank.html", "designer/grid.png", "designer/hruler.png", "designer/vruler.png", "designer/blank.js", "designer/blank.css", "designer/firebug-lite.js" })
                Assert.True(File.Exists(project.GetResourceString(name, true)), name);
        }

        /// <summary>
        /// Opened for the runtime, a screen's page loads its extensions, binds its events and runs its
        /// OnLoad; the screen's Html (what a save writes) stays as the designer made it.
        /// </summary>
        [Fact]
        public void RuntimePageLoadsExtensionsAndBindsEvents()
        {
            string template = Path.Combine(folder, "template");
            Directory.CreateDirectory(template);
            File.WriteAllText(Path.Combine(template, CTProject.ProjectFile), "<Project Name=\"Template\" />");
            CTProject project = CTProject.Create(template);
            projects.Add(project);
            CTScreen screen = new CTScreen() { Parent = project };
            project.Screens.Add(screen);
            screen.Html = "<html><head></head><body id=\"" + screen.Id + "\"><div id=\"content\"><div id=\"Button1\" class=\"component CTButton\" data-role=\"CTButton\">" +
                "<input type=\"button\" value=\"OK\" /></div></div></body></html>";
            // This binds a click handler to the Button1 control; the runtime page is expected to
            // wrap it in a FenreVan_bindEvent call.
            screen.Events.Add(new CTEvent() { Control = "Button1", Type = "click", Handler = "FenreVan.SetVariable('clicked', 'yes');", Component = "CTButton" });
            screen.OnLoad = "FenreVan.SetVariable('loaded', 'yes');";
            string ctx = Path.Combine(folder, "saved.ctx");
            Assert.True(project.SaveAs(ctx));

            CTProject opened = CTProject.Open(ctx, false);
            projects.Add(opened);
            string page = File.ReadAllText(Path.Combine(opened.TempFolder, "Screens", screen.Id + ".html"));
            // Each extension must appear in the page in its own form: a script tag when its Type
            // is "script", otherwise a stylesheet link.
            foreach (CTExtension extension in opened.Screens[0].Extensions)
                Assert.Contains(extension.Type == "script" ? "<script type=\"text/javascript\" src=\"" + extension.Source + "\">" : "<link href=\"" + extension.Source + "\" rel=\"stylesheet\"", page);
            // The expected text has a CRLF between the function header and the handler body, so
            // the generated page must use exactly that line break.
            Assert.Contains("FenreVan_bindEvent(\"Button1\", \"click\", function (event) {\r\nFenreVan.SetVariable('clicked', 'yes');", page);
            Assert.Contains("jQuery(function () {\r\nFenreVan.SetVariable('loaded', 'yes');", page);
            // The binding code exists only in the generated page; the screen's Html stays without
            // it, so saving the project again does not write it back.
            Assert.DoesNotContain("FenreVan_bindEvent", opened.Screens[0].Html);
        }

        /// <summary>
        /// A renamed screen's Html keeps the old body id; its runtime page carries the new one, under
        /// which the page's labels find their texts (components.js translates with document.body.id).
        /// </summary>
        [Fact]
        public void RenamedScreensRuntimePageCarriesItsOwnIdSoItsLabelsFindTheirTexts()
        {
            CTProject project = CTProject.Open(Program.DefaultTemplate, true);
            projects.Add(project);
            CTScreen screen = new CTScreen() { Parent = project };
            project.Screens.Add(screen);
            screen.Html = "<html><head></head><body id=\"" + screen.Id + "\"><div id=\"content\"></div></body></html>";
            // The translation is stored under the screen's old id, before the rename on the next
            // line.
            project.SetComponentTranslation(screen.Id, "Component1", "Gamma");
            screen.Id = "Outro";
            // Opening the default template creates nothing under folder, so the test creates it
            // before SaveAs.
            Directory.CreateDirectory(folder);
            string ctx = Path.Combine(folder, "saved.ctx");
            Assert.True(project.SaveAs(ctx));

            CTProject opened = CTProject.Open(ctx, false);
            projects.Add(opened);
            HtmlAgilityPack.HtmlDocument page = new HtmlAgilityPack.HtmlDocument();
            // The page file is named after the new id "Outro".
            page.Load(Path.Combine(opened.TempFolder, "Screens", "Outro.html"));
            string bodyId = page.DocumentNode.SelectSingleNode("//body").GetAttributeValue("id", "");
            // The translation is looked up by the page's body id. It is found only if that id and
            // the stored translation key both follow the rename.
            Assert.Equal("Gamma", opened.GetComponentTranslation(bodyId, "Component1"));
        }
    }
}
