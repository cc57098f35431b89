/*
 * Drives the report wizard from xUnit tests the way a user would. A WinForms timer is started
 * before the modal wizard opens, and it fills in each panel and presses its buttons. The tests
 * then read the written RDL back with LINQ to XML, or walk through an edit of it. Each test gets a
 * fresh project, created from a template in its own temp folder and given three variables. The
 * constructor makes sure a designer MainForm and its settings exist, because the wizard reads
 * MainForm.Current. Drive is the hub: CreateReport and the tests pass it a start action and one
 * step per panel, and Answer runs beside it to dismiss message boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using FenreVan.Designer;
using FenreVan.Project;
using FenreVan.Reports;
using Xunit;

namespace FenreVan.Tests
{
    /// <summary>
    /// The wizard runs modal on the test's thread, so these tests run alone, not beside other
    /// classes' forms.
    /// </summary>
    [CollectionDefinition("Reports", DisableParallelization = true)]
    public class ReportsCollection
    {
    }

    /// <summary>
    /// Runs the report wizard as a user would: a timer fills in each panel of the open wizard
    /// and presses its buttons.
    /// </summary>
    [Collection("Reports")]
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// Namespace of every RDL element the assertions look up; an element in any other namespace
        /// would not match Rdl + name.
        /// </summary>
        private static readonly XNamespace Rdl = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
        /// <summary>
        /// Typed into the query panel, and expected back verbatim as the data set's CommandText and
        /// in the edit wizard.
        /// </summary>
        private const string Query = "SELECT * FROM [Results] WHERE Age > 0";

        /// <summary>
        /// A new folder per test instance, so no two tests share template or project files; it is
        /// deleted in Dispose.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ReportTests-" + Guid.NewGuid().ToString("N"));
        private readonly CTProject project;

        public ReportTests()
        {
            // Constructing a MainForm makes it MainForm.Current; it is reached only through that
            // static afterwards, and later tests in the process reuse it.
            if (MainForm.Current == null)
                new MainForm(new string[0]);
            if (MainForm.Current.Settings == null)
                MainForm.Current.Settings = new CTSettings();

            // Minimal template for CTProject.Create: a master page and a project file with one
            // default language.
            string template = Path.Combine(folder, "template");
            Directory.CreateDirectory(Path.Combine(template, "MasterPage"));
            File.WriteAllText(Path.Combine(template, "MasterPage", "MasterPage.html"), "<html><head></head><body></body></html>");
            File.WriteAllText(Path.Combine(template, CTProject.ProjectFile),
                "<Project Name=\"Survey\"><Languages><Language Id=\"en-US\" IsDefault=\"true\" /></Languages></Project>");
            project = CTProject.Create(template);
            // Gender and Region are strings and Age is an integer; the summary test expects the
            // Age filter's parameter to carry DataType Integer.
            project.Variables.Add(new CTVariable() { Name = "Gender", VariableType = (int)CTVariable.VarType.String });
            project.Variables.Add(new CTVariable() { Name = "Age", VariableType = (int)CTVariable.VarType.Integer });
            project.Variables.Add(new CTVariable() { Name = "Region", VariableType = (int)CTVariable.VarType.String });
        }

        public void Dispose()
        {
            // Releases the project's lock before deleting its temp folder and then the test
            // folder; each Exists check skips a folder already gone.
            project.removeLock();
            if (Directory.Exists(project.TempFolder)) Directory.Delete(project.TempFolder, true);
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        /// <summary>
        /// Searches the whole subtree; Single throws if the name is missing or repeated, which
        /// fails the running step and so the test.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Clicks the first button, at any depth, whose text equals any of the given texts; First
        /// throws if there is none.
        /// </summary>
        private static void Press(Form wizard, params string[] texts)
        {
            AllControls(wizard).OfType<Button>().First(b => texts.Contains(b.Text)).PerformClick();
        }

        /// <summary>
        /// Depth-first and lazy, yielding each parent before its children.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in AllControls(c))
                    yield return child;
            }
        }

        /// <summary>
        /// The last panel shows Finish instead of Next &gt;, so one helper serves every step.
        /// </summary>
        private static void Next(Form wizard)
        {
            Press(wizard, "Next >", "Finish");
        }

        /// <summary>
        /// Starts the wizard and runs one step per tick on the panel it shows; a failing step
        /// closes the wizard and is rethrown here.
        /// </summary>
        private static void Drive(Action start, params Action<WizardForm, UserControl>[] steps)
        {
            // Both counters are captured by the Tick handler, which runs on this thread while
            // start() pumps the modal wizard's message loop.
            int step = 0;
            int ticks = 0;
            Exception failure = null;
            // A Windows Forms timer, so its ticks arrive through the message loop of the modal
            // wizard that start() shows; the 50 ms interval gives each panel time to appear after
            // Next.
            Timer timer = new Timer() { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                WizardForm wizard = Application.OpenForms.OfType<WizardForm>().FirstOrDefault();
                // After 200 ticks (about 10 seconds at 50 ms), or once a step has failed, every
                // open form except the main form is closed, so the modal start() returns and the
                // test can report.
                if (++ticks > 200 || failure != null)
                {
                    timer.Stop();
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is MainForm)).ToList())
                        f.Close();
                    return;
                }
                // At most one step per tick, and only while a wizard is shown; ticks between
                // panels and after the last step just wait.
                if (wizard == null || !wizard.Visible || step >= steps.Length)
                    return;
                try
                {
                    // step is incremented before the call, so the failure message counts the
                    // failed step: an exception in the third step reports "Wizard step 3 failed".
                    steps[step++](wizard, wizard.getContentControl());
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            };
            timer.Start();
            // Blocks until the wizard closes, either through Finish or Cancel in the last step or
            // through the timeout branch.
            start();
            timer.Stop();
            // A step's exception is reported first, wrapped with its step number, ahead of the
            // tick and count checks.
            if (failure != null)
                throw new Exception("Wizard step " + step + " failed", failure);
            // More than 200 ticks means the timeout closed the wizard, not the steps.
            Assert.True(ticks <= 200, "The wizard did not close after step " + step);
            // Every step must have run; fewer means the wizard closed before reaching the last
            // panel.
            Assert.Equal(steps.Length, step);
        }

        /// <summary>Answers each message box with this title with the button, until disposed.</summary>
        private static Timer Answer(string title, string button)
        {
            // Ticks on the same message loop as Drive's timer, so it also fires while a message
            // box is modal.
            Timer timer = new Timer() { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                // Matches any visible open form by its exact caption, not only message boxes.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == title);
                // Button texts are compared with '&' removed, so a mnemonic text such as "&Yes"
                // matches "Yes".
                if (box != null)
                    AllControls(box).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            };
            timer.Start();
            return timer;
        }

        private static void CheckField(UserControl fields, string name, bool group, string aggregate)
        {
            // Finds the row by its Field cell and sets the Use, Group and Aggregate cells
            // directly; Single throws unless the variable is listed exactly once.
            DataGridView grid = Find<DataGridView>(fields, "gridFields");
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Field"].Value == name);
            row.Cells["Use"].Value = true;
            row.Cells["Group"].Value = group;
            row.Cells["Aggregate"].Value = aggregate;
        }

        /// <summary>
        /// Creates a report through every step: query, type and title, fields, widths, a chart on
        /// Gender, a filter on Age and a parameter on Region.
        /// </summary>
        private CTReport CreateReport(string title, bool summary, int[] columnWidths, int chartClicks = 1)
        {
            // Eight steps, one per panel: upload-or-create, query, type and title, fields, column
            // widths, charts, filters and parameters, finish.
            Drive(() => new ReportWizardController().StartNewReportWizard(project, false),
                (w, c) => { Assert.IsType<UploadOrCreateWizardControl>(c); Next(w); },
                (w, c) => { Find<RadioButton>(c, "radioSpecify").Checked = true; Find<TextBox>(c, "txtQuery").Text = Query; Next(w); },
                (w, c) =>
                {
                    // A summary report also groups on Gender through the group flag passed to
                    // CheckField below; a details report does not.
                    Find<RadioButton>(c, summary ? "radioSummary" : "radioDetails").Checked = true;
                    Find<TextBox>(c, "textTitle").Text = title;
                    Next(w);
                },
                (w, c) =>
                {
                    // Gender first and Age second; the tests expect fields and data set fields in
                    // this order.
                    CheckField(c, "Gender", summary, "(none)");
                    CheckField(c, "Age", false, "Average");
                    Next(w);
                },
                (w, c) =>
                {
                    ListView preview = Find<ListView>(c, "listPreview");
                    // Sets the leading preview columns; a widths array longer than the column
                    // count throws.
                    for (int i = 0; i < columnWidths.Length; i++)
                        preview.Columns[i].Width = columnWidths[i];
                    Next(w);
                },
                (w, c) =>
                {
                    // Selects Gender in the project list and moves it to the charts with btnRight;
                    // with chartClicks of 2 it is pressed twice, and AChartAddedTwiceIsBuiltOnce
                    // expects one chart from that.
                    Find<ListView>(c, "listProject").Items.Cast<ListViewItem>().Single(i => i.Text == "Gender").Selected = true;
                    for (int i = 0; i < chartClicks; i++)
                        Find<Button>(c, "btnRight").PerformClick();
                    Next(w);
                },
                (w, c) =>
                {
                    // Cells go in grid column order: a filter Age >= 18 and a Region parameter
                    // with value North; the edit test reads the trailing booleans back as "True"
                    // and "False".
                    Find<DataGridView>(c, "gridFilters").Rows.Add("Age", ">=", "18", true);
                    Find<DataGridView>(c, "gridParameters").Rows.Add("Region", "North", false);
                    Next(w);
                },
                (w, c) => { Assert.IsType<FinishReportWizardControl>(c); Next(w); });

            // Looks the saved report up by its name and checks that its file was written.
            CTReport report = project.Reports.Single(r => r.Name == title);
            Assert.True(File.Exists(report.Location));
            return report;
        }

        [Fact]
        public void SummaryReportHoldsFieldsQueryFilterParameterAndChart()
        {
            // Summary report with Gender grouped and Age averaged, preview widths 200 and 315.
            CTReport report = CreateReport("Age by gender", true, new[] { 200, 315 });
            XDocument rdl = XDocument.Load(report.Location);

            Assert.Equal(Rdl + "Report", rdl.Root.Name);
            XElement dataSet = rdl.Descendants(Rdl + "DataSet").Single();
            // Data set fields come out in the order they were chosen in the fields panel.
            Assert.Equal(new[] { "Gender", "Age" }, dataSet.Descendants(Rdl + "Field").Select(f => (string)f.Attribute("Name")));
            Assert.Equal(Query, (string)dataSet.Descendants(Rdl + "CommandText").Single());
            XElement filter = dataSet.Descendants(Rdl + "Filter").Single();
            // The Age >= 18 filter compares the field with a report parameter, AgeParameter, not
            // with the literal 18; the 18 becomes that parameter's default value below.
            Assert.Equal("=Fields!Age.Value", (string)filter.Element(Rdl + "FilterExpression"));
            Assert.Equal("GreaterThanOrEqual", (string)filter.Element(Rdl + "Operator"));
            Assert.Equal("=Parameters!AgeParameter.Value", (string)filter.Descendants(Rdl + "FilterValue").Single());
            // The Region row becomes the query parameter @Region, fed from RegionParameter.
            XElement queryParameter = dataSet.Descendants(Rdl + "QueryParameter").Single();
            Assert.Equal("@Region", (string)queryParameter.Attribute("Name"));
            Assert.Equal("=Parameters!RegionParameter.Value", (string)queryParameter.Element(Rdl + "Value"));

            List<XElement> parameters = rdl.Descendants(Rdl + "ReportParameter").ToList();
            // The filter's parameter comes first, then the query parameter's.
            Assert.Equal(new[] { "AgeParameter", "RegionParameter" }, parameters.Select(p => (string)p.Attribute("Name")));
            Assert.Equal("Integer", (string)parameters[0].Element(Rdl + "DataType"));
            Assert.Equal("18", (string)parameters[0].Descendants(Rdl + "Value").Single());
            Assert.Equal("true", (string)parameters[1].Element(Rdl + "Hidden"));

            XElement tablix = rdl.Descendants(Rdl + "Tablix").Single();
            // The table holds a single group expression: summary rows are grouped by Gender.
            Assert.Equal("=Fields!Gender.Value", (string)tablix.Descendants(Rdl + "GroupExpression").Single());
            // The averaged Age column is rounded to two places and joined with a space.
            Assert.Contains(tablix.Descendants(Rdl + "Value"), v => v.Value == "=Round(Avg(Fields!Age.Value),2) & \" \"");

            XElement chart = rdl.Descendants(Rdl + "Chart").Single();
            // Chart name built from the chart number and the variable, here 1 and Gender.
            Assert.Equal("Chart1_Gender", (string)chart.Attribute("Name"));
            Assert.Equal("=Fields!Gender.Value", (string)chart.Descendants(Rdl + "GroupExpression").Single());
            Assert.Equal("Age by gender", (string)rdl.Descendants(Rdl + "Textbox").Single(t => (string)t.Attribute("Name") == "ReportTitle").Descendants(Rdl + "Value").Single());
        }

        [Fact]
        public void EditShowsWhatWasChosen()
        {
            // Details report with widths 103 and 412, together 515: 103 / 515 × 178 = 35.6 and 412
            // / 515 × 178 = 142.4.
            CTReport report = CreateReport("Ages", false, new[] { 103, 412 });
            // The widths are the columns' share of the 178 mm portrait page.
            Assert.Equal(new[] { "35.6mm", "142.4mm" }, XDocument.Load(report.Location).Descendants(Rdl + "TablixColumn").Select(c => c.Element(Rdl + "Width").Value));

            ReportWizardController controller = new ReportWizardController();
            // The report the wizard just wrote must be one it can open again for editing.
            Assert.True(controller.IsReportEditableByWizard(report.Location));
            // Each starting value differs from the expected one, so an assertion passes only if a
            // step set it.
            string query = null, title = null;
            bool summary = true, landscape = true;
            List<string> fields = null, charts = null;
            List<int> widths = null;
            List<string[]> filters = null, parameters = null;
            // The edit starts on the query panel, with no upload-or-create panel; the sixth step
            // cancels, so nothing is written.
            Drive(() => controller.StartEditReportWizard(project, report.Location),
                (w, c) => { query = (c as ComposeQueryWizardControl).Query; Next(w); },
                (w, c) =>
                {
                    ReportTypeWizardControl type = c as ReportTypeWizardControl;
                    title = type.ReportTitle;
                    summary = type.IsSummary;
                    landscape = type.IsLandscape;
                    Next(w);
                },
                (w, c) => { fields = (c as FieldSelectWizardControl).SelectedVariables.Keys.Select(v => v.Name).ToList(); Next(w); },
                (w, c) => { widths = (c as PreviewAndWidthWizardControl).Widths; Next(w); },
                (w, c) => { charts = (c as ChartsWizardControl).Charts.Keys.Select(v => v.Name).ToList(); Next(w); },
                (w, c) =>
                {
                    filters = (c as FiltersParametersWizardControl).Filters;
                    parameters = (c as FiltersParametersWizardControl).Parameters;
                    Press(w, "Cancel");
                });

            Assert.Equal(Query, query);
            Assert.Equal("Ages", title);
            Assert.False(summary);
            Assert.False(landscape);
            Assert.Equal(new[] { "Gender", "Age" }, fields);
            // The first value equals 103 + 412, followed by the two column widths.
            Assert.Equal(new[] { 515, 103, 412 }, widths);
            Assert.Equal(new[] { "Gender" }, charts);
            // Filter and parameter rows come back as string arrays headed by the generated
            // parameter name, with the booleans as text.
            Assert.Equal(new[] { "AgeParameter", "Age", ">=", "18", "True" }, filters.Single());
            Assert.Equal(new[] { "RegionParameter", "Region", "North", "False" }, parameters.Single());
        }

        [Fact]
        public void EmptyTitleStopsTheWizard()
        {
            // Both flags start false, so the assertions need the fourth step to have run and seen
            // the error.
            bool stayed = false, errorShown = false;
            Drive(() => new ReportWizardController().StartNewReportWizard(project, false),
                (w, c) => Next(w),
                (w, c) => Next(w),
                (w, c) => { Find<TextBox>(c, "textTitle").Text = " "; Next(w); },
                (w, c) =>
                {
                    stayed = c is ReportTypeWizardControl;
                    errorShown = Find<Label>(c, "labelError").Visible;
                    Press(w, "Cancel");
                });

            Assert.True(stayed);
            Assert.True(errorShown);
            // Cancelling after the error leaves the project with no report.
            Assert.Empty(project.Reports);
        }

        [Fact]
        public void ANewReportOfAKnownTitleIsNumbered()
        {
            CTReport first = CreateReport("Ages", false, new[] { 103, 412 });
            // The first report's text is kept, to check that creating the second one leaves it
            // untouched.
            string written = File.ReadAllText(first.Location);
            CreateReport("Ages", true, new[] { 200, 315 });
            // The second report with the same title is named "Ages (2)", and both are kept in
            // creation order.
            Assert.Equal(new[] { "Ages", "Ages (2)" }, project.Reports.Select(r => r.Name));
            Assert.Equal(written, File.ReadAllText(first.Location));
        }

        [Fact]
        public void AChartAddedTwiceIsBuiltOnce()
        {
            CTReport report = CreateReport("Ages", false, new[] { 103, 412 }, 2);
            // Two presses still give exactly one chart, numbered 1.
            Assert.Equal("Chart1_Gender", (string)XDocument.Load(report.Location).Descendants(Rdl + "Chart").Single().Attribute("Name"));
        }

        /// <summary>
        /// Variables removed from the project since the report was written are left out of the
        /// edit: its fields and its chart.
        /// </summary>
        [Fact]
        public void EditLeavesOutRemovedVariables()
        {
            CTReport report = CreateReport("Ages", false, new[] { 103, 412 });
            // Gender is removed after the report is written; the chart was on Gender, so the edit
            // should show only Age and no chart.
            project.Variables.Remove(project.Variables.Single(v => v.Name == "Gender"));
            ReportWizardController controller = new ReportWizardController();
            Assert.True(controller.IsReportEditableByWizard(report.Location));
            List<string> fields = null, charts = null;
            // Five steps: the fields are read on the third panel and the charts on the fifth,
            // which then cancels.
            Drive(() => controller.StartEditReportWizard(project, report.Location),
                (w, c) => Next(w),
                (w, c) => Next(w),
                (w, c) => { fields = (c as FieldSelectWizardControl).SelectedVariables.Keys.Select(v => v.Name).ToList(); Next(w); },
                (w, c) => Next(w),
                (w, c) => { charts = (c as ChartsWizardControl).Charts.Keys.Select(v => v.Name).ToList(); Press(w, "Cancel"); });

            Assert.Equal(new[] { "Age" }, fields);
            Assert.Empty(charts);
        }

        /// <summary>
        /// An edit that cannot be written, here a description pasted from a word processor with
        /// its line break (a vertical tab, which XML cannot hold), leaves the report as it was.
        /// </summary>
        [Fact]
        public void FailedEditKeepsTheReport()
        {
            CTReport report = CreateReport("Ages", false, new[] { 103, 412 });
            // The report's text before the edit, compared after the failed save.
            string written = File.ReadAllText(report.Location);
            ReportWizardController controller = new ReportWizardController();
            Assert.True(controller.IsReportEditableByWizard(report.Location));
            // A second timer answers the save error box with OK, so the modal box does not stall
            // Drive.
            Timer answer = Answer("Report Creation error", "OK");
            Drive(() => controller.StartEditReportWizard(project, report.Location),
                (w, c) => Next(w),
                (w, c) => { Find<TextBox>(c, "textDescription").Text = "Ages of the\vrespondents"; Next(w); },
                (w, c) => Next(w),
                (w, c) => Next(w),
                (w, c) => Next(w),
                (w, c) => Next(w),
                (w, c) => { Assert.IsType<FinishReportWizardControl>(c); Next(w); });
            // Disposing the timer stops it, so it cannot press OK on the forms of later tests.
            answer.Dispose();

            Assert.Equal(written, File.ReadAllText(report.Location));
            // The failed save adds no second report.
            Assert.Equal(new[] { "Ages" }, project.Reports.Select(r => r.Name));
        }

        /// <summary>
        /// Choosing the default editor takes the wizard's mark out of the report, wherever its
        /// custom properties stand, and keeps the rest.
        /// </summary>
        [Fact]
        public void DefaultEditorGetsTheReportWithoutTheWizardMark()
        {
            string path = Path.Combine(folder, "Sales.rdl");
            // The CustomProperties element holds only the RDLEditor property naming this program,
            // and it comes before Description and Author.
            File.WriteAllText(path, "<Report xmlns=\"" + Rdl.NamespaceName + "\"><CustomProperties><CustomProperty><Name>RDLEditor</Name>"
                + "<Value>FenreVan</Value></CustomProperty></CustomProperties><Description>Sales by region</Description><Author>Ann</Author></Report>");
            ReportWizardController controller = new ReportWizardController();
            Assert.True(controller.IsReportEditableByWizard(path));
            // Removes the marker; the assertion below shows the emptied CustomProperties element
            // goes with it, while the other elements keep their order.
            controller.RemoveCustomPropertyEditor(path);

            XDocument rdl = XDocument.Load(path);
            Assert.Equal(new[] { "Description", "Author" }, rdl.Root.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("Sales by region", (string)rdl.Root.Element(Rdl + "Description"));
            // A new controller, so the answer cannot come from the first controller's state.
            Assert.False(new ReportWizardController().IsReportEditableByWizard(path));
        }

        /// <summary>
        /// A report file uploaded under a name the project has already gets the next free number,
        /// whatever the case of its extension, or replaces that report.
        /// </summary>
        [Fact]
        public void UploadOfAKnownReportNameIsNumberedOrReplacesIt()
        {
            // Upper-case extension: the match on the project's existing report names must ignore
            // the case of the extension.
            string upload = Path.Combine(folder, "Sales.RDL");
            File.WriteAllText(upload, "<Report xmlns=\"" + Rdl.NamespaceName + "\"><Author>Ann</Author></Report>");
            CTProject active = MainForm.Current.ActiveProject;
            // The report window is pointed at this project through ActiveProject, and the old
            // value is restored in finally.
            MainForm.Current.ActiveProject = project;
            try
            {
                ReportWindow window = new ReportWindow();
                window.LoadReports(project);
                // toolStripButtonAdd is private, so reflection fetches it and the test presses Add
                // as a user would.
                ToolStripButton add = (ToolStripButton)typeof(ReportWindow).GetField("toolStripButtonAdd", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(window);
                // The first upload adds Sales; the second, answered No, adds "Sales (2)"; the
                // third, answered Yes, replaces Sales with the rewritten file, which then comes
                // after "Sales (2)".
                foreach (string reply in new[] { "No", "No", "Yes" })
                {
                    // Later uploads ask whether to delete the file of that name.
                    if (reply == "Yes")
                        File.WriteAllText(upload, "<Report xmlns=\"" + Rdl.NamespaceName + "\"><Author>Bob</Author></Report>");
                    Timer answer = Answer("File already exists", reply);
                    // Two steps: choose upload and give the file path on the first panel, then
                    // Next on the second, which ends the wizard.
                    Drive(() => add.PerformClick(),
                        (w, c) => { Find<RadioButton>(c, "radioUpload").Checked = true; Find<TextBox>(c, "textFile").Text = upload; Next(w); },
                        (w, c) => Next(w));
                    answer.Dispose();
                }
                window.Dispose();
            }
            finally
            {
                MainForm.Current.ActiveProject = active;
            }

            // Names and authors together show the replacement: "Sales (2)" keeps the first
            // content, and Sales holds the rewritten one.
            Assert.Equal(new[] { "Sales (2)", "Sales" }, project.Reports.Select(r => r.Name));
            Assert.Equal(new[] { "Ann", "Bob" }, project.Reports.Select(r => (string)XDocument.Load(r.Location).Root.Element(Rdl + "Author")));
        }
    }
}
