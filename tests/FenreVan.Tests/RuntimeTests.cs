/*
 * Runs the interview runtime against a CATI connection served from a temporary folder, whose path
 * goes in FENREVAN_CATI_FOLDER. Tests write a saved project and a task file there, open a
 * CatiConnection, wait for its start event, then drive Runtime.MainForm and its scripting object.
 * PumpUntil keeps the message loop running while waiting, because the connection and the forms
 * report through events on this thread. The cati.log file in that folder is read back to check the
 * calls made. Created forms go into a list that Dispose clears up. Listeners reads private event
 * fields by reflection to check that closed windows unhook.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FenreVan.Data;
using FenreVan.Project;
using FenreVan.Runtime;
using Xunit;

namespace FenreVan.Tests
{
    /// <summary>
    /// The runtime: the CATI connection played by the CatiClientLib stand-in from a folder, the
    /// interview window and its slips.
    /// </summary>
    public class RuntimeTests : IDisposable
    {
        /// <summary>
        /// One folder per test instance, so every test starts with an empty CATI folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "RuntimeTests-" + Guid.NewGuid().ToString("N"));
        private readonly string cati;
        private readonly List<Form> forms = new List<Form>();

        public RuntimeTests()
        {
            cati = Path.Combine(folder, "cati");
            Directory.CreateDirectory(cati);
            // A process-wide setting; it points the connection at this folder and is cleared in
            // Dispose.
            Environment.SetEnvironmentVariable("FENREVAN_CATI_FOLDER", cati);
        }

        public void Dispose()
        {
            // Only undisposed forms, since some tests close their forms themselves.
            foreach (Form f in forms.Where(f => !f.IsDisposed)) f.Dispose();
            Environment.SetEnvironmentVariable("FENREVAN_CATI_FOLDER", null);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A project with the screens Welcome and Intro (the start screen), the variables Name and
        /// Colours (a string array), saved as Demo.ctx in the stand-in's folder.
        /// </summary>
        private string SaveProject()
        {
            string work = Path.Combine(folder, "work");
            Directory.CreateDirectory(work);
            // The start screen is Intro, the second screen, so a run that opens on Intro shows
            // that StartScreen wins over screen order.
            var project = new CTProject { Name = "Demo", TempFolder = work, StartScreen = "Intro" };
            project.Languages.Add(new CTLanguage { Id = "en-US", IsDefault = true });
            project.Screens.Add(new CTScreen("Welcome", project, "<html><head></head><body></body></html>"));
            project.Screens.Add(new CTScreen("Intro", project, "<html><head></head><body></body></html>"));
            // The guids {1} to {4} are the ids the tests use to set and read responses.
            project.Variables.Add(new CTVariable { Guid = "{1}", Name = "Name", VariableType = 0, Save = true });
            project.Variables.Add(new CTVariable { Guid = "{2}", Name = "Colours", VariableType = 10, Save = true });
            project.Variables.Add(new CTVariable { Guid = "{3}", Name = "Amount", VariableType = 2, Save = true });
            project.Variables.Add(new CTVariable { Guid = "{4}", Name = "Due", VariableType = 3, Save = true });
            string path = Path.Combine(cati, "Demo.ctx");
            // SaveAs must succeed; Demo.ctx is written into the CATI folder itself.
            Assert.True(project.SaveAs(path));
            return path;
        }

        private static void PumpUntil(Func<bool> done)
        {
            // Ten seconds of wall-clock time, pumping messages every 10 ms; the final assert
            // checks done once more, so a timeout fails the test.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Connects to the stand-in's folder holding the project and case 5001 of task 12 (with the
        /// given interview data, if any), and waits for the interview to start.
        /// </summary>
        private CatiConnection Connect(out CTProject project, out CTCaseData caseData, CTCaseData interviewData = null)
        {
            SaveProject();
            // Empty case data unless interviewData is given.
            byte[] xml = new byte[0];
            if (interviewData != null) CTCaseData.CaseDataToBytes(interviewData, out xml);
            // Task file A.ctd: the case XML, a vertical tab, then key = "value" pairs each ended
            // by a carriage return, giving task 12, call 5001 and a phone number.
            File.WriteAllText(Path.Combine(cati, "A.ctd"), Encoding.UTF8.GetString(xml) + "\u000BccaTaskId = \"12\" \rVLCallId = \"5001\" \rccaPhone = \"0201234567\" \r");
            var connection = new CatiConnection(0);
            CTProject p = null;
            CTCaseData c = null;
            // The handler is attached before pumping; the event arrives through the message loop,
            // so PumpUntil waits until the case data is set.
            connection.ReceivedStartInterview += (pr, cd) => { p = pr; c = cd; };
            PumpUntil(() => c != null);
            project = p;
            caseData = c;
            return connection;
        }

        /// <summary>Shows the interview window for case 5001 and waits for its first screen.</summary>
        private Runtime.MainForm ShowInterview(out CatiConnection connection)
        {
            CTProject project;
            CTCaseData caseData;
            connection = Connect(out project, out caseData);
            var form = new Runtime.MainForm(connection, project, caseData, new SystemData(), false);
            forms.Add(form);
            form.Show();
            // The first screen is shown later, through the message loop; CurrentScreen stays null
            // until then.
            PumpUntil(() => form.CurrentScreen != null);
            return form;
        }

        private string CatiLog()
        {
            // Read fresh on each call, so polling sees newly written lines.
            return File.ReadAllText(Path.Combine(cati, "cati.log"));
        }

        /// <summary>The objects whose handlers the source's event (its backing field) calls.</summary>
        private static IEnumerable<object> Listeners(object source, string eventName)
        {
            // Reads the private field that holds the event's delegates, by the event's name; it
            // throws if no such field exists.
            var handler = (Delegate)source.GetType().GetField(eventName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(source);
            // A null field means no subscribers; otherwise the target of each delegate in the
            // invocation list, which is null for a static handler.
            return handler == null ? new object[0] : handler.GetInvocationList().Select(d => d.Target);
        }

        [Fact]
        public void Crc32MatchesTheStandardCheckValue()
        {
            // "123456789" is the standard CRC-32 check input, giving 0xCBF43926; an empty input
            // gives 0.
            Assert.Equal(0xCBF43926u, Crc32.Calculate(Encoding.ASCII.GetBytes("123456789")));
            Assert.Equal(0u, Crc32.Calculate(new byte[0]));
        }

        [Fact]
        public void ConnectionStartsTheInterviewOfTheTaskHandedOut()
        {
            var earlier = new CTCaseData();
            // A prior answer for {1}, carried in the task file, must come back in the started
            // case.
            earlier.SetResponseByID("{1}", null, 0, "Bob");
            CTProject project;
            CTCaseData caseData;
            CatiConnection connection = Connect(out project, out caseData, earlier);

            Assert.Equal(ConnectionState.Connected, connection.CatiConnectionState);
            Assert.Equal(new[] { "Welcome", "Intro" }, project.Screens.Select(s => s.Id));
            Assert.Equal(5001, caseData.CallData.CallID);
            Assert.Equal(12, caseData.InterviewData.TaskID);
            Assert.Equal("0201234567", caseData.ContactData.Phone);
            Assert.Equal("Bob", caseData.GetResponseByID("{1}", null, 0));
            Assert.False(string.IsNullOrEmpty(caseData.InterviewData.InterviewID));
            // The connection asked for the contents of task 12.
            Assert.Contains("RequestTaskContents(12)", CatiLog());
            // The call controls show only for a VoIP phone, which the stand-in reports.
            PumpUntil(() => connection.GetCallData(5001) != null);
            Assert.True(connection.IsVoIP);
            Assert.True(connection.GetCallData(5001).InProgress);
        }

        [Fact]
        public void EndingTheInterviewSendsTheAnswersAndRemovesTheBackup()
        {
            CTProject project;
            CTCaseData caseData;
            CatiConnection connection = Connect(out project, out caseData);
            // Under Mono no page document runs the start and end scripts: the interview goes on without them.
            project.OnStartInterview = project.OnEndInterview = "FenreVan.SetVariable('Name', 'x');";
            var form = new Runtime.MainForm(connection, project, caseData, new SystemData(), false);
            forms.Add(form);
            form.Show();
            PumpUntil(() => form.CurrentScreen != null);
            Assert.Equal("Intro", form.CurrentScreen.Id);
            // The missing page document is reported in the form's messages instead of stopping the
            // interview.
            Assert.Contains(form.Messages, m => m.Message.Contains("no page document"));

            // As a page script sets an answer: window.external.Variables.Name = "Alice".
            var variables = form.CurrentScriptingObject.Variables;
            variables.GetType().GetProperty("Name").SetValue(variables, "Alice", null);
            // Ending the task with the codes 7 and 0 must send the answers and close the form.
            form.CurrentScriptingObject.EndTask(7, 0);

            // The backup exists right after EndTask, and it is removed once the form has closed.
            Assert.True(File.Exists(caseData.TempFile));
            PumpUntil(() => form.IsDisposed);
            PumpUntil(() => !File.Exists(caseData.TempFile));
            // The sent case is read from a file named after the task and the call, here 12 and
            // 5001.
            CTCaseData sent = CTCaseData.ReadCaseData(File.ReadAllBytes(Path.Combine(cati, "12-5001.sent.xml")));
            Assert.Equal("Alice", sent.GetResponseByID("{1}", null, 0));
            Assert.Contains("EndTask(5001, 7, 0, {", CatiLog());
        }

        [Fact]
        public void ACallInProgressKeepsTheWindowOpenAndTheClosedWindowLetsGoOfTheConnection()
        {
            CatiConnection connection;
            var form = ShowInterview(out connection);

            // The agent closes the window while CATI is connected and the call goes on: a message
            // refuses, and the interview goes on with its scripting object.
            string refusal = null;
            // WhileModal closes the message box shown by Close and keeps its text.
            ExplorerTests.WhileModal(() => form.Close(), box => { refusal = box.Text; box.Close(); });
            Assert.NotNull(refusal);
            Assert.False(form.IsDisposed);
            Assert.NotNull(form.CurrentScriptingObject);

            form.CurrentScriptingObject.EndTask(7, 0);
            PumpUntil(() => form.IsDisposed);
            // The connection lives on for the next interview; none of its events reach the closed window.
            foreach (EventInfo e in typeof(CatiConnection).GetEvents())
            {
                // Checked event by event, so any handler the closed form left on the connection
                // fails the test.
                Assert.DoesNotContain(form, Listeners(connection, e.Name));
            }
        }

        [Fact]
        public void ScriptCallsSetTypedVariablesWaitForTheNextPageAndReopenAClosedWindow()
        {
            CTProject project = CTProject.Open(SaveProject(), false);
            var form = new Runtime.MainForm(null, project, new CTCaseData(), null, false);
            forms.Add(form);
            form.Show();
            PumpUntil(() => form.CurrentScreen != null);
            ScriptingObject script = form.CurrentScriptingObject;

            // Values are passed as text in the current culture, and read back below as a decimal
            // and a DateTime.
            script.SetVariable("Amount", 12.5m.ToString());
            script.SetVariable("Due", new DateTime(2026, 3, 1).ToString());
            Assert.Equal(12.5m, form.Variables.GetPropertyValue("Amount", false));
            Assert.Equal(new DateTime(2026, 3, 1), form.Variables.GetPropertyValue("Due", false));

            // As the browser does once the first page has loaded; then the script goes on to the
            // next screen and calls a function while that page loads: the call waits for it.
            ScreenWindow window = form.ScreenWindow;
            // The private handler is invoked with a null sender and null arguments, as after a
            // page load, and it sets pageLoaded.
            typeof(ScreenWindow).GetMethod("webBrowser_DocumentCompleted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { null, null });
            Assert.True(window.pageLoaded);
            script.GoToScreen("Welcome");
            Assert.Equal("Welcome", form.CurrentScreen.Id);
            // pageLoaded is false after the screen change and stays so after ExecuteFunction,
            // which then waits for the page.
            form.ExecuteFunction("function (data) { }", "{}");
            Assert.False(window.pageLoaded);

            // A titled window that the script opened and the agent closed opens again.
            script.OpenWindow("about:blank", "{\"title\":\"Map\"}", "", "");
            // Opened windows go into forms so Dispose clears them up; Dispose skips any already
            // disposed.
            forms.AddRange(Application.OpenForms.OfType<ExternalWindow>());
            forms.OfType<ExternalWindow>().Single().Close();
            script.OpenWindow("about:blank", "{\"title\":\"Map\"}", "", "");
            forms.AddRange(Application.OpenForms.OfType<ExternalWindow>());
            // Exactly one visible window titled Map after the second open.
            Assert.Single(Application.OpenForms.OfType<ExternalWindow>(), w => w.Text == "Map" && w.Visible);
        }

        [Fact]
        public void ClosedSideWindowsNoLongerFollowTheInterview()
        {
            CTProject project = CTProject.Open(SaveProject(), false);
            var form = new Runtime.MainForm(null, project, new CTCaseData(), null, true);
            forms.Add(form);
            form.Show();
            PumpUntil(() => form.CurrentScreen != null);
            // The agent shows the variables window from the toolbar's menu.
            if (!form.VariablesWindow.Visible)
            {
                ((ToolStripMenuItem)typeof(Runtime.MainForm).GetField("contextMenuItemToolbarVariablesWindow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
            }
            VariablesWindow variablesWindow = form.VariablesWindow;
            ScriptExplorer explorer = form.ScriptExplorer;
            Assert.True(variablesWindow.Visible && explorer.Visible);

            // The variables window reloads for every case data set; it refreshes once per change.
            variablesWindow.UpdateData();
            variablesWindow.UpdateData();
            Assert.Single(Listeners(form.Variables, "OnUpdateProperty"), t => t == variablesWindow);

            // Closing each window must remove its handlers from the variables and the form.
            variablesWindow.Close();
            explorer.Close();
            Assert.DoesNotContain(variablesWindow, Listeners(form.Variables, "OnUpdateProperty"));
            Assert.DoesNotContain(explorer, Listeners(form, "ScreenChangedEvent"));
            Assert.DoesNotContain(explorer, Listeners(form, "ProjectChangedEvent"));
        }

        [Fact]
        public void ARecordingThatFailedToStartCanBeRequestedAgain()
        {
            CatiConnection connection;
            var form = ShowInterview(out connection);
            PumpUntil(() => connection.GetCallData(5001) != null);
            ScriptingObject script = form.CurrentScriptingObject;

            // The stand-in records no call on hold: the agent is told the start failed.
            script.PutCallOnHold();
            PumpUntil(() => connection.GetCallData(5001).OnHold);
            // WhileModal closes the failure message that appears while the recording start waits
            // for its result.
            ExplorerTests.WhileModal(() =>
            {
                script.StartRecording(true, true);
                PumpUntil(() => CatiLog().Contains("<- StartQuestionRecordingResultReceived"));
            }, box => box.Close());

            // With the call in progress again, a second request is sent, so the log ends up with
            // two StartQuestionRecording( calls.
            script.TakeBackCall();
            PumpUntil(() => connection.GetCallData(5001).InProgress);
            script.StartRecording(true, true);
            PumpUntil(() => Regex.Matches(CatiLog(), " StartQuestionRecording\\(").Count == 2);
        }

        [Fact]
        public void TheViewModeSplashTakesAMessageAsSoonAsItIsThere()
        {
            // SplashForm is not public, so it is reached by name and reflection.
            Type splash = typeof(Runtime.MainForm).Assembly.GetType("FenreVan.Runtime.SplashForm");
            FieldInfo form = splash.GetField("splashForm", BindingFlags.NonPublic | BindingFlags.Static);
            splash.GetMethod("ShowSplashScreen").Invoke(null, null);
            DateTime end = DateTime.Now.AddSeconds(10);
            // Busy-waits up to ten seconds until the static splashForm field is set, then sends
            // the message at once; the test passes if SetMessage and CloseForm do not throw.
            while (form.GetValue(null) == null && DateTime.Now < end)
            {
            }

            splash.GetMethod("SetMessage").Invoke(null, new object[] { "Loading the case ..." });
            splash.GetMethod("CloseForm").Invoke(null, null);
        }

        [Fact]
        public void SavedArrayResponsesLoadIntoTheirOwnSlots()
        {
            CTProject project = CTProject.Open(SaveProject(), false);
            var caseData = new CTCaseData();
            // Two answers for {2}, at index 0 and index 1.
            caseData.SetResponseByID("{2}", 0, 10, "red");
            caseData.SetResponseByID("{2}", 1, 10, "blue");
            var form = new Runtime.MainForm(null, project, caseData, null, false, true);
            forms.Add(form);
            form.Show();
            PumpUntil(() => form.CurrentScreen != null);

            // Each index must land in its own slot: length 2, red at 0 and blue at 1.
            var colours = (CTArray)form.Variables.GetPropertyValue("Colours", false);
            Assert.Equal(2, colours.Length);
            Assert.Equal("red", colours.GetItem(0));
            Assert.Equal("blue", colours.GetItem(1));
        }

        [Fact]
        public void ABackupReadsBackAsSaved()
        {
            var caseData = new CTCaseData();
            caseData.InterviewData.interviewID = Guid.NewGuid().ToString("B");
            // Quotes, a newline and backslashes, so escaping must survive the trip through the
            // backup.
            caseData.ContactData.appMessage = "Call \"Bob\" back\nat C:\\temp";
            caseData.SetResponseByID("{1}", null, 0, "Bob");
            // Setting null clears the answer again.
            caseData.SetResponseByID("{1}", null, 0, null);
            Assert.Null(caseData.GetResponseByID("{1}", null, 0));
            caseData.SetResponseByID("{3}", null, 3, "2026-12-14 12:00:00");
            caseData.SetResponseByID("{4}", null, 3, "next week");
            // Writes the backup to caseData.TempFile, which finally deletes.
            CTCaseData.SaveCaseData(caseData, null);
            try
            {
                List<string> keys, values;
                CTCaseData back = CTCaseData.ReadCaseData(caseData.TempFile, out keys, out values);
                // The message is listed under the key AskMsgRDV among the keys read back.
                Assert.Equal(caseData.ContactData.appMessage, values[keys.IndexOf("AskMsgRDV")]);
                // The stored instant stays put however often the case is read (in any time zone).
                byte[] bytes;
                CTCaseData.CaseDataToBytes(back, out bytes);
                // Read back, written to bytes and read again, the date still equals the stored
                // value.
                Assert.Equal(new DateTime(2026, 12, 14, 12, 0, 0), CTCaseData.ReadCaseData(bytes).GetResponseByID("{3}", null, 3));
                // A value of {4} that is not a date is kept as its text.
                Assert.Equal("next week", back.Responses.Single(r => r.VariableID == "{4}").Value);

                // Reading and writing case data again and again adds no assemblies.
                int assemblies = AppDomain.CurrentDomain.GetAssemblies().Length;
                // Five more parses of the text form; a growing count would mean a parse loads a
                // new assembly.
                for (int i = 0; i < 5; i++) CTCaseData.ReadCaseData(Encoding.UTF8.GetBytes(back.ToString()));
                Assert.Equal(assemblies, AppDomain.CurrentDomain.GetAssemblies().Length);
            }
            finally
            {
                File.Delete(caseData.TempFile);
            }
        }

        [Fact]
        public void AnInterviewWithoutCatiClosesWithoutABackup()
        {
            CTProject project = CTProject.Open(SaveProject(), false);
            var caseData = new CTCaseData();
            caseData.InterviewData.interviewID = Guid.NewGuid().ToString("B");
            // No connection is given; closing must leave no backup.
            var form = new Runtime.MainForm(null, project, caseData, null, false);
            forms.Add(form);
            form.Show();
            PumpUntil(() => form.CurrentScreen != null);

            // Close completes at once: the form is disposed right after it.
            form.Close();

            Assert.True(form.IsDisposed);
            Assert.False(File.Exists(caseData.TempFile));
        }

        [Fact]
        public void TheDesignersTestRunOpensOnTheStartScreen()
        {
            // The designer's test run: a project path and a language.
            var form = new Runtime.MainForm(SaveProject(), "en-US");
            forms.Add(form);
            form.Show();
            PumpUntil(() => form.CurrentScreen != null);

            Assert.Equal("Intro", form.CurrentScreen.Id);
            Assert.True(form.Designer);
            string temp = form.Project.TempFolder;
            form.Close();
            // Closing the test run deletes its temp folder.
            Assert.False(Directory.Exists(temp));
        }
    }
}
