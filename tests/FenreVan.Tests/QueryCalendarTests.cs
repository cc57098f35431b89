using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenreVan.Data;
using FenreVan.Project;
using FenreVan.Project.Components;
using FenreVan.Runtime;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FenreVan.Tests
{
    /// <summary>
    /// Script database queries (the OleDb stand-in over a SQLite file) and the calendar component
    /// (the calendar service stand-in's local store), called as a page calls them.
    /// </summary>
    public class QueryCalendarTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "QueryCalendarTests-" + Guid.NewGuid().ToString("N"));
        private readonly List<Form> forms = new List<Form>();
        private readonly string connectionString;

        public QueryCalendarTests()
        {
            Directory.CreateDirectory(folder);
            string db = Path.Combine(folder, "calls.db");
            File.WriteAllBytes(db, new byte[0]);
            connectionString = "Provider=SQLOLEDB;Data Source=" + db;
            Environment.SetEnvironmentVariable("FENREVAN_CALENDAR_STORE", Path.Combine(folder, "calendars"));
        }

        public void Dispose()
        {
            foreach (Form f in forms.Where(f => !f.IsDisposed)) f.Dispose();
            Environment.SetEnvironmentVariable("FENREVAN_CALENDAR_STORE", null);
            Directory.Delete(folder, true);
        }

        /// <summary>Gives the page's scripting object the protected query that fills the result columns.</summary>
        private class PageScripting : ScriptingObject
        {
            public PageScripting(ScriptingObject page) : base(page, null) { }

            public int Columns(string connectionString, string query, string[] names, object[] values, out List<object[]> columns)
            {
                columns = new List<object[]>();
                return RunQuery(connectionString, query, false, names, values, ref columns);
            }
        }

        /// <summary>
        /// An interview window on a saved project (query timeout 5 s), and its page's window.external.
        /// </summary>
        private ScriptingObject Page(bool viewMode, out Runtime.MainForm form, string body = "", Action<string> prepare = null)
        {
            string work = Path.Combine(folder, "work" + forms.Count);
            Directory.CreateDirectory(work);
            if (prepare != null) prepare(work);
            var project = new CTProject { Name = "Demo", TempFolder = work, StartScreen = "Intro", QueryTimeout = 5 };
            project.Languages.Add(new CTLanguage { Id = "en-US", IsDefault = true });
            project.Screens.Add(new CTScreen("Intro", project, "<html><head></head><body>" + body + "</body></html>"));
            string ctx = Path.Combine(folder, "Demo" + forms.Count + ".ctx");
            Assert.True(project.SaveAs(ctx));
            form = new Runtime.MainForm(null, CTProject.Open(ctx, false), new CTCaseData(), null, false, viewMode);
            forms.Add(form);
            form.Show();
            Runtime.MainForm shown = form;
            PumpUntil(() => shown.CurrentScreen != null);
            return (ScriptingObject)form.ScreenWindow.Controls.OfType<WebBrowser>().Single().ObjectForScripting;
        }

        private static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done());
        }

        private int Run(ScriptingObject page, string sql, bool loadingMsg = false)
        {
            object result = null;
            return page.RunQuery(connectionString, sql, null, null, ref result, false, loadingMsg);
        }

        private void FillPeople(ScriptingObject page)
        {
            Assert.Equal(0, Run(page, "CREATE TABLE [People] ([Name] TEXT, [Age] INTEGER)"));
            Assert.Equal(3, Run(page, "INSERT INTO [People] VALUES ('Ann', 31), ('Bob', 45), ('Cy', 19)", true));
        }

        /// <summary>The JSON of the page functions called so far (queued: no page engine loads here).</summary>
        private static List<JObject> Callbacks(Runtime.MainForm form, string function)
        {
            var calls = (List<FunctionCall>)typeof(ScreenWindow).GetField("fncts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form.ScreenWindow);
            return calls.Where(c => c.function == function).Select(c => JObject.Parse(c.jsonData)).ToList();
        }

        [Fact]
        public void QueryReturnsTheColumnsOfTheRowsFound()
        {
            Runtime.MainForm form;
            ScriptingObject page = Page(false, out form);
            FillPeople(page);
            // The statement's loading message is gone again.
            Assert.Empty(Application.OpenForms.OfType<RuntimeMessageBox>().Where(b => b.Title == "Loading"));

            List<object[]> columns;
            int rows = new PageScripting(page).Columns(connectionString, "SELECT [Name], [Age] FROM [People] WHERE [Age] > ? ORDER BY [Name]",
                new[] { "@age" }, new object[] { 30 }, out columns);

            Assert.Equal(2, rows);
            Assert.Equal(new object[] { "Ann", "Bob" }, columns[0]);
            Assert.Equal(new object[] { 31L, 45L }, columns[1].Select(Convert.ToInt64).Cast<object>().ToArray());
            // No row found is no error.
            Assert.Equal(0, new PageScripting(page).Columns(connectionString, "SELECT [Name] FROM [People] WHERE [Age] > 99", null, null, out columns));
        }

        [Fact]
        public void AsyncQueryHandsItsRowsAsJsonToTheCallback()
        {
            Runtime.MainForm form;
            ScriptingObject page = Page(false, out form);
            FillPeople(page);

            string id = page.RunQueryAsync(connectionString, "SELECT [Name] FROM [People] ORDER BY [Age]", null, null, "onPeople");
            PumpUntil(() => Callbacks(form, "onPeople").Any());

            JObject answer = Callbacks(form, "onPeople").Single();
            Assert.Equal(id, (string)answer["id"]);
            Assert.True((bool)answer["success"]);
            Assert.Equal(0, (int)answer["resultcode"]);
            Assert.Equal("[[\"Cy\",\"Ann\",\"Bob\"]]", answer["data"].ToString(Newtonsoft.Json.Formatting.None));
        }

        [Fact]
        public void BrokenQueryTakesTheErrorPath()
        {
            Runtime.MainForm form;
            ScriptingObject page = Page(false, out form);

            Assert.Equal(-1, Run(page, "SELEC [Name] FRM [People]"));
            Assert.Contains(form.Messages, m => m.Message.Contains("syntax error"));

            page.RunQueryAsync(connectionString, "SELECT [Name] FROM \"People\" WHER 1", null, null, "onError");
            PumpUntil(() => Callbacks(form, "onError").Any());
            JObject answer = Callbacks(form, "onError").Single();
            Assert.False((bool)answer["success"]);
            Assert.Equal(-1, (int)answer["resultcode"]);
            Assert.Contains("near \"1\": syntax error", (string)answer["error"]);

            object result = null;
            Assert.Equal(-1, page.RunQuery("Data Source=" + Path.Combine(folder, "missing.db"), "SELECT 1", null, null, ref result));
            Assert.False(File.Exists(Path.Combine(folder, "missing.db")));
        }

        [Fact]
        public void ViewModeRunsOnlySelects()
        {
            Runtime.MainForm form;
            FillPeople(Page(false, out form));
            ScriptingObject page = Page(true, out form);

            Assert.Equal(-1, Run(page, "DELETE FROM [People]"));
            page.RunQueryAsync(connectionString, "UPDATE [People] SET [Age] = 0", null, null, "onUpdate");
            PumpUntil(() => Callbacks(form, "onUpdate").Any());
            Assert.Equal("Query not allowed", (string)Callbacks(form, "onUpdate").Single()["error"]);

            List<object[]> columns;
            Assert.Equal(3, new PageScripting(page).Columns(connectionString, "SELECT [Age] FROM [People] ORDER BY [Age]", null, null, out columns));
            Assert.Equal(new long[] { 19, 31, 45 }, columns[0].Select(Convert.ToInt64).ToArray());
        }

        private static void Openssl(string folder, string arguments)
        {
            var start = new ProcessStartInfo("openssl", arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardError = true };
            using (Process p = Process.Start(start))
            {
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }

        [Fact]
        public void CalendarListsTheEventsAddedAndNotThoseRemoved()
        {
            // A Google calendar component, called by its id as the page calls it; its service account
            // key as Google hands it out: PKCS#12 with the password "notasecret".
            Runtime.MainForm form;
            ScriptingObject page = Page(false, out form, "<div id=\"Calendar1\" class=\"component CTCalendar\" data-role=\"CTCalendar\" type=\"Google\" "
                + "serviceaccount=\"agent@demo.iam.gserviceaccount.com\" certificatelocation=\"../Data/key.p12\" calendar=\"callbacks@demo\"><div class=\"calendar\"></div></div>", work =>
            {
                string data = Path.Combine(work, "Data");
                Directory.CreateDirectory(data);
                Openssl(data, "req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 1 -subj /CN=test");
                Openssl(data, "pkcs12 -export -in cert.pem -inkey key.pem -out key.p12 -passout pass:notasecret -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1");
            });

            string first = page.AddCalendarEvent("Calendar1", "Call \"Ann\"", new DateTime(2026, 3, 5, 10, 0, 0), 90,
                "{\"description\": \"Ring back\", \"location\": \"Desk 4\", \"timezone\": \"Europe/Brussels\"}");
            page.AddCalendarEvent("Calendar1", "Call Bob", new DateTime(2026, 12, 31, 23, 30, 0), 60, "{}");

            Assert.Equal("[{ \"title\": \"Call \\\"Ann\\\"\", \"start\": \"new Date(2026,2,5,10,0)\", \"end\": \"new Date(2026,2,5,11,30)\"},"
                + "{ \"title\": \"Call Bob\", \"start\": \"new Date(2026,11,31,23,30)\", \"end\": \"new Date(2027,0,1,0,30)\"}]", page.GetCalendarEvents("Calendar1"));
            string stored = File.ReadAllText(Path.Combine(folder, "calendars", "callbacks@demo.json"));
            Assert.Contains("\"Location\": \"Desk 4\"", stored);
            Assert.Contains("\"TimeZone\": \"Europe/Brussels\"", stored);

            page.RemoveCalendarEvent("Calendar1", first);

            Assert.Equal("[{ \"title\": \"Call Bob\", \"start\": \"new Date(2026,11,31,23,30)\", \"end\": \"new Date(2027,0,1,0,30)\"}]", page.GetCalendarEvents("Calendar1"));

            // an all-day event, as Google keeps it: dates and no times
            string store = Path.Combine(folder, "calendars", "callbacks@demo.json");
            File.WriteAllText(store, File.ReadAllText(store).TrimEnd().TrimEnd(']') + ",{\"Id\": \"day\", \"Summary\": \"Holiday\", \"Start\": {\"Date\": \"2026-04-01\"}, \"End\": {\"Date\": \"2026-04-02\"}}]");
            Assert.EndsWith(",{ \"title\": \"Holiday\", \"start\": \"new Date(2026,3,1,0,0)\", \"end\": \"new Date(2026,3,2,0,0)\"}]", page.GetCalendarEvents("Calendar1"));
        }
    }
}
