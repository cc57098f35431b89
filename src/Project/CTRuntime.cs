/*
 * Stores runtime display settings for a project as boolean flags and presents them through two
 * property-grid views. CTRuntime holds the flags, writes each as an XML attribute named after its
 * property, and raises PropertyChanged on every assignment. RuntimeToolbarSettings and
 * RuntimeWindowSettings keep no flags of their own: they read and write proj.RuntimeSettings, so
 * every edit lands in CTRuntime and triggers its notification. RuntimeWindowSettings folds each
 * Hide/Force pair into one WindowState value. ShowHideConverter and WindowStateConverter turn the
 * values into grid text.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using FenreVan.Common;

namespace FenreVan.Project
{
    /// <summary>
    /// Every setter raises PropertyChanged, even when the new value equals the old one.
    /// </summary>
    public class CTRuntime
    {
        #region Implement notification for property changes
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copying to a local means a handler removed on another thread between the null check
            // and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // Listeners match on this string, so it must equal the property name exactly.
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

        #region CT 6 runtime toolbar settings
        /// <summary>
        /// Toolbar flags. True means hidden, which is why ShowHideConverter shows true as "Hide".
        /// </summary>
        private bool hidelanguage;
        private bool hiderecording;

        private bool hideposendcall;
        private bool hidenegendcall;
        private bool hideappointement;
        private bool hidecallback;
        private bool hidesendmessage;
        private bool hidepause;

        private bool hidetakecall;
        private bool hidedropcall;
        private bool hideputcallonhold;
        private bool hidetakecallonhold;
        private bool hidevolumecontrol;

        /// <summary>
        /// The XML attribute name matches the property name. DisplayName sets the label shown in a
        /// property grid.
        /// </summary>
        [XmlAttribute("HideLanguage")]
        [DisplayName("Toolbar - Hide language")]
        public bool HideLanguage
        {
            get
            {
                return hidelanguage;
            }
            set
            {
                hidelanguage = value;
                // A mistyped name here would notify about a property that does not exist.
                OnPropertyChanged("HideLanguage");
            }
        }
        [XmlAttribute("HideRecording")]
        [DisplayName("Toolbar - Hide recording")]
        public bool HideRecording
        {
            get
            {
                return hiderecording;
            }
            set
            {
                hiderecording = value;
                OnPropertyChanged("HideRecording");
            }
        }

        /// <summary>
        /// Call-handling flags start here; like the rest, each is false (shown) until set.
        /// </summary>
        [XmlAttribute("HideTakeCall")]
        [DisplayName("Toolbar - Hide take call")]
        public bool HideTakeCall
        {
            get
            {
                return hidetakecall;
            }
            set
            {
                hidetakecall = value;
                OnPropertyChanged("HideTakeCall");
            }
        }
        [XmlAttribute("HideDropCall")]
        [DisplayName("Toolbar - Hide drop call")]
        public bool HideDropCall
        {
            get
            {
                return hidedropcall;
            }
            set
            {
                hidedropcall = value;
                OnPropertyChanged("HideDropCall");
            }
        }

        /// <summary>
        /// Serialized under its own attribute; RuntimeToolbarSettings labels it "Put call on hold
        /// button".
        /// </summary>
        [XmlAttribute("HidePutCallOnHold")]
        [DisplayName("Toolbar - Hide put call on hold")]
        public bool HidePutCallOnHold
        {
            get
            {
                return hideputcallonhold;
            }
            set
            {
                hideputcallonhold = value;
                OnPropertyChanged("HidePutCallOnHold");
            }
        }
        [XmlAttribute("HideTakeCallOnHold")]
        [DisplayName("Toolbar - Hide take call on hold")]
        public bool HideTakeCallOnHold
        {
            get
            {
                return hidetakecallonhold;
            }
            set
            {
                hidetakecallonhold = value;
                OnPropertyChanged("HideTakeCallOnHold");
            }
        }

        /// <summary>
        /// The last of the call-handling group; the task-related flags follow.
        /// </summary>
        [XmlAttribute("HideVolumeControl")]
        [DisplayName("Toolbar - Hide volume control")]
        public bool HideVolumeControl
        {
            get
            {
                return hidevolumecontrol;
            }
            set
            {
                hidevolumecontrol = value;
                OnPropertyChanged("HideVolumeControl");
            }
        }

        /// <summary>
        /// RuntimeToolbarSettings labels this flag "Positive end task button".
        /// </summary>
        [XmlAttribute("HidePosEndcall")]
        [DisplayName("Toolbar - Hide positive endcall")]
        public bool HidePosEndcall
        {
            get
            {
                return hideposendcall;
            }
            set
            {
                hideposendcall = value;
                OnPropertyChanged("HidePosEndcall");
            }
        }
        /// <summary>
        /// RuntimeToolbarSettings labels this flag "Negative end task button".
        /// </summary>
        [XmlAttribute("HideNegEndcall")]
        [DisplayName("Toolbar - Hide negative endcall")]
        public bool HideNegEndcall
        {
            get
            {
                return hidenegendcall;
            }
            set
            {
                hidenegendcall = value;
                OnPropertyChanged("HideNegEndcall");
            }
        }

        /// <summary>
        /// The XML attribute is spelled "HideAppointement", so saved data depends on that exact
        /// spelling.
        /// </summary>
        [XmlAttribute("HideAppointement")]
        [DisplayName("Toolbar - Hide appointement")]
        public bool HideAppointement
        {
            get
            {
                return hideappointement;
            }
            set
            {
                hideappointement = value;
                OnPropertyChanged("HideAppointement");
            }
        }

        /// <summary>
        /// RuntimeToolbarSettings labels this flag "Call back now button".
        /// </summary>
        [XmlAttribute("HideCallback")]
        [DisplayName("Toolbar - Hide callback")]
        public bool HideCallback
        {
            get
            {
                return hidecallback;
            }
            set
            {
                hidecallback = value;
                OnPropertyChanged("HideCallback");
            }
        }

        [XmlAttribute("HideSendMessage")]
        [DisplayName("Toolbar - Hide send-message")]
        public bool HideSendMessage
        {
            get
            {
                return hidesendmessage;
            }
            set
            {
                hidesendmessage = value;
                OnPropertyChanged("HideSendMessage");
            }
        }

        /// <summary>
        /// The last toolbar flag; the window settings follow.
        /// </summary>
        [XmlAttribute("HidePause")]
        [DisplayName("Toolbar - Hide pause")]
        public bool HidePause
        {
            get
            {
                return hidepause;
            }
            set
            {
                hidepause = value;
                OnPropertyChanged("HidePause");
            }
        }
        #endregion

        #region CT 6 runtime toolbar - windows set
        /// <summary>
        /// The script explorer and call info window each have a Hide and a Force flag, which
        /// RuntimeWindowSettings combines into four states. The appointment window has only a Hide
        /// flag.
        /// </summary>
        private bool hideappointementwindow;
        private bool hidescriptexplorer;
        private bool forcescriptexplorer;
        private bool hidecallinfowindow;
        private bool forcecallinfowindow;

        /// <summary>
        /// The XML attribute is spelled "Appointment", unlike the backing field's "appointement".
        /// </summary>
        [XmlAttribute("HideAppointmentWindow")]
        [DisplayName("Window - Hide appointment window")]
        public bool HideAppointmentWindow
        {
            get
            {
                return hideappointementwindow;
            }
            set
            {
                hideappointementwindow = value;
                OnPropertyChanged("HideAppointmentWindow");
            }
        }

        [XmlAttribute("HideScriptExplorer")]
        [DisplayName("Window - Hide Script Explorer")]
        public bool HideScriptExplorer
        {
            get
            {
                return hidescriptexplorer;
            }
            set
            {
                hidescriptexplorer = value;
                OnPropertyChanged("HideScriptExplorer");
            }
        }

        /// <summary>
        /// Meaningful only together with HideScriptExplorer; see
        /// RuntimeWindowSettings.ScriptExplorer for the four combinations.
        /// </summary>
        [XmlAttribute("ForceScriptExplorer")]
        [DisplayName("Window - Force Script Explorer")]
        public bool ForceScriptExplorer
        {
            get
            {
                return forcescriptexplorer;
            }
            set
            {
                forcescriptexplorer = value;
                OnPropertyChanged("ForceScriptExplorer");
            }
        }

        [XmlAttribute("HideCallInfoWindow")]
        [DisplayName("Window - Hide Call Info Window")]
        public bool HideCallInfoWindow
        {
            get
            {
                return hidecallinfowindow;
            }
            set
            {
                hidecallinfowindow = value;
                OnPropertyChanged("HideCallInfoWindow");
            }
        }

        /// <summary>
        /// Paired with HideCallInfoWindow in the same way as the script explorer pair.
        /// </summary>
        [XmlAttribute("ForceCallInfoWindow")]
        [DisplayName("Window - Force Call Info Window")]
        public bool ForceCallInfoWindow
        {
            get
            {
                return forcecallinfowindow;
            }
            set
            {
                forcecallinfowindow = value;
                OnPropertyChanged("ForceCallInfoWindow");
            }
        }

        #endregion

        public override string ToString()
        {
            // Returns empty text, so a grid showing this object as a value displays nothing
            // instead of the type name.
            return "";
        }
    }

    /// <summary>
    /// Property-grid view of the toolbar flags. Each property forwards straight to the project's
    /// RuntimeSettings.
    /// </summary>
    public class RuntimeToolbarSettings
    {
        /// <summary>
        /// Must be non-null and have RuntimeSettings set before any property is used, because every
        /// accessor dereferences both.
        /// </summary>
        CTProject proj;
        public RuntimeToolbarSettings(CTProject project)
        {
            proj = project;

        }
        public override string ToString()
        {
            return "";
        }

        /// <summary>
        /// ShowHideConverter shows false as "Show" and true as "Hide", so the grid offers those
        /// words instead of True and False.
        /// </summary>
        [DisplayName("Language switch")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool HideLanguage
        {
            get { return proj.RuntimeSettings.HideLanguage; }
            // Goes through the CTRuntime setter, so PropertyChanged fires there.
            set { proj.RuntimeSettings.HideLanguage = value; }
        }

        [DisplayName("Record button")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool HideRecording
        {
            get { return proj.RuntimeSettings.HideRecording; }
            set { proj.RuntimeSettings.HideRecording = value; }
        }
        [DisplayName("Take call button")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool HideTakeCall
        {
            get { return proj.RuntimeSettings.HideTakeCall; }
            set { proj.RuntimeSettings.HideTakeCall = value; }
        }

        [DisplayName("Drop call button")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool HideDropCall
        {
            get { return proj.RuntimeSettings.HideDropCall; }
            set { proj.RuntimeSettings.HideDropCall = value; }
        }

        [DisplayName("Put call on hold button")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool HidePutCallOnHold
        {
            get { return proj.RuntimeSettings.HidePutCallOnHold; }
            set { proj.RuntimeSettings.HidePutCallOnHold = value; }
        }

        [DisplayName("Take call on hold button")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool HideTakeCallOnHold
        {
            get { return proj.RuntimeSettings.HideTakeCallOnHold; }
            set { proj.RuntimeSettings.HideTakeCallOnHold = value; }
        }

        [DisplayName("Volume control")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool HideVolumeControl
        {
            get { return proj.RuntimeSettings.HideVolumeControl; }
            set { proj.RuntimeSettings.HideVolumeControl = value; }
        }

        /// <summary>
        /// Labelled "end task" here, while CTRuntime's own label says "endcall"; both refer to
        /// HidePosEndcall.
        /// </summary>
        [DisplayName("Positive end task button")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool HidePosEndcall
        {
            get { return proj.RuntimeSettings.HidePosEndcall; }
            set { proj.RuntimeSettings.HidePosEndcall = value; }
        }

        [DisplayName("Negative end task button")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool HideNegEndcall
        {
            get { return proj.RuntimeSettings.HideNegEndcall; }
            set { proj.RuntimeSettings.HideNegEndcall = value; }
        }

        [DisplayName("Create appointment button")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool HideAppointement
        {
            get { return proj.RuntimeSettings.HideAppointement; }
            set { proj.RuntimeSettings.HideAppointement = value; }
        }

        [DisplayName("Call back now button")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool HideCallback
        {
            get { return proj.RuntimeSettings.HideCallback; }
            set { proj.RuntimeSettings.HideCallback = value; }
        }

        [DisplayName("Send message button")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool HideSendMessage
        {
            get { return proj.RuntimeSettings.HideSendMessage; }
            set { proj.RuntimeSettings.HideSendMessage = value; }
        }

        [DisplayName("Pause button")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool HidePause
        {
            get { return proj.RuntimeSettings.HidePause; }
            set { proj.RuntimeSettings.HidePause = value; }
        }
    }

    /// <summary>
    /// Property-grid view of the window flags; like the toolbar view, it only forwards to
    /// proj.RuntimeSettings.
    /// </summary>
    public class RuntimeWindowSettings
    {
        /// <summary>
        /// Same precondition as the toolbar view: the project and its RuntimeSettings must exist
        /// before use.
        /// </summary>
        CTProject proj;
        public RuntimeWindowSettings(CTProject project)
        {
            proj = project;

        }
        public override string ToString()
        {
            return "";
        }

        /// <summary>
        /// Only a hide flag exists here, so this uses the show/hide converter rather than
        /// WindowState.
        /// </summary>
        [DisplayName("Appointment window")]
        [TypeConverter(typeof(ShowHideConverter))]
        public bool AppointmentWindow
        {
            get 
            { 
                return proj.RuntimeSettings.HideAppointmentWindow; 
            }
            set 
            { 
                proj.RuntimeSettings.HideAppointmentWindow = value; 
            }
        }

        [DisplayName("Script explorer")]
        [TypeConverter(typeof(WindowStateConverter))]
        public WindowState ScriptExplorer
        {
            get 
            {
                // Mapping: Hide and Force both true gives not_allowed; Hide only gives hide; Force
                // only gives show; neither gives last_state.
                if (proj.RuntimeSettings.HideScriptExplorer)
                {
                    if (proj.RuntimeSettings.ForceScriptExplorer)
                    {
                        return WindowState.not_allowed;
                    }
                    else
                    {
                        return WindowState.hide;
                    }
                }
                else
                {
                    if (proj.RuntimeSettings.ForceScriptExplorer)
                    {
                        return WindowState.show;
                    }
                    else
                    {
                        return WindowState.last_state;
                    }
                }
            }
            set 
            {
                // Inverse of the getter. A value outside these four cases leaves both flags
                // unchanged.
                switch (value)
                {
                    case WindowState.hide: 
                        // These are two separate writes, each raising PropertyChanged, so
                        // listeners see an in-between state. For example, going from hide to show
                        // passes briefly through last_state, with both flags false.
                        proj.RuntimeSettings.HideScriptExplorer = true;
                        proj.RuntimeSettings.ForceScriptExplorer= false;
                        break;
                     case WindowState.show: 
                        proj.RuntimeSettings.HideScriptExplorer = false;
                        proj.RuntimeSettings.ForceScriptExplorer= true;
                        break;
                    case WindowState.last_state: 
                        proj.RuntimeSettings.HideScriptExplorer = false;
                        proj.RuntimeSettings.ForceScriptExplorer= false;
                        break;
                    case WindowState.not_allowed: 
                        // not_allowed is the only state that sets both flags to true.
                        proj.RuntimeSettings.HideScriptExplorer = true;
                        proj.RuntimeSettings.ForceScriptExplorer= true;
                        break;
                }
            }
        }

        [DisplayName("Call info window")]
        [TypeConverter(typeof(WindowStateConverter))]
        public WindowState CallInfoWindow
        {
            get
            {
                // Same four-way mapping as ScriptExplorer, applied to the call info pair.
                if (proj.RuntimeSettings.HideCallInfoWindow)
                {
                    if (proj.RuntimeSettings.ForceCallInfoWindow)
                    {
                        return WindowState.not_allowed;
                    }
                    else
                    {
                        return WindowState.hide;
                    }
                }
                else
                {
                    if (proj.RuntimeSettings.ForceCallInfoWindow)
                    {
                        return WindowState.show;
                    }
                    else
                    {
                        return WindowState.last_state;
                    }
                }
            }
            set
            {
                // Writes Hide first and then Force, with the same in-between notifications as
                // ScriptExplorer.
                switch (value)
                {
                    case WindowState.hide:
                        proj.RuntimeSettings.HideCallInfoWindow = true;
                        proj.RuntimeSettings.ForceCallInfoWindow = false;
                        break;
                    case WindowState.show:
                        proj.RuntimeSettings.HideCallInfoWindow = false;
                        proj.RuntimeSettings.ForceCallInfoWindow = true;
                        break;
                    case WindowState.last_state:
                        proj.RuntimeSettings.HideCallInfoWindow = false;
                        proj.RuntimeSettings.ForceCallInfoWindow = false;
                        break;
                    case WindowState.not_allowed:
                        proj.RuntimeSettings.HideCallInfoWindow = true;
                        proj.RuntimeSettings.ForceCallInfoWindow = true;
                        break;
                }
            }
        }
    }
}
