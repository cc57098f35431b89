/*
 * Exposes a scripting surface to code outside this class, such as script on a page in a hosted
 * WebBrowser, and mostly forwards each call to the runtime MainForm after checking that one is
 * attached. Case data (call, contact, interview), system data and the variable object are captured
 * by the runtime constructor and handed on by the copy constructor, which also binds the instance
 * to a browser. Calls that touch page arrays or components go back into that browser's document
 * through InvokeScript. Message boxes are tracked in a shared list with increasing ids, so later
 * calls can find, update or close them. SQL queries run through OleDb either inline or on a worker
 * thread, and the result rows are turned into one array per column before they reach script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using FenreVan.Runtime;
using FenreVan.Project;
using System.Media;
using System.Windows.Forms;
using FenreVan.Designer;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Data.OleDb;
using System.Diagnostics;
using Newtonsoft.Json;
using FenreVan.Data;

namespace FenreVan
{
    /// <summary>
    /// The class is COM-visible so COM clients can reach its public members; the FullTrust demand
    /// requires every caller on the stack to hold full trust before any member runs.
    /// </summary>
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ScriptingObject
    {
        /// <summary>
        /// Null when the parameterless constructor is used; nearly every member checks it first and
        /// silently does nothing without it, while the path properties and the query helpers read
        /// it directly.
        /// </summary>
        protected FenreVan.Runtime.MainForm runtimeForm;
        /// <summary>
        /// Consulted by TranslateText, TranslateComponent and ShowInOutput; when it has an active
        /// project, that project takes precedence over the runtime project for translations.
        /// </summary>
        protected FenreVan.Designer.MainForm designerForm;
        /// <summary>
        /// Set only by the copy constructor; every InvokeScript call goes through it, so page-bound
        /// features need an instance created with a browser.
        /// </summary>
        protected WebBrowser webBrowser;
        /// <summary>
        /// Pending and finished asynchronous queries, keyed by GUID; it is locked when an entry is
        /// added and when the worker thread looks one up.
        /// </summary>
        protected List<DBQuery> queries = new List<DBQuery>();
        /// <summary>
        /// Open message boxes created by ShowMessage and ShowLoadingMessage; each box removes
        /// itself through box_FormClosed when its form closes.
        /// </summary>
        protected List<RuntimeMessageBox> boxes = new List<RuntimeMessageBox>();
        /// <summary>
        /// Next message box id; it is incremented after each new box, so ids within one instance go
        /// 0, 1, 2 and are not reused, even after a box closes.
        /// </summary>
        protected int boxid = 0;
        /// <summary>
        /// The four fields below are filled from the case data or by the copy constructor and
        /// exposed through the read-only properties further down.
        /// </summary>
        protected CallData _Call;
        protected ContactData _Contact;
        protected InterviewData _Interview;
        protected SystemData _SystemData;
        protected DynamicObjectBase _Variables;
        /// <summary>
        /// These public fields are never assigned in this class; the matching properties hand back
        /// whatever outside code stores in them.
        /// </summary>
        public object _Runtime;
        public object _Components;
        public object _CTIframe;
        public object _CTListbox;
        public object _CTOption;
        public object _CTRadioGroup;
        public object _CTRadioButton;
        public object _CTCheckboxGroup;
        public object _CTCheckBox;
        public object _CTDatagrid;
        public object _CTDatagridColumn;
        public object _CTLabel;
        public object _CTTextfield;
        public object _CTDateTime;
        public object _CTCalendar;
        public object _CTButton;
        public object _CTTextarea;
        public object _CTImage;
        public object _CTLink;
        public object _CTPanel;


        /// <summary>
        /// Returns the CallData taken from the case data at construction; instances made with the
        /// copy constructor return the same value.
        /// </summary>
        [ScriptItemDescription("Call", ScriptItemDescription.ScriptItemCategory.Property, "Call Data")]
        public CallData Call
        {
            get
            {
                return _Call;
            }
        }

        /// <summary>
        /// Built from the project's TempFolder; for example, a TempFolder of C:\Tmp\P gives
        /// C:\Tmp\P\Css. It requires runtimeForm and its Project to be set.
        /// </summary>
        [ScriptItemDescription("CSSPath", ScriptItemDescription.ScriptItemCategory.Property, "CSS Path")]
        public string CSSPath
        {
            get
            {
                return System.IO.Path.Combine(this.runtimeForm.Project.TempFolder, "Css");
            }
        }

        /// <summary>
        /// Returns the ContactData captured from the case data when the instance was constructed.
        /// </summary>
        [ScriptItemDescription("Contact", ScriptItemDescription.ScriptItemCategory.Property, "Contact Data")]
        public ContactData Contact
        {
            get
            {
                return _Contact;
            }
        }

        /// <summary>
        /// TempFolder combined with "Data"; this is also the folder PlaySound uses when it is given
        /// a bare file name.
        /// </summary>
        [ScriptItemDescription("DataPath", ScriptItemDescription.ScriptItemCategory.Property, "Data Path")]
        public string DataPath
        {
            get
            {
                return System.IO.Path.Combine(this.runtimeForm.Project.TempFolder, "Data");
            }
        }

        /// <summary>
        /// TempFolder combined with "Images"; like the other path properties, it is recomputed on
        /// every read, so it follows any change to the project's TempFolder.
        /// </summary>
        [ScriptItemDescription("ImagesPath", ScriptItemDescription.ScriptItemCategory.Property, "Images Path")]
        public string ImagesPath
        {
            get
            {
                return System.IO.Path.Combine(this.runtimeForm.Project.TempFolder, "Images");
            }
        }

        /// <summary>
        /// Returns the InterviewData captured from the case data when the instance was constructed.
        /// </summary>
        [ScriptItemDescription("Interview", ScriptItemDescription.ScriptItemCategory.Property, "Interview Data")]
        public InterviewData Interview
        {
            get
            {
                return _Interview;
            }
        }

        /// <summary>
        /// Returns the SystemData passed to the runtime constructor, or the one copied from the
        /// source instance.
        /// </summary>
        [ScriptItemDescription("SystemData", ScriptItemDescription.ScriptItemCategory.Property, "System Data")]
        public SystemData SystemData
        {
            get
            {
                return _SystemData;
            }
        }

        /// <summary>
        /// The project's TempFolder itself, without a subfolder; the other path properties are
        /// built from this same root.
        /// </summary>
        [ScriptItemDescription("RootPath", ScriptItemDescription.ScriptItemCategory.Property, "Root path")]
        public string RootPath
        {
            get
            {
                return this.runtimeForm.Project.TempFolder;
            }
        }

        /// <summary>
        /// TempFolder combined with "Scripts".
        /// </summary>
        [ScriptItemDescription("ScriptsPath", ScriptItemDescription.ScriptItemCategory.Property, "Scripts Path")]
        public string ScriptsPath
        {
            get
            {
                return System.IO.Path.Combine(this.runtimeForm.Project.TempFolder, "Scripts");
            }
        }

        /// <summary>
        /// Returns the dynamic object's Object; CopyArray, SortArray, DistinctArray and ClearArray
        /// read and write its properties by name through reflection.
        /// </summary>
        [ScriptItemDescription("Variables", ScriptItemDescription.ScriptItemCategory.Property, "Variable collection")]
        public DynamicObjectBase Variables
        {
            get
            {
                return _Variables;
            }
        }

        /// <summary>
        /// Unlike most properties here, it carries no ScriptItemDescription attribute; it returns
        /// the public _Runtime field unchanged.
        /// </summary>
        public object Runtime
        {
            get
            {
                return _Runtime;
            }
        }

        /// <summary>
        /// Returns the public _Components field unchanged.
        /// </summary>
        [ScriptItemDescription("Components", ScriptItemDescription.ScriptItemCategory.Property, "Component collection")]
        public object Components
        {
            get
            {
                return _Components;
            }
        }

        /// <summary>
        /// This property and the CT* properties that follow each return their matching public field
        /// unchanged, with no null check or conversion.
        /// </summary>
        public object CTIframe
        {
            get
            {
                return _CTIframe;
            }
        }

        public object CTListbox
        {
            get
            {
                return _CTListbox;
            }
        }

        public object CTOption
        {
            get
            {
                return _CTOption;
            }
        }

        public object CTRadioGroup
        {
            get
            {
                return _CTRadioGroup;
            }
        }

        public object CTRadioButton
        {
            get
            {
                return _CTRadioButton;
            }
        }

        public object CTCheckboxGroup
        {
            get
            {
                return _CTCheckboxGroup;
            }
        }

        public object CTCheckBox
        {
            get
            {
                return _CTCheckBox;
            }
        }

        public object CTDatagrid
        {
            get
            {
                return _CTDatagrid;
            }
        }

        public object CTDatagridColumn
        {
            get
            {
                return _CTDatagridColumn;
            }
        }

        public object CTLabel
        {
            get
            {
                return _CTLabel;
            }
        }

        public object CTTextfield
        {
            get
            {
                return _CTTextfield;
            }
        }

        public object CTDateTime
        {
            get
            {
                return _CTDateTime;
            }
        }

        public object CTCalendar
        {
            get
            {
                return _CTCalendar;
            }
        }

        public object CTButton
        {
            get
            {
                return _CTButton;
            }
        }

        public object CTTextarea
        {
            get
            {
                return _CTTextarea;
            }
        }

        public object CTImage
        {
            get
            {
                return _CTImage;
            }
        }

        public object CTLink
        {
            get
            {
                return _CTLink;
            }
        }

        public object CTPanel
        {
            get
            {
                return _CTPanel;
            }
        }
        
    

        /// <summary>
        /// Runtime constructor: it keeps the form, pulls contact, call and interview data out of
        /// caseData, and takes Variables from dynamicObject.Object. webBrowser stays null, so the
        /// page-bound members need a copy made with a browser.
        /// </summary>
        public ScriptingObject(FenreVan.Runtime.MainForm runtimeForm, CTCaseData caseData, DynamicObject dynamicObject, FenreVan.Data.SystemData systemData)
        {
            this.runtimeForm = runtimeForm;
            this._Contact = caseData.ContactData;
            this._Call = caseData.CallData;
            this._Interview = caseData.InterviewData;
            this._Variables = dynamicObject.Object;
            this._SystemData = systemData;
        }

        /// <summary>
        /// Binds a new instance to a browser while reusing the source's form, case data, variables
        /// and system data. The message box list, query list, box id counter, designerForm and the
        /// public CT fields are not copied, so each copy starts with empty lists and box id 0.
        /// </summary>
        public ScriptingObject(ScriptingObject scriptingObject, WebBrowser webBrowser)
        {
            this.runtimeForm = scriptingObject.runtimeForm;
            this.webBrowser = webBrowser;
            this._Contact = scriptingObject._Contact;
            this._Call = scriptingObject._Call;
            this._Interview = scriptingObject._Interview;
            this._Variables = scriptingObject._Variables;
            this._SystemData = scriptingObject._SystemData;
        }

        /// <summary>
        /// Leaves runtimeForm null, so most scripting members become no-ops and the path properties
        /// cannot be read.
        /// </summary>
        public ScriptingObject()
        {
        }

        [ScriptItemDescription("PlaySound(\"path\");", ScriptItemDescription.ScriptItemCategory.Interface, "Play sound")]
        public void PlaySound(string resourcePathWav)
        {
            // The extension test uses the whole argument and is case-insensitive through ToLower;
            // for example, "Ring.WAV" passes and "ring.mp3" does nothing.
            if (runtimeForm != null && runtimeForm.Project != null && System.IO.Path.GetExtension(resourcePathWav).ToLower() == ".wav")
            {
                string wavPath = resourcePathWav;
                // A bare file name is resolved under TempFolder/Data; for example, "ring.wav"
                // becomes TempFolder + "/Data/ring.wav", while "sounds/ring.wav" or a full path is
                // used exactly as given.
                if (System.IO.Path.GetFileName(resourcePathWav) == resourcePathWav) wavPath = runtimeForm.Project.TempFolder + "/Data/" + resourcePathWav;
                SoundPlayer soundPlayer = new SoundPlayer(wavPath);
                // SoundPlayer.Play plays without blocking the caller, so the script continues
                // while the sound plays.
                soundPlayer.Play();
            }
        }

        [ScriptItemDescription("ShowComponent(\"Component1\");", ScriptItemDescription.ScriptItemCategory.Interface, "Show component")]
        public void ShowComponent(string componentID)
        {
            // Forwards the id to the page's show function; nothing happens when there is no
            // runtime form, no browser or no loaded document.
            if (runtimeForm == null) return;
            if (this.webBrowser != null && this.webBrowser.Document != null) this.webBrowser.Document.InvokeScript("FenreVan_ShowComponent", new object[] { componentID });
        }

        [ScriptItemDescription("HideComponent(\"Component1\");", ScriptItemDescription.ScriptItemCategory.Interface, "Hide component")]
        public void HideComponent(string componentID)
        {
            // Mirror of ShowComponent, calling the page's hide function with the same guards.
            if (runtimeForm == null) return;
            if (this.webBrowser != null && this.webBrowser.Document != null) this.webBrowser.Document.InvokeScript("FenreVan_HideComponent", new object[] { componentID });
        }

        [ScriptItemDescription("OpenWindow(\"url\",\"config\",\"fields\",\"oncomplete\");", ScriptItemDescription.ScriptItemCategory.Interface, "Open browser window")]
        public void OpenWindow(string url, string config, string fields, string oncomplete)
        {
            // Forwards all four strings unchanged; how config, fields and oncomplete are read is
            // left to the runtime form.
            if (runtimeForm != null) runtimeForm.OpenWindow(url, config, fields, oncomplete);
        }

        [ScriptItemDescription("SetVariable(\"Variable1\",\"Value\");", ScriptItemDescription.ScriptItemCategory.Variables, "Set value of specific variable")]
        public void SetVariable(string varID, string val)
        {
            // Both the id and the value are passed as strings; any conversion to the variable's
            // type happens in the runtime form.
            if (runtimeForm != null) this.runtimeForm.SetVariable(varID, val);
        }

        [ScriptItemDescription("StartRecording(false, true);", ScriptItemDescription.ScriptItemCategory.CCA, "Start recording")]
        public void StartRecording(bool isVisible, bool allowStopRecording)
        {
            // Passes both flags straight to the runtime form.
            if (runtimeForm != null) runtimeForm.StartRecording(isVisible, allowStopRecording);
        }

        [ScriptItemDescription("StopRecording();", ScriptItemDescription.ScriptItemCategory.CCA, "Stop recording")]
        public void StopRecording()
        {
            if (runtimeForm != null) runtimeForm.StopRecording();
        }

        [ScriptItemDescription("GoToScreen(\"Screen1\");", ScriptItemDescription.ScriptItemCategory.Navigation, "Go to specific screen")]
        public void GoToScreen(string screenID)
        {
            // Navigation happens only when the current screen window's ValidateScreen returns
            // true. The validation also runs for GoToNextScreen and GoToPreviousScreen, because
            // both call this method.
            if (runtimeForm != null && this.runtimeForm.ScreenWindow.ValidateScreen()) this.runtimeForm.GoToScreen(screenID);
        }

        [ScriptItemDescription("GoToNextScreen();", ScriptItemDescription.ScriptItemCategory.Navigation, "Go to next screen")]
        public void GoToNextScreen()
        {
            if (runtimeForm != null && this.runtimeForm.Project != null)
            {
                // Screens are ordered by DisplayOrder and the current one is found with ==. For
                // example, with orders 1, 2, 3 and the current screen at index 1, it moves to
                // index 2. On the last screen, or when the current screen is not in the list,
                // nothing happens.
                FenreVan.Project.CTScreen[] screens = this.runtimeForm.Project.Screens.OrderBy(s => s.DisplayOrder).ToArray();

                for (int i = 0; i < screens.Length; i++)
                {
                    if (screens[i] == this.runtimeForm.CurrentScreen)
                    {
                        // The break stops the scan as soon as the current screen is found, whether
                        // or not there is a next screen.
                        if ((i + 1) < screens.Length) this.GoToScreen(screens[i + 1].Id);
                        break;
                    }
                }
            }
        }

        [ScriptItemDescription("GoToPreviousScreen();", ScriptItemDescription.ScriptItemCategory.Navigation, "Go to previous screen")]
        public void GoToPreviousScreen()
        {
            if (runtimeForm != null && this.runtimeForm.Project != null)
            {
                // Same search as GoToNextScreen, but stepping back one place; on the first screen
                // (index 0), the check against 0 leaves the screen unchanged.
                FenreVan.Project.CTScreen[] screens = this.runtimeForm.Project.Screens.OrderBy(s => s.DisplayOrder).ToArray();

                for (int i = 0; i < screens.Length; i++)
                {
                    if (screens[i] == this.runtimeForm.CurrentScreen)
                    {
                        if ((i - 1) >= 0) this.GoToScreen(screens[i - 1].Id);
                        break;
                    }
                }
            }
        }

        [ScriptItemDescription("RefreshScreen();", ScriptItemDescription.ScriptItemCategory.Navigation, "Refresh screen")]
        public void RefreshScreen()
        {
            // Forwards to the runtime form; it does not run ValidateScreen the way GoToScreen
            // does.
            if (runtimeForm != null) this.runtimeForm.RefreshScreen();
        }

        [ScriptItemDescription("RefreshCallInfoScreen();", ScriptItemDescription.ScriptItemCategory.Navigation, "Refresh CallInfoScreen")]
        public void RefreshCallInfoScreen()
        {
            if (runtimeForm != null) runtimeForm.RefreshCallInfoScreen();
        }

        [ScriptItemDescription("HideCurrentScreen();", ScriptItemDescription.ScriptItemCategory.Interface, "Hide current screen in Script Explorer")]
        public void HideCurrentScreen()
        {
            // Passes null where HideScreen passes an id; what null means is decided by the runtime
            // form.
            if (runtimeForm != null) this.runtimeForm.HideScreen(null);
        }

        [ScriptItemDescription("HideScreen(\"Screen1\");", ScriptItemDescription.ScriptItemCategory.Interface, "Hide specific screen in Script Explorer")]
        public void HideScreen(string screenID)
        {
            if (runtimeForm != null) this.runtimeForm.HideScreen(screenID);
        }

        [ScriptItemDescription("UnhideCurrentScreen();", ScriptItemDescription.ScriptItemCategory.Interface, "UnHide current screen in Script Explorer")]
        public void UnhideCurrentScreen()
        {
            // Passes null for the current screen, like HideCurrentScreen.
            if (runtimeForm != null) this.runtimeForm.UnhideScreen(null);
        }

        [ScriptItemDescription("UnhideScreen(\"Screen1\");", ScriptItemDescription.ScriptItemCategory.Interface, "UnHide specific screen in Script Explorer")]
        public void UnhideScreen(string screenID)
        {
            if (runtimeForm != null) this.runtimeForm.UnhideScreen(screenID);
        }

        [ScriptItemDescription("LockCurrentScreen();", ScriptItemDescription.ScriptItemCategory.Interface, "Lock current screen (disable all components)")]
        public void LockCurrentScreen()
        {
            // Unlike the other current-screen variants, this one passes CurrentScreen.Id, so
            // CurrentScreen must be set. ShowLoadingMessage calls it to disable the active screen.
            if (runtimeForm != null) this.runtimeForm.LockScreen(this.runtimeForm.CurrentScreen.Id);
        }

        [ScriptItemDescription("LockScreen(\"Screen1\");", ScriptItemDescription.ScriptItemCategory.Interface, "Lock specific screen (disable all components)")]
        public void LockScreen(string screenID)
        {
            if (runtimeForm != null) this.runtimeForm.LockScreen(screenID);
        }

        [ScriptItemDescription("UnlockCurrentScreen();", ScriptItemDescription.ScriptItemCategory.Interface, "Unlock current screen (enable all components)")]
        public void UnlockCurrentScreen()
        {
            // Passes null rather than CurrentScreen.Id, matching the hide and unhide variants and
            // not LockCurrentScreen.
            if (runtimeForm != null) this.runtimeForm.UnlockScreen(null);
        }

        [ScriptItemDescription("UnlockScreen(\"Screen1\");", ScriptItemDescription.ScriptItemCategory.Interface, "Unlock specific screen (enable all components)")]
        public void UnlockScreen(string screenID)
        {
            if (runtimeForm != null) this.runtimeForm.UnlockScreen(screenID);
        }

        [ScriptItemDescription("SendPredictiveTrigger(\"someTriggerID\");", ScriptItemDescription.ScriptItemCategory.CCA, "Send predictive dialling trigger")]
        public void SendPredictiveTrigger(int triggerID)
        {
            // The trigger id is an int, which the runtime form receives unchanged.
            if (runtimeForm != null) this.runtimeForm.SendPredictiveTrigger(triggerID);
        }

        [ScriptItemDescription("CancelPredictiveTrigger(\"someTriggerID\");", ScriptItemDescription.ScriptItemCategory.CCA, "Cancel predictive dialling trigger")]
        public void CancelPredictiveTrigger(int triggerID)
        {
            if (runtimeForm != null) this.runtimeForm.CancelPredictiveTrigger(triggerID);
        }

        [ScriptItemDescription("ChangeLanguage(\"languageID\");", ScriptItemDescription.ScriptItemCategory.Interface, "Change current active language")]
        public void ChangeLanguage(string languageID)
        {
            // The true argument is always passed; its meaning belongs to the runtime form's
            // ChangeLanguage.
            if (runtimeForm != null) this.runtimeForm.ChangeLanguage(languageID, true);
        }

        [ScriptItemDescription("SendEmail(\"from\", \"to\", \"bcc\", \"subject\", \"content\");", ScriptItemDescription.ScriptItemCategory.Communication, "Send email")]
        public void SendEmail(string from, string to, string bcc, string subject, string body)
        {
            // All five strings go to the runtime form unchanged; no address checking happens here.
            if (runtimeForm != null) this.runtimeForm.SendEmail(from, to, bcc, subject, body);
        }

        [ScriptItemDescription("ShowCreateAppointmentDialog();", ScriptItemDescription.ScriptItemCategory.Interface, "Show appointment dialog box")]
        public void ShowCreateAppointmentDialog()
        {
            // Calls the runtime form's parameterless CreateAppointment, unlike CreateAppointment
            // below, which passes every field.
            if (runtimeForm != null) this.runtimeForm.CreateAppointment();
        }

        [ScriptItemDescription("CreateAppointment(FenreVan.Contact.Phone, new Date(), 1, false, \"info\", null);", ScriptItemDescription.ScriptItemCategory.CCA, "Create appointment & close interview")]
        public void CreateAppointment(string phone, object time, short importance, bool isForThisAgentOnly, string info, string callbackMessage)
        {
            // The time argument is cast to DateTime, so the script value must arrive as a DateTime
            // after marshalling; any other type throws InvalidCastException.
            if (runtimeForm != null) this.runtimeForm.CreateAppointment(phone, (DateTime)time, importance, isForThisAgentOnly, info, callbackMessage);
        }

        [ScriptItemDescription("CallBackNow();", ScriptItemDescription.ScriptItemCategory.CCA, "Immediately call back the current contact")]
        public void CallBackNow()
        {
            if (runtimeForm != null) this.runtimeForm.CallBackNow();
        }

        [ScriptItemDescription("ShowSendMessageDialog();", ScriptItemDescription.ScriptItemCategory.Interface, "Show send message dialog box")]
        public void ShowSendMessageDialog()
        {
            if (runtimeForm != null) this.runtimeForm.SendMessage();
        }

        [ScriptItemDescription("SendMessage(1, \"message\");", ScriptItemDescription.ScriptItemCategory.Communication, "Send message to supervisor")]
        public void SendMessage(int supervisor, string message)
        {
            if (runtimeForm != null) this.runtimeForm.SendMessage(supervisor, message);
        }

        [ScriptItemDescription("RequestPause(-1);", ScriptItemDescription.ScriptItemCategory.CCA, "Request a pause with a specific reason", "Request a pause with a specific reason - this pause will only start after the current call ends")]
        public void RequestPause(short reason)
        {
            // The reason is a short and is forwarded as is; per its description, the pause starts
            // only after the current call ends.
            if (runtimeForm != null) this.runtimeForm.RequestPause(reason);
        }

        [ScriptItemDescription("CancelPause();", ScriptItemDescription.ScriptItemCategory.CCA, "Cancel any earlier requested pause")]
        public void CancelPause()
        {
            if (runtimeForm != null) this.runtimeForm.CancelPause();
        }

        [ScriptItemDescription("EndTask(0, 0);", ScriptItemDescription.ScriptItemCategory.CCA, "End the current interview", "End the current interview - this will not necessarily end the telephone call!")]
        public void EndTask(int callResult, int callSubResult)
        {
            // Forwards the result and sub-result codes to the runtime form's EndScript; the
            // telephone call itself may remain open.
            if (runtimeForm != null) this.runtimeForm.EndScript(callResult, callSubResult);
        }

        [ScriptItemDescription("SendDTMF(\"numbers\",false);", ScriptItemDescription.ScriptItemCategory.Telephony, "Send numbers from dialpad", "Send numbers from dialpad")]
        public void SendDTMF(string dtmf, bool silent)
        {
            // The silent flag is forwarded with the digit string.
            if (runtimeForm != null) this.runtimeForm.SendDTMF(dtmf, silent);
        }

        [ScriptItemDescription("DialNumber(\"number\");", ScriptItemDescription.ScriptItemCategory.Telephony, "Dial number", "Dial number")]
        public void DialNumber(string number)
        {
            if (runtimeForm != null) this.runtimeForm.DialNumber(number);
        }

        [ScriptItemDescription("TransferCall();", ScriptItemDescription.ScriptItemCategory.Telephony, "Transfer call", "Transfer call (-1 = not found, -2 = multiple calls found)")]
        public int TransferCall()
        {
            // Starts at -1 so that a missing runtime form gives the same code that the description
            // gives for "not found".
            int result = -1;
            if (runtimeForm != null) result = this.runtimeForm.TransferCall();
            return result;
        }

        [ScriptItemDescription("EndCall();", ScriptItemDescription.ScriptItemCategory.Telephony, "End the current telephone call", "End the current telephone call - this will not end the interview!")]
        public void EndCall()
        {
            if (runtimeForm != null) this.runtimeForm.EndCall();
        }

        public void EndAgentCall(int callid)
        {
            // It has no ScriptItemDescription attribute and ends a call chosen by id rather than
            // the current one.
            if (runtimeForm != null) this.runtimeForm.EndAgentCall(callid);
        }

        [ScriptItemDescription("TakeCall();", ScriptItemDescription.ScriptItemCategory.Telephony, "Take the current telephone call", "Take the current telephone call")]
        public void TakeCall()
        {
            if (runtimeForm != null) this.runtimeForm.TakeCall();
        }

        [ScriptItemDescription("PutCallOnHold();", ScriptItemDescription.ScriptItemCategory.Telephony, "Put the current telephone call on hold", "Put the current telephone call on hold")]
        public void PutCallOnHold()
        {
            if (runtimeForm != null) this.runtimeForm.PutCallOnHold();
        }

        [ScriptItemDescription("TakeBackCall();", ScriptItemDescription.ScriptItemCategory.Telephony, "Take back telephone call on hold", "Take back telephone call on hold")]
        public void TakeBackCall()
        {
            if (runtimeForm != null) this.runtimeForm.TakeBackCall();
        }

        [ScriptItemDescription("SetMasterVolume(50);", ScriptItemDescription.ScriptItemCategory.Telephony, "Set master volume", "Set master volume (value 0-100)")]
        public void SetMasterVolume(int val)
        {
            // The int is narrowed to short without a range check; 0 to 100 pass unchanged, but,
            // for example, 70000 wraps to 4464.
            if (runtimeForm != null) this.runtimeForm.SetMasterVolume((short)val);
        }

        [ScriptItemDescription("SetMasterMute(true);", ScriptItemDescription.ScriptItemCategory.Telephony, "Set master mute", "Set master mute (true/false)")]
        public void SetMasterMute(bool state)
        {
            if (runtimeForm != null) this.runtimeForm.SetMasterMute(state);
        }

        [ScriptItemDescription("SetMicrophoneVolume(50);", ScriptItemDescription.ScriptItemCategory.Telephony, "Set microphone volume", "Set microphone volume (0-100)")]
        public void SetMicrophoneVolume(int val)
        {
            // Narrowed to short in the same way as SetMasterVolume.
            if (runtimeForm != null) this.runtimeForm.SetMicrophoneVolume((short)val);
        }

        [ScriptItemDescription("SetMicrophoneMute(true);", ScriptItemDescription.ScriptItemCategory.Telephony, "Set microphone mute", "Set microphone mute (true/false)")]
        public void SetMicrophoneMute(bool state)
        {
            if (runtimeForm != null) this.runtimeForm.SetMicrophoneMute(state);
        }

        [ScriptItemDescription("StartIVR(\"Number\");", ScriptItemDescription.ScriptItemCategory.Telephony, "Start IVR", "Start IVR")]
        public void StartIVR(string number)
        {
            if (runtimeForm != null) this.runtimeForm.StartIVR(number);
        }

        [ScriptItemDescription("ShowMessage(\"message\", \"caption\", true, \"modal=true;width=150;height=50;color=255,255,255;resizable=false\");", ScriptItemDescription.ScriptItemCategory.Interface, "Show message", "Shows a message box on the agent screen")]
        public int ShowMessage(string text, string title, bool isWarning, string options = "")
        {
            // Returns the new box's id, or -1 when there is no runtime form. The id is taken
            // before boxid is incremented, so the first box is 0 and the next is 1. HideMessage
            // uses that id to close the box.
            int result = -1;
            if (runtimeForm != null)
            {
                RuntimeMessageBox rtm = new RuntimeMessageBox(text, title, isWarning, options);
                rtm.Id = boxid;
                // The tag holds the form's RuntimeId as text; CloseOpenForms later closes boxes
                // whose tag starts with ExternalRuntimeId.
                rtm.Tag = runtimeForm.RuntimeId.ToString();
                result = rtm.Id;
                boxid++;
                boxes.Add(rtm);
                // The handler keeps the list in step when the user closes the box, so HideMessage
                // and the loading lookups never find a closed form.
                rtm.FormClosed += new FormClosedEventHandler(box_FormClosed);
                rtm.DoShow();
            }
            return result;
        }

        void box_FormClosed(object sender, FormClosedEventArgs e)
        {
            // List.Remove returns false and changes nothing when the box is already gone, so
            // removing it again after HideMessage does no harm.
            boxes.Remove((RuntimeMessageBox)sender);
        }

        [ScriptItemDescription("HideMessage(1);", ScriptItemDescription.ScriptItemCategory.Interface, "Hide message", "Hide a message box")]
        public void HideMessage(int id)
        {
            // The scan finishes before Close is called; closing raises FormClosed, which removes
            // the box from the same list and would break a loop still running over it. If several
            // boxes had the same id, the last one would win; an unknown id does nothing.
            RuntimeMessageBox box = null;
            foreach (RuntimeMessageBox b in boxes)
            {
                if (id == b.Id) box = b;
            }
            if (box != null)
            {
                box.Close();
                boxes.Remove(box);
            }
        }

        [ScriptItemDescription("SendToClipboard(\"text\");", ScriptItemDescription.ScriptItemCategory.System, "Send to clipboard", "Send text to clipboard")]
        public void SendToClipboard(string text)
        {
            // Null or empty text is skipped. Clipboard.SetText needs an STA thread, so this has to
            // be called on the UI thread.
            if (runtimeForm != null && !string.IsNullOrEmpty(text)) Clipboard.SetText(text);
        }

        [ScriptItemDescription("StartProgram(\"program.exe\", \"arguments\", true);", ScriptItemDescription.ScriptItemCategory.System, "Start program", "Starts a program on the agent machine")]
        public void StartProgram(string program, string arguments, bool show)
        {
            // Nothing starts in ViewMode. When show is false, the process gets no window and a
            // hidden window style.
            if (runtimeForm != null && !runtimeForm.ViewMode)
            {
                Process.Start(new ProcessStartInfo() { FileName = program, Arguments = arguments, CreateNoWindow = !show, WindowStyle = show ? ProcessWindowStyle.Normal : ProcessWindowStyle.Hidden });
            }
        }

        [ScriptItemDescription("AddVariableListener(\"variable\", \"function\");", ScriptItemDescription.ScriptItemCategory.Variables, "Add a variable listener", "Adds an event listener which will be fired when the specified variable changes", false)]
        public void AddVariableListener(string variable, object function)
        {
            if (runtimeForm == null) return;
            // The variable name and the script function object are handed back to the page's
            // listener function; the page keeps track of the listeners.
            if (this.webBrowser != null && this.webBrowser.Document != null) this.webBrowser.Document.InvokeScript("FenreVan_addVariableListener", new object[] { variable, function });
        }

        [ScriptItemDescription("ShowLoadingMessage(\"message\");", ScriptItemDescription.ScriptItemCategory.Interface, "Show loading message", "Disable ui and show loading message", false)]
        public int ShowLoadingMessage(string message)
        {
            int result = -1;
            if (runtimeForm != null)
            {
                // The active screen and every call-info screen are locked before the box appears,
                // so the agent cannot change anything while work is running.
                LockCurrentScreen();
                foreach (CTScreen s in runtimeForm.Project.Screens.Where(s => s.IsCallInfoScreen)) LockScreen(s.Id);
                // Only one box titled "Loading" is kept. A repeat call only changes its text and
                // returns the same id, without using a new one.
                RuntimeMessageBox rtm = null;
                foreach (RuntimeMessageBox b in boxes)
                {
                    if (b.Title == "Loading") rtm = b;
                }
                if (rtm == null)
                {
                    // The options ask for a non-modal, topmost box with no buttons or close
                    // control, so only HideLoadingMessage or CloseOpenForms removes it.
                    rtm = new RuntimeMessageBox(message, "Loading", false, "modal=false;width=300;height=100;resizable=false;buttons=false;icon=-1;topmost=true;textalign=middlecenter;close=false");
                    rtm.Id = boxid;
                    // Tagged with ExternalRuntimeId, which is the prefix CloseOpenForms matches.
                    rtm.Tag = runtimeForm.ExternalRuntimeId;
                    boxid++;
                    boxes.Add(rtm);
                    rtm.FormClosed += new FormClosedEventHandler(box_FormClosed);
                    rtm.DoShow();
                }
                else
                {
                    rtm.Message = message;
                }
                // Sleep pumps pending window messages through Application.DoEvents, giving the new
                // or updated box a chance to paint before the caller goes on with blocking work.
                Sleep(250);
                result = rtm.Id;
            }
            return result;
        }

        [ScriptItemDescription("HideLoadingMessage(\"message\");", ScriptItemDescription.ScriptItemCategory.Interface, "Hide loading message", "Enable ui and hide loading message", false)]
        public void HideLoadingMessage()
        {
            // Boxes are gathered first and closed afterwards, because each Close raises
            // FormClosed, which removes the box from the list; closing inside the first loop would
            // change the list during enumeration and throw InvalidOperationException.
            List<RuntimeMessageBox> toRemove = new List<RuntimeMessageBox>();
            foreach (RuntimeMessageBox b in boxes)
            {
                if (b.Title == "Loading") toRemove.Add(b);
            }
            foreach (RuntimeMessageBox t in toRemove)
            {
                t.Close();
            }
            Sleep(200);
            // Every screen in the project is unlocked, including ones locked by an explicit
            // LockScreen call, not only those locked by ShowLoadingMessage.
            foreach (CTScreen s in runtimeForm.Project.Screens) UnlockScreen(s.Id);
        }

        [ScriptItemDescription("GetEnvironmentVar(\"VARNAME\");", ScriptItemDescription.ScriptItemCategory.System, "Get environment variable", "Get environment variable", false)]
        public string GetEnvironmentVar(string varname)
        {
            // Environment.GetEnvironmentVariable returns null for an undefined name, so script
            // sees null there; the empty string is returned only when the call throws, for example
            // with a null name.
            string result = "";
            try { result = Environment.GetEnvironmentVariable(varname); }
            catch (Exception) { }
            return result;
        }

        [ScriptItemDescription("RunQuery(\"connectionString\", \"SELECT * FROM [Table]\", null, null, [arrayVariable], false, false);", ScriptItemDescription.ScriptItemCategory.Communication, "Run an SQL query", "Runs an SQL query - the return value is the amount of affected records")]
        public int RunQuery(string connectionString, string query, object parameterNames, object parameterValues, ref object result, bool sp = false, bool loadingMsg = false)
        {
            if (loadingMsg) ShowLoadingMessage("Preparing query");

            if (runtimeForm == null) return -1;
            string[] pNames = null;
            if (parameterNames != null && parameterNames != DBNull.Value)
            {
                // Script arrays cannot be read directly, so the length and each item are fetched
                // through page functions. A length of 0 leaves pNames null, which the inner
                // overload treats as "no parameters".
                int pnamesLength = (int)this.webBrowser.Document.InvokeScript("FenreVan_GetArrayLength", new object[] { parameterNames });
                if (pnamesLength > 0)
                {
                    pNames = new string[pnamesLength];
                    for (int i = 0; i < pnamesLength; i++) { pNames[i] = (string)this.webBrowser.Document.InvokeScript("FenreVan_GetArrayItem", new object[] { parameterNames, i }); }
                }
            }
            object[] pValues = null;
            if (parameterValues != null && parameterValues != DBNull.Value)
            {
                int pvaluesLength = (int)this.webBrowser.Document.InvokeScript("FenreVan_GetArrayLength", new object[] { parameterValues });
                if (pvaluesLength > 0)
                {
                    pValues = new object[pvaluesLength];
                    for (int i = 0; i < pvaluesLength; i++) { pValues[i] = this.webBrowser.Document.InvokeScript("FenreVan_GetArrayItem", new object[] { parameterValues, i }); }
                }
            }

            if (loadingMsg) ShowLoadingMessage("Connecting to database");

            List<object[]> resultData = null;
            // A non-null list tells the inner overload to use a reader; a null list makes it call
            // ExecuteNonQuery.
            if (result != null) resultData = new List<object[]>();

            int ret = RunQuery(connectionString, query, sp, pNames, pValues, ref resultData);
            // The loading box is closed early when no row transfer will follow: an error, zero
            // rows, or a non-query.
            if (loadingMsg && (ret <= 0 || result == null)) HideLoadingMessage();
            if (ret <= 0)
                return ret;

            if (result == null) return ret;

            List<object> targets = new List<object>();
            // result is either one array of target arrays, one per column, or a single target. For
            // example, "SELECT id, name" with [ids, names] fills ids with the id column and names
            // with the name column.
            if ((bool)this.webBrowser.Document.InvokeScript("FenreVan_IsArray", new object[] { result }))
            {
                int targetsLength = (int)this.webBrowser.Document.InvokeScript("FenreVan_GetArrayLength", new object[] { result });
                for (int i = 0; i < targetsLength; i++)
                {
                    object targetItem = this.webBrowser.Document.InvokeScript("FenreVan_GetArrayItem", new object[] { result, i });
                    targets.Add(targetItem);
                }
            }
            else
            {
                targets.Add(result);
            }

            // Each column needs exactly one target; when the counts differ, the row count is still
            // returned but nothing is written to script.
            if (loadingMsg && targets.Count != resultData.Count) HideLoadingMessage();
            if (targets.Count != resultData.Count)
                return ret;

            if (loadingMsg) ShowLoadingMessage("Transferring results");

            // Each column is turned into a JSON array and passed with its target to the page's set
            // function, which fills that script array.
            for (int iRd = 0; iRd < resultData.Count; iRd++)
            {
                List<object> aRet = new List<object>();
                object[] innerResult = resultData[iRd];
                for (int j = 0; j < innerResult.Length; j++)
                {
                    aRet.Add(innerResult[j]);
                }
                object sv = targets[iRd];
                string json = JsonConvert.SerializeObject(aRet);
                this.webBrowser.Document.InvokeScript("FenreVan_SetArrayItems", new object[] { sv, json });
            }

            if (loadingMsg) HideLoadingMessage();

            return ret;
        }

        [ScriptItemDescription("RunQueryAsync(\"connectionString\", \"SELECT * FROM [Table]\", null, null, function(){}, false);", ScriptItemDescription.ScriptItemCategory.Communication, "Runs an SQL query async", "Runs an SQL query async - the callbackfunction it's first parameter is the return object with these properties: data, success, resultcode, error")]
        public string RunQueryAsync(string connectionString, string query, object parameterNames, object parameterValues, string callback, bool sp = false)
        {
            string[] pNames = null;
            if (parameterNames != null && parameterNames != DBNull.Value)
            {
                int pnamesLength = (int)this.webBrowser.Document.InvokeScript("FenreVan_GetArrayLength", new object[] { parameterNames });
                if (pnamesLength > 0)
                {
                    pNames = new string[pnamesLength];
                    for (int i = 0; i < pnamesLength; i++) { pNames[i] = (string)this.webBrowser.Document.InvokeScript("FenreVan_GetArrayItem", new object[] { parameterNames, i }); }
                }
            }
            object[] pValues = null;
            if (parameterValues != null && parameterValues != DBNull.Value)
            {
                int pvaluesLength = (int)this.webBrowser.Document.InvokeScript("FenreVan_GetArrayLength", new object[] { parameterValues });
                if (pvaluesLength > 0)
                {
                    pValues = new object[pvaluesLength];
                    for (int i = 0; i < pvaluesLength; i++) { pValues[i] = this.webBrowser.Document.InvokeScript("FenreVan_GetArrayItem", new object[] { parameterValues, i }); }
                }
            }

            Guid GUID = Guid.NewGuid();
            DBQuery dbQuery = new DBQuery() { Thread = new Thread(doRunQuery), GUID = GUID, ConnectionString = connectionString, Query = query, IsStoredProcedure = sp, ParameterNames = pNames, ParameterValues = pValues, Callback = callback };
            lock (queries) queries.Add(dbQuery);
            dbQuery.Thread.Start(GUID);
            return GUID.ToString();
        }

        protected int RunQuery(string connectionString, string query, bool sp, string[] parameterNames, object[] parameterValues, ref List<object[]> result)
        {
            // Inner worker shared by the script-facing RunQuery. It returns the affected or read
            // row count, or -1 on a blocked query, a parameter mismatch or any exception. Rows
            // come back through result as one array per column.
            int queryTimeout = getQueryTimeoutOverwrite();
            // In ViewMode, only text that starts with "select " after lowercasing may run. For
            // example, "Select * from T" runs, while "UPDATE T ..." or "SELECT\n*" does not and
            // returns -1.
            if (!runtimeForm.ViewMode || query.ToLower().StartsWith("select "))
            {
                // Names without values, or arrays of different lengths, return -1 before any
                // connection opens; values without names are ignored.
                if (parameterNames != null)
                {
                    if (parameterValues == null) return -1;
                    if (parameterNames.Length != parameterValues.Length) return -1;
                }

                OleDbConnection conn = null;
                try
                {
                    string add = "";
                    // A connect timeout is added only when the project sets one and the string
                    // does not already contain "Timeout" (case-sensitive). For example,
                    // "Provider=P;Data Source=D" with 30 becomes "Provider=P;Data Source=D;Connect
                    // Timeout = 30;". An empty string makes Last() throw, which the catch reports.
                    if (queryTimeout > 0 && !connectionString.Contains("Timeout"))
                        add = (connectionString.Last() != ';' ? ";" : "") + "Connect Timeout = " + queryTimeout + ";";

                    conn = new OleDbConnection(connectionString + add);
                    conn.Open();

                    OleDbCommand cmd = new OleDbCommand(query, conn);
                    // The same project timeout, in seconds, also limits how long the command may
                    // run.
                    if (queryTimeout > 0)
                        cmd.CommandTimeout = queryTimeout;
                    if (sp)
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;

                    if (parameterNames != null)
                    {
                        for (int i = 0; i < parameterNames.Length; i++)
                        {
                            // OleDb binds parameters by position rather than by name, so the names
                            // must be listed in the same order as the placeholders in the query.
                            cmd.Parameters.AddWithValue(parameterNames[i], parameterValues[i]);
                        }
                    }

                    int rc = -1;
                    // With no result list, ExecuteNonQuery returns the number of affected rows, or
                    // -1 for statements that report none.
                    if (result == null)
                    {
                        rc = cmd.ExecuteNonQuery();
                    }
                    else
                    {
                        System.Data.OleDb.OleDbDataReader reader = cmd.ExecuteReader();
                        // A reader with no rows gives 0, and result stays the empty list the
                        // caller passed in, which the script-facing RunQuery then treats as "no
                        // data".
                        rc = 0;
                        if (reader != null && reader.HasRows)
                        {
                            result = new List<object[]>();
                            int FieldCount = reader.FieldCount;
                            List<object[]> values = new List<object[]>();
                            while (reader.Read())
                            {
                                object[] t_values = new object[reader.FieldCount];
                                reader.GetValues(t_values);
                                values.Add(t_values);
                            }
                            reader.Close();
                            rc = values.Count;
                            // Rows are turned into columns. For example, rows [1,"a"] and [2,"b"]
                            // become result [[1,2],["a","b"]], and rc is 2, the row count.
                            for (int i = 0; i < FieldCount; i++)
                            {
                                object[] Vals = new object[values.Count];
                                for (int j = 0; j < values.Count; j++)
                                {
                                    Vals[j] = values[j][i];
                                }
                                result.Add(Vals);
                            }
                        }
                    }

                    // Only the success path reaches this Close; the catch closes the connection
                    // when an error interrupts the work.
                    conn.Close();
                    return rc;
                }
                catch (Exception db_ex)
                {
                    // On any failure, the loading box is hidden and the screens unlocked, a
                    // message box appears if the project enables ShowDBerrorMsg, and the error is
                    // logged with the connection string and query in the url and line-number
                    // slots.
                    HideLoadingMessage();
                    if (this.runtimeForm != null && this.runtimeForm.Project != null && this.runtimeForm.Project.ShowDBerrorMsg)
                        ShowMessage(db_ex.Message, "Database error", true, "width=300;height=150;");
                    ShowInOutput(0, db_ex.Message, connectionString, query);
                    if (conn != null)
                        conn.Close();
                }
            }
            return -1;
        }

        private int getQueryTimeoutOverwrite()
        {
            // A result of 0 means no project timeout, so the connection string and the command
            // keep their provider defaults.
            int queryTimeout = 0;
            if (this.runtimeForm != null && this.runtimeForm.Project != null && this.runtimeForm.Project.QueryTimeout > 0)
                queryTimeout = this.runtimeForm.Project.QueryTimeout;
            return queryTimeout;
        }

        /// <summary>
        /// Worker-thread body for RunQueryAsync. It finds its DBQuery by the GUID it was started
        /// with, runs the query and records the result code, the error and the columns on that
        /// entry. It then sets Done and hands off to runQueryAsyncDone.
        /// </summary>
        private void doRunQuery(object data)
        {
            Guid GUID = (Guid)data;
            int queryTimeout = getQueryTimeoutOverwrite();
            DBQuery current;
            // The lock pairs with the one in RunQueryAsync, so the entry is added before this
            // thread looks it up.
            lock (queries) current = queries.Where(q => q.GUID == GUID).SingleOrDefault();
            if (current != null)
            {
                // Applies the same ViewMode "select " rule as the synchronous path; a blocked
                // query gets ResultCode -1 and the error "Query not allowed".
                if (!runtimeForm.ViewMode || current.Query.ToLower().StartsWith("select "))
                {
                    // A parameter mismatch skips the database entirely, but the callback still
                    // runs with whatever ResultCode the entry already holds.
                    bool run = true;
                    if (current.ParameterNames != null)
                    {
                        if (current.ParameterValues == null)
                            run = false;
                        else if (current.ParameterNames.Length != current.ParameterValues.Length)
                            run = false;
                    }

                    if (run)
                    {
                        OleDbConnection conn = null;
                        try
                        {
                            string add = "";
                            if (queryTimeout > 0 && !current.ConnectionString.Contains("Timeout"))
                                add = (current.ConnectionString.Last() != ';' ? ";" : "") + "Connect Timeout = " + queryTimeout + ";";

                            conn = new OleDbConnection(current.ConnectionString + add);
                            conn.Open();

                            OleDbCommand cmd = new OleDbCommand(current.Query, conn);
                            if (queryTimeout > 0)
                                cmd.CommandTimeout = queryTimeout;
                            if (current.IsStoredProcedure)
                                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                            if (current.ParameterNames != null)
                            {
                                for (int i = 0; i < current.ParameterNames.Length; i++)
                                {
                                    cmd.Parameters.AddWithValue(current.ParameterNames[i], current.ParameterValues[i]);
                                }
                            }

                            // A reader is always used here, so a statement that returns no rows
                            // leaves Result null and does not report affected rows.
                            System.Data.OleDb.OleDbDataReader reader = cmd.ExecuteReader();
                            if (reader != null && reader.HasRows)
                            {
                                current.Result = new List<object[]>();
                                int FieldCount = reader.FieldCount;
                                List<object[]> values = new List<object[]>();
                                while (reader.Read())
                                {
                                    object[] t_values = new object[reader.FieldCount];
                                    reader.GetValues(t_values);
                                    values.Add(t_values);
                                }
                                reader.Close();
                                // Turns rows into columns the same way as the synchronous
                                // overload; for example, 3 rows of 2 fields become 2 arrays of 3
                                // values.
                                for (int i = 0; i < FieldCount; i++)
                                {
                                    object[] Vals = new object[values.Count];
                                    for (int j = 0; j < values.Count; j++)
                                    {
                                        Vals[j] = values[j][i];
                                    }
                                    current.Result.Add(Vals);
                                }
                            }

                            conn.Close();
                            // 0 marks success, which the callback payload reports as success true.
                            current.ResultCode = 0;
                        }
                        catch (Exception db_ex)
                        {
                            // Any exception sets the code to -1 and keeps the message for the
                            // callback's error field.
                            current.ResultCode = -1;
                            current.Error = db_ex.Message;
                            ShowInOutput(0, db_ex.Message, current.ConnectionString, current.Query);
                            if (conn != null)
                                conn.Close();
                        }
                    }
                }
                else
                {
                    current.ResultCode = -1;
                    current.Error = "Query not allowed";
                }
                // Done is set before the callback is handed off, so the entry reads as finished by
                // the time script sees the result.
                current.Done = true;
                runQueryAsyncDone(GUID);
            }
        }

        /// <summary>
        /// Delegate used to send the completion back onto the form's UI thread.
        /// </summary>
        delegate void runQueryAsyncDoneCallback(Guid GUID);

        private void runQueryAsyncDone(Guid GUID)
        {
            // Control.Invoke runs the same method on the UI thread and blocks the worker until the
            // script callback returns, so the page is only touched from its own thread.
            if (runtimeForm.InvokeRequired)
            {
                runQueryAsyncDoneCallback d = new runQueryAsyncDoneCallback(runQueryAsyncDone);
                runtimeForm.Invoke(d, new object[] { GUID });
            }
            else
            {
                // Builds the callback argument. For example, success with one column gives
                // {"id":"...","data":[[1,2]],"resultcode":0,"success":true,"error":null}; with no
                // rows, data is []. The error text goes through JsonConvert.ToString, so quotes in
                // it are escaped.
                DBQuery query = queries.Where(q => q.GUID == GUID).SingleOrDefault();
                string data = "[]";
                if (query.Result != null) data = JsonConvert.SerializeObject(query.Result);
                if (data == null) data = "[]";
                runtimeForm.ExecuteFunction(query.Callback, "{\"id\":\"" + GUID.ToString() + "\" , \"data\":" + data + ", \"resultcode\":" + query.ResultCode + " , \"success\":" + (query.ResultCode == 0 ? "true" : "false") + " , \"error\":" + JsonConvert.ToString(query.Error) + "}");
            }
        }

        [ScriptItemDescription("TranslateText(\"text\");", ScriptItemDescription.ScriptItemCategory.Interface, "Translate text", "Translates the text to the current language", false)]
        public string TranslateText(string text)
        {
            // The designer's active project overrides the runtime project when both exist; with
            // neither, the text is returned unchanged.
            CTProject project = null;
            if (runtimeForm != null && runtimeForm.Project != null) project = runtimeForm.Project;
            if (designerForm != null && designerForm.ActiveProject != null) project = designerForm.ActiveProject;
            if (project != null) return project.TranslateText(text, CTTranslationReplacement.Standard);
            return text;
        }

        [ScriptItemDescription("TranslateComponent(\"screenid\",\"id\");", ScriptItemDescription.ScriptItemCategory.Interface, "Translate component text", "Translates the text of the component to the current language", false)]
        public string TranslateComponent(string screenid, string id)
        {
            // Project choice as in TranslateText, but with no project this returns null instead of
            // an input value.
            CTProject project = null;
            if (runtimeForm != null && runtimeForm.Project != null) project = runtimeForm.Project;
            if (designerForm != null && designerForm.ActiveProject != null) project = designerForm.ActiveProject;
            if (project != null) return project.GetComponentTranslation(screenid, id, null);
            return null;
        }

        [ScriptItemDescription("TagCall(\"tag\");", ScriptItemDescription.ScriptItemCategory.CCA, "Tag Call", "Adds a comment (or tag) to the call's statistics", true)]
        public void TagCall(string tag)
        {
            if (runtimeForm != null) runtimeForm.TagCall(tag);
        }

        [ScriptItemDescription("GetCallHistory(function(){})", ScriptItemDescription.ScriptItemCategory.CCA, "Get Call History", "Get history for current call - the callbackfunction's first parameter is the return array with calls:", true)]
        public void GetCallHistory(string callback)
        {
            // The callback is passed by name to the runtime form, which supplies the call history
            // array.
            if (runtimeForm != null) runtimeForm.GetCallHistory(callback);
        }

        [ScriptItemDescription("AddCalendarEvent(\"calendar\", \"title\", time, duration, \"extraparams\");", ScriptItemDescription.ScriptItemCategory.Component, "Add Google Event", "Add event to specified calendar", true)]
        public string AddCalendarEvent(string calendar, string title, object time, int duration, string extraparams)
        {
            // The time argument is cast to DateTime as in CreateAppointment; without a runtime
            // form, this returns an empty string instead of an event id.
            if (runtimeForm != null) return runtimeForm.AddCalendarEvent(calendar, title, (DateTime)time, duration, extraparams);
            return "";
        }

        [ScriptItemDescription("RemoveCalendarEvent(\"calendar\", \"eventid\");", ScriptItemDescription.ScriptItemCategory.Component, "Remove Google Event", "Remove specific Google event", true)]
        public void RemoveCalendarEvent(string calendar, string eventid)
        {
            if (runtimeForm != null) runtimeForm.RemoveCalendarEvent(calendar, eventid);
        }

        [ScriptItemDescription("GetCalendarEvents(\"calendar\");", ScriptItemDescription.ScriptItemCategory.Component, "Get Google events", "Get Google events in JSON format", true)]
        public string GetCalendarEvents(string calendar)
        {
            // Returns the runtime form's text, which its description says is JSON, or an empty
            // string without a runtime form.
            if (runtimeForm != null) return runtimeForm.GetCalendarEvents(calendar);
            return "";
        }

        public void Sleep(int ms)
        {
            // Pumps pending window messages once through Application.DoEvents and returns;
            // ShowLoadingMessage and HideLoadingMessage use it so their box changes can paint.
            Application.DoEvents();
        }

        public void ShowInOutput(short type, string message, string url, string lineNumber)
        {
            // Messages go to the runtime form's output list and, when set, to the designer's; each
            // output window is refreshed if it is open. Logger.Log always runs, even when neither
            // form is set.
            if (runtimeForm != null)
            {
                runtimeForm.AddOutputMessage(type, message, url, lineNumber);
                if (runtimeForm.OutputWindow != null) runtimeForm.OutputWindow.SetMessages();
            }

            if (designerForm != null)
            {
                designerForm.AddOutputMessage(type, message, url, lineNumber); 
                if (designerForm.OutputWindow != null) designerForm.OutputWindow.SetMessages();
            }

            Logger.Log(message, url, lineNumber);
        }

        public void CloseWindow(string name)
        {
            Form frm = null;
            // The whole collection is scanned before Close is called, because closing a form
            // removes it from OpenForms; when several forms share the name, the last one is
            // closed.
            foreach (Form f in Application.OpenForms)
            {
                if (f.Name == name) frm = f;
            }
            if (frm != null) frm.Close();
        }

        public void CopyArray(string from, string to)
        {
            // The properties are looked up by name on the runtime type of Variables. The source's
            // CTArray Copy() is written to the target; an unknown name leaves the PropertyInfo
            // null and throws.
            Type t = this.Variables.GetType();
            System.Reflection.PropertyInfo toProperty = t.GetProperty(to);
            System.Reflection.PropertyInfo fromProperty = t.GetProperty(from);
            toProperty.SetValue(this.Variables, ((CTArray)fromProperty.GetValue(this.Variables, null)).Copy(), null);
        }

        public void SortArray(string id, string order)
        {
            // Sorts the array object in place and then writes the same instance back through the
            // setter, so any logic in that setter runs after the change.
            Type t = this.Variables.GetType();
            System.Reflection.PropertyInfo prop = t.GetProperty(id);
            CTArray arr = (CTArray)prop.GetValue(this.Variables, null);
            arr.SortItems(order);
            prop.SetValue(this.Variables, arr, null);
        }

        public void DistinctArray(string id)
        {
            // Same read, change and write-back pattern as SortArray, applying DistinctItems
            // instead.
            Type t = this.Variables.GetType();
            System.Reflection.PropertyInfo prop = t.GetProperty(id);
            CTArray arr = (CTArray)prop.GetValue(this.Variables, null);
            arr.DistinctItems();
            prop.SetValue(this.Variables, arr, null);
        }

        public void ClearArray(string id)
        {
            // Same pattern again; the array is emptied in place rather than replaced, and is then
            // assigned back.
            Type t = this.Variables.GetType();
            System.Reflection.PropertyInfo prop = t.GetProperty(id);
            CTArray arr = (CTArray)prop.GetValue(this.Variables, null);
            arr.Clear();
            prop.SetValue(this.Variables, arr, null);
        }

        public void StopQueries()
        {
            // Only threads whose state is exactly Running are aborted; threads that are waiting,
            // not started or finished are left alone, and their entries stay in the list.
            foreach (DBQuery q in queries)
            {
                if (q.Thread.ThreadState == System.Threading.ThreadState.Running)
                    q.Thread.Abort();
            }
        }

        public void CloseOpenForms()
        {
            if (this.runtimeForm != null)
            {
                // The matching forms are copied with ToList before any Close runs, because closing
                // removes each one from Application.OpenForms. Only message boxes and callback
                // windows whose tag starts with ExternalRuntimeId are closed.
                List<Form> openForms = Application.OpenForms.Cast<Form>().Where(f => (f is RuntimeMessageBox || f is CallBackMessageWindow) && f.Tag.ToString().StartsWith(runtimeForm.ExternalRuntimeId)).ToList();
                foreach (Form form in openForms) form.Close();
            }
        }
    }
}
