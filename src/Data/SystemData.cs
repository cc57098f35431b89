using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace FenreVan.Data
{

	#pragma warning disable 1591

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")]
	public class SystemData  {
		
		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.Xml.Serialization.XmlElementAttribute("ComputerName")]
		public string computerName = "";

		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.Xml.Serialization.XmlElementAttribute("UserDomain")]
		public string userDomain = "";

		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.Xml.Serialization.XmlElementAttribute("UserName")]
		public string userName = "";

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("UserIP")]
        public string userIP = "";

		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.Xml.Serialization.XmlElementAttribute("WindowsVersion")]
		public string windowsVersion = "";

		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.Xml.Serialization.XmlElementAttribute("FenreVanVersion")]
		public string fenrevanVersion = "";

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("BrowserVersion")]
        public string browserVersion;

        public SystemData()
        {
            this.computerName = "";
            this.userDomain = "";
            this.userName = "";
            this.userIP = "";
            this.windowsVersion = "";
            this.fenrevanVersion = "";
            this.browserVersion = "";
        }

        public SystemData(SystemData systemData)
        {
            this.computerName = systemData.computerName;
            this.userDomain = systemData.userDomain;
            this.userName = systemData.userName;
            this.userIP = systemData.userIP;
            this.windowsVersion = systemData.windowsVersion;
            this.fenrevanVersion = systemData.fenrevanVersion;
            this.browserVersion = systemData.browserVersion;
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnore]
        public string ComputerName
        {
            get
            {
                return this.computerName;
            }
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnore]
        public string UserDomain
        {
            get
            {
                return this.userDomain;
            }
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnore]
        public string UserName
        {
            get
            {
                return this.userName;
            }
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnore]
        public string UserIP
        {
            get
            {
                return this.userIP;
            }
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnore]
        public string WindowsVersion
        {
            get
            {
                return this.windowsVersion;
            }
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnore]
        public string FenreVanVersion
        {
            get
            {
                return this.fenrevanVersion;
            }
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnore]
        public string BrowserVersion
        {
            get
            {
                return this.browserVersion;
            }
        }
    }

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Runtime.InteropServices.ComVisibleAttribute(true)]
	[System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")]
	public class CallData  {

        public CallData()
        {
            this.lastResult = -1;
            this.lastSubResult = -1;
            this.lastAgentID = 0;
            this.lastCallID = 0;
        }

        public CallData(CallData callData)
        {
            this.lastResult = callData.lastResult;
            this.lastSubResult = callData.lastSubResult;
            this.lastAgentID = callData.lastAgentID;
            this.lastCallID = callData.lastCallID;
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("ActiveTask")]
        public bool activetask;

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("ActiveSpeech")]
        public bool activespeech;

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("LastResult")]
        public short lastResult = -1;

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("LastSubResult")]
        public short lastSubResult = -1;

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("Inbound")]
        public bool inbound;

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("VoIP")]
        public bool voip;

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("OnHold")]
        public bool onHold;

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("InProgress")]
        public bool inProgress;

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("Incoming")]
        public bool incoming;

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("LastAgentID")]
        public int lastAgentID;

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("LastCallID")]
        public int lastCallID;

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.Xml.Serialization.XmlElementAttribute("LastCallState")]
        public int lastCallState;

		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.Xml.Serialization.XmlElementAttribute("StartTime")]
		public System.DateTime startTime = System.DateTime.Now;

		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.Xml.Serialization.XmlIgnore]
		public int agentID;

		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.Xml.Serialization.XmlIgnore]
		public string agentName = "";

		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.Xml.Serialization.XmlElementAttribute("CallID")]
		public int callID;

		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.Xml.Serialization.XmlElementAttribute("CLI")]
		public string cli = "";

		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.Xml.Serialization.XmlElementAttribute("DID")]
		public string did = "";

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public bool ActiveTask
		{
			get
			{
				return this.activetask;
			}
		}

        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        [System.Xml.Serialization.XmlIgnore]
        public bool ActiveSpeech
        {
            get
            {
                return this.activespeech;
            }
        }

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public bool Inbound
		{
			get
			{
				return this.inbound;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public bool ShouldSerializeInbound()
		{
			return this.inbound;
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public bool VoIP
		{
			get
			{
				return this.voip;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public bool OnHold
		{
			get
			{
				return this.onHold;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public bool InProgress
		{
			get
			{
				return this.inProgress;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public bool Incoming
		{
			get
			{
				return this.incoming;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public short LastResult
		{
			get
			{
				return this.lastResult;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public short LastSubResult
		{
			get
			{
				return this.lastSubResult;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public int LastAgentID
		{
			get
			{
				return this.lastAgentID;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public int LastCallID
		{
			get
			{
				return this.lastCallID;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public int LastCallState
		{
			get
			{
				return this.lastCallState;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public System.DateTime StartTime
		{
			get
			{
				return this.startTime;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public int AgentID
		{
			get
			{
				return this.agentID;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public string AgentName
		{
			get
			{
				return this.agentName;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public int CallID
		{
			get
			{
				return this.callID;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public string CLI
		{
			get
			{
				return this.cli;
			}
		}

		[System.Runtime.InteropServices.ComVisibleAttribute(true)]
		[System.Xml.Serialization.XmlIgnore]
		public string DID
		{
			get
			{
				return this.did;
			}
		}
	}

	#pragma warning restore 1591
}
