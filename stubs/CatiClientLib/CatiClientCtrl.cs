// A stand-in for the CATI client control CatiClientCtrl, because the real control and the CATI server it
// connects to can't be had here. It plays the CATI side from a folder named by the environment variable
// FENREVAN_CATI_FOLDER, and writes every call made on it, with its arguments, as a line to cati.log in that
// folder (the events it raises are logged too, marked "<-").
//
// The folder holds:
//   *.ctx            the project files handed out as task contents: <taskId>.ctx, or else the first *.ctx;
//   *.ctd            the cases, handed out one at a time in name order, the next after each EndTask: the case
//                    XML (may be empty), char 11, then field lines  name = "value"  (FenreVan's .ctd layout);
//                    the fields go with the task (ccaTaskId is the task, VLCallId the call, ccaPhone the number);
//   settings.txt     optional key=value lines: IsVoIP (1/0, default 1), UTCShiftServer (seconds, default 0),
//                    RecordQuestion (the agent setting's value, default 1);
//   pauses.txt       optional id=name lines;
//   supervisors.txt, agents.txt   optional id;first name;last name;user name lines;
//   callhistory.txt  optional lines callId;agentId;phone;derivation;result;subResult;start UTC;recover UTC;
//                    shift;UTC offset agent;UTC offset respondent (times as yyyy-MM-dd HH:mm:ss).
// Interviews sent back are written as <taskId>-<callId>.sent.xml. Without the folder it never connects.
// Events are raised from a Windows Forms timer, so they arrive on the thread that created the control.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace CatiClientLib
{
    public delegate void ConnectionChangedEventHandler(ConnectionStates enumConnectionState);
    public delegate void AgentStateChangedEventHandler(AgentStates enumAgentState);
    public delegate void StartTaskExEventHandler(short nCallType, int lCallId, CatiClientMap mapFields);
    public delegate void EndTaskReceivedEventHandler(int lCallId);
    public delegate void TaskContentsReceivedEventHandler(int lTaskId, ref object pTask, uint lCheckSum, CatiClientMap mapResources);
    public delegate void InterviewDataReceivedEventHandler(int lSurveyId, int lCallId, ref object pInterviewData, uint lCheckSum);
    public delegate void SendInterviewConfirmationReceivedEventHandler(int lSurveyId, int lCallId);
    public delegate void PauseListReceivedEventHandler(CatiClientMap mapPauses);
    public delegate void QuestionRecordingResultReceivedEventHandler(int lCallId, short nResult);
    public delegate void AgentListReceivedEventHandler(CatiClientMap mapFirstNames, CatiClientMap mapLastNames, CatiClientMap mapUserNames);
    public delegate void AgentListReceivedExEventHandler(AgentListRequestTypes enumType, CatiClientMap mapFirstNames, CatiClientMap mapLastNames, CatiClientMap mapUserNames);
    public delegate void MessageReceivedEventHandler(string strSenderAgentName, CatiClientMessage Message);
    public delegate void CallInfoReceivedEventHandler(int CallId, string GroupName, int TotalTime, int QueueTime, string Sender, string Destination, int CallType, int CallStatus, bool IsInbound, bool IsRecording);
    public delegate void ShortValueChangedEventHandler(short sNewValue);
    public delegate void BoolValueChangedEventHandler(bool bNewValue);
    public delegate void CallHistoryReceivedEventHandler(int lCallId, CatiClientCallCollection arrCalls);

    public class CatiClientCtrl : ICatiClientCtrl
    {
        public const string FolderVariable = "FENREVAN_CATI_FOLDER";

        public event ConnectionChangedEventHandler CatiConnectionChanged;
        public event ConnectionChangedEventHandler CcaConnectionChanged;
        public event AgentStateChangedEventHandler AgentStateChanged;
        public event StartTaskExEventHandler StartTaskEx;
        public event EndTaskReceivedEventHandler EndTaskReceived;
        public event TaskContentsReceivedEventHandler TaskContentsReceived;
        public event InterviewDataReceivedEventHandler InterviewDataReceived;
        public event SendInterviewConfirmationReceivedEventHandler SendInterviewConfirmationReceived;
        public event PauseListReceivedEventHandler PauseListReceived;
        public event QuestionRecordingResultReceivedEventHandler StartQuestionRecordingResultReceived;
        public event QuestionRecordingResultReceivedEventHandler StopQuestionRecordingResultReceived;
        public event AgentListReceivedEventHandler AgentListReceived;
        public event AgentListReceivedExEventHandler AgentListReceivedEx;
        public event MessageReceivedEventHandler MessageReceived;
        public event CallInfoReceivedEventHandler CallInfoReceived;
        public event ShortValueChangedEventHandler MasterVolumeChanged;
        public event BoolValueChangedEventHandler MasterMuteChanged;
        public event ShortValueChangedEventHandler MicrophoneVolumeChanged;
        public event BoolValueChangedEventHandler MicrophoneMuteChanged;
        public event BoolValueChangedEventHandler VoipStateChanged;
        public event CallHistoryReceivedEventHandler CallHistoryReceived;

        private readonly string folder = Environment.GetEnvironmentVariable(FolderVariable);
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Action> queue = new List<Action>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly HashSet<string> handedOut = new HashSet<string>();

        // The call of the task handed out last.
        private int taskId, callId;
        private string phone = "";
        private CallStates callState = CallStates.callstate_Undefined;
        private bool recording, pauseRequested;

        private int applicationId;
        private short port, masterVolume = 50, microphoneVolume = 50;
        private bool masterMuted, microphoneMuted;

        public CatiClientCtrl()
        {
            if (folder != null && File.Exists(Path.Combine(folder, "settings.txt")))
            {
                foreach (var line in File.ReadAllLines(Path.Combine(folder, "settings.txt")))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0) settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
            timer.Tick += (s, e) => RaiseQueued();
            timer.Start();
        }

        #region Properties
        public int ApplicationId
        {
            get { return applicationId; }
            set { Log("ApplicationId", value); applicationId = value; }
        }

        /// <summary>
        /// Setting the port connects to the CATI side, which is the folder here.
        /// </summary>
        public short Port
        {
            get { return port; }
            set { Log("Port", value); port = value; Connect(); }
        }

        public bool IsVoIP
        {
            get { Log("get IsVoIP"); return Setting("IsVoIP", 1) != 0; }
        }

        public int UTCShiftServer
        {
            get { Log("get UTCShiftServer"); return Setting("UTCShiftServer", 0); }
        }

        public short MasterVolume
        {
            get { Log("get MasterVolume"); return masterVolume; }
            set { Log("MasterVolume", value); masterVolume = value; Raise("MasterVolumeChanged", () => { if (MasterVolumeChanged != null) MasterVolumeChanged(value); }, value); }
        }

        public short MicrophoneVolume
        {
            get { Log("get MicrophoneVolume"); return microphoneVolume; }
            set { Log("MicrophoneVolume", value); microphoneVolume = value; Raise("MicrophoneVolumeChanged", () => { if (MicrophoneVolumeChanged != null) MicrophoneVolumeChanged(value); }, value); }
        }

        public bool IsMasterMuted
        {
            get { Log("get IsMasterMuted"); return masterMuted; }
            set { Log("IsMasterMuted", value); masterMuted = value; Raise("MasterMuteChanged", () => { if (MasterMuteChanged != null) MasterMuteChanged(value); }, value); }
        }

        public bool IsMicrophoneMuted
        {
            get { Log("get IsMicrophoneMuted"); return microphoneMuted; }
            set { Log("IsMicrophoneMuted", value); microphoneMuted = value; Raise("MicrophoneMuteChanged", () => { if (MicrophoneMuteChanged != null) MicrophoneMuteChanged(value); }, value); }
        }
        #endregion

        #region Methods
        public string GetVersionInfoString()
        {
            Log("GetVersionInfoString");
            return typeof(CatiClientCtrl).Assembly.GetName().Version.ToString();
        }

        public void ShowCatiClient(VisibleModes mode)
        {
            Log("ShowCatiClient", mode);
        }

        public bool GetAgentSetting(short type, ref int nSetting, ref string strValue)
        {
            Log("GetAgentSetting", (AgentSettingTypes)type);
            if ((AgentSettingTypes)type != AgentSettingTypes.agsetting_RecordQuestion) return false;
            nSetting = Setting("RecordQuestion", (int)AgentSettingValues.agsettingval_RecordQuestion_Allowed);
            strValue = nSetting.ToString();
            return true;
        }

        /// <summary>
        /// Answers with the task's project file: &lt;taskId&gt;.ctx, or else the first .ctx in the folder.
        /// </summary>
        public void RequestTaskContents(int lTaskId)
        {
            Log("RequestTaskContents", lTaskId);
            string file = Path.Combine(folder, lTaskId + ".ctx");
            if (!File.Exists(file))
                file = Directory.GetFiles(folder, "*.ctx").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
            if (file == null) return;
            byte[] bytes = File.ReadAllBytes(file);
            Raise("TaskContentsReceived", () =>
            {
                object task = bytes;
                if (TaskContentsReceived != null) TaskContentsReceived(lTaskId, ref task, Crc32(bytes), new CatiClientMap());
            }, lTaskId, Path.GetFileName(file), Crc32(bytes));
        }

        public void RequestStartPause(int pauseId, StartPauseTypes type)
        {
            Log("RequestStartPause", pauseId, type);
            pauseRequested = true;
        }

        public void RequestStopPause()
        {
            Log("RequestStopPause");
            bool paused = pauseRequested && callState == CallStates.callstate_Undefined;
            pauseRequested = false;
            if (paused)
            {
                Raise("AgentStateChanged", () => { if (AgentStateChanged != null) AgentStateChanged(AgentStates.agtstat_Ready); }, AgentStates.agtstat_Ready);
                HandOutNextCase();
            }
        }

        public void RequestPauseList()
        {
            Log("RequestPauseList");
            var pauses = new CatiClientMap();
            foreach (var line in ReadLines("pauses.txt"))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) pauses.Add(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
            }
            Raise("PauseListReceived", () => { if (PauseListReceived != null) PauseListReceived(pauses); }, pauses);
        }

        /// <summary>
        /// Supervisors come from supervisors.txt, CATI agents from agents.txt.
        /// </summary>
        public void RequestAgentList(AgentListRequestTypes type)
        {
            Log("RequestAgentList", type);
            var first = new CatiClientMap();
            var last = new CatiClientMap();
            var user = new CatiClientMap();
            foreach (var line in ReadLines(type == AgentListRequestTypes.agentlst_AllAllowedSupervisors ? "supervisors.txt" : "agents.txt"))
            {
                string[] parts = line.Split(';');
                if (parts.Length < 4) continue;
                first.Add(parts[0].Trim(), parts[1].Trim());
                last.Add(parts[0].Trim(), parts[2].Trim());
                user.Add(parts[0].Trim(), parts[3].Trim());
            }
            if (type == AgentListRequestTypes.agentlst_AllAllowedSupervisors)
                Raise("AgentListReceived", () => { if (AgentListReceived != null) AgentListReceived(first, last, user); }, user);
            else
                Raise("AgentListReceivedEx", () => { if (AgentListReceivedEx != null) AgentListReceivedEx(type, first, last, user); }, type, user);
        }

        public void SendMessageToSupervisor(CatiClientMessage message)
        {
            Log("SendMessageToSupervisor", message.To, message.Message);
        }

        public void StartTriggerPredictive(int lCallId, int triggerId)
        {
            Log("StartTriggerPredictive", lCallId, triggerId);
        }

        public void StopTriggerPredictive(int lCallId, int triggerId)
        {
            Log("StopTriggerPredictive", lCallId, triggerId);
        }

        public void SendEmail(int lCallId, CatiClientEmail email)
        {
            Log("SendEmail", lCallId, email.From, string.Join(",", email.To), string.Join(",", email.Bcc), email.Subject, email.Message, email.MailType);
        }

        /// <summary>
        /// Succeeds only for the current call while it is in speech.
        /// </summary>
        public void StartQuestionRecording(int lCallId, string fileName)
        {
            Log("StartQuestionRecording", lCallId, fileName);
            var result = lCallId != callId ? QuestionRecordingStartErrors.qstarterc_CallIdNotFound
                : callState != CallStates.callstate_InProgress ? QuestionRecordingStartErrors.qstarterc_NotInSpeech
                : QuestionRecordingStartErrors.qstarterc_Success;
            if (result == QuestionRecordingStartErrors.qstarterc_Success) recording = true;
            Raise("StartQuestionRecordingResultReceived", () => { if (StartQuestionRecordingResultReceived != null) StartQuestionRecordingResultReceived(lCallId, (short)result); }, lCallId, result);
        }

        /// <summary>
        /// Result 0 stops the recording; 1 tells that this call was not being recorded.
        /// </summary>
        public void StopQuestionRecording(int lCallId)
        {
            Log("StopQuestionRecording", lCallId);
            short result = (short)(lCallId == callId && recording ? 0 : 1);
            if (result == 0) recording = false;
            Raise("StopQuestionRecordingResultReceived", () => { if (StopQuestionRecordingResultReceived != null) StopQuestionRecordingResultReceived(lCallId, result); }, lCallId, result);
        }

        /// <summary>
        /// Checks the checksum and keeps the interview as &lt;taskId&gt;-&lt;callId&gt;.sent.xml; the confirmation
        /// follows.
        /// </summary>
        public bool SendInterview(int lTaskId, int lCallId, ref object pInterview, uint lCheckSum)
        {
            byte[] bytes = pInterview as byte[];
            Log("SendInterview", lTaskId, lCallId, bytes == null ? "null" : bytes.Length + " bytes", lCheckSum);
            if (bytes == null || Crc32(bytes) != lCheckSum) return false;
            File.WriteAllBytes(Path.Combine(folder, lTaskId + "-" + lCallId + ".sent.xml"), bytes);
            Raise("SendInterviewConfirmationReceived", () => { if (SendInterviewConfirmationReceived != null) SendInterviewConfirmationReceived(lTaskId, lCallId); }, lTaskId, lCallId);
            return true;
        }

        /// <summary>
        /// Ends the task of the call; then the agent pauses when a pause was asked for, or gets the next case.
        /// </summary>
        public void EndTask(int lCallId, short nResult, short nSubResult, CatiClientMap mapFields)
        {
            Log("EndTask", lCallId, nResult, nSubResult, mapFields);
            Raise("EndTaskReceived", () => { if (EndTaskReceived != null) EndTaskReceived(lCallId); }, lCallId);
            if (lCallId == callId)
            {
                callState = CallStates.callstate_Undefined;
                recording = false;
                SendCallInfo(CallStates.callstate_Ended);
            }
            AgentStates state = pauseRequested ? AgentStates.agtstat_Paused : AgentStates.agtstat_Ready;
            Raise("AgentStateChanged", () => { if (AgentStateChanged != null) AgentStateChanged(state); }, state);
            if (!pauseRequested) HandOutNextCase();
        }

        /// <summary>
        /// Ends a task left over from a lost connection: the interview was sent just before.
        /// </summary>
        public void EndTaskAfterConnectionLost(CatiClientMap mapFields)
        {
            Log("EndTaskAfterConnectionLost", mapFields);
            int lCallId = int.Parse(mapFields["VLCallId"] ?? "0");
            Raise("EndTaskReceived", () => { if (EndTaskReceived != null) EndTaskReceived(lCallId); }, lCallId);
        }

        public void DropCall(int lCallId)
        {
            Log("DropCall", lCallId);
            if (lCallId == callId && callState != CallStates.callstate_Undefined) SetCallState(CallStates.callstate_CallEnd);
        }

        public void TakeCall(int lCallId)
        {
            Log("TakeCall", lCallId);
            if (lCallId == callId && callState != CallStates.callstate_Undefined) SetCallState(CallStates.callstate_InProgress);
        }

        public void PutCallOnHold(int lCallId)
        {
            Log("PutCallOnHold", lCallId);
            if (lCallId == callId && callState == CallStates.callstate_InProgress) SetCallState(CallStates.callstate_OnHold);
        }

        public void TakeCallOnHold(int lCallId)
        {
            Log("TakeCallOnHold", lCallId);
            if (lCallId == callId && callState == CallStates.callstate_OnHold) SetCallState(CallStates.callstate_InProgress);
        }

        public void Transfer(int lCallIdFrom, int lCallIdTo)
        {
            Log("Transfer", lCallIdFrom, lCallIdTo);
        }

        public void TagCall(int lCallId, string tag)
        {
            Log("TagCall", lCallId, tag);
        }

        public void AskiaStartIVR(string guid, int lCallId, string number)
        {
            Log("AskiaStartIVR", guid, lCallId, number);
        }

        public void SendDTMF(int lCallId, string dtmf, bool silent)
        {
            Log("SendDTMF", lCallId, dtmf, silent);
        }

        void ICatiClientCtrl.DialNumber(string number, string extra)
        {
            Log("DialNumber", number, extra);
        }

        public void RequestCallHistory(int lCallId)
        {
            Log("RequestCallHistory", lCallId);
            var calls = new CatiClientCallCollection();
            foreach (var line in ReadLines("callhistory.txt"))
            {
                string[] p = line.Split(';');
                if (p.Length < 11) continue;
                calls.Add(new CatiClientCall
                {
                    CallId = int.Parse(p[0]), AgentId = int.Parse(p[1]), TelephoneNumber = p[2], Derivation = int.Parse(p[3]),
                    Result = int.Parse(p[4]), SubResult = int.Parse(p[5]),
                    StartTimeUTC = DateTime.ParseExact(p[6].Trim(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    RecoverTimeUTC = DateTime.ParseExact(p[7].Trim(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    ShiftNr = int.Parse(p[8]), UTCOffsetAgent = int.Parse(p[9]), UTCOffsetRespondent = int.Parse(p[10])
                });
            }
            Raise("CallHistoryReceived", () => { if (CallHistoryReceived != null) CallHistoryReceived(lCallId, calls); }, lCallId, calls.Count + " calls");
        }

        public void SendInterviewStatus(int lCallId, string status)
        {
            Log("SendInterviewStatus", lCallId, status);
        }

        public void CreateAnnotation(int lCallId, short type, CatiClientMap mapFields)
        {
            Log("CreateAnnotation", lCallId, (AnnotationTypes)type, mapFields);
        }

        public void UpdateAnnotation(int lCallId, short type, int annotationId, CatiClientMap mapFields)
        {
            Log("UpdateAnnotation", lCallId, (AnnotationTypes)type, annotationId, mapFields);
        }
        #endregion

        #region The CATI side
        private void Connect()
        {
            if (folder == null || !Directory.Exists(folder)) return;
            Raise("CatiConnectionChanged", () => { if (CatiConnectionChanged != null) CatiConnectionChanged(ConnectionStates.connection_Connected); }, ConnectionStates.connection_Connected);
            Raise("CcaConnectionChanged", () => { if (CcaConnectionChanged != null) CcaConnectionChanged(ConnectionStates.connection_Connected); }, ConnectionStates.connection_Connected);
            bool voip = Setting("IsVoIP", 1) != 0;
            Raise("VoipStateChanged", () => { if (VoipStateChanged != null) VoipStateChanged(voip); }, voip);
            Raise("AgentStateChanged", () => { if (AgentStateChanged != null) AgentStateChanged(AgentStates.agtstat_Ready); }, AgentStates.agtstat_Ready);
            HandOutNextCase();
        }

        /// <summary>
        /// Hands out the next case: its interview data (when the case holds XML), the task with the case's
        /// fields, then the call in progress. The task contents follow when CatiConnection asks for them.
        /// </summary>
        private void HandOutNextCase()
        {
            string file = Directory.GetFiles(folder, "*.ctd").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault(f => !handedOut.Contains(f));
            if (file == null) return;
            handedOut.Add(file);

            string text = File.ReadAllText(file, Encoding.UTF8);
            int split = text.IndexOf((char)0x0B);
            string xml = split >= 0 ? text.Substring(0, split) : "";
            var fields = new CatiClientMap();
            foreach (var line in (split >= 0 ? text.Substring(split + 1) : text).Split('\r', '\n'))
            {
                int eq = line.IndexOf('=');
                int q1 = line.IndexOf('"');
                int q2 = line.LastIndexOf('"');
                if (eq <= 0 || q1 < eq || q2 <= q1) continue;
                fields.Add(line.Substring(0, eq).Trim(), Unescape(line.Substring(q1 + 1, q2 - q1 - 1)));
            }

            taskId = int.Parse(fields["ccaTaskId"] ?? "-1");
            callId = fields.ContainsKey("VLCallId") ? int.Parse(fields["VLCallId"]) : 1000 + handedOut.Count;
            phone = fields["ccaPhone"] ?? "";
            int task = taskId, call = callId;

            if (xml.Trim().Length > 0)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(xml);
                Raise("InterviewDataReceived", () =>
                {
                    object data = bytes;
                    if (InterviewDataReceived != null) InterviewDataReceived(task, call, ref data, Crc32(bytes));
                }, task, call, bytes.Length + " bytes", Crc32(bytes));
            }
            Raise("StartTaskEx", () => { if (StartTaskEx != null) StartTaskEx((short)CallTypes.calltype_Outbound, call, fields); }, CallTypes.calltype_Outbound, call, fields);
            Raise("AgentStateChanged", () => { if (AgentStateChanged != null) AgentStateChanged(AgentStates.agtstat_Outbound); }, AgentStates.agtstat_Outbound);
            SetCallState(CallStates.callstate_InProgress);
        }

        private void SetCallState(CallStates state)
        {
            callState = state;
            SendCallInfo(state);
        }

        private void SendCallInfo(CallStates state)
        {
            int call = callId;
            string destination = phone;
            bool rec = recording;
            Raise("CallInfoReceived", () =>
            {
                if (CallInfoReceived != null) CallInfoReceived(call, "", 0, 0, "", destination, (int)CallTypes.calltype_Outbound, (int)state, false, rec);
            }, call, destination, state, rec);
        }

        private int Setting(string key, int defaultValue)
        {
            string value;
            return settings.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        private IEnumerable<string> ReadLines(string name)
        {
            string file = Path.Combine(folder, name);
            return File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Trim().Length > 0) : Enumerable.Empty<string>();
        }

        private static string Unescape(string value)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    char c = value[++i];
                    sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(value[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The standard CRC-32 (polynomial 0xEDB88320), the checksum the control puts on interviews and tasks.
        /// </summary>
        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }

        private void Raise(string name, Action raise, params object[] args)
        {
            queue.Add(() => { Log("<- " + name, args); raise(); });
        }

        private void RaiseQueued()
        {
            var actions = queue.ToList();
            queue.Clear();
            foreach (var action in actions) action();
        }

        private void Log(string member, params object[] args)
        {
            if (folder == null || !Directory.Exists(folder)) return;
            File.AppendAllText(Path.Combine(folder, "cati.log"),
                DateTime.Now.ToString("HH:mm:ss.fff") + " " + member + "(" + string.Join(", ", args.Select(Format)) + ")" + Environment.NewLine);
        }

        private static string Format(object arg)
        {
            return arg is string ? Quote((string)arg) : arg == null ? "null" : Convert.ToString(arg, CultureInfo.InvariantCulture);
        }

        internal static string Quote(string s)
        {
            return s == null ? "null" : "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
        }
        #endregion
    }
}
