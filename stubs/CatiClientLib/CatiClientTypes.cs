// A stand-in for the types of the CATI client control CatiClientLib (maps, messages, e-mails, calls and the
// enums), because the control can't be had here. Only the members and values that FenreVan's CatiConnection
// uses; the numbers are the stand-in's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CatiClientLib
{
    public enum ConnectionStates { connection_NotConnected = 0, connection_Connecting = 1, connection_Connected = 2 }

    public enum AgentStates
    {
        agtstat_NotLoggedIn = 0, agtstat_Ready = 1, agtstat_Paused = 2, agtstat_Inbound = 3, agtstat_Outbound = 4,
        agtstat_ManualCall = 5, agtstat_InbndClerical = 6, agtstat_OtbndClerical = 7, agtstat_ProcEmail = 8,
        agtstat_ProcFax = 9, agtstat_ProcVoicemail = 10, agtstat_ProcChat = 11, agtstat_OffHook = 12,
        agtstat_CallMeBack = 13, agtstat_KeyIn = 14, agtstat_CAPIConnection = 15, agtstat_Selecting = 16,
        agtstat_Brief = 17, agtstat_Unknown = 18
    }

    /// <summary>
    /// FenreVan's MainForm closes the interview when its call reaches state 21, the end of the task.
    /// </summary>
    public enum CallStates
    {
        callstate_Undefined = 0, callstate_Queued = 1, callstate_InProgress = 2, callstate_Ended = 3,
        callstate_Transferred = 4, callstate_Scenario = 5, callstate_HungUp = 6, callstate_NoAnswer = 7,
        callstate_Busy = 8, callstate_OverflowOnNoMembers = 9, callstate_OverflowOnQueuFull = 10,
        callstate_OverflowOnNoQualifiedMembers = 11, callstate_MessageRecording = 12,
        callstate_InboundConnecting = 13, callstate_OutBoundRinging = 14, callstate_Ending = 15,
        callstate_InProgress_NoMember = 16, callstate_TransferAgentBusy = 17, callstate_AgentNotAnswering = 18,
        callstate_ProcessingFax = 19, callstate_TransferBackTalk = 20, callstate_EndTask = 21,
        callstate_Coverage = 22, callstate_AgentPausedOverflow = 23, callstate_ManualCall = 24,
        callstate_MaxOverflowsReached = 25, callstate_OnHold = 26, callstate_CallEnd = 27,
        callstate_TransferOk = 28, callstate_TransferCancelled = 29, callstate_EnteringNumber = 30,
        callstate_WrongNumber = 31, callstate_NoFreeChannelAvailable = 32,
        callstate_ConnectingAutomaticOutbound = 33, callstate_PriorityCall = 34, callstate_Transfer = 35,
        callstate_EndContact = 36, callstate_InConference = 37, callstate_TaskStart = 38,
        callstate_CallAcknowledge = 39, callstate_CallResultAcknowlegde = 40
    }

    public enum CallTypes { calltype_Outbound = 0, calltype_Inbound = 1 }

    public enum QuestionRecordingStartErrors
    {
        qstarterc_Success = 0, qstarterc_CallIdNotFound = 1, qstarterc_ChannelsNotFound = 2,
        qstarterc_NoVoiceChannel = 3, qstarterc_Tapi = 4, qstarterc_CreateFile = 5,
        qstarterc_InvalidArgument = 6, qstarterc_NotInSpeech = 7, qstarterc_NoMonitoringLicense = 8
    }

    public enum VisibleModes { cticlient_Hidden = 0, cticlient_Normal = 1 }

    public enum StartPauseTypes { pause_OnEndTask = 0 }

    public enum AgentListRequestTypes { agentlst_AllAllowedSupervisors = 0, agentlst_AllAllowedCatiAgents = 1 }

    public enum MailTypes { mailType_Text = 0, mailType_HTML = 1 }

    public enum AnnotationTypes { annotation_Schermdump = 0, annotation_Ontsleuteling = 1, annotation_TaalScherm = 2 }

    public enum AgentSettingTypes { agsetting_RecordQuestion = 0 }

    public enum AgentSettingValues { agsettingval_RecordQuestion_NotAllowed = 0, agsettingval_RecordQuestion_Allowed = 1 }

    /// <summary>
    /// Text fields by name, in the order they were added.
    /// </summary>
    public class CatiClientMap
    {
        private readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

        public int Count { get { return items.Count; } }

        public string this[string key]
        {
            get { return items.FirstOrDefault(i => i.Key == key).Value; }
        }

        public void Add(string key, string value)
        {
            items.Add(new KeyValuePair<string, string>(key, value));
        }

        public bool ContainsKey(string key)
        {
            return items.Any(i => i.Key == key);
        }

        public IEnumerable GetKeys()
        {
            return items.Select(i => i.Key).ToList();
        }

        public override string ToString()
        {
            return "{" + string.Join(", ", items.Select(i => i.Key + "=" + CatiClientCtrl.Quote(i.Value))) + "}";
        }
    }

    public class CatiClientMessage
    {
        public int To { get; set; }
        public string Message { get; set; }
    }

    public class CatiClientEmail
    {
        public string From { get; set; }
        public List<string> To { get; } = new List<string>();
        public List<string> Bcc { get; } = new List<string>();
        public string Subject { get; set; }
        public string Message { get; set; }
        public MailTypes MailType { get; set; }
    }

    public class CatiClientCall
    {
        public int CallId { get; set; }
        public int AgentId { get; set; }
        public string TelephoneNumber { get; set; }
        public int Derivation { get; set; }
        public int Result { get; set; }
        public int SubResult { get; set; }
        public DateTime StartTimeUTC { get; set; }
        public DateTime RecoverTimeUTC { get; set; }
        public int ShiftNr { get; set; }
        public int UTCOffsetAgent { get; set; }
        public int UTCOffsetRespondent { get; set; }
    }

    public class CatiClientCallCollection : List<CatiClientCall>
    {
    }

    public interface ICatiClientCtrl
    {
        void DialNumber(string number, string extra);
    }
}
