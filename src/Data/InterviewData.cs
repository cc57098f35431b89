namespace FenreVan.Data
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Collections.Generic;

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public class InterviewData
    {

        public InterviewData()
        {
            this.taskID = 0;
            this.interviewID = "";
            this.lastScreen = "";
            this.startInterview = null;
            this.startTimeUTC = null;
            this.startTimeUTCOffset = 0;
            this.endInterview = null;
            this.endTimeUTC = null;
            this.endTimeUTCOffset = 0;
            this.duration = 0;
            this.language = "";
            this.revisionID = "";
        }

        public InterviewData(InterviewData interviewData)
        {
            this.taskID = interviewData.taskID;
            this.interviewID = interviewData.interviewID;
            this.lastScreen = interviewData.lastScreen;
            this.startInterview = interviewData.startInterview;
            this.startTimeUTC = interviewData.startTimeUTC;
            this.startTimeUTCOffset = interviewData.startTimeUTCOffset;
            this.endInterview = interviewData.endInterview;
            this.endTimeUTC = interviewData.endTimeUTC;
            this.endTimeUTCOffset = interviewData.endTimeUTCOffset;
            this.duration =  interviewData.duration;
            this.language = interviewData.language;
            this.revisionID = interviewData.revisionID;
            this.hiddenScreens = new List<string>(interviewData.hiddenScreens);
            this.lockedScreens = new List<string>(interviewData.lockedScreens);
        }

        [XmlElement("TaskID", Form=System.Xml.Schema.XmlSchemaForm.None)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public int taskID;

        [XmlIgnore()]
        [System.Runtime.InteropServices.ComVisible(true)]
        public int TaskID
        {
            get
            {
                return this.taskID;
            }            
        }

        [XmlElement("InterviewID", Form=System.Xml.Schema.XmlSchemaForm.None)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public string interviewID = "";
        
        [XmlIgnore()]
        [System.Runtime.InteropServices.ComVisible(true)]
        public string InterviewID
        {
            get
            {
                return this.interviewID;
            }
        }

        [XmlElement("LastScreen")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public string lastScreen = "";

        [XmlIgnore()]
        [System.Runtime.InteropServices.ComVisible(true)]
        public string LastScreen
        {
            get
            {
                return this.lastScreen;
            }
        }

        [XmlElement("StartInterview")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public System.Nullable<System.DateTime> startInterview;

        [XmlIgnore()]
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Nullable<System.DateTime> StartInterview
        {
            get
            {
                return this.startInterview;
            }
        }

        [XmlElement("StartInterviewUTC")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public System.Nullable<System.DateTime> startTimeUTC;

        [XmlIgnore()]
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Nullable<System.DateTime> StartTimeUTC
        {
            get
            {
                return this.startTimeUTC;
            }
        }

        [XmlElement("StartInterviewUTCOffset")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public long startTimeUTCOffset;

        [XmlIgnore()]
        [System.Runtime.InteropServices.ComVisible(true)]
        public long StartTimeUTCOffset
        {
            get
            {
                return this.startTimeUTCOffset;
            }
        }

        [XmlElement("EndInterview")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public System.Nullable<System.DateTime> endInterview;

        [XmlIgnore()]
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Nullable<System.DateTime> EndInterview
        {
            get
            {
                return this.endInterview;
            }
        }

        [XmlElement("EndInterviewUTC")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public System.Nullable<System.DateTime> endTimeUTC;

        [XmlIgnore()]
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Nullable<System.DateTime> EndTimeUTC
        {
            get
            {
                return this.endTimeUTC;
            }
        }

        [XmlElement("EndInterviewUTCOffset")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public long endTimeUTCOffset;

        [XmlIgnore()]
        [System.Runtime.InteropServices.ComVisible(true)]
        public long EndTimeUTCOffset
        {
            get
            {
                return this.endTimeUTCOffset;
            }
        }

        [XmlElement("Duration")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public int duration;

        [XmlIgnore()]
        [System.Runtime.InteropServices.ComVisible(true)]
        public int Duration
        {
            get
            {
                return this.duration;
            }
        }

        [XmlElement("Language")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public string language = "";

        [XmlIgnore()]
        [System.Runtime.InteropServices.ComVisible(true)]
        public string Language
        {
            get
            {
                return this.language;
            }
        }

        [XmlElement("RevisionID")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public string revisionID = "";

        [XmlIgnore()]
        [System.Runtime.InteropServices.ComVisible(true)]
        public string RevisionID
        {
            get
            {
                return this.revisionID;
            }
        }

        [XmlArray("HiddenScreens")]
        [XmlArrayItem("HiddenScreen")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public List<string> hiddenScreens = new List<string>();

        [XmlArray("LockedScreens")]
        [XmlArrayItem("LockedScreen")]
        [System.Runtime.InteropServices.ComVisible(false)]
        public List<string> lockedScreens = new List<string>();
    }
}
