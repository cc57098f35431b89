/*
 * Exercises the designer's WinForms wizards by building each wizard on a component, filling its
 * controls in code and clicking OK. The test then asserts what was written back to the component
 * or query object. NewScreen gives each test a fresh in-memory project with one default language
 * and a screen "s1". Field picks controls by their position among the form's direct children, and
 * ClickOK shows the form, clicks its OK button and disposes it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FenreVan.Designer;
using FenreVan.Project;
using FenreVan.Project.Components;
using Xunit;

namespace FenreVan.Tests
{
    public class WizardTests
    {
        private static CTScreen NewScreen()
        {
            CTProject project = new CTProject();
            // The project gets a default language "en", so labels such as TranslatedLabel are
            // stored and read back in that language.
            project.Languages.Add(new CTLanguage() { Id = "en", IsDefault = true });
            CTScreen screen = new CTScreen() { Parent = project };
            screen.Id = "s1";
            project.Screens.Add(screen);
            screen.Html = "<html><head></head><body id=\"s1\"><div id=\"content\"></div></body></html>";
            return screen;
        }

        private static void ClickOK(Form form)
        {
            // PerformClick raises Click only on a control that can be selected, and that requires
            // it to be visible. Showing the form first makes the button qualify.
            form.Show();
            // First throws if no button has the text "OK", so a renamed button fails the test at
            // this point.
            All(form).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            form.Dispose();
        }

        private static IEnumerable<Control> All(Control control)
        {
            // The walk is recursive and depth-first, with each parent before its children, so
            // buttons nested in panels or group boxes are found too.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private static T Field<T>(Form form, int index) where T : Control
        {
            // Only direct children of the form count, and the index runs in Controls collection
            // order among controls of type T. Reordering or nesting the wizard's controls shifts
            // every index used below.
            return form.Controls.OfType<T>().ElementAt(index);
        }

        [Fact]
        public void GroupWizardOkUpdatesAddsAndRemovesItems()
        {
            CTScreen screen = NewScreen();
            CTRadioGroup group = new CTRadioGroup() { Parent = screen, Id = "Component1" };

            GroupWizardEx wizard = new GroupWizardEx(group);
            DataGridView grid = Field<DataGridView>(wizard, 0);
            grid.Rows.Add("Yes", "");
            grid.Rows.Add("No", "");
            // Two rows leave the value column empty and the third gives "9". The asserts expect
            // empty values to take the one-based row position ("1", "2") and the "9" to be kept.
            grid.Rows.Add("Maybe", "9");
            ClickOK(wizard);

            // Item ids are the component id plus a one-based row number.
            Assert.Equal(new[] { "Component1_1", "Component1_2", "Component1_3" }, group.Items.Select(i => i.Id));
            Assert.Equal(new[] { "Yes", "No", "Maybe" }, group.Items.Select(i => i.TranslatedLabel));
            Assert.Equal(new[] { "1", "2", "9" }, group.Items.Select(i => i.Val));

            // The second wizard is built on the already-filled group, so its grid starts with the
            // three existing items.
            wizard = new GroupWizardEx(group);
            grid = Field<DataGridView>(wizard, 0);
            grid.Rows[0].Cells[0].Value = "Yes please";
            // Removing the second row deletes Component1_2. The remaining items keep ids _1 and
            // _3; they are not renumbered.
            grid.Rows.RemoveAt(1);
            ClickOK(wizard);

            Assert.Equal(new[] { "Component1_1", "Component1_3" }, group.Items.Select(i => i.Id));
            Assert.Equal("Yes please", group.Items[0].TranslatedLabel);
        }

        [Fact]
        public void DatagridWizardOkSetsColumnsInRowOrder()
        {
            CTScreen screen = NewScreen();
            CTDatagrid datagrid = new CTDatagrid() { Parent = screen, Id = "Component1" };

            DatagridWizard wizard = new DatagridWizard(datagrid);
            DataGridView grid = Field<DataGridView>(wizard, 0);
            // The cells are label, width and variable, in that order, as the asserts on Columns[1]
            // show.
            grid.Rows.Add("Name", "120", "names");
            grid.Rows.Add("Age", "40", "ages");
            ClickOK(wizard);

            Assert.Equal(new[] { "Component1_1", "Component1_2" }, datagrid.Columns.Select(c => c.Id));
            Assert.Equal(new[] { "Name", "Age" }, datagrid.Columns.Select(c => c.TranslatedLabel));
            // Order is the zero-based row index, unlike the one-based number in the column ids.
            Assert.Equal(new[] { 0, 1 }, datagrid.Columns.Select(c => c.Order));
            Assert.Equal("ages", datagrid.Columns[1].VariableValue);
            // Width is stored as the string typed in the cell, not parsed into a number.
            Assert.Equal("40", datagrid.Columns[1].Width);
        }

        [Fact]
        public void PropertiesWizardOkWritesTheNamedProperties()
        {
            CTScreen screen = NewScreen();
            CTLink link = new CTLink() { Parent = screen, Id = "Component1" };

            // The property names fix the text boxes in order: box 0 edits TranslatedLabel and box
            // 1 edits Link.
            PropertiesWizard wizard = new PropertiesWizard(link, new string[] { "TranslatedLabel", "Link" });
            Field<TextBox>(wizard, 0).Text = "Next";
            Field<TextBox>(wizard, 1).Text = "s2";
            ClickOK(wizard);

            Assert.Equal("Next", link.TranslatedLabel);
            Assert.Equal("s2", link.Link);
        }

        [Fact]
        public void QueryBuilderOkWritesBackTheQueryObject()
        {
            QueryObject query = new QueryObject() { ConnectionString = "Provider=x", QueryString = "SELECT 1", StoredProcedure = false };

            // The query is passed by ref, and the asserts below read the edited values back
            // through the test's own variable.
            QueryBuilder builder = new QueryBuilder(ref query);
            // Text box 1 starts out holding the query string, which shows the builder loads the
            // existing values.
            Assert.Equal("SELECT 1", Field<TextBox>(builder, 1).Text);
            Field<TextBox>(builder, 1).Text = "SELECT [Name] FROM [People] WHERE [Id] = ?";
            Field<TextBox>(builder, 2).Text = "[\"@id\"]";
            Field<TextBox>(builder, 3).Text = "[FenreVan.Variables.id]";
            Field<TextBox>(builder, 4).Text = "[FenreVan.Variables.names]";
            Field<CheckBox>(builder, 0).Checked = true;
            ClickOK(builder);

            // The connection string is not edited, and it must come back unchanged.
            Assert.Equal("Provider=x", query.ConnectionString);
            Assert.Equal("SELECT [Name] FROM [People] WHERE [Id] = ?", query.QueryString);
            Assert.Equal("[\"@id\"]", query.ParameterNames);
            Assert.Equal("[FenreVan.Variables.id]", query.ParameterValues);
            Assert.Equal("[FenreVan.Variables.names]", query.Result);
            Assert.True(query.StoredProcedure);
        }

        [Fact]
        public void CalendarWizardOkWritesTheSettings()
        {
            CTScreen screen = NewScreen();
            // The variable "events" is added to the project before the wizard is built; the test
            // then puts that name into the third combo box.
            screen.Parent.Variables.Add(new CTVariable() { Name = "events" });
            CTCalendar calendar = new CTCalendar() { Parent = screen, Id = "Component1" };

            CalendarWizard wizard = new CalendarWizard(calendar);
            // SelectedItem is set to "Basic", and the test expects that choice to be written to
            // calendar.Type.
            Field<ComboBox>(wizard, 0).SelectedItem = "Basic";
            Field<TextBox>(wizard, 0).Text = "agent@example.org";
            Field<ComboBox>(wizard, 2).Text = "events";
            Field<CheckBox>(wizard, 0).Checked = true;
            ClickOK(wizard);

            Assert.Equal("Basic", calendar.Type);
            Assert.Equal("agent@example.org", calendar.GoogleServiceAccount);
            Assert.Equal("events", calendar.Events);
            Assert.True(calendar.ShowCalendar);
        }
    }
}
