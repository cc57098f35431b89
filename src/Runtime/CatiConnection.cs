using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using CatiClientLib;
using Newtonsoft.Json;

namespace FenreVan.Runtime
{
    /// <summary>
    /// Bridges the scripting tool and the CATI client control. It matches interview data and
    /// project data that arrive separately, tracks active calls, and keeps sent interviews until
    /// the server confirms them.
    /// </summary>
    public class CatiConnection
    {
        #region Events
        //Connectie met Cati veranderd
        public event ConnectionStatusChanged CatiConnectionStatusChanged;
        public delegate void ConnectionStatusChanged(ConnectionState newState);

        //Connectie met CCA veranderd
        public event ConnectionStatusChanged CcaConnectionStatusChanged;

        //er zijn geen actieve gesprekken meer
        public event CatiIsIdle onCatiIdle;
        public delegate void CatiIsIdle();

        public event ReceiveStartInterview ReceivedStartInterview;
        public delegate void ReceiveStartInterview(FenreVan.Project.CTProject project, FenreVan.Data.CTCaseData caseData);

        //een lijst met pauzes is ontvangen --> naar de settings schermen sturen
        public event ReceivePauses ReceivedPauses;
        public delegate void ReceivePauses(int[] ids, string[] names);

        //een bericht is van een agent ontvangen --> naar de frmQueestionaire sturen
        public event ReceiveMessage ReceivedMessage;
        public delegate void ReceiveMessage(string sender, string message);

        //een lijst met supervisoren is ontvangen --> naar de settings sturen
        public event ReceiveSupervisorList ReceivedSupervisorList;
        public delegate void ReceiveSupervisorList(int[] ids, string[] names);

        //een lijst met agents is ontvangen
        public event ReceiveAgentList ReceivedAgentList;
        public delegate void ReceiveAgentList(List<int> ids, List<string> names);

        //en start resultaat voor het opnemen is ontvangen --> naar de frmQuestionaire sturen als procedure
        public event ReceiveStartRecordingResult ReceivedStartRecordingResult;
        public delegate void ReceiveStartRecordingResult(int callID, string error);

        //een stop resultaat voor het opnemen is ontvangen --> naar de frmQuestionaire sturen als procedure
        public event ReceiveStopRecordingResult ReceivedStopRecordingResult;
        public delegate void ReceiveStopRecordingResult(int callID, int result);

        //een Eind taak (eind interview) confrimatie voor het opnemen is ontvangen --> naar de frmQuestionaire sturen als procedure
        public event ReceiveEndTaskConfirmation ReceivedEndTaskConfirmation;
        public delegate void ReceiveEndTaskConfirmation(int callID);

        //het volume van de telefoon luidspreker is veranderd --> naar het configwijzigings scherm sturen
        public event MasterVolumeChange MasterVolumeChanged;
        public delegate void MasterVolumeChange(short val);

        //de mute optie van de telefoon luidspreker is veranderd --> naar het configwijzigings scherm sturen
        public event MasterMuteChange MasterMuteChanged;
        public delegate void MasterMuteChange(bool state);

        //het volume van de telefoon microfoon is veranderd --> naar het configwijzigings scherm sturen
        public event MicrophoneVolumeChange MicrophoneVolumeChanged;
        public delegate void MicrophoneVolumeChange(short val);

        //de mute optie van de telefoon microfoon is veranderd --> naar het configwijzigings scherm sturen
        public event MicrophoneMuteChange MicrophoneMuteChanged;
        public delegate void MicrophoneMuteChange(bool state);

        //de agent status is veranderd --> naar het configwijzigings scherm sturen
        public event AgentStateChange AgentStateChanged;
        public delegate void AgentStateChange(AgentStates enumAgentState, string strAgentState);

        //de gesprek status is veranderd --> naar het configwijzigings scherm en eventueel het vragenlijstscherm sturen
        public event CallStateChange CallStateChanged;
        public delegate void CallStateChange(FenreVan.Data.CallData calldata);

        //de VOIP stat is veranderd --> naar alle gesprekken
        public event VoipStateChange VoipStateChanged;
        public delegate void VoipStateChange(bool state);
        
        //de gegevens van een gesprek is ontvangen --> naar de script omgeving sturen
        public event ReceiveCallHistory ReceivedCallHistory;
        public delegate void ReceiveCallHistory(int callID, List<FenreVan.Data.Call> calls);
        #endregion

        #region Properties
        //Connection met Cati
        public ConnectionState CatiConnectionState { get; protected set; }
        //Connection met Cca
        public ConnectionState CcaConnectionState { get; protected set; }

        //laatste bekend status van agent in CATI
        public int LastAgentState { get; protected set; }
        //is de telefoon een VOIP telefoon
        public bool IsVoIP { get; protected set; }
        //Toon schem van CATI in het scherm of niet (of in een apart scherm)
        public bool ShowFullScreen { get; protected set; }
        //Toon schem van CATI in het scherm of niet
        public bool HideCatiClient { get; protected set; }

        //De nummers en namen van agents in CATI
        public List<int> AgentIds { get; protected set; }
        public List<string> AgentNames { get; protected set; }
        #endregion

        #region Membervariables
        private CatiClientLib.CatiClientCtrl catiClient;

        //Key = projectname-calldata.callid, alleen ontvangen vragenlijsten waar de informatie nog niet ontvangen is
        private Dictionary<string, FenreVan.Data.CTCaseData> dctReceivedInterviews = new Dictionary<string, FenreVan.Data.CTCaseData>();
        //Key = projectname-calldata.callid, alleen gestuurde vragenlijsten waar er nog geen antwoord op ontvangen is
        private Dictionary<string, FenreVan.Data.CTCaseData> dctSentInterviews = new Dictionary<string, FenreVan.Data.CTCaseData>();
        //list van projecten die in CATI in het gebruik is
        private Dictionary<int, FenreVan.Project.CTProject> dctProjects = new Dictionary<int, FenreVan.Project.CTProject>();
        //Key = CatiClientLib.CatiClientCall.CallId
        private Dictionary<int, FenreVan.Data.CallData> dctActiveCalls = new Dictionary<int, FenreVan.Data.CallData>();

        /// <summary>
        /// Temp folders of replaced projects are queued here and deleted only in the finalizer,
        /// together with the folders of the projects still held.
        /// </summary>
        private List<string> dirsToDelete = new List<string>();

        public const int VARIANT_TRUE = -1;
        public const int VARIANT_FALSE = 0;
        #endregion

        public CatiConnection(short port)
        {
            CatiConnectionState = ConnectionState.NotConnected;
            CcaConnectionState = ConnectionState.NotConnected;

            // Port 1905 is used whenever the given port is zero or negative.
            catiClient = new CatiClientLib.CatiClientCtrl();
            catiClient.ApplicationId = 11;
            //Mocht de server draaien om een andere poort dan de standaard poort, default is standaard poort
            if (port > 0)
                catiClient.Port = port;
            else
                catiClient.Port = 1905;

            catiClient.CatiConnectionChanged += catiClient_CatiConnectionChanged;
            catiClient.CcaConnectionChanged += catiClient_CcaConnectionChanged;
            catiClient.AgentStateChanged += catiClient_AgentStateChanged;
            catiClient.StartTaskEx += catiClient_StartTaskEx;
            catiClient.EndTaskReceived += catiClient_EndTaskReceived;
            catiClient.TaskContentsReceived += catiClient_TaskContentsReceived;
            catiClient.PauseListReceived += catiClient_PauseListReceived;
            catiClient.StartQuestionRecordingResultReceived += catiClient_StartQuestionRecordingResultReceived;
            catiClient.StopQuestionRecordingResultReceived += catiClient_StopQuestionRecordingResultReceived;
            catiClient.InterviewDataReceived += catiClient_InterviewDataReceived;
            catiClient.SendInterviewConfirmationReceived += catiClient_SendInterviewConfirmationReceived;
            catiClient.AgentListReceived += catiClient_AgentListReceived;
            catiClient.AgentListReceivedEx += catiClient_AgentListReceivedEx;
            catiClient.MessageReceived += catiClient_MessageReceived;
            catiClient.CallInfoReceived += catiClient_CallInfoReceived;
            catiClient.MasterVolumeChanged += catiClient_MasterVolumeChanged;
            catiClient.MasterMuteChanged += catiClient_MasterMuteChanged;
            catiClient.MicrophoneVolumeChanged += catiClient_MicrophoneVolumeChanged;
            catiClient.MicrophoneMuteChanged += catiClient_MicrophoneMuteChanged;
            catiClient.VoipStateChanged += catiClient_VoipStateChanged;
            catiClient.CallHistoryReceived += catiClient_CallHistoryReceived;

            // The interview window carries the call controls, so the CATI client's own window is
            // hidden while one is open; the window is not forced to full screen.
            IsVoIP = catiClient.IsVoIP;
            ShowFullScreen = false;
            HideCatiClient = true;
        }

        /// <summary>
        /// This runs on the finalizer thread at an unpredictable time. Every delete is wrapped in a
        /// try, because an exception escaping a finalizer would end the process.
        /// </summary>
        ~CatiConnection()
        {
            //Opruimen van de tempdirectories die hierbinnen aangemaakt zijn vanuit het project
            foreach (var prj in dctProjects.Values)
                dirsToDelete.Add(prj.TempFolder);

            foreach (var tempDir in dirsToDelete)
            {
                try
                {
                    System.IO.Directory.Delete(tempDir, true);
                }
                catch (Exception)
                {
                    //doen we niets mee
                }
            }
        }

        #region Cati Events
        private void catiClient_CatiConnectionChanged(CatiClientLib.ConnectionStates enumConnectionState)
        {
            // Every state other than connection_Connected, including connecting states, is
            // reported as NotConnected.
            CatiConnectionState = (enumConnectionState == ConnectionStates.connection_Connected) ? ConnectionState.Connected : ConnectionState.NotConnected;

            if (CatiConnectionStatusChanged != null)
                CatiConnectionStatusChanged(CatiConnectionState);
        }
       
        private void catiClient_CcaConnectionChanged(CatiClientLib.ConnectionStates enumConnectionState)
        {
            CcaConnectionState = (enumConnectionState == ConnectionStates.connection_Connected) ? ConnectionState.Connected : ConnectionState.NotConnected;

            if (CcaConnectionStatusChanged != null)
                CcaConnectionStatusChanged(CcaConnectionState);
        }

        private void catiClient_AgentStateChanged(CatiClientLib.AgentStates enumAgentState)
        {
            LastAgentState = (int) enumAgentState;

            //status doorgeven aan configscherm
            if(AgentStateChanged != null)
                AgentStateChanged(enumAgentState, TranslateAgentState((int) enumAgentState));
        }

        /// <summary>
        /// Interview data, project contents and the task start can arrive in any order. Each of
        /// them first looks up what the others left in the dictionaries before waiting for the
        /// rest.
        /// </summary>
        private void catiClient_StartTaskEx(short nCallType, int lCallId, CatiClientLib.CatiClientMap mapFields)
        {
            bool bInbound = (nCallType == (int)CallTypes.calltype_Inbound);

            //Key = projectname-calldata.callid
            int ccaTaskID = -1;
            // Without a ccaTaskId field the task id stays -1. The key then becomes "-1-<callId>",
            // and -1 is also the task id requested below.
            if (mapFields.ContainsKey("ccaTaskId"))
                ccaTaskID = int.Parse(mapFields["ccaTaskId"]);
            
            // Same key format as in InterviewDataReceived and EndTask, for example task 12 and
            // call 345 give "12-345". A mismatch in format means the prepared interview is never
            // found.
            string strKey = string.Format("{0}-{1}",ccaTaskID ,lCallId);

            //er is een interview gestart voor gebel, zoek naar interview
            FenreVan.Data.CTCaseData caseData = null;
            // The entry is removed on a match, so prepared interview data is used for one start
            // only.
            if (dctReceivedInterviews.TryGetValue(strKey, out caseData))
                dctReceivedInterviews.Remove(strKey);
            
            //er is geen interview na hebben ontvangen --> nieuw maken
            if (caseData == null)
                caseData = new FenreVan.Data.CTCaseData();

            //regulier informatie invullen (start informatie en CCA informatie)
            caseData.CallData.inbound = bInbound;
            // Taken from the control at start. Later VoIP changes reach only calls in
            // dctActiveCalls, not this case data.
            caseData.CallData.voip = catiClient.IsVoIP;

            List<string> keys = new List<string>();
            List<string> values = new List<string>();
            foreach (string s in mapFields.GetKeys())
            {
                keys.Add(s);
                values.Add(mapFields[s].ToString());
            }
            caseData.SetCcaFields(keys, values);

            //kijken of er een project bijbehorend bij het te starten interview ontvangen is
            FenreVan.Project.CTProject project = null;
            // A stored null project counts as not received, so the contents are requested again.
            if(dctProjects.TryGetValue(ccaTaskID, out project) && project != null)
                StartInterview(project, caseData);
            else
            {
                //Projectgegevens waren niet ontvangen --> opslaan en aanvragen, in ontvangst projectgegevens ontvangen InterviewData aanmaken
                dctReceivedInterviews.Add(strKey, caseData);
                // The answer arrives in TaskContentsReceived, which picks up the case data parked
                // just above.
                catiClient.RequestTaskContents(ccaTaskID);
            }
        }

        private void catiClient_EndTaskReceived(int lCallId)
        {
            //projectnaam-calldata.callid
            var keyValue = dctSentInterviews.SingleOrDefault(x => x.Value.CallData.CallID == lCallId);

            // With no match, SingleOrDefault returns the default pair, whose Key is null.
            if(keyValue.Key != null)
            {
                //vragenlijst kan verwijdert worden
                dctSentInterviews.Remove(keyValue.Key);

                if (System.IO.File.Exists(keyValue.Value.TempFile))
                    System.IO.File.Delete(keyValue.Value.TempFile);
            }
        }

        /// <summary>
        /// Stores or replaces the project for a task, then starts at most one waiting interview for
        /// it.
        /// </summary>
        private void catiClient_TaskContentsReceived(int lTaskId, ref object pTask, uint lCheckSum, CatiClientLib.CatiClientMap mapResources)
        {
            //Check dat het project goed is aangekomen
            uint dwCalculatedChecksum = Crc32.Calculate(pTask as byte[]);

            // A checksum mismatch drops the contents without a reply. Any interview waiting for
            // this project stays parked until the contents are received again.
            if (lCheckSum != dwCalculatedChecksum)
                return;

            int taskId = lTaskId;
            FenreVan.Project.CTProject project = FenreVan.Project.CTProject.Open(pTask as byte[], false);

            
            FenreVan.Project.CTProject oldProject = null;
            // The replaced project's temp folder cannot be removed yet, so it is queued for the
            // finalizer.
            if (dctProjects.TryGetValue(taskId, out oldProject) && oldProject != null)
                   dirsToDelete.Add(oldProject.TempFolder);
            //onthoud dit project voor toekomstige gebruik
            dctProjects[taskId] = project;


            //heb de vragenlijstinformatie die bij het project hoort al ontvangen? --> Maak een interview zodra het project compleet is
            //projectname-calldata.callid
            string strKey = string.Format("{0}-",taskId);

            // Only the first matching interview starts. Removing inside the foreach is allowed
            // only because the loop breaks right after it; another MoveNext on the changed
            // dictionary would throw.
            foreach (var item in dctReceivedInterviews)
            {
                //de eerste die match met het project
                if(item.Key.StartsWith(strKey))
                {
                    //een vragenlijst is klaar om te gaan
                    FenreVan.Data.CTCaseData caseData = item.Value;

                    //haal de ontvangen informatie uit de lijst
                    dctReceivedInterviews.Remove(item.Key);
                    
                    StartInterview(project, caseData);
                    break;
                }
            }
        }

        private void catiClient_PauseListReceived(CatiClientLib.CatiClientMap mapPauses)
        {
            if (ReceivedPauses == null) return;

            // An empty map is passed on as two null arrays, not as empty arrays.
            if(mapPauses.Count > 0)
            {
                List<int> ids = new List<int>();
                List<string> names = new List<string>();

                foreach (string s in mapPauses.GetKeys())
                {
                    // Map keys are pause ids as text. A key that is not an integer makes int.Parse
                    // throw.
                    ids.Add(int.Parse(s));
                    names.Add(mapPauses[s]);
                }
                ReceivedPauses(ids.ToArray(), names.ToArray());
            }else
                ReceivedPauses(null, null);
        }

        /// <summary>
        /// Turns the result code into readable text. Success is passed on as a null error.
        /// </summary>
        private void catiClient_StartQuestionRecordingResultReceived(int lCallId, short nResult)
        {
            if (ReceivedStartRecordingResult != null)
            {
                string error = null;
                
                switch ((QuestionRecordingStartErrors)nResult)
                {
                    case QuestionRecordingStartErrors.qstarterc_CallIdNotFound:
                        error = "Call ID " + lCallId + " not found"; break;

                    case QuestionRecordingStartErrors.qstarterc_ChannelsNotFound:
                        error = "Channels not found"; break;

                    case QuestionRecordingStartErrors.qstarterc_NoVoiceChannel:
                        error = "No voice channel available"; break;

                    case QuestionRecordingStartErrors.qstarterc_Tapi:
                        error = "TAPI error"; break;

                    case QuestionRecordingStartErrors.qstarterc_CreateFile:
                        error = "Couldn't create file"; break;

                    case QuestionRecordingStartErrors.qstarterc_InvalidArgument:
                        error = "Invalid argument"; break;

                    case QuestionRecordingStartErrors.qstarterc_NotInSpeech:
                        error = "Not in speech"; break;

                    case QuestionRecordingStartErrors.qstarterc_NoMonitoringLicense:
                        error = "No monitoring license"; break;

                    case QuestionRecordingStartErrors.qstarterc_Success:
                        break;

                    default:
                        error = "Unknown error"; break;
                }

                // Example format: "Error <code>: Channels not found". The raw code is kept next to
                // the text.
                if (error != null)
                    error = string.Format("Error {0}: {1}", nResult, error);
                
                ReceivedStartRecordingResult(lCallId, error);   
            }
        }
        private void catiClient_StopQuestionRecordingResultReceived(int lCallId, short nResult)
        {
            if (ReceivedStopRecordingResult != null)
                ReceivedStopRecordingResult(lCallId, nResult);
        }

        /// <summary>
        /// Data for an interview that has not started yet. It is parked under "surveyId-callId"
        /// until StartTaskEx picks it up.
        /// </summary>
        private void catiClient_InterviewDataReceived(int lSurveyId, int lCallId, ref object pInterviewData, uint lCheckSum)
        {
            byte[] interviewBytes = pInterviewData as byte[];
            uint dwCalculatedChecksum = Crc32.Calculate(interviewBytes);

            // A checksum mismatch discards the data. StartTaskEx then creates empty case data for
            // this call.
            if (lCheckSum != dwCalculatedChecksum)
                return;

            //interviewdata is bij ons terecht gekomen --> deserialized

            //taskid-calldataid
            string strKey = string.Format("{0}-{1}",lSurveyId,lCallId);
            FenreVan.Data.CTCaseData caseData = FenreVan.Data.CTCaseData.ReadCaseData(interviewBytes);

            //is in een lijst gezet voor het moment dat StartTaskEX opgeroepen wordt --> komen we weer bij terug
            dctReceivedInterviews.Add(strKey, caseData);
        }

        private void catiClient_SendInterviewConfirmationReceived(int lSurveyId, int lCallId)
        {
            //Beschouwen als een acknoledgement, Interview is niet langer nodig
            if (ReceivedEndTaskConfirmation != null)
                ReceivedEndTaskConfirmation(lCallId);
        }

        /// <summary>
        /// Answer to the supervisor request. The ids come from the user-name map keys, and the
        /// other maps are indexed with the same keys.
        /// </summary>
        private void catiClient_AgentListReceived(CatiClientLib.CatiClientMap mapFirstNames, CatiClientLib.CatiClientMap mapLastNames, CatiClientLib.CatiClientMap mapUserNames)
        {
            if (ReceivedSupervisorList != null)
            {
                //er is een supervisor lijst aangekomen
                List<int> ids = new List<int>();
                List<string> names = new List<string>();

                foreach (string s in mapUserNames.GetKeys())
                {
                    string firstName = mapFirstNames[s];
                    string lastName = mapLastNames[s];
                    string userName = mapUserNames[s];

                    //maak gebruik van de gebruikersnaam als het leeg is
                    if (string.IsNullOrWhiteSpace(userName))
                        userName = string.Format("{0} {1}", firstName, lastName).Trim();

                    ids.Add(int.Parse(s));
                    names.Add(userName);
                }

                //lijst doorsturen
                ReceivedSupervisorList(ids.ToArray(), names.ToArray());
            }
        }

        /// <summary>
        /// Only the CATI-agent list type is handled here. Other request types are ignored.
        /// </summary>
        private void catiClient_AgentListReceivedEx(CatiClientLib.AgentListRequestTypes enumType, CatiClientLib.CatiClientMap mapFirstNames, CatiClientLib.CatiClientMap mapLastNames, CatiClientLib.CatiClientMap mapUserNames)
        {
            if (enumType == CatiClientLib.AgentListRequestTypes.agentlst_AllAllowedCatiAgents)
            {
                //er is een agent lijst aangekomen
                if (ReceivedAgentList != null)
                {
                    // Every received list replaces the one kept before.
                    AgentIds = new List<int>();
                    AgentNames = new List<string>();

                    foreach (string s in mapUserNames.GetKeys())
                    {                        
                        string firstName = mapFirstNames[s];
                        string lastName = mapLastNames[s];
                        string userName = mapUserNames[s];

                        //maak gebruik van de gebruikersnaam als het leeg is
                        if(string.IsNullOrWhiteSpace(userName))
                            userName = string.Format("{0} {1}", firstName, lastName).Trim();

                        AgentIds.Add(int.Parse(s)); 
                        AgentNames.Add(userName);   
                    }
                    //lijst doorsturen
                    ReceivedAgentList(AgentIds, AgentNames);
                }              
            }
        }

        private void catiClient_MessageReceived(string strSenderAgentName, CatiClientLib.CatiClientMessage Message)
        {
            //het bericht doorsturen naar de scripting omgeving
            if (ReceivedMessage != null) 
                ReceivedMessage(strSenderAgentName, Message.Message);
        }

        /// <summary>
        /// Creates the call on first sight, then updates it on every later notification.
        /// </summary>
        private void catiClient_CallInfoReceived(int CallId, string GroupName, int TotalTime, int QueueTime, string Sender, string Destination, int CallType, int CallStatus, bool IsInbound, bool IsRecording)
        {
            //updaten gesprekinformatie en status
            //Nieuwe informatie schrijven in het actieve gesprek. Indien het gesprek nog niet bekend is --> voor het eerst, neem informatie op in de list
            FenreVan.Data.CallData calldata = null;
            // The remote party is the sender for inbound calls and the destination for outbound
            // calls. The dialled number is the opposite one.
            string cli = IsInbound ? Sender : Destination;
            string did = IsInbound ? Destination : Sender;

            if(!dctActiveCalls.TryGetValue(CallId, out calldata))
            {
                calldata = new FenreVan.Data.CallData()
                {
                    callID = CallId,
                    lastCallState = CallStatus,
                    inbound = IsInbound,
                    cli = cli,
                    did = did,
                    voip = IsVoIP
                };
                dctActiveCalls.Add(CallId, calldata);
            }

            calldata.lastCallState = CallStatus;
            calldata.inbound = IsInbound;
            calldata.cli = cli;
            calldata.did = did;

            // For an ended call this removes the call from dctActiveCalls and may raise
            // onCatiIdle. That happens before CallStateChanged below still reports the call.
            ProcessCallState(ref calldata);

            //call informatie doorsturen naar de scripting omgeving
            if (CallStateChanged != null)
                CallStateChanged(calldata);
        }

        private void catiClient_MasterVolumeChanged(short sNewValue)
        {
            if (MasterVolumeChanged != null)
                MasterVolumeChanged(sNewValue);
        }

        private void catiClient_MasterMuteChanged(bool bNewValue)
        {
            if (MasterMuteChanged != null)
                MasterMuteChanged(bNewValue);
        }

        private void catiClient_MicrophoneVolumeChanged(short sNewValue)
        {
            if (MicrophoneVolumeChanged != null)
                MicrophoneVolumeChanged(sNewValue);
        }

        private void catiClient_MicrophoneMuteChanged(bool bNewValue)
        {
            if (MicrophoneMuteChanged != null)
                MicrophoneMuteChanged(bNewValue);
        }
        
        /// <summary>
        /// Every known call takes the new VoIP value before listeners are told.
        /// </summary>
        private void catiClient_VoipStateChanged(bool bNewValue)
        {
            //voor alle gesprekken actief is, IsVoip zetten
            IsVoIP = bNewValue;
            foreach (var item in dctActiveCalls)
                item.Value.voip = bNewValue;

            if (VoipStateChanged != null)
                VoipStateChanged(bNewValue);
        }

        private void catiClient_CallHistoryReceived(int lCallId, CatiClientLib.CatiClientCallCollection arrCalls)
        {
            List<FenreVan.Data.Call> calls = new List<Data.Call>();

            foreach (CatiClientLib.CatiClientCall call in arrCalls)
            {
                calls.Add(new Data.Call()
                {
                    CallID = call.CallId,
                    AgentID = call.AgentId,
                    TelephoneNumber = call.TelephoneNumber,
                    Derivation = call.Derivation,
                    Result = call.Result,
                    SubResult = call.SubResult,
                    StartTimeUTC = call.StartTimeUTC,
                    RecoverTimeUTC = call.RecoverTimeUTC,
                    ShiftNr = call.ShiftNr,
                    UTCOffsetAgent = call.UTCOffsetAgent,
                    UTCOffsetRespondent = call.UTCOffsetRespondent
                });
            }

            if (ReceivedCallHistory != null)
                ReceivedCallHistory(lCallId, calls);
        }
        #endregion

        #region Public Functions
        //Welke versie van de ocx is er in gebruik (OCX heeft op zijn beurt versie van connectie met cati server)
        public Version GetOcxVersion()
        {
            // The Version constructor throws when the control returns a string that is not in the
            // form "major.minor[.build[.revision]]".
            return new Version(catiClient.GetVersionInfoString());
        }

        public int GetUTCShift()
        {
            return catiClient.UTCShiftServer;
        }

        /// <summary>
        /// Returns null for an unknown or already ended call. A known call gets its voip flag
        /// overwritten with the connection's IsVoIP value.
        /// </summary>
        public FenreVan.Data.CallData GetCallData(int callid)
        {
            FenreVan.Data.CallData calldata = null;
            dctActiveCalls.TryGetValue(callid, out calldata);

            if (calldata != null)
                calldata.voip = IsVoIP;

            return calldata;
        }

        //CATI openen, de app halen zodra we ons afgemeld hebben maar geen CATI integratie gebruiken willen
        public void ShowCati(bool show)
        {
            catiClient.ShowCatiClient(show ? VisibleModes.cticlient_Normal : VisibleModes.cticlient_Hidden);
        }

        public void SendRequestTaskContents(int taskID)
        {
            catiClient.RequestTaskContents(taskID);
        }

        public void SendStartPauseRequest(int pauseID)
        {
            // The pause is requested with pause_OnEndTask as its start type.
            catiClient.RequestStartPause(pauseID, CatiClientLib.StartPauseTypes.pause_OnEndTask);
        }

        public void SendStopPauseRequest()
        {
            catiClient.RequestStopPause();
        }

        public void SendRequestPauseList()
        {
            catiClient.RequestPauseList();
        }

        public void SendRequestSupervisorList()
        {
            catiClient.RequestAgentList(AgentListRequestTypes.agentlst_AllAllowedSupervisors);
        }

        public void SendRequestAgentList()
        {
            catiClient.RequestAgentList(AgentListRequestTypes.agentlst_AllAllowedCatiAgents);
        }

        public void SendMessage(int supervisorID, string message, FenreVan.Data.CTCaseData caseData)
        {
            CatiClientMessage msg = new CatiClientMessage();
            msg.To = supervisorID;
            // Any earlier call header is stripped first, so forwarding the same text twice does
            // not stack headers.
            msg.Message = AddHeaderToMessage(message, caseData);

            catiClient.SendMessageToSupervisor(msg);
        }

        public void SendStartPredictiveTrigger(int callID, int triggerID)
        {
            catiClient.StartTriggerPredictive(callID, triggerID);
        }

        public void SendCancelPredictiveTrigger(int callID, int triggerID)
        {
            catiClient.StopTriggerPredictive(callID, triggerID);
        }

        public void SendEmail(int callID, string from, string to, string bcc, string subject, string body)
        {
            CatiClientEmail email = new CatiClientEmail();

            email.From = from;
            // Single To and Bcc addresses are added as given, and the body is sent as HTML.
            email.To.Add(to);
            email.Bcc.Add(bcc);
            email.Subject = subject;
            email.Message = body;
            email.MailType = MailTypes.mailType_HTML;

            catiClient.SendEmail(callID, email);
        }

        public void SendStartRecording(int callID, string fileName)
        {
            catiClient.StartQuestionRecording(callID, fileName);
        }

        public void SendStopRecording(int callID)
        {
            catiClient.StopQuestionRecording(callID);
        }

        /// <summary>
        /// Saves the case, sends the interview bytes and ends the task with the call result and the
        /// CCA fields. The bytes are kept in dctSentInterviews until EndTaskReceived confirms them.
        /// </summary>
        public void EndTask(int callResult, int callSubResult, FenreVan.Project.CTProject project, FenreVan.Data.CTCaseData caseData)
        {
            //check of het gesprek verbroken moet worden
            if(caseData.Settings.IsDropCall((short)callResult, (short)callSubResult))
                catiClient.DropCall(caseData.CallData.callID);

            //backup data opslaan
            caseData.CallData.lastAgentID = caseData.CallData.agentID;
            caseData.CallData.lastCallID = caseData.CallData.callID;
            caseData.CallData.lastResult = (short)callResult;
            caseData.CallData.lastSubResult = (short)callSubResult;

            //Converteer case data naar een array met bytes voor controle doeleinden
            byte[] buf = null;
            // The bytes are taken before CtdSource is set. The sent data does not contain "End
            // task", while the saved file does.
            FenreVan.Data.CTCaseData.CaseDataToBytes(caseData, out buf);
            
            //update de bronlocatie met de eindetask
            caseData.CtdSource = "End task";
            FenreVan.Data.CTCaseData.SaveCaseData(caseData, project);

            //Interview versturen
            object interview = buf;
            uint dwChecksum = Crc32.Calculate(buf);

            //Key samenstellen
            string strKey = string.Format("{0}-{1}", caseData.InterviewData.taskID, caseData.CallData.CallID);

            // Added before sending so that a confirmation arriving during the send finds the
            // entry. Add throws if the same task and call are already waiting for confirmation.
            dctSentInterviews.Add(strKey, caseData);

            //Bij het bekijken van de SDKClientCtl is gebleken dat het interview wordt verwijdert uit de lijst nadat de
            //actie succesvol is verlopen. Hierdoor is het hier niet nodig om toe te voegen achteraf en te controleren of het verzenden
            //van het interview succesvol is verlopen. En daarnaast is het ongewenst om een interview dubbel te versturen als MDAC
            //hier op een bepaalde manier stiekem iets in doet.
            if (!catiClient.SendInterview(caseData.InterviewData.taskID, caseData.CallData.CallID, ref interview, dwChecksum))
                dctSentInterviews.Remove(strKey);


            //Alle extra meegegeven informatie teruggeven naar de CATI Integratie
            List<string> keys, values;
            // The project is passed along, presumably so fields are mapped by its settings. The
            // keys and values lists are paired by index.
            caseData.GetCcaFields(out keys, out values, false, project);

            CatiClientMap clientmap = new CatiClientMap();
            for(int i = 0; i < keys.Count; i++)
                clientmap.Add(keys[i], values[i]);

            //Gesprek maninpulaties wegschrijven naar CATI, de CATI Integratie zorgt ervoor dat de gegevens ook naar de
            //juiste ID wordt geschreven en dat er juist rekening wordt gehouden met alle instellingen van het project
            //huidige waarden worden normaal overgeschreven
            catiClient.EndTask(caseData.CallData.callID, (short) callResult, (short) callSubResult, clientmap);
        }

        //Achtergebleven interview backups versturen en de taak afsluiten
        //(dit doet dezelfde functie als EndTask)
        public void CheckForInterviewBackups()
        {
            // Every .ctd file left in the user folder is treated as an unsent interview. Files
            // that cannot be read as case data are skipped.
            var backupFiles = System.IO.Directory.EnumerateFiles(Program.UserAppFolder, "*.ctd");

            foreach (var file in backupFiles)
            {
                //Case Data inladen uit bestand
                List<string> keys, values;
                FenreVan.Data.CTCaseData caseData = FenreVan.Data.CTCaseData.ReadCaseData(file, out keys, out values);
                if (caseData != null)
                {
                    CatiClientMap clientmap = new CatiClientMap();
                    for (int i = 0; i < keys.Count; i++)
                        clientmap.Add(keys[i], values[i]);

                    //ontbreken de tijden dan nog invullen
                    int utcOffset = GetUTCShift();

                    // Only missing end times are filled in. Times already stored in the backup are
                    // kept.
                    if (!caseData.InterviewData.endInterview.HasValue)
                        caseData.InterviewData.endInterview = DateTime.Now;

                    if (!caseData.InterviewData.endTimeUTC.HasValue)
                    {
                        // The UTC time is shifted back by the server shift. With a shift of 3600
                        // seconds the end time is one hour earlier.
                        caseData.InterviewData.endTimeUTC = DateTime.UtcNow.AddSeconds(utcOffset * -1);
                        // The offset is the local offset plus the server shift. A local offset of
                        // +7200 seconds with a shift of 3600 gives 10800.
                        caseData.InterviewData.endTimeUTCOffset =
                            (long)(DateTimeOffset.Now.Offset.TotalSeconds + utcOffset);
                    }

                    //Interview versturen
                    byte[] buf = null;
                    FenreVan.Data.CTCaseData.CaseDataToBytes(caseData, out buf);

                    object interview = buf;
                    uint dwChecksum = Crc32.Calculate(buf);

                    //Key samenstellen
                    string strKey = string.Format("{0}-{1}", caseData.InterviewData.taskID, caseData.CallData.CallID);

                    // The same key and duplicate rule apply as in EndTask.
                    dctSentInterviews.Add(strKey, caseData);

                    if (!catiClient.SendInterview(caseData.InterviewData.taskID, caseData.CallData.CallID, ref interview, dwChecksum))
                        dctSentInterviews.Remove(strKey);
                    
                    //Het gesprek beëindigen
                    catiClient.EndTaskAfterConnectionLost(clientmap);
                }
            }
        }

        //Verbreek het gesprek
        public void EndCall(int callID)
        {
            catiClient.DropCall(callID);
        }

        //Neem het gesprek aan (uitsluitend voor Inkomende gesprekken)
        public void TakeCall(int callID)
        {
            catiClient.TakeCall(callID);
        }

        public void PutCallOnHold(int callID)
        {
            catiClient.PutCallOnHold(callID);
        }

        /// <summary>
        /// Returns false, and leaves the call on hold, while any call is both in speech and in
        /// progress.
        /// </summary>
        public bool TakeBackCall(int callID)
        {
            //ActiveSpeech is erbij gekomen om te kijken of op een andere lijn het gesprek actief is (conferentie)
            //als er een ander gesprek actief is --> false teruggeven
            bool otherActive = false;
            // The held call itself is also checked, but a held call is never flagged in progress
            // by ProcessCallState.
            foreach (var item in dctActiveCalls)
            {
                //we zitten nog in de originele gesprek
                if (item.Value.ActiveSpeech && item.Value.InProgress)
                    otherActive = true;
            }

            if (!otherActive)
                catiClient.TakeCallOnHold(callID);

            return !otherActive;
        }

        public void TransferCall(int CallID_from, int CallID_to)
        {
            catiClient.Transfer(CallID_from, CallID_to);
        }

        public void TagCall(int callID, string tag)
        {
            catiClient.TagCall(callID, tag);
        }

        #region Volumes
        public void SetMasterVolume(short val)
        {
            catiClient.MasterVolume = val;
        }

        public void SetMasterMute(bool state)
        {
            catiClient.IsMasterMuted = state;
        }

        public void SetMicrophoneVolume(short val)
        {
            catiClient.MicrophoneVolume = val;
        }

        public void SetMicrophoneMute(bool state)
        {
            catiClient.IsMicrophoneMuted = state;
        }

        public short GetMasterVolume()
        {
            return catiClient.MasterVolume;
        }

        public short GetMicrophoneVolume()
        {
            return catiClient.MicrophoneVolume;
        }

        public bool GetMasterMute()
        {
            return catiClient.IsMasterMuted;
        }

        public bool GetMicrophoneMute()
        {
            return catiClient.IsMicrophoneMuted;
        }
        #endregion

        //Het IVR systeem van Askia opstarten
        public void StartIVR(string guid, int callid, string number)
        {
            catiClient.AskiaStartIVR(guid, callid, number);
        }

        public string GetCallState(int callstate)
        {
            return TranslateCallState(callstate);
        }

        //Get the active or on hold call, if more than one, return -2, if not found -1
        public int GetTransferCallID(int requestingCallID)
        {
            int otherCallID = -1;

            //verzamel alle gesprekken die wachten of actief zijn, eentje moet er zijn
            List<int> availableTransferCallIDs = new List<int>();
            foreach (var item in dctActiveCalls)
            {
                //requesting call zelf overslaan
                if (item.Value.CallID != requestingCallID)
                {
                    if (item.Value.OnHold || item.Value.InProgress)
                        availableTransferCallIDs.Add(item.Value.CallID); 
                }
            }
            
            //te veel status
            if (availableTransferCallIDs.Count > 1)
                otherCallID = -2;

            if (availableTransferCallIDs.Count == 1)
                otherCallID = availableTransferCallIDs.First();

            return otherCallID;
        }

        public void SendDTMF(int callID, string dtmf, bool silent)
        {
            catiClient.SendDTMF(callID, dtmf, silent);
        }

        /// <summary>
        /// The cast selects the interface's DialNumber overload. An empty string is passed as the
        /// second argument.
        /// </summary>
        public void DialNumber(string number)
        {
            ((ICatiClientCtrl)catiClient).DialNumber(number, "");
        }

        public void SendRequestCallHistory(int callID)
        {
            catiClient.RequestCallHistory(callID);
        }

        public void SendInterviewStatus(int callID, string status)
        {
            catiClient.SendInterviewStatus(callID, status);
        }

        public void SetTrigger(int callID, string Name, int channel = 0)
        {
            catiClient.CreateAnnotation(callID, (short)AnnotationTypes.annotation_Schermdump, null);
        }

        public void StartTrigger(int callID, string Name, int channel = 0)
        {
            catiClient.CreateAnnotation(callID, (short)AnnotationTypes.annotation_Ontsleuteling, new CatiClientMap());
        }

        public void StopTrigger(int callID, string Name)
        {
            catiClient.UpdateAnnotation(callID, (short)AnnotationTypes.annotation_Ontsleuteling, 0, new CatiClientMap());
        }

        public void SetLanguage(int callID, string Language, bool byScript)
        {
            var clientmap = new CatiClientMap();
            clientmap.Add("Name", Language);

            if (byScript)
                clientmap.Add("Script", "1");

            catiClient.CreateAnnotation(callID, (short)AnnotationTypes.annotation_TaalScherm, clientmap);
        }

        public void StartAnonymization(int callID, string Name, int channel = 0)
        {
            catiClient.CreateAnnotation(callID, (short)AnnotationTypes.annotation_Ontsleuteling, new CatiClientMap());
        }

        public void StopAnonymization(int callID, string Name)
        {
            catiClient.UpdateAnnotation(callID, (short)AnnotationTypes.annotation_Ontsleuteling, 0, new CatiClientMap());
        }

        public bool IsAllowStartRecording()
        {
            //in cati kijken of deze mag opgenomen
            int nSetting = 0;
            string strValue = "";
            // A setting that cannot be read counts as not allowed.
            if (catiClient.GetAgentSetting((short)AgentSettingTypes.agsetting_RecordQuestion, ref nSetting, ref strValue))
            {
                if (nSetting == (short)AgentSettingValues.agsettingval_RecordQuestion_Allowed)
                    return true;
            }
            return false;
        }
        #endregion

        #region Private Functions
        private void StartInterview(FenreVan.Project.CTProject project, FenreVan.Data.CTCaseData caseData)
        {
            // A missing case gets a fresh empty one, so listeners never receive null case data.
            if (caseData == null)
                caseData = new FenreVan.Data.CTCaseData();

            //nog geen ID gekregen dan een nieuwe aanmaken
                if (string.IsNullOrEmpty(caseData.InterviewData.interviewID) || string.Compare(caseData.InterviewData.interviewID, Guid.Empty.ToString("B")) == 0)
                    caseData.InterviewData.interviewID = Guid.NewGuid().ToString("B");

            // Without a subscriber the interview is dropped; it is not parked anywhere.
            if (ReceivedStartInterview != null)
                ReceivedStartInterview(project, caseData);
        }

        //voegt gegevens toe aan de message voor gebel, controleert of het nog nodig is om toe te voegen aan het bericht
        private string AddHeaderToMessage(string message, FenreVan.Data.CTCaseData caseData)
        {
            // lineKey is a prefix of lineKeyEnd, so IndexOf(lineKey) finds the first run of
            // dashes, which is the opening line of the header.
            string lineKey = "--------------------------------------";
            string lineKeyEnd = "------------------------------------------------------------------------------------------------------";
            
            // Cuts from 4 characters before the opening line, which is the "\r\n\r\n" added below,
            // up to the end of the closing line. The message must have been produced by this
            // method, or the start index can become negative.
            if (message.Contains(lineKey) && message.Contains(lineKeyEnd))
                message = message.Remove(message.IndexOf(lineKey)-4,
                    message.IndexOf(lineKeyEnd)-message.IndexOf(lineKey)+lineKeyEnd.Length+4);

            //voeg header toe aan bericht
            if (caseData.CallData.inbound)
            {
                // Inbound calls have no list or contact ids, so a shorter block is used. Times use
                // the "R" (RFC1123) format.
                return string.Format("{0}\r\n\r\n{1} Call Information {1}\r\n" +
                    "Call ID:\t\t\t{2}\r\n\r\n" +
                    "Start call:\t\t\t{3}\r\n" +
                    "Message sent:\t\t{4}\r\n" +
                    "Task ID:\t\t\t{5}\r\n" +
                    "Phone number:\t\t{6}\r\n" +
                    "Agent:\t\t\t{7} (ID {8})\r\n{9}", 
                    message, lineKey, caseData.CallData.callID, caseData.CallData.startTime.ToString("R"), DateTime.Now.ToString("R"), caseData.InterviewData.taskID, caseData.ContactData.phone, caseData.CallData.agentName, caseData.CallData.agentID, lineKeyEnd);
            }

            return string.Format("{0}\r\n\r\n{1} Call Information {1}\r\n" +
                    "Call ID:\t\t\t{2}\r\n" +
                    "Start call:\t\t\t{3}\r\n" +
                    "Message sent:\t\t{4}\r\n" +
                    "Task ID:\t\t\t{5}\r\n" +
                    "List ID:\t\t\t{6}\r\n" +
                    "Contact ID:\t\t\t{7}\r\n" +
                    "Phone number:\t\t{8}\r\n" +
                    "Agent:\t\t\t{9} (ID {10})\r\n{11}", 
                    message, lineKey, caseData.CallData.callID, caseData.CallData.startTime.ToString("R"), DateTime.Now.ToString("R"), caseData.InterviewData.taskID, caseData.ContactData.listID, caseData.ContactData.contactID, caseData.ContactData.phone, caseData.CallData.agentName, caseData.CallData.agentID, lineKeyEnd);
        }

        //vertaal de agent status naar een leesbare text
        private string TranslateAgentState(int state)
        {
            string val = "";
            switch(state)
            {
                // The values are cast to short to match the case labels. Any state not listed
                // gives an empty string.
                case (short)AgentStates.agtstat_NotLoggedIn:
                    val = "Agent not logged on";  break;

                case (short)AgentStates.agtstat_Ready:
                    val = "Ready";  break;

                case (short)AgentStates.agtstat_Paused:
                    val = "In pause";  break;

                case (short)AgentStates.agtstat_Inbound:
                    val = "Inbound call";  break;

                case (short)AgentStates.agtstat_Outbound:
                    val = "Outbound call"; break;

                case (short)AgentStates.agtstat_ManualCall:
                    val = "Manual call";  break;

                case (short)AgentStates.agtstat_InbndClerical:
                    val = "Inbound clerical";  break;

                case (short)AgentStates.agtstat_OtbndClerical:
                    val = "Outbound clerical";  break;

                case (short)AgentStates.agtstat_ProcEmail:
                    val = "Processing email";  break;

                case (short)AgentStates.agtstat_ProcFax:
                    val = "Processing fax";  break;

                case (short)AgentStates.agtstat_ProcVoicemail:
                    val = "Processing voice mail"; break;

                case (short)AgentStates.agtstat_ProcChat:
                    val = "Processing chat";  break;

                case (short)AgentStates.agtstat_OffHook:
                    val = "Phone is off hook"; break;

                case (short)AgentStates.agtstat_CallMeBack:
                    val = "Call Me Call"; break;

                case (short)AgentStates.agtstat_KeyIn:
                    val = "Key-in"; break;
                
                case (short)AgentStates.agtstat_CAPIConnection:
                    val = "Capi connection";break;
                case (short)AgentStates.agtstat_Selecting:
                    val = "Selecting";break;
                
                case (short)AgentStates.agtstat_Brief:
                    val = "Brief"; break;

                case (short)AgentStates.agtstat_Unknown:
                    val = "Unknown"; break;

                default:
                    val = "";  break;
            }
            return val;
        }

        
        //vertaal de callstate naar leesbare vorm 
        private string TranslateCallState(int state)
        {
            // Undefined and unlisted states give an empty string.
            string val = "";
            switch (state)
            {
                case (short)CallStates.callstate_Queued:
                    val = "Queue"; break;

                case (short)CallStates.callstate_InProgress:
                    val = "Speech"; break;

                case (short)CallStates.callstate_Ended:
                    val = "End"; break;

                case (short)CallStates.callstate_Transferred:
                    val = "Transfer";break;

                case (short)CallStates.callstate_Scenario:
                    val = "Scenario"; break;

                case (short)CallStates.callstate_HungUp:
                    val = "Hang up"; break;

                case (short)CallStates.callstate_NoAnswer:
                    val = "No answer"; break;

                case (short)CallStates.callstate_Busy:
                    val = "Busy"; break;

                case (short)CallStates.callstate_OverflowOnNoMembers:
                    val = "Overflow on no members"; break;

                case (short)CallStates.callstate_OverflowOnQueuFull:
                    val = "Overflow on queue full"; break;

                case (short)CallStates.callstate_OverflowOnNoQualifiedMembers:
                    val = "Overflow on no qualified members"; break;

                case (short)CallStates.callstate_MessageRecording:
                    val = "Message recording"; break;

                case (short)CallStates.callstate_InboundConnecting:
                    val = "Inbound connecting"; break;

                case (short)CallStates.callstate_OutBoundRinging:
                    val = "Ringing to outbound party"; break;

                case (short)CallStates.callstate_Ending:
                    val = "Call ended"; break;

                case (short)CallStates.callstate_InProgress_NoMember:
                    val = "In progress"; break;

                case (short)CallStates.callstate_TransferAgentBusy:
                    val = "Agent busy"; break;

                case (short)CallStates.callstate_AgentNotAnswering:
                    val = "Agent no answer"; break;

                case (short)CallStates.callstate_ProcessingFax:
                    val = "Processing fax"; break;

                case (short)CallStates.callstate_TransferBackTalk:
                    val = "Transfer backtalk"; break;

                case (short)CallStates.callstate_Coverage:
                    val = "Coverage"; break;

                case (short)CallStates.callstate_AgentPausedOverflow:
                    val = "Agent paused overflow"; break;

                case (short)CallStates.callstate_ManualCall:
                    val = "Manual call"; break;

                case (short)CallStates.callstate_EndTask:
                    val = "End task"; break;

                case (short)CallStates.callstate_MaxOverflowsReached:
                    val = "Maximum overflows reached"; break;

                case (short)CallStates.callstate_OnHold:
                    val = "On hold"; break;

                case (short)CallStates.callstate_CallEnd:
                    val = "Call end"; break;

                case (short)CallStates.callstate_TransferOk:
                    val = "Transfer ok"; break;

                case (short)CallStates.callstate_TransferCancelled:
                    val = "Transfer cancelled"; break;

                case (short)CallStates.callstate_EnteringNumber:
                    val = "Entering Number"; break;

                case (short)CallStates.callstate_WrongNumber:
                    val = "Wrong number"; break;

                case (short)CallStates.callstate_NoFreeChannelAvailable:
                    val = "No free channel available"; break;

                case (short)CallStates.callstate_ConnectingAutomaticOutbound:
                    val = "Connecting automatic outbound"; break;

                case (short)CallStates.callstate_PriorityCall:
                    val = "Priority call"; break;

                case (short)CallStates.callstate_Transfer:
                    val = "Transfer"; break;

                case (short)CallStates.callstate_EndContact:
                    val = "End Contact"; break;

                case (short)CallStates.callstate_InConference:
                    val = "In conference"; break;

                case (short)CallStates.callstate_TaskStart:
                    val = "Task Start"; break;

                case (short)CallStates.callstate_CallAcknowledge:
                    val = "Call Acknowledge"; break;

                case (short)CallStates.callstate_CallResultAcknowlegde:
                    val = "Call Result Acknowledge"; break;
                
                case (short)CallStates.callstate_Undefined:
                break;
            }

            return val;
        }

        //controleert of er nog een gesprek actief is bij de user
        private void checkCatiIdleState()
        {
            // Raised only when no calls remain, after an ended call was removed.
            if (dctActiveCalls.Count == 0 && onCatiIdle != null)
                onCatiIdle();
        }

        private void ProcessCallState(ref FenreVan.Data.CallData calldata)
        {
            // States in this list keep their flags even if they later fall through to the default
            // branch. They are compared as text.
            string[] noTouch = new string[] {
        		((int)CallStates.callstate_Ending).ToString(),
        		((int)CallStates.callstate_InProgress_NoMember).ToString(),
        		((int)CallStates.callstate_TransferAgentBusy).ToString(),
        		((int)CallStates.callstate_AgentNotAnswering).ToString(),
        		((int)CallStates.callstate_ProcessingFax).ToString(),
        		((int)CallStates.callstate_TaskStart).ToString(),
        		((int)CallStates.callstate_CallAcknowledge).ToString(),
        		((int)CallStates.callstate_CallResultAcknowlegde).ToString()
            };

            // Only the flags named in each case change. Flags left out keep their previous values.
            switch (calldata.LastCallState)
            {
                case (int)CallStates.callstate_InProgress: //Spraak
                    calldata.inProgress = true;
                    calldata.onHold = false;
                    calldata.incoming = false;
                    calldata.activetask = false;
                    calldata.activespeech = true;
                    break;

                case (int)CallStates.callstate_Ended:  //Gesprek beeindigd.
                    calldata.inProgress = false;
                    calldata.onHold = false;
                    calldata.incoming = false;
                    calldata.activetask = false;
                    calldata.activespeech = false;
                    // An ended call is forgotten here, so a later notification for the same id
                    // creates it again.
                    dctActiveCalls.Remove(calldata.CallID);//Removed from cti because ended
                    checkCatiIdleState();  
                    break;

                case (int)CallStates.callstate_InboundConnecting: //Binnenkomend gesprek
                    calldata.inProgress = false;
                    calldata.onHold = false;
                    calldata.incoming = true;
                    break;

                case (int)CallStates.callstate_Ending: //Gesprek is actief, interview loopt
                    calldata.inProgress = false;
                    calldata.onHold = false;
                    calldata.incoming = false;
                    calldata.activetask = true;
                    calldata.activespeech = false;
                    break;

                case (int)CallStates.callstate_InProgress_NoMember: //Gesprek is actief, nog een agent actief
                    calldata.inProgress = true;
                    calldata.onHold = false;
                    calldata.incoming = false;
                    calldata.activetask = true;
                    calldata.activespeech = true;
                    break;

                // Only the task flag is cleared. The speech and hold flags stay as they were,
                // because the call may still be active.
                case (int)CallStates.callstate_EndTask: //interview is afgesloten, end task werd gekozen (gesprek is actief)
                    calldata.activetask = false;
                    break;

                case (int)CallStates.callstate_OnHold: //Gesprek staat in de wacht
                    calldata.inProgress = false;
                    calldata.onHold = true;
                    calldata.incoming = false;
                    break;

                // Unlike Ended, CallEnd keeps the call in dctActiveCalls and keeps activetask as
                // it was.
                case (int)CallStates.callstate_CallEnd: //Tot ziens, hier eindigd het gesprek
                    calldata.inProgress = false;
                    calldata.onHold = false;
                    calldata.incoming = false;
                    calldata.activespeech = false;
                    break;

                // Every other state clears the in-progress, hold and incoming flags, unless it is
                // listed in noTouch.
                default:
                    //niet behandelde calldata status
                    if (!noTouch.Contains(calldata.LastCallState.ToString()))
                    {
                        calldata.inProgress = false;
                        calldata.onHold = false;
                        calldata.incoming = false;
                    }
                    break;
            }
        }
        #endregion
    }
}
