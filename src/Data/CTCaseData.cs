using FenreVan.Project;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace FenreVan.Data
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public class ContactData { 
        public ContactData()
        {
            listID = 0;
            contactID = 0;
        }
        public ContactData(ContactData contactData)
        {
            listID = contactData.listID;
            contactID = contactData.contactID;
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("ListID")]
        public int listID;

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("ContactID")]
        public int contactID;

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("TimeZoneID")]
        public int timeZoneID;

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int ListID { get { return listID; } }

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int ContactID { get { return contactID; } }

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int TimeZoneID { get { return timeZoneID; } }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int derivation;

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Derivation { get { return derivation; } }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int callCount;

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int CallCount { get { return callCount; } }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string externalUniqueId = "";

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string ExternalUniqueId { get { return externalUniqueId; } }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string phone = "";

        public delegate void OnPropertyModified();

        public event OnPropertyModified OnSetPhone;

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string Phone { 
            get { return phone; } 
            set { 
                phone = value;
                if (OnSetPhone != null) OnSetPhone();
            } 
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string email = "";

        public event OnPropertyModified OnSetEmail;

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string Email { 
            get { return email; } 
            set 
            { 
                email = value;
                if (OnSetEmail != null) OnSetEmail();
            } 
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string appCallBackMessage = "";

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string LastAppointmentCallBackMessage { get { return appCallBackMessage; } }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string appMessage = "";

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string LastAppointmentMessage { get { return appMessage; } }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public short appImportance = 1;

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public short LastAppointmentImportance { get { return appImportance; } }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime? appTime;

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime? LastAppointmentTime { get { return appTime; } }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool appForAgentOnly;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CTCaseData
    {
        private class CaseInsensitiveComparer : IEqualityComparer<string>
        {
            public bool Equals(string x, string y)
            {
                return x.ToUpper() == y.ToUpper();
            }

            public int GetHashCode(string obj)
            {
                return obj.ToUpper().GetHashCode();
            }
        }

        public String ccaUniqueIdField;

        public String ccaPhoneField;

        public String ccaEmailField;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private String ctdsource = "";

        public String CtdSource
        {
            get
            {
                return this.ctdsource;
            }
            set
            {
                ctdsource = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Brief
        {
            get
            {
                return settings.IsBrief;
            }
            set
            {
                settings.IsBrief = value;
            }
        }

        public bool ShouldSerializeBrief()
        {
            return settings.IsBrief;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public String TempFile
        {
            get
            {
                return System.IO.Path.Combine(Program.UserAppFolder, 
                    String.Format("{0}_{1}.ctd", this.InterviewData.TaskID, InterviewData.InterviewID.Replace("{", "").Replace("}", "")));
            }
        }

        private int? pauseRequested = null;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int? PauseRequested
        {
            get
            {
                return this.pauseRequested;
            }
            set
            {
                this.pauseRequested = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private long utcOffset_sec = 0;

        public long UTCOffset
        {
            get
            {
                return this.utcOffset_sec;
            }
            set
            {
                utcOffset_sec = value;
            }
        }

        public DateTime? UTCToLocal(DateTime? utc)
        {
            if (!utc.HasValue)
                return null;
            return utc.Value.AddSeconds(utcOffset_sec);
        }

        public DateTime? LocalToUTC(DateTime? local)
        {
            if (!local.HasValue)
                return null;
            return local.Value.AddSeconds(-utcOffset_sec);
        }

        public CTCaseData()
        {
            this.InterviewData = new InterviewData();
            this.ContactData = new ContactData();
            this.CallData = new CallData();
            this.Settings = new Settings();
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private InterviewData interviewData;

        public InterviewData InterviewData
        {
            get
            {
                return this.interviewData;
            }
            set
            {
                this.interviewData = value;
            }
        }

        private List<Response> responses = new List<Response>();

        public List<Response> Responses
        {
            get
            {
                return this.responses;
            }
            set
            {
                this.responses = value;
            }
        }

        private ContactData contactData;

        public ContactData ContactData
        {
            get
            {
                return this.contactData;
            }
            set
            {
                this.contactData = value;
            }
        }

        private CallData callData;

        public CallData CallData
        {
            get
            {
                return this.callData;
            }
            set
            {
                this.callData = value;
            }
        }

        private Settings settings;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Settings Settings
        {
            get
            {
                return this.settings;
            }
            set
            {
                this.settings = value;
            }
        }

        private Dictionary<string, string> dctImports = new Dictionary<string, string>(new CaseInsensitiveComparer());

        // One serializer for all case data: each serializer built with overrides emits an assembly
        // that is never unloaded.
        private static readonly XmlSerializer caseDataSerializer = new XmlSerializer(typeof(CTCaseData), new XmlAttributeOverrides());

        public static CTCaseData ReadCaseData(String fileName,
            out List<String> fieldNames, 
            out List<String> fieldValues)
        {
            string caseDataString = "";
            string caseDataSection = "";
            fieldNames = new List<string>();
            fieldValues = new List<string>();
            try
            {
                caseDataString = File.ReadAllText(fileName, Encoding.UTF8);
            }
            catch (Exception)
            {

            }

            if (caseDataString.Length > 0)
            {
                int index = caseDataString.IndexOf((char)0x0B);
                caseDataSection = index >= 0 ? caseDataString.Substring(0, index) : caseDataString;
                string fieldSection = index >= 0 ? caseDataString.Substring(index + 1) : "";
                if (!string.IsNullOrEmpty(fieldSection))
                {
                    string[] lines = fieldSection.Split(new char[] { '\r' });
                    foreach (var line in lines)
                    {
                        if (!string.IsNullOrEmpty(line))
                        {
                            int pos1 = line.IndexOf('"', 1);
                            int pos2 = line.LastIndexOf('"');
                            string fieldName = line.Substring(0, pos1 - 1).Replace('=', ' ').Trim();
                            // Undoes SaveCaseData's escapes: \\, \", \n and \r.
                            string fieldValue = Regex.Replace(line.Substring(pos1 + 1, pos2 - pos1 - 1), @"\\(.)",
                                m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value);
                            fieldNames.Add(fieldName);
                            fieldValues.Add(fieldValue);
                        }
                    }
                }
            }

            CTCaseData result = null;
            try
            {
                using (System.IO.StringReader caseDataReader =
                    new System.IO.StringReader(caseDataSection))
                {
                    result = caseDataSerializer.Deserialize(caseDataReader) as CTCaseData;
                }
            }
            catch (Exception)
            {
                result = null;
            }
            return result;
        }

        public static CTCaseData ReadCaseData(Byte[] data)
        {
            CTCaseData result = null;
            try
            {
                using (MemoryStream caseDataStream = 
                    new MemoryStream(data))
                {
                    result = caseDataSerializer.Deserialize(new StreamReader(caseDataStream)) as CTCaseData;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        public static void SaveCaseData(CTCaseData caseData, CTProject project)
        {
            string fileName = caseData.TempFile;
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }


            string xmlString = caseData.ToString();

            List<string> names;
            List<string> values;
            caseData.GetCcaFields(out names, out values, true, project);
            string caseDataFieldString = "";
            for (var i = 0; i < names.Count; i++)
            {
                string val = values[i];
                if (val != null)
                {
                    val = val.Replace(@"\", @"\\");
                    val = val.Replace(@"""", @"\""");
                    val = val.Replace("\n", @"\n");
                    val = val.Replace("\r", @"\r");
                    caseDataFieldString += string.Format("{0} = \"{1}\" \r", names[i], val);
                }
            }
            caseDataFieldString = caseDataFieldString.Trim();

            string fullString = xmlString + (char)0x0B + caseDataFieldString;

            File.WriteAllText(fileName, fullString, Encoding.UTF8);
        }

        public static void CaseDataToBytes(CTCaseData caseData, out Byte[] data)
        {
            string s = caseData.ToString();
            data = Encoding.UTF8.GetBytes(s);
        }

        public override string ToString()
        {
            using (StringWriter sw = new StringWriter())
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.NewLineOnAttributes = true;
                using (XmlWriter xw = XmlWriter.Create(sw, settings))
                {
                    caseDataSerializer.Serialize(xw, this);
                }
                return sw.ToString();
            }
        }

        public object GetResponseByID(String id, int? subId, int type)
        {
            try
            {
                if (!string.IsNullOrEmpty(id))
                {
                    foreach (Response res in this.Responses)
                    {
                        if (res.VariableID.Equals(id))
                        {
                            if (subId.HasValue)
                            {
                                if (res.SubVariableID != subId.Value) continue;
                            }

                            switch ((CTVariable.VarType)type)
                            {
                                case CTVariable.VarType.String:
                                case CTVariable.VarType.Array_String:
                                    return res.Value;
                                case CTVariable.VarType.Integer:
                                case CTVariable.VarType.Array_Integer:
                                    return int.Parse(res.Value);
                                case CTVariable.VarType.DecimalNumber:
                                case CTVariable.VarType.Array_DecimalNumber:
                                    return decimal.Parse(res.Value);
                                case CTVariable.VarType.DateTime:
                                case CTVariable.VarType.Array_DateTime:
                                    return DateTime.Parse(res.Value);
                                default:
                                    return null;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public void ResetResponses()
        {
            Responses.Clear();
        }

        public void SetResponseByID(String id, int? subId, int type, object value)
        {
            if (type >= 10)
                type -= 10;

            foreach (Response res in this.Responses)
            {
                if (res.VariableID.Equals(id))
                {
                    if (res.SubVariableID == (subId.HasValue ? subId.Value : 0))
                    {
                        res.Value = value != null ? value.ToString() : null;
                        res.Type = type;
                        return;
                    }
                }
            }
            if (value != null)
            {
                Responses.Add(new Response() { 
                    Type = type,
                    VariableID = id,
                    SubVariableID = (subId.HasValue ? subId.Value : 0), 
                    Value = value.ToString()
                });
            }
        }

        public object GetImportValue(string import, int type)
        {
            if (string.Equals(import, "ccaExternalUniqueId", StringComparison.InvariantCultureIgnoreCase))
            {
                return contactData.externalUniqueId;
            }
            if (string.Equals(import, "ccaPhone", StringComparison.InvariantCultureIgnoreCase))
            {
                return contactData.phone;
            }
            if (string.Equals(import, "ccaEmail", StringComparison.InvariantCultureIgnoreCase))
            {
                return contactData.email;
            }
            if (string.Equals(import, "ccaCallCount", StringComparison.InvariantCultureIgnoreCase))
            {
                return contactData.callCount;
            }
            if (string.Equals(import, "ccaLastCall", StringComparison.InvariantCultureIgnoreCase))
            {
                return callData.lastResult;
            }
            if (string.Equals(import, "ccaContactId", StringComparison.InvariantCultureIgnoreCase))
            {
                return contactData.contactID;
            }

            string sResult = null;
            if (!dctImports.TryGetValue(import, out sResult)) return null;

            object result = null;
            try
            {
                CTVariable.VarType vt = (CTVariable.VarType)type;
                switch (vt)
                {
                    case CTVariable.VarType.String: result = sResult;
                        break;
                    case CTVariable.VarType.Integer:
                        int iResult;
                        if (int.TryParse(sResult, out iResult))
                            result = iResult;
                        break;
                    case CTVariable.VarType.DecimalNumber:
                        decimal dResult;
                        if (decimal.TryParse(sResult, out dResult))
                            result = dResult;
                        break;
                    case CTVariable.VarType.DateTime:
                        double doa;
                        if (Double.TryParse(sResult, NumberStyles.Float,
                            System.Globalization.CultureInfo.GetCultureInfo("en-US"), out doa))
                            result = DateTime.FromOADate(doa);
                        break;
                }
            }
            catch (Exception)
            {
                result = null;
            }
            return result;
        }

        public void SetCcaFields(List<String> fieldNames, List<String> fieldValues)
        {
            String additionalCodes = null;
            String hideResultCodes = null;
            String dropCallResultCodes = null;
            String visibleColumns = null;
            for (var i = 0; i < fieldNames.Count; i++)
            {
                try
                {
                    switch (fieldNames[i])
                    {
                        case "ccaTaskId":
                            this.InterviewData.taskID = int.Parse(fieldValues[i]);
                            break;
                        case "VLCallId":
                            this.CallData.callID = int.Parse(fieldValues[i]);
                            break;
                        case "ccaCallCount":
                            this.ContactData.callCount = int.Parse(fieldValues[i]);
                            break;
                        case "ccaListId":
                            this.ContactData.listID = int.Parse(fieldValues[i]);
                            break;
                        case "ccaContactId":
                            this.ContactData.contactID = int.Parse(fieldValues[i]);
                            break;
                        case "ccaTimeZoneId":
                            this.ContactData.timeZoneID = int.Parse(fieldValues[i]);
                            break;
                        case "ccaAgentId":
                            this.CallData.agentID = int.Parse(fieldValues[i]);
                            break;
                        case "ccaAgent":
                            this.CallData.agentName = fieldValues[i];
                            break;
                        case "ccaIsApp":
                            this.Settings.AllowAppointments = int.Parse(fieldValues[i]) != 0;
                            break;
                        case "ccaAppMax":
                            this.Settings.MaxAppointment = UTCToLocal(ParseCcaDateTime(fieldValues[i]));
                            break;
                        case "ccaAppAgent":
                            this.Settings.AllowAppointmentsForAgentOnly = int.Parse(fieldValues[i]) != 0;
                            break;
                        case "ccaCallAck":
                            this.Settings.AllowCallAcknowledgement = int.Parse(fieldValues[i]) != 0;
                            break;
                        case "ccaPhone":
                            this.ContactData.phone = fieldValues[i];
                            break;
                        case "ccaDerivation":
                            this.ContactData.derivation = int.Parse(fieldValues[i]);
                            break;
                        case "ccaEmail":
                            this.ContactData.email = fieldValues[i];
                            break;
                        case "ccaExternalUniqueId":
                            this.ContactData.externalUniqueId = fieldValues[i];
                            break;
                        case "ccaAdditionalCodes":
                            additionalCodes = fieldValues[i];
                            break;
                        case "ccaHideResultCodes":
                            hideResultCodes = fieldValues[i];
                            break;
                        case "ccaDropCallResultCodes":
                            dropCallResultCodes = fieldValues[i];
                            break;
                        case "ccaAppointment":
                            this.ContactData.appTime = UTCToLocal(ParseCcaDateTime(fieldValues[i]));
                            break;
                        case "AskMsgRDV":
                            this.ContactData.appMessage = fieldValues[i];
                            break;
                        case "AskImportance":
                            this.ContactData.appImportance = short.Parse(fieldValues[i]);
                            break;
                        case "ccaCallAckMsg":
                            this.ContactData.appCallBackMessage = fieldValues[i];
                            break;
                        case "ccaBrief":
                            this.Settings.IsBrief = int.Parse(fieldValues[i]) != 0;
                            break;
                        case "ccaTaskInterviewGuid":
                            this.InterviewData.interviewID = fieldValues[i];
                            break;
                        case "ccaIsRecording":
                            this.Settings.IsAutoRecord = int.Parse(fieldValues[i]) != 0;
                            break;
                        case "ccaStopRecording":
                            this.Settings.AllowStopAutoRecording = int.Parse(fieldValues[i]) != 0;
                            break;
                        case "ccaUniqueIdField":
                            this.ccaUniqueIdField = fieldValues[i];
                            break;
                        case "ccaPhoneField":
                            this.ccaPhoneField = fieldValues[i];
                            break;
                        case "ccaEmailField":
                            this.ccaEmailField = fieldValues[i];
                            break;
                        case "ccaVisibleColumns":
                            visibleColumns = fieldValues[i];
                            break;  
                        case "ccaApplicationId":
                        case "ccaTaskType":
                        case "ccaLastCallTime":
                        case "ccaLastCall":
                        case "ccaLastCallResult":
                        case "ccaLastCallSubResult":
                        case "ccaUsingTelephony":
                        case "ccaNumberId":
                        case "AskIntvw":
                        case "AskPosition":
                        case "ccaStereoRecordFile":
                            break;
                        default:
                            dctImports.Add(fieldNames[i], fieldValues[i]); break;
                    }
                }
                catch (Exception)
                {
                }
            }

            Dictionary<int, Settings.CallResult> dctResults = new Dictionary<int, Settings.CallResult>();
            if (additionalCodes != null)
            {
                String[] arrResult = additionalCodes.Split(';');
                foreach (var result in arrResult)
                {
                    String[] parts = result.Split('|');
                    if (parts == null || parts.Length == 0) continue;
                    String[] codeParts = parts[0].Split('@');
                    if (codeParts == null || codeParts.Length != 2) continue;
                    int code = int.Parse(codeParts[0]);
                    String desc = codeParts[1];
                    Settings.CallResult callResult = new Settings.CallResult() { description = desc };
                    dctResults.Add(code, callResult);
                    if (parts.Length >= 2)
                    {
                        callResult.subResults = new Dictionary<int, Settings.CallResult>();
                        for (var i = 1; i < parts.Length; i++)
                        {
                            codeParts = parts[i].Split('@');
                            if (codeParts == null || codeParts.Length != 2) continue;
                            int subCode = int.Parse(codeParts[0]);
                            String subDesc = codeParts[1];
                            Settings.CallResult subCallResult = new Settings.CallResult() { description = subDesc };
                            callResult.subResults.Add(subCode, subCallResult);
                        }
                    }
                }
            }
            this.Settings.SetAdditionalCallResults(dctResults);

            // Hide result codes
            if (hideResultCodes != null)
            {
                String[] arrHiddenCodes = hideResultCodes.Split(';');
                foreach (String hiddenCode in arrHiddenCodes)
                {
                    String[] codeParts = hiddenCode.Split(':');
                    if (codeParts != null && codeParts.Length == 2)
                    {
                        short code = short.Parse(codeParts[0]);
                        short subCode = short.Parse(codeParts[1]);
                        Settings.CallResult callResult = this.Settings.GetCallResult(code, subCode);
                        if (callResult != null)
                        {
                            callResult.hide = true;
                        }
                    }
                }
            }

            if (dropCallResultCodes != null)
            {
                String[] arrHiddenCodes = dropCallResultCodes.Split(';');
                foreach (String hiddenCode in arrHiddenCodes)
                {
                    String[] codeParts = hiddenCode.Split(':');
                    if (codeParts != null && codeParts.Length == 2)
                    {
                        short code = short.Parse(codeParts[0]);
                        short subCode = short.Parse(codeParts[1]);
                        Settings.CallResult callResult = this.Settings.GetCallResult(code, subCode);
                        if (callResult != null)
                        {
                            callResult.dropCall = true;
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(visibleColumns))
            {
                string[] fieldList = visibleColumns.Split(';');
                this.Settings.SetVisibleFields(fieldList);
            }
        }

        public void GetCcaFields(out List<String> lstFieldNames, out List<String> lstFieldValues, bool isIncludeExtra, CTProject project = null)
        {
            lstFieldNames = new List<string>();
            lstFieldValues = new List<string>();
            lstFieldNames.Add("VLCallId");
            lstFieldValues.Add(this.callData.callID.ToString());
            lstFieldNames.Add("AskSecondaryCode");
            lstFieldValues.Add(this.callData.lastSubResult.ToString());

            lstFieldNames.Add("AskRdv");
            lstFieldValues.Add(FormatCcaDateTime(LocalToUTC(this.contactData.appTime)));
            lstFieldNames.Add("AskMsgRDV");
            lstFieldValues.Add(this.contactData.appMessage);
            lstFieldNames.Add("AskImportance");
            lstFieldValues.Add(this.contactData.appImportance.ToString());
            lstFieldNames.Add("AskAppForAgent");
            lstFieldValues.Add(this.contactData.appForAgentOnly ? "1" : "0");
            lstFieldNames.Add("AskCallAckMsg");
            lstFieldValues.Add(this.contactData.appCallBackMessage);

            lstFieldNames.Add("ccaTaskInterviewGuid");
            lstFieldValues.Add(this.InterviewData.interviewID);
            lstFieldNames.Add("AskUTCOffsetRespondent");
            if (contactData.timeZoneID > 0)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                String resourceName = "FenreVan.Resources.TimeTools_date_time_zonespec.csv";
                String file = "";
                using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                using (StreamReader reader = new StreamReader(stream))
                {
                    file = reader.ReadToEnd();
                }
                String[] lines = file.Split(new String[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                String selectedLine = lines[contactData.timeZoneID];
                String currentUTCOffsetStr = "";
                String resultStr = "";
                if (!String.IsNullOrEmpty(selectedLine))
                {
                    currentUTCOffsetStr = selectedLine.Split(',')[5];
                    TimeSpan time;
                    TimeSpan.TryParseExact(currentUTCOffsetStr.Substring(1),
                        "hh\\:mm\\:ss", null, out time);
                    resultStr = (time.TotalSeconds * (currentUTCOffsetStr.Substring(0, 1) == "-" ? -1 : 1)).ToString();
                }
                lstFieldValues.Add(resultStr);
            }
            else
            {
                TimeSpan offset = DateTimeOffset.Now.Offset;
                lstFieldValues.Add(offset.TotalSeconds.ToString());
            }
            lstFieldNames.Add("AskUTCOffsetAgent");
            TimeSpan agentOffset = DateTimeOffset.Now.Offset;
            lstFieldValues.Add(agentOffset.TotalSeconds.ToString());

            lstFieldNames.Add("lstType");
            lstFieldValues.Add("0");

            lstFieldNames.Add("ccaListId");
            lstFieldValues.Add(this.contactData.listID.ToString());

            lstFieldNames.Add("ccaNumberId");
            lstFieldValues.Add(this.contactData.contactID.ToString());

            lstFieldNames.Add("ccaAgentId");
            lstFieldValues.Add(this.callData.lastAgentID.ToString());

            lstFieldNames.Add("calResult");
            lstFieldValues.Add(this.callData.lastResult.ToString());

            lstFieldNames.Add("ccaTaskId");
            lstFieldValues.Add(this.interviewData.taskID.ToString());

            lstFieldNames.Add("ccaBrief");
            lstFieldValues.Add(this.settings.IsBrief ? "1" : "0");

            if (project != null)
            {
                foreach (CTVariable v in project.Variables)
                {
                    if (!string.IsNullOrEmpty(v.BoundField) &&
                        v.VariableType < 10)
                    {
                        object value = this.GetResponseByID(v.Guid, null, v.VariableType);
                        if (value != null)
                        {
                            switch ((CTVariable.VarType)v.VariableType)
                            {
                                case CTVariable.VarType.String:
                                    lstFieldNames.Add(v.BoundField);
                                    lstFieldValues.Add((string)value);
                                    break;
                                case CTVariable.VarType.Integer:
                                    lstFieldNames.Add(v.BoundField);
                                    lstFieldValues.Add(value.ToString());
                                    break;
                                case CTVariable.VarType.DecimalNumber:
                                    lstFieldNames.Add(v.BoundField);
                                    lstFieldValues.Add(value == null ? "" :
                                        ((decimal)value).ToString("G15", CultureInfo.GetCultureInfo("en-US")));
                                    break;
                                case CTVariable.VarType.DateTime:
                                    lstFieldNames.Add(v.BoundField);
                                    lstFieldValues.Add(value == null ? "" :
                                        ((DateTime)value).ToUniversalTime().ToOADate().ToString("G15", CultureInfo.GetCultureInfo("en-US")));
                                    break;
                            }
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(this.ccaPhoneField))
            {
                lstFieldNames.Add("ccaPhoneNew");
                lstFieldValues.Add(contactData.Phone);
            }
            if (!string.IsNullOrEmpty(this.ccaEmailField))
            {
                lstFieldNames.Add("ccaEmailNew");
                lstFieldValues.Add(contactData.Email);
            }
        }

        private DateTime? ParseCcaDateTime(String dt)
        {
            if (string.IsNullOrEmpty(dt) || dt.Length != 14)
                return null;

            DateTime? result;
            try
            {
                short year = short.Parse(dt.Substring(4, 4));
                short month = short.Parse(dt.Substring(2, 2));
                short day = short.Parse(dt.Substring(0, 2));
                short hour = short.Parse(dt.Substring(8, 2));
                short minute = short.Parse(dt.Substring(10, 2));
                short second = short.Parse(dt.Substring(12, 2));
                result = new DateTime(year, month, day, hour, minute, second);
            }
            catch (Exception)
            {
                return null;
            }
            return result;
        }

        private string FormatCcaDateTime(DateTime? dt)
        {
            if (!dt.HasValue)
                return "0";
            return dt.Value.ToString("ddMMyyyyHHmmss");
        }
    }

}
