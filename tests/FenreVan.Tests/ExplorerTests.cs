/*
 * Drives a shown designer's explorer, variables and multi-language windows, reaching their private
 * fields and handlers by reflection. OpenProject builds a project whose screen Intro is named in
 * two languages, saves it to the test's folder and opens it through MainForm, so each test works
 * on a project MainForm owns. Dialogs raised by a click or a close are answered by WhileModal,
 * whose timer ticks inside the dialog's own message loop. Export finds the workbook it writes by
 * write time, and All flattens a control tree to reach nested controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenreVan.Designer;
using FenreVan.Project;
using FenreVan.Project.Components;
using OfficeOpenXml;
using Xunit;

namespace FenreVan.Tests
{
    /// <summary>
    /// The explorer's jobs in a shown designer: translations to Excel and back, a component
    /// inserted into a screen, a screen renamed or deleted, a script resource saved and deleted,
    /// the image wizard of an inserted image; variables in the variables grid, a text typed into
    /// the multi-language grid.
    /// </summary>
    public class ExplorerTests : DesignerTestBase
    {
        /// <summary>Opens a saved project with screen "Intro", named in en-US and nl-NL.</summary>
        private CTProject OpenProject()
        {
            // nl-NL is added as a second language next to the template's, and Intro's ScreenName
            // gets one text in each language, giving an export two language columns.
            CTProject project = CTProject.Open(Program.DefaultTemplate, true);
            project.Languages.Add(new CTLanguage() { Id = "nl-NL" });
            CTScreen screen = new CTScreen() { Id = "Intro" };
            project.Screens.Add(screen);
            screen.Html = "<html>\n<head></head>\n<body id=\"Intro\">\n<div id=\"content\">\n</div>\n</body>\n</html>";
            project.Translations.Add(new CTTranslation() { Screen = "Intro", Selector = "ScreenName", Language = "en-US", Val = "Welcome" });
            project.Translations.Add(new CTTranslation() { Screen = "Intro", Selector = "ScreenName", Language = "nl-NL", Val = "Welkom" });
            string ctx = Path.Combine(folder, "Survey.ctx");
            // The file is saved, the lock removed and the temp folder deleted before MainForm
            // opens the .ctx, so the returned project is MainForm's own and not this in-memory
            // copy.
            Assert.True(project.SaveAs(ctx));
            project.removeLock();
            Directory.Delete(project.TempFolder, true);
            Assert.True(main.OpenProject(ctx));
            return main.ActiveProject;
        }

        private static IEnumerable<Control> All(Control control)
        {
            // Depth first, each child comes before its own descendants, so a dialog's controls are
            // found however deeply panels nest them.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private static object Field(object o, string name)
        {
            // Reads a non-public instance field declared on the object's own type. With a wrong
            // name, GetField returns null and the GetValue call throws.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Runs open, which shows a modal dialog, and answers the dialog once it is up.</summary>
        internal static void WhileModal(Action open, Action<Form> answer)
        {
            // A Windows Forms timer ticks on the UI thread, so it fires only while open pumps
            // messages, as a modal dialog's loop does.
            Timer timer = new Timer() { Interval = 200 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                // The timer stops on the first tick that finds a visible modal form, or after 50
                // ticks without one, about 10 seconds at 200 ms. Ticks are counted only while no
                // dialog is up, and answer runs once.
                if (dialog != null || ++ticks > 50) timer.Stop();
                if (dialog != null) answer(dialog);
            };
            timer.Start();
            // When open returns, the timer is disposed, whether or not a dialog came up.
            open();
            timer.Dispose();
        }

        /// <summary>Exports the active project's translations and returns the workbook written.</summary>
        private FileInfo Export()
        {
            // The start is taken one second early, so a workbook whose write time falls just
            // before the click is still found.
            DateTime start = DateTime.Now.AddSeconds(-1);
            // The workbook is then opened with the program registered for .xlsx; without one a message box tells so.
            WhileModal(() => ((ToolStripMenuItem)Field(Field(main, "scriptExplorer"), "exportTranslationsToolStripMenuItem")).PerformClick(), box => box.Close());
            // Of the temp folder's .xlsx files written since then, the newest is taken; with none,
            // Last throws.
            return new DirectoryInfo(Path.GetTempPath()).GetFiles("*.xlsx").Where(f => f.LastWriteTime >= start).OrderBy(f => f.LastWriteTime).Last();
        }

        [Fact]
        public void TranslationsGoToExcelAndAnEditedTextComesBack()
        {
            main.Show();
            CTProject project = OpenProject();
            ScriptExplorer explorer = (ScriptExplorer)Field(main, "scriptExplorer");
            FileInfo exported = Export();
            string edited = Path.Combine(folder, "edited.xlsx");
            using (ExcelPackage package = new ExcelPackage(exported))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets[1];
                // Row 1 holds two empty heading cells and then one column per language. Each
                // translation row holds screen, selector and the text in each language, so cell
                // (2, 4) is Intro's nl-NL name.
                Assert.Equal(new object[] { null, null, "en-US", "nl-NL" }, Enumerable.Range(1, 4).Select(c => sheet.Cells[1, c].Value));
                Assert.Equal(new object[] { "Intro", "ScreenName", "Welcome", "Welkom" }, Enumerable.Range(1, 4).Select(c => sheet.Cells[2, c].Value));
                // The edited workbook is saved under a new name in the test's folder, so the
                // exported file is left as written.
                sheet.Cells[2, 4].Value = "Hartelijk welkom";
                package.SaveAs(new FileInfo(edited));
            }

            WhileModal(() => ((ToolStripMenuItem)Field(explorer, "importTranslationsToolStripMenuItem")).PerformClick(), dialog =>
            {
                // The file dialog goes to the workbook's folder first: the one it starts in (the desktop) may not exist.
                ComboBox name = All(dialog).OfType<ComboBox>().Where(c => c.DropDownStyle == ComboBoxStyle.DropDown).OrderBy(c => c.Top).Last();
                Button open = All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open");
                name.Text = folder;
                open.PerformClick();
                name.Text = edited;
                open.PerformClick();
            });
            // The import changed only the nl-NL text; the en-US text is as before.
            Assert.Equal("Hartelijk welkom", project.GetComponentTranslation("Intro", "ScreenName", "nl-NL"));
            Assert.Equal("Welcome", project.GetComponentTranslation("Intro", "ScreenName", "en-US"));
        }

        /// <summary>The variables grid of the shown designer, bound to the project's variables.</summary>
        private DataGridView VariablesGrid(CTProject project)
        {
            VariablesWindow window = (VariablesWindow)Field(main, "variablesWindow");
            // LoadProject binds the window to the given project's variables; the single
            // DataGridView among its descendants is that grid.
            window.LoadProject(project);
            return All(window).OfType<DataGridView>().Single();
        }

        [Fact]
        public void VariableTypeIsChosenInTheGridAndShownByItsDescription()
        {
            main.Show();
            CTProject project = OpenProject();
            project.Variables.Add(new CTVariable() { Name = "orderCount" });
            project.Variables.Add(new CTVariable() { Name = "total", VariableType = 12 });
            DataGridView grid = VariablesGrid(project);
            // Column 2 is the type column, where list index 4 gives VariableType 10, which the
            // grid formats as "array(String)".
            grid.CurrentCell = grid[2, 0];
            grid.BeginEdit(false);
            ((ComboBox)grid.EditingControl).SelectedIndex = 4;
            Assert.True(grid.EndEdit());
            // Opening the next row's list and leaving it keeps that row's type.
            grid.CurrentCell = grid[2, 1];
            grid.BeginEdit(false);
            Assert.True(grid.EndEdit());
            // orderCount takes 10 from the choice, and total keeps the 12 it was given.
            Assert.Equal(new[] { 10, 12 }, project.Variables.Select(v => v.VariableType));
            Assert.Equal("array(String)", grid[2, 0].FormattedValue);
        }

        [Fact]
        public void ANameTypedIntoTheNewRowAddsOneVariableAndADeleteRemovesIt()
        {
            main.Show();
            CTProject project = OpenProject();
            DataGridView grid = VariablesGrid(project);
            grid.CurrentCell = grid[1, grid.NewRowIndex];
            // Column 1 of the new row takes the name. The committed edit adds one variable, and
            // the grid then has that row plus its new row, two in all.
            grid.BeginEdit(true);
            grid.EditingControl.Text = "orderCount";
            Assert.True(grid.EndEdit());
            // DoEvents lets queued grid work run before the project's list is checked.
            Application.DoEvents();
            Assert.Equal("orderCount", project.Variables.Single().Name);
            Assert.Equal(2, grid.Rows.Count);
            ((BindingSource)grid.DataSource).RemoveAt(0);
            // The grid's data source is a BindingSource over the project's variables, so removing
            // its first item empties project.Variables.
            Assert.Empty(project.Variables);
        }

        [Fact]
        public void TheTemplatesTextsAreDuplicatedWithTheirScreenAndKeptWhenALanguageIsAdded()
        {
            main.Show();
            MultiLanguageWindow window = (MultiLanguageWindow)Field(main, "multiLanguageWindow");
            window.Show();
            string ctx = Path.Combine(folder, "Blank.ctx");
            // A plain copy of the template is opened, so NewScreen makes the project's only
            // screen.
            File.Copy(Program.DefaultTemplate, ctx);
            Assert.True(main.OpenProject(ctx));
            CTProject project = main.ActiveProject;
            ScriptExplorer explorer = (ScriptExplorer)Field(main, "scriptExplorer");
            explorer.NewScreen();
            CTScreen screen = project.Screens.Single();
            List<CTLabel> labels = new List<CTLabel>();
            foreach (string text in new[] { "First", "Second" })
            {
                CTLabel label = new CTLabel() { Parent = screen, Id = screen.GetNewComponentId(), Style = "top:0px;left:0px;position:absolute;" };
                screen.ScreenWindow.InsertComponent(label, false);
                // Each text is set after its label is in the page. The duplicate must then hold
                // the same default texts under its own screen id, in insertion order.
                label.TranslatedLabel = text;
                labels.Add(label);
            }
            explorer.DuplicateScreen(screen);
            CTScreen copy = project.Screens.Last();
            Assert.Equal(new[] { "First", "Second" }, labels.Select(l => project.GetDefaultComponentTranslation(copy.Id, l.Id)));

            // Adding nl-NL must leave the labels' texts as they were.
            project.Languages.Add(new CTLanguage() { Id = "nl-NL" });
            Assert.Equal(new[] { "First", "Second" }, labels.Select(l => l.TranslatedLabel));
            DataGridView grid = All(window).OfType<DataGridView>().Single();
            // The grid shows the copy's texts, one line a component.
            grid.CurrentCell = grid[2, 0];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "Eerste";
            // The user presses Enter; an error would come up as a message box.
            Message enter = Message.Create(grid.EditingControl.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
            string error = null;
            // WhileModal records the text of any message box and closes it, so an error fails the
            // assertion without blocking the test.
            WhileModal(() => grid.EditingControl.PreProcessMessage(ref enter), box => { error = box.Text; box.Close(); });
            Assert.Null(error);
            // The edit went to the copy's first component, Component1, and was stored under nl-NL.
            Assert.Equal("Eerste", project.GetComponentTranslation(copy.Id, "Component1", "nl-NL"));
            using (ExcelPackage package = new ExcelPackage(Export()))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets[1];
                // Rows 2 to the last are read four cells each: with the last row at 4, Range(2, 3)
                // gives rows 2, 3 and 4. One of them must pair the copy's Component1 with its
                // en-US and nl-NL texts.
                Assert.Contains(new object[] { copy.Id, "Component1", "First", "Eerste" }, Enumerable.Range(2, sheet.Dimension.End.Row - 1).Select(r => Enumerable.Range(1, 4).Select(c => sheet.Cells[r, c].Value).ToArray()));
            }
        }

        [Fact]
        public void InsertedComponentAndRenamedScreenShowInTheExplorerAndTheScreenWindow()
        {
            main.Show();
            OpenProject();
            CTScreen intro = main.GetScreenById("Intro");
            main.OpenScreen(intro);
            CTLabel label = new CTLabel() { Parent = intro, Id = intro.GetNewComponentId(), Style = "top:0px;left:0px;position:absolute;" };
            // After insertion, the label is the screen's only node in the explorer and is
            // selected, and its id appears in the screen window's code editor.
            intro.ScreenWindow.InsertComponent(label, false);

            TreeNode node = intro.ExplorerNode.Nodes.Cast<TreeNode>().Single();
            Assert.Equal(label.Id, ((CTComponent)node.Tag).Id);
            Assert.True(node.IsSelected);
            Assert.Contains("id=\"" + label.Id + "\"", All(intro.ScreenWindow).OfType<FastColoredTextBoxNS.FastColoredTextBox>().Single().Text);

            MultiLanguageWindow window = (MultiLanguageWindow)Field(main, "multiLanguageWindow");
            window.Show();
            // The multi-language window is shown and Intro selected before the rename, so the grid
            // holds Intro's lines when Id changes.
            main.SelectExplorerNode(intro.ExplorerNode);
            intro.Id = "Start";
            // The grid's lines give new texts their screen id.
            Assert.All((IEnumerable<CTTranslationLine>)Field(window, "translationLines"), l => Assert.Equal("Start", l.Screen));
            // A trailing * that the window title may carry is trimmed before comparing; the
            // explorer node's text only has to start with the new id.
            Assert.Equal("Start", intro.ScreenWindow.Text.TrimEnd('*'));
            Assert.StartsWith("Start", intro.ExplorerNode.Text);
        }

        [Fact]
        public void DeletedScreenLeavesTheExplorerAndClosingAsksToSaveIt()
        {
            main.Show();
            CTProject project = OpenProject();
            CTScreen intro = project.Screens.Single();
            // Selecting the node loads Intro into the property grid, so the check after the delete
            // shows that the grid let go of it.
            main.SelectExplorerNode(intro.ExplorerNode);
            PropertyGrid properties = All((Control)Field(main, "propertyWindow")).OfType<PropertyGrid>().Single();
            Assert.Same(intro, properties.SelectedObject);
            ((ToolStripMenuItem)Field(Field(main, "scriptExplorer"), "deleteScreenToolStripMenuItem")).PerformClick();
            Assert.Empty(project.Screens);
            Assert.Empty(project.ExplorerNode.Nodes);
            Assert.NotSame(intro, properties.SelectedObject);
            // The project node ends with * for its unsaved change. Answering Yes to the close
            // saves it, and reopening the .ctx from project.Source shows the screen is gone from
            // the file.
            Assert.EndsWith("*", project.ExplorerNode.Text);
            WhileModal(() => main.CloseProject(project), box => All(box).OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick());
            Assert.True(main.OpenProject(project.Source));
            Assert.Empty(main.ActiveProject.Screens);
        }

        [Fact]
        public void ADeletedScreensTextsGoWithItSoTheScreenAddedUnderItsIdStartsWithoutThem()
        {
            main.Show();
            MultiLanguageWindow window = (MultiLanguageWindow)Field(main, "multiLanguageWindow");
            window.Show();
            CTProject project = OpenProject();
            ScriptExplorer explorer = (ScriptExplorer)Field(main, "scriptExplorer");
            explorer.NewScreen();
            // Both languages get a Component1 text under the new screen's id, though no component
            // with that id exists yet.
            CTScreen old = project.Screens.Last();
            project.SetComponentTranslation(old.Id, "Component1", "Old", "en-US");
            project.SetComponentTranslation(old.Id, "Component1", "Oud", "nl-NL");
            main.SelectExplorerNode(old.ExplorerNode);
            DataGridView grid = All(window).OfType<DataGridView>().Single();
            // Under Mono a key such as Ctrl+S leaves a cell in edit mode.
            grid.CurrentCell = grid[2, 0];
            grid.BeginEdit(true);
            ((ToolStripMenuItem)Field(explorer, "deleteScreenToolStripMenuItem")).PerformClick();
            // Deleting the screen removes every translation stored under its id, even with a grid
            // cell in edit mode.
            Assert.DoesNotContain(project.Translations, t => t.Screen == old.Id);

            explorer.NewScreen();
            CTScreen screen = project.Screens.Last();
            // NewScreen gives out the freed id again, so any text left under that id would show up
            // on the new screen.
            Assert.Equal(old.Id, screen.Id);
            CTLabel label = new CTLabel() { Parent = screen, Id = screen.GetNewComponentId(), Style = "top:0px;left:0px;position:absolute;" };
            screen.ScreenWindow.InsertComponent(label, false);
            label.TranslatedLabel = "New";
            // The new label's nl-NL text is empty, not the deleted screen's "Oud".
            Assert.Equal("", project.GetComponentTranslation(screen.Id, label.Id, "nl-NL"));
            // The grid formats each line's text in each language, which needs one translation a language.
            main.SelectExplorerNode(screen.ExplorerNode);
            Assert.Contains("New", grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => c.FormattedValue));
        }

        [Fact]
        public void TheScreenMenuIsForTheScreenUnderTheMouseAlsoWhenTheSelectedOneWasDeleted()
        {
            main.Show();
            CTProject project = OpenProject();
            ScriptExplorer explorer = (ScriptExplorer)Field(main, "scriptExplorer");
            explorer.NewScreen();
            CTScreen intro = project.Screens.First();
            // Intro is made a call-information screen, so the menu's items for it differ from
            // those of a normal screen.
            intro.IsCallInfoScreen = true;
            // The new screen is selected and then deleted, so the selection was last on a screen
            // that no longer exists.
            main.SelectExplorerNode(project.Screens.Last().ExplorerNode);
            ((ToolStripMenuItem)Field(explorer, "deleteScreenToolStripMenuItem")).PerformClick();
            TreeView tree = intro.ExplorerNode.TreeView;
            Rectangle bounds = intro.ExplorerNode.Bounds;
            // The cursor goes to the centre of Intro's node in screen coordinates: left plus half
            // the width, top plus half the height. Showing and closing the menu must then select
            // Intro and set its items for a call-information screen.
            Cursor.Position = tree.PointToScreen(new Point(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2));
            ContextMenuStrip menu = (ContextMenuStrip)Field(explorer, "contextMenuStripScreen");
            menu.Show(tree, bounds.Location);
            menu.Close();
            Assert.True(intro.ExplorerNode.IsSelected);
            Assert.Equal("Convert to normal screen", ((ToolStripMenuItem)Field(explorer, "changeToCallInformationScreenToolStripMenuItem")).Text);
            Assert.True(((ToolStripMenuItem)Field(explorer, "setAsCallInfoDefaultToolStripMenuItem")).Enabled);
        }

        [Fact]
        public void AScreenDroppedOnAProjectWithoutOneOfItsLanguagesMovesWithItsOtherTexts()
        {
            main.Show();
            CTProject source = OpenProject();
            string ctx = Path.Combine(folder, "Blank.ctx");
            File.Copy(Program.DefaultTemplate, ctx);
            Assert.True(main.OpenProject(ctx));
            CTProject target = main.ActiveProject;
            ScriptExplorer explorer = (ScriptExplorer)Field(main, "scriptExplorer");
            TreeView tree = target.ExplorerNode.TreeView;
            // The Intro screen, named in en-US and nl-NL, is dropped on the project holding en-US only.
            typeof(ScriptExplorer).GetField("dragNode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(explorer, source.Screens.Single().ExplorerNode);
            // The drop handler is invoked with the centre of the target project's node in screen
            // coordinates, the coordinates DragEventArgs carries.
            Rectangle bounds = target.ExplorerNode.Bounds;
            Point drop = tree.PointToScreen(new Point(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2));
            typeof(ScriptExplorer).GetMethod("treeView_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(explorer, new object[] { tree, new DragEventArgs(null, 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move) });
            // The move takes the screen out of the source project, and its en-US name arrives with
            // it under the id the target gives it.
            Assert.Empty(source.Screens);
            Assert.Equal("Welcome", target.GetComponentTranslation(target.Screens.Single().Id, "ScreenName", "en-US"));
        }

        [Fact]
        public void SavedScriptWindowLosesItsMarkAndClosesWithItsResource()
        {
            main.Show();
            CTProject project = OpenProject();
            // The resource is made as util.js in the project's temp folder from the project's
            // blank.js text, then opened in a script window.
            CTResource util = new CTResource(project.GetResourceString("designer/blank.js", true), "Scripts", project.TempFolder, "util.js");
            project.Resources.Add(util);
            main.OpenScript(util);
            ScriptWindow window = util.ScriptWindow;
            All(window).OfType<FastColoredTextBoxNS.FastColoredTextBox>().Single().Text = "var b = 2;";
            // The window marks a change only after messages run, so the loop pumps in 50 ms steps,
            // up to 40 rounds or about 2 seconds, until Modified is set.
            for (int i = 0; i < 40 && !window.Modified; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            Assert.True(window.Modified);
            main.SaveProject(project);
            // Saving the project clears the window's mark, and its title is then the plain file
            // name.
            Assert.False(window.Modified);
            Assert.Equal("util.js", window.Text);

            ((ResourceExplorer)Field(main, "resourceExplorer")).DeleteNode(util.ExplorerNode);
            Assert.True(window.IsDisposed);
        }

        [Fact]
        public void ClosingAfterAClickScriptIsGivenAsksToSaveAndYesKeepsIt()
        {
            // The designer is not shown in this test; the screen window is opened and the label
            // inserted and saved while it stays hidden.
            CTProject project = OpenProject();
            CTScreen intro = main.GetScreenById("Intro");
            main.OpenScreen(intro);
            CTLabel label = new CTLabel() { Parent = intro, Id = intro.GetNewComponentId(), Style = "top:0px;left:0px;position:absolute;" };
            intro.ScreenWindow.InsertComponent(label, false);
            main.SaveProject(project);
            ((CTLabel)intro.GetComponentById(label.Id)).OnClick = "alert('hi');";
            // The label was saved before the click script was set on the component the screen
            // returns for its id, so that script is the unsaved change the close asks about, and
            // Yes saves it.
            WhileModal(() => main.CloseProject(project), box => All(box).OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick());
            Assert.True(main.OpenProject(project.Source));
            // In the reopened project, Intro's single event holds the script as its handler.
            Assert.Equal("alert('hi');", main.GetScreenById("Intro").Events.Single().Handler);
        }

        [Fact]
        public void ImageWizardOkLinksTheInsertedImage()
        {
            CTScreen intro = OpenProject().Screens.Single();
            CTImage image = new CTImage() { Parent = intro, Id = "Component1", Style = "top:0px;left:0px;position:absolute;" };
            bool ok = false;
            // With the URL option picked and an address entered, OK must make ShowWizard return
            // true and set the address as the image's Location.
            WhileModal(() => ok = image.ShowWizard(), wizard =>
            {
                All(wizard).OfType<RadioButton>().Single(r => r.Name == "radioUrl").Checked = true;
                All(wizard).OfType<TextBox>().Single(t => t.Name == "textUrl").Text = "http://example.org/a.png";
                All(wizard).OfType<Button>().Single(b => b.Name == "btnOK").PerformClick();
            });
            Assert.True(ok);
            Assert.Equal("http://example.org/a.png", image.Location);
            // The local-file option with no file chosen keeps the link.
            WhileModal(() => ok = image.ShowWizard(), wizard =>
            {
                All(wizard).OfType<RadioButton>().Single(r => r.Name == "radioLocal").Checked = true;
                All(wizard).OfType<Button>().Single(b => b.Name == "btnOK").PerformClick();
            });
            Assert.Equal("http://example.org/a.png", image.Location);
        }

        [Fact]
        public void CustomLabelsAreTranslatedPastedAndDeletedInTheProjectView()
        {
            main.Show();
            MultiLanguageWindow window = (MultiLanguageWindow)Field(main, "multiLanguageWindow");
            window.Show();
            CTProject project = OpenProject();
            // Lines stored under screen "*" are the project's custom labels, each with an en-US
            // text equal to its name.
            foreach (string label in new[] { "lblA", "lblB", "lblC" })
                project.Translations.Add(new CTTranslation() { Screen = "*", Selector = label, Language = "en-US", Val = label });
            // No screen is selected once its window is closed.
            CTScreen intro = project.Screens.Single();
            if (intro.ScreenWindow != null) intro.ScreenWindow.Close();
            // The project node is selected and messages run, so the grid fills with the project
            // view: Intro's screen line and the custom labels.
            main.SelectExplorerNode(project.ExplorerNode);
            Application.DoEvents();
            DataGridView grid = All(window).OfType<DataGridView>().Single();
            // Finds a row's index by the label in column 0; for a label not in the grid, First
            // throws.
            Func<string, int> row = label => grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].FormattedValue == label).Index;

            // A translation typed with no screen selected is stored without an error.
            Exception error = null;
            // Grid data errors are caught in a variable, not shown in a dialog, so any error fails
            // the assertion.
            grid.DataError += (s, e) => error = e.Exception;
            grid.CurrentCell = grid[2, row("lblA")];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "Aa";
            grid.EndEdit();
            Assert.Null(error);
            // Column 2 of a custom line stores the nl-NL text under screen "*".
            Assert.Equal("Aa", project.GetComponentTranslation("*", "lblA", "nl-NL"));

            // An edit left with Escape still lets the grid follow the project.
            grid.CurrentCell = grid[1, row("lblA")];
            grid.BeginEdit(true);
            Message escape = Message.Create(grid.EditingControl.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
            // Escape cancels the edit in column 1. The grid must still pick up lblD, added to the
            // project afterwards, once messages run.
            grid.EditingControl.PreProcessMessage(ref escape);
            project.Translations.Add(new CTTranslation() { Screen = "*", Selector = "lblD", Language = "en-US", Val = "D" });
            Application.DoEvents();
            Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[0].FormattedValue == "lblD");

            // A pasted label renames a custom line only; a screen's line keeps its label.
            Clipboard.SetText("Renamed\tWelcome back");
            grid.CurrentCell = grid[0, row("Intro.ScreenName")];
            // The KeyUp handler is invoked directly with Ctrl+V. The clipboard's tab-separated
            // line is laid from column 0 onwards, so "Renamed" falls on the label and "Welcome
            // back" on the en-US text.
            typeof(MultiLanguageWindow).GetMethod("dataGridView_KeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { grid, new KeyEventArgs(Keys.Control | Keys.V) });
            Assert.Equal("Welcome back", project.GetComponentTranslation("Intro", "ScreenName", "en-US"));
            Assert.DoesNotContain(project.Translations, t => t.Selector == "Renamed");

            // Deleting a line takes that line only.
            grid.ClearSelection();
            grid.Rows[row("lblB")].Selected = true;
            // The grid runs ProcessDeleteKey for the Delete key. Only lblB is selected, so only
            // its translations go, and lblA, lblC and lblD remain in order.
            typeof(DataGridView).GetMethod("ProcessDeleteKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { Keys.Delete });
            Application.DoEvents();
            Assert.Equal(new[] { "lblA", "lblC", "lblD" }, project.Translations.Where(t => t.Screen == "*" && t.Language == "en-US").Select(t => t.Selector));

            // A label typed into the new row and entered becomes a custom line that takes a translation.
            grid.CurrentCell = grid[0, grid.NewRowIndex];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "greeting";
            Message enter = Message.Create(grid.EditingControl.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
            // Enter commits the new row's label, which is listed last, after Intro.ScreenName and
            // the remaining custom labels.
            grid.EditingControl.PreProcessMessage(ref enter);
            Application.DoEvents();
            Assert.Equal(new[] { "Intro.ScreenName", "lblA", "lblC", "lblD", "greeting" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].FormattedValue));
            grid.CurrentCell = grid[2, row("greeting")];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "Hallo";
            grid.EndEdit();
            // The new line has no en-US text, and the nl-NL text typed in column 2 is stored.
            Assert.Equal("", project.GetComponentTranslation("*", "greeting", "en-US"));
            Assert.Equal("Hallo", project.GetComponentTranslation("*", "greeting", "nl-NL"));
        }
    }
}
