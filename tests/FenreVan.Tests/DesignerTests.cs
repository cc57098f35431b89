/*
 * Drives the designer through a MainForm supplied by DesignerTestBase, mostly with a project that
 * SaveProject builds from the default template, writes to a .ctx file and leaves for
 * MainForm.OpenProject to load. Tests then call MainForm's public methods or build a designer
 * window and read its child controls. Where a click or double-click would be needed, they invoke
 * private event handlers by reflection. Tests that need real window handles call main.Show first,
 * and Pump lets timers and queued messages run for a set time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FenreVan.Designer;
using FenreVan.Project;
using FenreVan.Project.Components;
using Xunit;

namespace FenreVan.Tests
{
    /// <summary>
    /// The designer's jobs through MainForm's own methods and the designer windows.
    /// </summary>
    public class DesignerTests : DesignerTestBase
    {
        /// <summary>
        /// A saved project: screen "Intro" whose page holds "hello world" on its own line and a
        /// click handler that says hello, and screen "Outro".
        /// </summary>
        private string SaveProject(string path)
        {
            CTProject project = CTProject.Open(Program.DefaultTemplate, true);
            project.Name = "Survey";
            project.Languages.Add(new CTLanguage() { Id = "en-US", IsDefault = true });
            foreach (string id in new[] { "Intro", "Outro" })
            {
                CTScreen screen = new CTScreen() { Id = id };
                project.Screens.Add(screen);
                screen.Html = "<html>\n<head></head>\n<body id=\"" + id + "\">\n<div id=\"content\">\n" + (id == "Intro" ? "hello world\n" : "") + "</div>\n</body>\n</html>";
            }
            project.Screens[0].Events.Add(new CTEvent() { Control = "button1", Type = "click", Handler = "var a = 1;\nalert('hello');", Component = "CTButton" });
            // Saving must succeed first; then the lock is removed and this in-memory copy's temp
            // folder deleted, so only the .ctx file is left for MainForm to open.
            Assert.True(project.SaveAs(path));
            project.removeLock();
            Directory.Delete(project.TempFolder, true);
            return path;
        }

        /// <summary>
        /// Processes queued messages and sleeps in 50 ms steps for ms / 50 rounds: Pump(500) runs
        /// 10 rounds, Pump(120) only 2 (100 ms), and anything under 50 runs none.
        /// </summary>
        private static void Pump(int ms)
        {
            for (int i = 0; i < ms / 50; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void NewProjectOpensTheDefaultTemplateAndRemovesItsFolder()
        {
            // The constructor opens the template into a temp folder of its own, and removeTempDir
            // deletes that folder. A template path with no file behind it leaves templateproject
            // null, and the constructor does not throw.
            NewProjectWindow fm = new NewProjectWindow("New Project (2)", Program.DefaultTemplate);
            Assert.NotNull(fm.templateproject);
            Assert.True(File.Exists(Path.Combine(fm.templateproject.TempFolder, "MasterPage", "MasterPage.html")));
            Assert.Equal("New Project (2)", fm.ProjectName);
            string template = fm.templateproject.TempFolder;
            fm.removeTempDir();
            Assert.False(Directory.Exists(template));
            Assert.Null(new NewProjectWindow("x", Path.Combine(folder, "missing.ctx")).templateproject);
        }

        [Fact]
        public void ProjectIsOpenedSavedClosedAndOpenedAgain()
        {
            string ctx = SaveProject(Path.Combine(folder, "Survey.ctx"));
            Assert.True(main.OpenProject(ctx));
            CTProject project = main.ActiveProject;
            Assert.Equal(new[] { "Intro", "Outro" }, project.Screens.Select(s => s.Id));
            Assert.Same(project.Screens[1], main.GetScreenById("Outro"));

            // Changed is set by hand so SaveProject has something to write. The expected OK result
            // clears it, and the variable must then survive a close that deletes the temp folder
            // and a fresh open from the .ctx.
            project.Variables.Add(new CTVariable() { Name = "age" });
            project.Changed = true;
            Assert.Equal(DialogResult.OK, main.SaveProject(project));
            Assert.False(project.Changed);
            // With nothing unsaved, CloseProject returns Yes, removes the project from
            // main.Projects and deletes its temp folder.
            Assert.Equal(DialogResult.Yes, main.CloseProject(project));
            Assert.Empty(main.Projects);
            Assert.False(Directory.Exists(project.TempFolder));

            Assert.True(main.OpenProject(ctx));
            Assert.Equal("age", main.ActiveProject.Variables.Single().Name);
        }

        [Fact]
        public void OpenedProjectGoesToTheTopOfTheRecentList()
        {
            // Files under the temp folder are left out of the list, so this one is saved in the home folder.
            string outside = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DesignerTests-" + Guid.NewGuid().ToString("N") + ".ctx");
            try
            {
                // An entry for another file is put in first, so the assertions check that the
                // opened project is placed ahead of it, not merely that it is the only entry.
                main.Settings.RecentProjects.Add(new CTRecent() { Name = "Other", Location = "/elsewhere/Other.ctx" });
                main.OpenProject(SaveProject(outside));
                Assert.Equal(outside, main.Settings.RecentProjects[0].Location);
                Assert.Equal("Survey", main.Settings.RecentProjects[0].Name);
            }
            finally
            {
                // The file lies outside the test's folder, which the base class deletes, so it is
                // removed here even when an assertion fails.
                File.Delete(outside);
            }
        }

        [Fact]
        public void FindInProjectsFindsPageLinesAndHandlers()
        {
            main.OpenProject(SaveProject(Path.Combine(folder, "Survey.ctx")));
            var results = main.FindInProjects("HELLO");
            CTSearchResult page = results.Single(r => r.Type == SearchResultType.content);
            Assert.Equal("Intro.html", Path.GetFileName(page.File));
            Assert.Equal(5, page.LineNumber);
            CTSearchResult handler = results.Single(r => r.Type == SearchResultType.project);
            Assert.Equal("Intro_button1_click", handler.File);
            Assert.Equal(2, handler.LineNumber);
        }

        [Fact]
        public void OpenFileOpensTheScreenOfAPageHit()
        {
            main.OpenProject(SaveProject(Path.Combine(folder, "Survey.ctx")));
            CTScreen outro = main.GetScreenById("Outro");
            Assert.Null(outro.ScreenWindow);
            // The path of a page hit under the project's temp Screens folder is enough for
            // OpenFile to find the screen and open its window.
            main.OpenFile(Path.Combine(main.ActiveProject.TempFolder, "Screens", "Outro.html"), 2);
            Assert.NotNull(outro.ScreenWindow);
        }

        [Fact]
        public void SearchWindowListsTheHitsOfTheTextTypedIntoItsBox()
        {
            main.OpenProject(SaveProject(Path.Combine(folder, "Survey.ctx")));
            using (SearchWindow window = new SearchWindow())
            {
                window.Show();
                ToolStrip toolStrip = window.Controls.OfType<ToolStrip>().Single();
                ToolStripTextBox box = toolStrip.Items.OfType<ToolStripTextBox>().Single();
                // The search box must be at least 200 pixels wide once shown. Clicking the strip's
                // item at index 1 runs the search, and the two rows are the page line and the
                // handler found for "hello".
                Assert.True(box.Bounds.Width >= 200);
                box.Text = "hello";
                toolStrip.Items[1].PerformClick();
                Assert.Equal(2, window.Controls.OfType<ListView>().Single().Items.Count);
            }
        }

        [Fact]
        public void FindHitInAScreenBuiltInTheDesignerSelectsItsOwnLine()
        {
            main.Show();
            main.OpenProject(SaveProject(Path.Combine(folder, "Survey.ctx")));
            CTScreen intro = main.GetScreenById("Intro");
            main.OpenScreen(intro);
            for (int i = 0; i < 2; i++)
            {
                // Two labels are inserted into the open screen so that Component2, searched for
                // below, exists in its page.
                intro.ScreenWindow.InsertComponent(new CTLabel() { Parent = intro, Id = intro.GetNewComponentId(), Style = "top:0px;left:0px;position:absolute;" }, false);
            }
            // The code editor is taken now so its selection can still be read after the search
            // window is disposed; the project is saved with the inserted labels before the search
            // runs.
            RichTextBox editor = intro.ScreenWindow.Controls.Find("htmlText", true).Single().Controls.OfType<RichTextBox>().Single();
            main.SaveProject(main.ActiveProject);
            using (SearchWindow window = new SearchWindow())
            {
                window.Show();
                window.Find("Component2");
                ListView hits = window.Controls.OfType<ListView>().Single();
                hits.Items[0].Selected = true;
                // No real double-click is made: the private handler is invoked with the first hit
                // selected, and it must bring up Intro's code editor with the line holding the
                // component's id selected.
                typeof(SearchWindow).GetMethod("listView_DoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { hits, EventArgs.Empty });
            }
            Assert.Contains("id=\"Component2\"", editor.SelectedText);
        }

        [Fact]
        public void EventsWindowListsTheHandlersOfAScreen()
        {
            main.OpenProject(SaveProject(Path.Combine(folder, "Survey.ctx")));
            EventsWindow window = new EventsWindow();
            window.LoadScreen(main.GetScreenById("Intro"));
            ListViewItem row = window.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Single();
            // The row shows screen, control, event type, handler and component, with the handler's
            // line break shown as a space. Loading Outro, which has no handlers, must empty the
            // list, not keep Intro's row.
            Assert.Equal(new[] { "Intro", "button1", "click", "var a = 1; alert('hello');", "CTButton" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            window.LoadScreen(main.GetScreenById("Outro"));
            Assert.Empty(window.Controls.OfType<ListView>().Single().Items);
        }

        [Fact]
        public void RevisionWindowFiltersTheChanges()
        {
            main.OpenProject(SaveProject(Path.Combine(folder, "Survey.ctx")));
            // One change is recorded for a screen and one for a component. Unfiltered, the last
            // top-level node holds both; choosing Component in the first combo box leaves one
            // top-level node whose only child names the component change.
            main.ActiveProject.setRevisionChange(new CTChange(RevisionSender.Screen, RevisionEvent.Change, "Intro", "Zoom"));
            main.ActiveProject.setRevisionChange(new CTChange(RevisionSender.Component, RevisionEvent.Add, "Intro.button1", "CTButton"));
            RevisionWindow window = new RevisionWindow();
            window.LoadRevisions();
            TreeView tree = window.Controls.OfType<TreeView>().Single();
            Assert.Equal(2, tree.Nodes.Cast<TreeNode>().Last().Nodes.Count);

            window.Controls.OfType<ToolStrip>().Single().Items.OfType<ToolStripComboBox>().First().SelectedItem = RevisionSender.Component;
            Assert.Contains("Intro.button1", tree.Nodes.Cast<TreeNode>().Single().Nodes.Cast<TreeNode>().Single().Text);
        }

        [Fact]
        public void PropertyWindowShowsTheSelectionAndNullClearsIt()
        {
            PropertyWindow window = new PropertyWindow();
            CTScreen screen = new CTScreen();
            window.LoadPropertygrid(screen);
            PropertyGrid grid = window.Controls.OfType<PropertyGrid>().Single();
            Assert.Same(screen, grid.SelectedObject);
            window.LoadPropertygrid(null);
            Assert.Null(grid.SelectedObject);
        }

        [Fact]
        public void ScriptWindowWritesEditsBackToTheResourceFile()
        {
            string file = Path.Combine(folder, "script.js");
            File.WriteAllText(file, "var a = 1;");
            // The resource points at a file in the test's folder. Setting Resource loads it, and
            // after half a second of pumping an untouched window must still report no change.
            CTResource resource = new CTResource(file, "Scripts", folder);
            resource.Location = file;
            ScriptWindow window = new ScriptWindow();
            window.Resource = resource;
            Pump(500);
            Assert.False(window.Modified);

            // Replacing the editor's text must reach the file on disk and set Modified within a
            // second of pumped messages, with no save call made.
            window.Controls.OfType<FastColoredTextBoxNS.FastColoredTextBox>().Single().Text = "var b = 2;";
            Pump(1000);
            Assert.Equal("var b = 2;", File.ReadAllText(file));
            Assert.True(window.Modified);
        }

        [Fact]
        public void CodeTabTakesAChangeOfALongLineInAMoment()
        {
            main.Show();
            main.OpenProject(SaveProject(Path.Combine(folder, "Survey.ctx")));
            CTScreen intro = main.GetScreenById("Intro");
            main.OpenScreen(intro);
            // The code editor is opened and given half a second to load before timing starts, so
            // only the change itself is timed. Fifty inputs on one line, from i1 with value 1 to
            // i50 with value 50, replace "hello world", and setting Html must return within 10
            // seconds.
            intro.ScreenWindow.OpenEditor();
            Pump(500);
            string inputs = string.Concat(Enumerable.Range(1, 50).Select(n => "<input id=\"i" + n + "\" value=\"" + n + "\" />"));
            DateTime start = DateTime.Now;
            intro.Html = intro.Html.Replace("hello world", inputs);
            Assert.InRange((DateTime.Now - start).TotalSeconds, 0, 10);
        }

        [Fact]
        public void ScriptingObjectUndoesAndRedoesScreenEdits()
        {
            main.OpenProject(SaveProject(Path.Combine(folder, "Survey.ctx")));
            CTScreen outro = main.GetScreenById("Outro");
            string before = outro.Html;
            outro.Html = before.Replace("<div id=\"content\">", "<div id=\"content\">\nedited");
            // Undo and Redo take the screen id. One Undo must bring back the exact Html from
            // before the single edit, and Redo must apply it again.
            DesignerScriptingObject scripting = new DesignerScriptingObject(main);
            scripting.Undo("Outro");
            Assert.Equal(before, outro.Html);
            scripting.Redo("Outro");
            Assert.Contains("edited", outro.Html);
        }

        [Fact]
        public void ComponentInAContainerIsReadRenamedWithItsRendererAndDeleted()
        {
            main.OpenProject(SaveProject(Path.Combine(folder, "Survey.ctx")));
            CTScreen intro = main.GetScreenById("Intro");
            // the container's role names no component class
            intro.Html = intro.Html.Replace("hello world\n", "<div id=\"Box\" class=\"component Panel\" data-role=\"Panel\"><div id=\"Component1\" class=\"component CTButton\" "
                + "data-role=\"CTButton\" style=\"\"><input type=\"button\" style=\"\" value=\"OK\" /></div></div>\n");
            // The renderer refers to Component1 by id, so renaming the button through its Id
            // property must rewrite the renderer's Control as well. Deleting it must then drop the
            // new id from the page and leave Intro with no components.
            intro.Renderers.Add(new CTEvent() { Control = "Component1", Handler = "return 1;" });

            Assert.Single(intro.Components).Id = "OkButton";
            Assert.Equal("OkButton", intro.Renderers.Single().Control);
            intro.DeleteComponent(Assert.Single(intro.Components));
            Assert.DoesNotContain("OkButton", intro.Html);
            Assert.Empty(intro.Components);
        }

        [Fact]
        public void CancelledTemplateDialogKeepsTheTemplateSettingOfAMissingFile()
        {
            // The default template points at a file that does not exist. A timer cancels the
            // editor's dialog, and EditValue must then return the value it was given.
            main.Settings.DefaultTemplate = Path.Combine(folder, "moved.ctx");
            using (SettingsWindow window = new SettingsWindow())
            {
                window.Show();
                PropertyGrid grid = window.Controls.OfType<PropertyGrid>().Single();
                GridItem item = grid.SelectedGridItem;
                while (item.Parent != null) item = item.Parent;
                // Grid items are searched from the root down two levels, so the property is found
                // under whichever category the grid places it.
                item = item.GridItems.Cast<GridItem>().SelectMany(c => new[] { c }.Concat(c.GridItems.Cast<GridItem>())).First(i => i.Label == "DefaultTemplate");
                System.ComponentModel.ITypeDescriptorContext context = (System.ComponentModel.ITypeDescriptorContext)item;
                System.Drawing.Design.UITypeEditor editor = (System.Drawing.Design.UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(System.Drawing.Design.UITypeEditor));
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 200 };
                // The timer ticks on the UI thread, so it fires inside the modal loop that
                // EditValue enters. It clicks Cancel on the first visible modal form, matching the
                // button text with any access-key ampersand removed.
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                    if (dialog != null) { timer.Stop(); dialog.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).OfType<Button>().First(b => b.Text.Replace("&", "") == "Cancel").PerformClick(); }
                };
                timer.Start();
                Assert.Equal(main.Settings.DefaultTemplate, editor.EditValue(context, context, main.Settings.DefaultTemplate));
                timer.Dispose();
            }
        }

        [Fact]
        public void ScriptEditorOpensACallWithTooFewOrTooManyArgumentsWithNoScreenSelected()
        {
            Assert.True(main.OpenProject(SaveProject(Path.Combine(folder, "Survey.ctx"))));
            // Too few arguments open the simple form with an empty field, too many the advanced
            // editor; a component field is offered without a selected screen.
            foreach (var call in new[] { Tuple.Create("FenreVan.SetVariable(\"v\");", "Advanced", "FenreVan.SetVariable(\"v\", \"\");"),
                Tuple.Create("FenreVan.ShowComponent(\"a\", \"b\");", "Simple", "FenreVan.ShowComponent(\"a\", \"b\");"),
                Tuple.Create("FenreVan.ShowComponent(\"Component1\");", "Advanced", "FenreVan.ShowComponent(\"Component1\");") })
            {
                using (Form form = new Form())
                using (ScriptPropertyEditor editor = new ScriptPropertyEditor())
                {
                    // Each case gives a call, the expected text of the mode button and the
                    // expected value. A button reading Advanced means the simple form is up, and
                    // it is clicked to switch: SetVariable with one argument comes back with an
                    // empty second one, while ShowComponent with only an id comes back unchanged.
                    editor.SetValue(call.Item1);
                    form.Controls.Add(editor);
                    form.Show();
                    Button mode = (Button)editor.Controls.Find("btnAdvanced", true).Single();
                    Assert.Equal(call.Item2, mode.Text);
                    if (mode.Text == "Advanced") mode.PerformClick();
                    Assert.Equal(call.Item3, editor.GetValue());
                }
            }
        }

        [Fact]
        public void HelpDocumentsAreExtractedAsPdf()
        {
            foreach (string doc in new[] { "FenreVan_javascript_API.pdf", "FenreVan_Designer_Tutorial.pdf" })
            {
                string file = main.GetFileFromResources(doc);
                // GetFileFromResources writes each embedded document to a file and returns its
                // path; reading the start as text is enough to check the PDF header.
                Assert.StartsWith("%PDF", File.ReadAllText(file));
            }
        }
    }
}
