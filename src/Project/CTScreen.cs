/*
 * Models one screen of the designer: its HTML is the single source from which the component list,
 * the script and stylesheet references and the runtime page are all derived. Assigning Html
 * records an undo snapshot and calls listComponents, which rebuilds Components by deserialising
 * each div with class "component" into the class named by its data-role. When a component then
 * changes, comp_PropertyChanged does one of two things. For Renderer and On* properties it updates
 * Events and Renderers; for other properties it rewrites that component's markup back into Html,
 * which triggers a fresh parse. Most members need Parent, the owning CTProject, for translations,
 * resources, call info lookups and id checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using FenreVan.Project.Components;
using System.Text.RegularExpressions;
using System.Xml;

namespace FenreVan.Project
{
    /// <summary>
    /// Marked serialisable, but the project is saved with XmlSerializer over the public properties,
    /// so everything tagged XmlIgnore (Html, Components, Scripts, Styles and so on) is not written
    /// by that serializer; parent and screenwindow are also excluded from binary serialisation.
    /// </summary>
    [Serializable]
    public class CTScreen
    {
        /// <summary>
        /// The leading tabs only affect ordering in the PropertyGrid, which sorts category names as
        /// text; a tab sorts before any letter, so Screen (three tabs) is listed first, then
        /// Actions (two), then Meta data (one). The tabs in some DisplayName values order entries
        /// inside a category the same way.
        /// </summary>
        protected const string META_CAT = "\tMeta data";
        protected const string SCREEN_CAT = "\t\t\tScreen";
        protected const string ACTIONS_CAT = "\t\tActions";

        private string id;
        private bool iscallinfoscreen;
        private bool isdefaultcallinfo;
        private string callinfoscreen;
        private int displayorder;
        private ObservableCollection<CTEvent> events;
        private ObservableCollection<CTEvent> renderers; 
        private string html;
        private string zoom;
        /// <summary>
        /// Numeric form of zoom (0 to 4), set only by the Zoom setter; zoomwidth and zoomheight
        /// apply to the "specific" zoom modes.
        /// </summary>
        private int zoomid;
        private int zoomwidth;
        private int zoomheight;
        private ObservableCollection<CTComponent> components;
        private List<CTReference> scripts;
        private List<CTReference> styles;
        private List<CTExtension> extensions;
        private TreeNode explorernode;
        /// <summary>
        /// Not read or written anywhere in this class apart from its property.
        /// </summary>
        private bool modified;
        /// <summary>
        /// While true, a regular component property change does not rewrite Html in
        /// comp_PropertyChanged; the Html setter clears it when it is given its current value.
        /// </summary>
        private bool internaledit;

        /// <summary>
        /// The owning project; null until assigned, and URL, Path and the Id setter's translation
        /// update treat null as "no project yet", while most other members dereference it directly.
        /// </summary>
        [NonSerialized]
        private CTProject parent;
        [NonSerialized]
        private Designer.ScreenWindow screenwindow;

        public event PropertyChangedEventHandler PropertyChanged;

        [XmlAttribute("Id")]
        [Category(SCREEN_CAT)]
        [Description("Unique name to identify the screen")]
        [DisplayName("\t\tId")]
        public string Id
        {
            get { return id; }
            // A rejected value leaves id unchanged without throwing; isUniqueId has already shown
            // the user a warning box.
            set
            {
                // When called from the second constructor, Parent is still null here, so only the
                // identifier syntax is checked and not uniqueness among the project's screens.
                if (isUniqueId(value))
                {
                    string oldid = id;
                    id = value;
                    // set translations
                    if (parent != null)
                        foreach (CTTranslation t in parent.Translations.Where(t => t.Screen == oldid).ToList())
                        {
                            // Translations are tied to a screen by its id string, so renaming the
                            // screen moves every translation recorded under the old id, e.g.
                            // entries for "Main" become entries for "Start" when Id changes from
                            // Main to Start.
                            t.Screen = id;
                        }
                    OnPropertyChanged("Id");
                }
            }
        }

        [XmlIgnore]
        [Category(SCREEN_CAT)]
        [Browsable(true)]
        [Description("Screen description")]
        [DisplayName("Name")]
        [Editor(typeof(Designer.MyExtendedTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TranslatedLabel
        {
            // The label is not stored in this object: it is the project's translation of key
            // "ScreenName" for this screen's Id, so it needs Parent and follows the Id after a
            // rename.
            get
            {
                return parent.GetComponentTranslation(Id, "ScreenName", null);
            }
            set
            {
                parent.SetComponentTranslation(Id, "ScreenName", value, null);
            }
        }

        [XmlAttribute("IsCallInfoScreen")]
        [Category(SCREEN_CAT)]
        [Browsable(false)]
        public bool IsCallInfoScreen
        {
            get { return iscallinfoscreen; }
            // A call info screen cannot itself link to another call info screen, so turning the
            // flag on clears the link directly through the field (the CallInfoScreen setter would
            // refuse the change) and raises no CallInfoScreen notification.
            set
            {
                iscallinfoscreen = value;
                OnPropertyChanged("IsCallInfoScreen");
                if( iscallinfoscreen )
                    callinfoscreen = "";
            }
        }

        [XmlAttribute("IsDefaultCallInfo")]
        [Browsable(false)]
        public bool IsDefaultCallInfo
        {
            get { return isdefaultcallinfo; }
            set
            {
                isdefaultcallinfo = value;
                OnPropertyChanged("IsDefaultCallInfo");
            }
        }

        [XmlAttribute("CallInfoScreen")]
        [Browsable(true)]
        [Description("List with the available Call Information screens")]
        [TypeConverter(typeof(StringListConverter))]
        [Category(SCREEN_CAT)]
        [ReadOnly(true)]
        [DisplayName("\tCall Info screen")]
        public string CallInfoScreen
        {
            get { return callinfoscreen; }
            // Ignored entirely on a call info screen. The "(Use Default)" entry that
            // SetAvailableCallInfoScreens puts at the top of the list is stored as an empty
            // string, which GetCallInfoScreen reads as "use the project's default call info
            // screen".
            set
            {
                if (!iscallinfoscreen)
                {
                    if (value == "(Use Default)")
                        value = "";
                    callinfoscreen = value;
                    OnPropertyChanged("CallInfoScreen");
                }
            }
        }

        /// <summary>
        /// Not serialised; after loading it is rebuilt because XmlSerializer assigns the Zoom
        /// attribute through the Zoom setter, which derives this number.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public int ZoomId
        {
            get { return zoomid; }
            set { zoomid = value; }
        }

        [XmlAttribute("Zoom")]
        [Browsable(true)]
        [Description("Adjust page zoom")]
        [TypeConverter(typeof(ZoomListConverter))]
        [Category(SCREEN_CAT)]
        public string Zoom
        {
            // Null or empty is turned into "No" and written back to the field, so a screen without
            // a Zoom attribute reports and later saves "No".
            get {
                if (string.IsNullOrEmpty(zoom)) zoom = "No";
                return zoom; 
            }
            set { 
                // The labels map to their position in SetAvailableZoomOptions, e.g. "Fit to
                // specific width" gives ZoomId 3; any other string leaves ZoomId as it was but is
                // still stored in zoom.
                switch( value ) {
                    case "No": ZoomId = 0; break;
                    case "Fit to screen width": ZoomId = 1; break;
                    case "Fit to screen height": ZoomId = 2; break;
                    case "Fit to specific width": ZoomId = 3; break;
                    case "Fit to specific height": ZoomId = 4; break;
                }
                zoom = value;
                OnPropertyChanged("Zoom");
            }
        }

        [XmlAttribute("ZoomWidth")]
        [Browsable(true)]
        [Description("Specific zoom width")]
        [Category(SCREEN_CAT)]
        [ReadOnly(true)]
        public int ZoomWidth
        {
            get { return zoomwidth; }
            set
            {
                zoomwidth = value;
                OnPropertyChanged("ZoomWidth");
            }
        }

        [XmlAttribute("ZoomHeight")]
        [Browsable(true)]
        [Description("Specific zoom height")]
        [Category(SCREEN_CAT)]
        [ReadOnly(true)]
        public int ZoomHeight
        {
            get { return zoomheight; }
            set
            {
                zoomheight = value;
                OnPropertyChanged("ZoomHeight");
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public string[] AvailableZoomOptions
        {
            set
            {
                // Write-only: the list goes into a static field of ZoomListConverter, so it is
                // shared by every screen and the last call wins.
                ZoomListConverter.value = value;
            }
            
        }
        

        [XmlAttribute("DisplayOrder")]
        [Browsable(false)]
        public int DisplayOrder
        {
            get {return displayorder;}
            set { displayorder = value; }
        }

        /// <summary>
        /// One entry per bound component event, matched to its component by the Control id;
        /// RuntimePage turns each into a FenreVan_bindEvent call.
        /// </summary>
        [XmlArray("Events"), XmlArrayItem("Event", typeof(CTEvent))]
        [Browsable(false)]
        public ObservableCollection<CTEvent> Events
        {
            get { return events; }
            set { events = value; }
        }

        /// <summary>
        /// Same element type as Events, but each entry binds a render function to a component
        /// through FenreVan_bindRenderer and has no event Type.
        /// </summary>
        [XmlArray("Renderers"), XmlArrayItem("Renderer", typeof(CTEvent))]
        [Browsable(false)]
        public ObservableCollection<CTEvent> Renderers
        {
            get { return renderers; }
            set { renderers = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public string Html
        {
            get { return html; }
            // Order matters: the snapshot is recorded before listComponents rebuilds Components
            // from the new markup, and subscribers are told last, when the component list already
            // matches the HTML.
            set
            {
                // Equal HTML does nothing except clear internaledit, so repeated assignments of
                // the same text neither add history entries nor recreate the components.
                if (value != html)
                {
                    html = value;
                    addToHistory(html);
                    listComponents();
                    OnPropertyChanged("Html");
                }
                else
                    internaledit = false;
                    
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public CTProject Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// Not persisted; always rebuilt from Html by listComponents, which replaces every
        /// CTComponent instance on each Html change.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public ObservableCollection<CTComponent> Components
        {
            get { return components; }
            set { components = value; }
        }

        /// <summary>
        /// Filled by listComponents from the script tags directly under head; Styles is filled the
        /// same way from link tags.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public List<CTReference> Scripts
        {
            get { return scripts; }
            set { scripts = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public List<CTReference> Styles
        {
            get { return styles; }
            set { styles = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public List<CTExtension> Extensions
        {
            get { return extensions; }
            set { extensions = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public Designer.ScreenWindow ScreenWindow
        {
            get { return screenwindow; }
            set { screenwindow = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public TreeNode ExplorerNode
        {
            get { return explorernode; }
            set { explorernode = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public string[] AvailableCallInfoScreens
        {
            set
            {
                // Write-only; like AvailableZoomOptions it sets a static converter field, so the
                // list shown is whichever screen last called SetAvailableCallInfoScreens.
                StringListConverter.value = value;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool InternalEdit
        {
            // Read by comp_PropertyChanged to decide whether a component change is written back
            // into Html.
            get { return internaledit; }
            set { internaledit = value; }
        }


        /// <summary>
        /// Raw JavaScript bodies; RuntimePage wraps OnLoad in a jQuery ready callback and OnUnLoad
        /// in a window unload handler.
        /// </summary>
        private string onload;
        private string onunload;

        [XmlElement("OnLoad")]
        [Editor(typeof(Designer.MyScriptTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category(ACTIONS_CAT)]
        [Description("Code to be executed when screen is opened")]
        [DisplayName("Open screen")]
        public string OnLoad
        {
            get
            {
                return onload;
            }
            set
            {
                onload = value;
                OnPropertyChanged("OnLoad");
            }
        }

        [XmlElement("OnUnLoad")]
        [Editor(typeof(Designer.MyScriptTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category(ACTIONS_CAT)]
        [DisplayName("Close screen")]
        [Description("Code to be executed when screen is closed")]
        public string OnUnLoad
        {
            get
            {
                return onunload;
            }
            set
            {
                onunload = value;
                OnPropertyChanged("OnUnLoad");
            }
        }

        protected void OnPropertyChanged(string name)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a call on null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public string URL
        {
            // Forward-slash file URI into the project's temp folder,
            // {TempFolder}/Screens/{id}.html; Path below builds the same location with
            // backslashes. Both are null without a Parent.
            get {
                if (parent == null) return null;
                return string.Format("file:///{0}/Screens/{1}.html", parent.TempFolder, id);
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public string Path
        {
            get
            {
                if (parent == null) return null;
                return string.Format("{0}\\Screens\\{1}.html", parent.TempFolder,id);
            }
        }
        

        public CTScreen()
        {
            // The parameterless constructor is the one XmlSerializer uses, so every collection and
            // the undo history must exist before the loader or listComponents touches them.
            components = new ObservableCollection<CTComponent>();
            scripts = new List<CTReference>();
            styles = new List<CTReference>();
            extensions = new List<CTExtension>();
            events = new ObservableCollection<CTEvent>();
            renderers = new ObservableCollection<CTEvent>();
            history = new List<string>();
        }

        public CTScreen(string myId, CTProject myParent, string myHtml, bool myCallInfo = false) : this()
        {
            // Id is assigned while Parent is still null, so only the identifier syntax is checked;
            // an invalid id leaves Id null. Parent is set before Html, because assigning Html
            // parses components that are attached to this screen.
            Id = myId;
            Parent = myParent;
            Html = myHtml;
            IsCallInfoScreen = myCallInfo;
        }

        /// <summary>
        /// Duplicates a screen for new use in a new screen (clears the Id, but does not create it)
        /// </summary>
        /// <returns> a screen for new use</returns>
        public CTScreen Duplicate( CTProject toProject = null )
        {
            CTScreen screen = new CTScreen();
            // The copy is added to the target project's Screens at once, with a null Id; the
            // caller is expected to give it an Id afterwards.
            screen.Parent = toProject ?? Parent;
            screen.Parent.Screens.Add(screen);
            // Assigning Html parses the same markup again, so the copy gets new component objects
            // and its own Scripts and Styles rather than shared ones.
            screen.Html = Html;
            screen.IsCallInfoScreen = IsCallInfoScreen;

            // copy events
            foreach (CTEvent e in Events)
            {
                CTEvent ne = new CTEvent(e);
                // Each copied event is subscribed to the new screen's handler, so editing it marks
                // the project as changed.
                ne.PropertyChanged += new PropertyChangedEventHandler(screen.evt_PropertyChanged);
                screen.Events.Add(ne);
            }

            // copy renderers
            foreach (CTEvent r in Renderers)
            {
                CTEvent nr = new CTEvent(r);
                nr.PropertyChanged += new PropertyChangedEventHandler(screen.evt_PropertyChanged);
                screen.Renderers.Add(nr);
            }

            // copy extensions 
            foreach (CTExtension x in Extensions)
            {
                // Extensions are copied without any subscription; zoom settings, CallInfoScreen
                // and DisplayOrder are not carried over and keep their defaults.
                CTExtension ne = new CTExtension(x);
                screen.Extensions.Add(ne);
            }

            // copy OnLoad and OnUnLoad
            screen.onload = onload;
            // Set through the fields, so the copy raises no OnLoad or OnUnLoad change
            // notification.
            screen.onunload = onunload;
            return screen;
        }

        /// <summary>
        /// Returns the call info screen used by this screen
        /// </summary>
        /// <returns>The linked or default call info screen, or null for a call info screen itself</returns>
        public CTScreen GetCallInfoScreen()
        {
            // Null is also returned if the linked id matches no screen, as far as findScreen
            // returns null for an unknown id.
            CTScreen screen = null;
            if (!iscallinfoscreen)
            {
                // An empty link means "(Use Default)", so the project's default call info screen
                // is used.
                if (string.IsNullOrEmpty(callinfoscreen))
                    screen = Parent.DefaultCallInfoScreen;
                else
                    screen = Parent.findScreen(CallInfoScreen);
            }
            return screen;
        }

        /// <summary>
        /// Returns the control for the given Id
        /// </summary>
        /// <param name="id">The Id of the control</param>
        /// <returns>The control with specified Id, or null if not found</returns>
        public CTComponent GetComponentById(string id)
        {
            CTComponent comp = null;
            // Linear scan over Components; if several components share an id, the last one wins,
            // and a null or empty id never matches.
            foreach (CTComponent component in Components)
            {
                if (component.Id == id && !string.IsNullOrEmpty(id))
                {
                    comp = component;
                }
            }
            return comp;
        }

        /// <summary>
        /// Makes a list of all components with use of HtmlAgilityPack
        /// </summary>
        public void listComponents()
        {
            // Handlers are removed before the old components are cleared, so discarded instances
            // no longer report changes to this screen. The collection-changed handler stays
            // detached while Clear and Add run, and is attached again at the end.
            Components.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Components_CollectionChanged);
            foreach (CTComponent comp in Components)
            {
                comp.PropertyChanged -= new CTComponent.ComponentPropertyChangedHandler(comp_PropertyChanged);
            }
            // Scripts and Styles are cleared together with Components because all three are
            // derived again from the new HTML below.
            Components.Clear();
            Scripts.Clear();
            Styles.Clear();

            HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();
            document.LoadHtml(Html);

            // While the checking is performed, check for script and css references
            HtmlAgilityPack.HtmlNode head = document.DocumentNode.SelectSingleNode("/html/head");
            // Only direct children of head are examined, and the markup must have an html/head
            // element, since head is used without a null check. A missing src or href is stored as
            // an empty Url, and every link tag is recorded as a stylesheet whatever its rel.
            foreach (HtmlAgilityPack.HtmlNode node in head.ChildNodes)
            {
                if (node.Name == "script")
                    Scripts.Add(new CTReference() { Type = "script", Url = node.GetAttributeValue("src", "") });
                if (node.Name == "link")
                    Styles.Add(new CTReference() { Type = "stylesheet", Url = node.GetAttributeValue("href", "") });
            }

            // look for nodes which have class="component".
            HtmlAgilityPack.HtmlNodeCollection collection = document.DocumentNode.SelectNodes("//*/div[contains(concat(' ',normalize-space(@class),' '),' component ')]");
            // The concat and normalize-space test matches the whole class token, so class="box
            // component" matches while class="components" does not. SelectNodes returns null
            // rather than an empty collection when nothing matches.
            if (collection != null)
            {
                foreach (HtmlAgilityPack.HtmlNode node in collection)
                {
                    string xpath = node.XPath;
                    foreach (HtmlAgilityPack.HtmlAttribute attr in node.Attributes)
                    {
                        if (attr.Name == "data-role")
                        {
                            // data-role must hold the bare name of a class in
                            // FenreVan.Project.Components. That class is what the element is
                            // deserialised into.
                            try
                            {
                                // Type.GetType with a bare namespace-qualified name searches only
                                // the calling assembly and the core library, and returns null for
                                // an unknown data-role. The XmlSerializer constructor then throws,
                                // which the catch below reports.
                                XmlSerializer ser = new XmlSerializer(Type.GetType("FenreVan.Project.Components." + attr.Value));
                                // The full markup is kept in outerHtml before the inner HTML is emptied.
                                // Only the element's own tag and attributes are given to the
                                // XmlSerializer, while comp.Html still receives the original
                                // markup.
                                string outerHtml = node.OuterHtml;
                                node.InnerHtml = "";
                                CTComponent comp = (CTComponent)ser.Deserialize(new System.IO.StringReader(node.OuterHtml));

                                // The component keeps its original full markup and its XPath in
                                // the page, and ParseHTML reads the remaining settings from that
                                // markup.
                                comp.Html = outerHtml;
                                comp.Xpath = xpath;
                                comp.Parent = this;
                                comp.ParseHTML();
                                comp.PropertyChanged += new CTComponent.ComponentPropertyChangedHandler(comp_PropertyChanged);
                                // IsDouble decides whether the new component is taken into
                                // Components; it is subscribed to this screen before that check.
                                if (!comp.IsDouble())
                                    Components.Add(comp);
                            }
                            catch (Exception e)
                            {
                                // Any failure in type lookup, deserialisation or ParseHTML is
                                // shown as an error in the designer's output pane; only that
                                // element is skipped and parsing continues with the next one.
                                Designer.MainForm.Current.AddOutputMessage((short)Designer.OutputMessageType.error, "Serializing problem: " + e.Message, "", "");
                            }
                        }
                    }
                }
            }

            // Attached only after the rebuild, so the Clear and Add calls above do not reach
            // Components_CollectionChanged.
            Components.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Components_CollectionChanged);
        }

        private bool isUniqueId(string newId)
        {
            bool unique = true;
            // check for already existing Ids
            if (Parent != null)
                foreach (CTScreen s in Parent.Screens.Where(s => s.Id != Id))
                {
                    // Screens whose Id equals this screen's current Id are excluded above, so
                    // keeping the present id passes. Every other screen with the requested id
                    // produces its own warning box.
                    if (s.Id == newId)
                    {
                        unique = false;
                        MessageBox.Show("Screen id '" + newId + "' not unique", "Change screen id", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

            // check if Id is a valid identifier
            Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider();
            // Screen ids must be valid C# identifiers: "Main1" passes, while "1Main", "my screen"
            // or a keyword such as "class" fail. Both checks always run, so a duplicate invalid id
            // shows two warnings.
            if (!provider.IsValidIdentifier(newId))
            {
                unique = false;
                MessageBox.Show("Screen id '" + newId + "' not valid", "Change screen id", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return unique;
        }

        public void SetStyle(string id, string style)
        {
            // A null id does nothing. Otherwise a div with that id must exist, because
            // SelectSingleNode returns null when nothing matches and the result is used directly.
            if (id != null)
            {
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(Html);
                // The whole inline style attribute is replaced, not merged. The new HTML goes
                // through the Html setter, so it is added to history and the components are
                // rebuilt before the screen window refreshes its code view; screenwindow must be
                // set.
                doc.DocumentNode.SelectSingleNode("//div[@id='" + id + "']").SetAttributeValue("style", style);
                Html = doc.DocumentNode.OuterHtml;
                screenwindow.SetCode();
            }
        }

        /// <summary>
        /// (Re)sets the screen node text with the Id and optionally the translated screen name
        /// </summary>
        public void SetExplorerNodeText(string newtext = null)
        {
            // Without an argument, the label is the project's translation of the token
            // "[Id.ScreenName]", e.g. Id Main with name "Start" yields the node text "Main
            // (Start)", and an empty name yields just "Main".
            string name = newtext;
            if (name == null)
                name = Parent.TranslateText("[" + Id + ".ScreenName]", CTTranslationReplacement.Standard);
            // Regular screens always get the "Id (name)" text when they have a node, and call info
            // screens are handled separately below.
            if (ExplorerNode != null && !iscallinfoscreen)
                ExplorerNode.Text = Id + (name == "" ? "" : " (" + name + ")");
            // A call info screen gets "Id (Default)" when it is flagged as default or is the
            // project's only call info screen; otherwise its node text is left as it was.
            if (iscallinfoscreen)
                if( isdefaultcallinfo || Parent.Screens.Where(
                    (s) => s.IsCallInfoScreen ).Count() == 1)
                    ExplorerNode.Text = Id + " (Default)"; 
        }

        /// <summary>
        /// Sets the available call info screens to the actual situation
        /// </summary>
        public void SetAvailableCallInfoScreens()
        {
            // The placeholder comes first and the CallInfoScreen setter stores it as an empty
            // link; after it come the ids of all call info screens, in the project's order.
            List<string> screens = new List<string>();
            screens.Add("(Use Default)");
            foreach (CTScreen s in Parent.Screens)
            {
                if (s.IsCallInfoScreen)
                    screens.Add(s.Id);
            }
            AvailableCallInfoScreens = screens.ToArray();
        }

        /// <summary>
        /// Sets zoom options
        /// </summary>
        public void SetAvailableZoomOptions()
        {
            // These labels must match the Zoom setter's switch exactly; their positions 0 to 4 are
            // the ZoomId values.
            AvailableZoomOptions = new string[] {   "No",
                                        "Fit to screen width",
                                        "Fit to screen height",
                                        "Fit to specific width",
                                        "Fit to specific height" };
        }

        public void Components_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // All cases currently break without action; listComponents attaches this handler after
            // each rebuild.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Deletes the component and its messagehandlers
        /// </summary>
        /// <param name="component">the component to delete</param>
        public void DeleteComponent(CTComponent component)
        {
            // delete control events
            Parent.setRevisionChange(new CTChange(RevisionSender.Component, RevisionEvent.Delete, component.Parent.Id + "." + component.Id, component.GetType().Name));
            // The revision is recorded as "ScreenId.ComponentId" together with the component's
            // class name, before anything is removed.
            CTEvent ce = null;
            foreach (CTEvent e in Events)
            {
                if (e.Control == component.Id)
                    ce = e;
            }
            // Only the last event found for the component is removed; when there is none, Remove
            // is given null, which finds nothing and returns false.
            Events.Remove(ce);

            // delete renderer
            CTEvent cr = null;
            foreach (CTEvent e in Renderers)
            {
                if (e.Control == component.Id)
                    cr = e;
            }
            Renderers.Remove(cr);

            // Unsubscribed before the HTML is changed, so the removed component cannot write
            // itself back into the page.
            component.PropertyChanged -= new CTComponent.ComponentPropertyChangedHandler(comp_PropertyChanged);

            // delete translations
            component.DeleteTranslations();

            // change the propertygrid
            Designer.MainForm.Current.LoadPropertygrid(null);


            // finally delete the html, which changes the screenwindow
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(Html);
            // The div is searched at any depth below div#content, as on the property-change path,
            // so a component inside a container is found too.
            HtmlNode node = document.DocumentNode.SelectSingleNode("/html/body/div[@id=\"content\"]//div[@id=\"" + component.Id + "\"]");
            if (node != null)
            {
                // If no matching div exists, Html is left unchanged, but the events, renderer and
                // translations above are removed anyway.
                node.Remove();
                string newhtml = document.DocumentNode.OuterHtml;
                // restore self-closing tags for input and img 
                newhtml = Regex.Replace(newhtml, "<input(.*?)>", "<input$1 />");
                newhtml = Regex.Replace(newhtml, "<img(.*?)>", "<img$1 />");
                Html = newhtml;
            }

            // Marks the owning project as changed, reached through the component's screen and that
            // screen's project.
            component.Parent.Parent.Changed = true;
        }

        /// <summary>
        /// Performs propagation of component properties to object Tag
        /// </summary>
        public void comp_PropertyChanged(object sender, string varName, string oldVal, string newVal)
        {
            // Every change is recorded as a revision first, then handled in one of three branches:
            // the Renderer property, event properties whose names start with On, or any other
            // property.
            CTComponent comp = (CTComponent)sender;
            Parent.setRevisionChange(new CTChange(RevisionSender.Component, RevisionEvent.Change, comp.Parent.Id + "." + comp.Id, varName));

            // The handler text is read by reflection from the property named by varName, so the
            // component class must have a public string property with exactly that name.
            if (varName == "Renderer")
            {
                if (comp.Parent != null)
                {
                    CTEvent cr = null;
                    // change event in list if it exists
                    foreach (CTEvent e in comp.Parent.Renderers)
                    {
                        if (e.Control == comp.Id)
                            cr = e;
                    }
                    // add a new renderer
                    if (cr == null)
                    {
                        // A component gets a renderer entry the first time its Renderer changes;
                        // afterwards the same entry is updated in place.
                        cr = new CTEvent() { Control = comp.Id };
                        comp.Parent.Renderers.Add(cr);
                    }
                    // change renderer code to new
                    PropertyInfo pi = comp.GetType().GetProperty(varName);
                    // An empty or null Renderer still keeps the entry, with that empty handler.
                    cr.Handler = (string)pi.GetValue(comp, null);
                    cr.Component = comp.GetType().Name;
                    Designer.MainForm.Current.SetProjectChanged(comp.Parent.Parent);
                }
            }
            else if (varName.StartsWith("On"))
            {
                // change an event
                if (comp.Parent != null)
                {
                    CTEvent ce = null;
                    // change event in list if it exists
                    foreach (CTEvent e in comp.Parent.Events)
                    {
                        if (e.Control == comp.Id)
                            ce = e;
                    }
                    // add a new event
                    if (ce == null)
                    {
                        // Only a control without any entry gets a new one, typed from the property
                        // name, e.g. OnClick gives "click" and OnKeyUp gives "keyup". An entry
                        // that already exists for the control is reused, and its Type is left as
                        // it was.
                        ce = new CTEvent() { Control = comp.Id, Type = varName.Substring(2).ToLower() };
                        comp.Parent.Events.Add(ce);
                    }
                    // change event value
                    PropertyInfo pi = comp.GetType().GetProperty(varName);
                    ce.Handler = (string)pi.GetValue(comp, null);
                    ce.Component = comp.GetType().Name;
                    Designer.MainForm.Current.SetProjectChanged(comp.Parent.Parent);


                    #region IMAGE
                    // An image counts as clickable exactly when its OnClick code is not empty.
                    if (comp is CTImage)
                    {
                        CTImage image = (CTImage)comp;
                        image.isClickable = !string.IsNullOrEmpty(image.OnClick);
                    }
                    #endregion
                }
            }
            else // it's a regular property change
            {

                // Reloads the explorer node of the component, which was already renamed when this
                // handler runs.
                if (varName == "Id")
                {
                    Designer.MainForm.Current.ReloadExplorerNode(comp.ExplorerNode);
                }

                // With internaledit set, the markup is not rewritten, but the translation cleanup
                // further down still runs.
                if (comp.Parent != null && !internaledit)
                {
                    CTScreen s = comp.Parent;

                    HtmlDocument document = new HtmlDocument();
                    // The screen's current HTML is parsed again here, so the rewrite starts from
                    // the latest markup.
                    document.LoadHtml(s.Html);

                    HtmlNode node = document.DocumentNode.SelectSingleNode("/html/body/div[@id=\"content\"]//div[@id=\"" + comp.Id + "\"]");

                    // Id changes require special action
                    if (varName == "Id")
                    {
                        // The component already carries its new id, so its div can only be found
                        // under oldVal; the events and renderer entries pointing at oldVal are
                        // then moved to newVal.
                        node = document.DocumentNode.SelectSingleNode("/html/body/div[@id=\"content\"]//div[@id=\"" + oldVal + "\"]");
                        node.SetAttributeValue("Id", newVal);
                        // also change all eventhandlers for the component
                        foreach (CTEvent ce in s.Events.Where(e => e.Control == oldVal).ToList())
                        {
                            ce.Control = newVal;
                        }
                        // and its renderer
                        foreach (CTEvent cr in s.Renderers.Where(r => r.Control == oldVal).ToList())
                        {
                            cr.Control = newVal;
                        }
                        Designer.MainForm.Current.ReloadEvents();
                    }

                    // When no div is found, the HTML stays as it is and only the bookkeeping above
                    // takes effect.
                    if (node != null)
                    {
                        HtmlDocument newdoc = new HtmlDocument();
                        newdoc.LoadHtml(comp.SerializeObject());
                        // The new element is built from two parts: SerializeObject supplies the
                        // opening element with the component's settings as attributes, and
                        // GenerateHTML supplies its children.
                        HtmlNode element = newdoc.DocumentNode.FirstChild;
                        foreach (HtmlNode n in comp.GenerateHTML().ChildNodes)
                            element.AppendChild(n);

                        // The element is replaced in place, so its position among its siblings in
                        // the page does not change.
                        node.ParentNode.ReplaceChild(element, node);
                        string newhtml = document.DocumentNode.OuterHtml;
                        // restore self-closing tags for input and img 
                        newhtml = Regex.Replace(newhtml, "<input(.*?)>", "<input$1 />");
                        newhtml = Regex.Replace(newhtml, "<img(.*?)>", "<img$1 />");
                        // Assigning Html reparses the page and replaces every component object, so
                        // the sender is no longer in Components after this line unless the HTML
                        // came out unchanged.
                        s.Html = newhtml;
                    }
                }

                // delete unused ControlList items when radioitems are deleted
                if( comp is CTRadioGroup && varName == "Items" )
                    foreach( CTTranslation t in Designer.MainForm.Current.ActiveProject.Translations.Where(
                        (st) => st.Screen == this.Id && st.Selector.StartsWith(comp.Id + "_") 
                        ).ToList()) {
                            // Translations for this screen whose selector starts with the
                            // component id and an underscore are deleted when no current item has
                            // that id, e.g. after removing radio item Gender_3 from group Gender,
                            // its translation "Gender_3" is removed.
                            bool found = false;
                            foreach (CTRadioButton r in ((CTRadioGroup)comp).Items)
                                if (r.Id == t.Selector)
                                    found = true;
                            if (!found)
                                Designer.MainForm.Current.ActiveProject.Translations.Remove(t);
                        }

                // Same cleanup for checkbox groups, checking the selectors against the ids of the
                // remaining checkboxes.
                if( comp is CTCheckboxGroup && varName == "Items" )
                    foreach( CTTranslation t in Designer.MainForm.Current.ActiveProject.Translations.Where(
                        (st) => st.Screen == this.Id && st.Selector.StartsWith(comp.Id + "_")
                        ).ToList()) {
                            bool found = false;
                            foreach (CTCheckBox r in ((CTCheckboxGroup)comp).Items)
                                if (r.Id == t.Selector)
                                    found = true;
                            if (!found)
                                Designer.MainForm.Current.ActiveProject.Translations.Remove(t);
                        }

                // Same cleanup for listboxes, checking the selectors against the ids of the
                // remaining options.
                if (comp is CTListbox && varName == "Items")
                    foreach (CTTranslation t in Designer.MainForm.Current.ActiveProject.Translations.Where(
                        (st) => st.Screen == this.Id && st.Selector.StartsWith(comp.Id + "_")
                        ).ToList())
                    {
                        bool found = false;
                        foreach (CTOption r in ((CTListbox)comp).Items)
                            if (r.Id == t.Selector)
                                found = true;
                        if (!found)
                            Designer.MainForm.Current.ActiveProject.Translations.Remove(t);
                    }

                // For datagrids the cleanup runs when Columns changes and checks the selectors
                // against column ids.
                if (comp is CTDatagrid && varName == "Columns")
                    foreach (CTTranslation t in Designer.MainForm.Current.ActiveProject.Translations.Where(
                        (st) => st.Screen == this.Id && st.Selector.StartsWith(comp.Id + "_")
                        ).ToList())
                    {
                        bool found = false;
                        foreach (CTDatagridColumn r in ((CTDatagrid)comp).Columns)
                            if (r.Id == t.Selector)
                                found = true;
                        if (!found)
                            Designer.MainForm.Current.ActiveProject.Translations.Remove(t);
                    }
            }
        }

        #region History and Undo/Redo support
        private void addToHistory(string item)
        {
            // New snapshots are only recorded while the pointer is at the newest entry (0), and not
            // again when a redo returns to it. Html assignments made while stepped back in the
            // history add nothing.
            if (historypointer == 0 && (history.Count == 0 || history[0] != item))
            {
                history.Insert(0, item);
                // Keeps at most ten snapshots, the newest at index 0; an eleventh distinct edit
                // drops the oldest one.
                history = history.GetRange(0, (history.Count() > 10 ? 10 : history.Count()));
                historypointer = 0;
            }
        }

        /// <summary>
        /// Index 0 is the newest HTML; historypointer counts how many steps back the current Html
        /// is (0 means not stepped back).
        /// </summary>
        private List<string> history;
        private int historypointer;

        public void SetPreviousHtml()
        {
            // Steps back only if an older entry exists, e.g. with three entries the pointer can go
            // from 0 to 1 and to 2, but not to 3.
            if (history.Count() >= historypointer + 2)
            {
                historypointer += 1;
                Html = history[historypointer];
            }
        }

        /// <summary>
        /// Moves toward the newest snapshot and does nothing at pointer 0; the Html assignment
        /// rebuilds the components as usual.
        /// </summary>
        public void SetNextHtml()
        {
            if (historypointer > 0)
            {
                historypointer -= 1;
                Html = history[historypointer];
            }
        }
        #endregion

        /// <summary>
        /// Proposes a new Id for a component
        /// </summary>
        /// <returns>Id in the form of Component(int)</returns>
        public string GetNewComponentId()
        {
            int n = 0;
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(Html);
            HtmlNodeCollection collection = document.DocumentNode.SelectNodes("//*/div[contains(concat(' ',normalize-space(@class),' '),' component ')]");
            if (collection != null)
            {
                foreach (HtmlNode node in collection)
                {
                    // Only ids starting with "component", in any letter case, count; the number is
                    // read from the text after those nine characters.
                    if (node.GetAttributeValue("id", null) != null)
                        if (node.GetAttributeValue("id", null).ToLower().StartsWith("component"))
                        {
                            int i = 0;
                            // A suffix that is not a number leaves i at 0, so it never raises the
                            // maximum.
                            int.TryParse(node.GetAttributeValue("id", null).Substring(9), out i);
                            if (i > n)
                                n = i;
                        }
                }
            }
            // Returns one more than the highest number found, e.g. Component3 and component7 give
            // "Component8"; with none found the result is "Component1". Ids in other forms are not
            // checked against it.
            return "Component" + (n+1);
        }

        /// <summary>
        /// Any change to the Events collection marks the owning project as changed; the renderer
        /// and event-property handlers below do the same.
        /// </summary>
        public void Events_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Designer.MainForm.Current.SetProjectChanged(Parent);
        }

        public void Renderers_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Designer.MainForm.Current.SetProjectChanged(Parent);
        }

        /// <summary>
        /// Used by Duplicate for each copied event and renderer.
        /// </summary>
        public void evt_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Designer.MainForm.Current.SetProjectChanged(Parent);
        }

        /// <summary>
        /// Toggles the Firebug extension of a screen
        /// </summary>
        public void addFirebug()
        {
            // Does nothing when the screen has no designer window. Otherwise it toggles: the first
            // call adds the Firebug script, and the next call removes the first extension named
            // Firebug.
            if (ScreenWindow != null)
            {
                // add Firebug only once
                if (Extensions.Where(e => e.Name == "Firebug") == null || Extensions.Where(e => e.Name == "Firebug").Count() == 0)
                {
                    // Inner ends up between the script tags in RuntimePage, as the configuration
                    // text for the Firebug script.
                    Extensions.Add(
                        new CTExtension()
                        {
                            Source = GetResourceString("designer/firebug-lite.js"),
                            Name = "Firebug",
                            Type = "script",
                            Inner = "{ overrideConsole: false, startInNewWindow: false, startOpened: true, enableTrace: true }"
                        });
                }
                else
                {
                    // Removes only the first matching extension.
                    Extensions.Remove(Extensions.Where(e => e.Name == "Firebug").ElementAt(0));
                }
            }
        }

        /// <summary>
        /// Sets appropriate extensions for Designer or Runtime use
        /// </summary>
        /// <param name="designer">True if for Designer, otherwise Runtime</param>
        public void SetExtensions(bool designer = true)
        {
            // jquery
            Extensions.Add(new CTExtension()
            {
                Source = GetResourceString("designer/jquery.js"),
                Name = "jQuery",
                Type = "script"
            });
            //jquery maskedinput
            Extensions.Add(new CTExtension()
            {
                Source = GetResourceString("designer/jquery.maskedinput.js"),
                Name = "jQueryMI",
                Type = "script"
            });
            // jquery-ui JS
            if (designer)
                Extensions.Add(new CTExtension()
                {
                    Source = GetResourceString("designer/jquery-ui.js"),
                    Name = "jQueryUI",
                    Type = "script"
                });
            // datetime picker
            if (!designer)
                Extensions.Add(new CTExtension()
                {
                    Source = GetResourceString("runtime/jquery.datetimepicker.js"),
                    Name = "datetime",
                    Type = "script"
                });
            // fullcalendar
            if (!designer)
                Extensions.Add(new CTExtension()
                {
                    Source = GetResourceString("runtime/fullcalendar.js"),
                    Name = "calendar",
                    Type = "script"
                });
            // shared.js
            if (!designer)
                Extensions.Add(new CTExtension()
                {
                    Source = GetResourceString("runtime/shared.js"),
                    Name = "shared",
                    Type = "script"
                });
            // designer.js or runtime.js
            Extensions.Add(new CTExtension()
            {
                Source = GetResourceString(designer ? "designer/designer.js" : "runtime/runtime.js"),
                Name = designer ? "designer" : "runtime",
                Type = "script"
            });
            // components.js
            Extensions.Add(new CTExtension()
            {
                Source = GetResourceString(designer ? "designer/components.js" : "runtime/components.js"),
                Name = "components",
                Type = "script"
            });
            // css
            if (designer)
                Extensions.Add(new CTExtension()
                {
                    Source = GetResourceString("designer/designer.css"),
                    Name = "designer",
                    Type = "link"
                });
            // The jQuery UI stylesheet is designer-only, like the jQuery UI script. SetExtensions
            // only appends and never clears Extensions, so calling it again adds a second set. The
            // order in which entries are added is the order of the tags in RuntimePage.
            if (designer)
                Extensions.Add(new CTExtension()
                {
                    Source = GetResourceString("designer/jquery-ui.css"),
                    Name = "jQueryUI",
                    Type = "link"
                });
            // datetime css
            if (!designer)
                Extensions.Add(new CTExtension()
                {
                    Source = GetResourceString("runtime/jquery.datetimepicker.css"),
                    Name = "datetime",
                    Type = "link"
                });
            // fullcalendar.css
            if (!designer)
                Extensions.Add(new CTExtension()
                {
                    Source = GetResourceString("runtime/fullcalendar.css"),
                    Name = "calendar",
                    Type = "link"
                });
            // runtime.css
            if (!designer)
                Extensions.Add(new CTExtension()
                {
                    Source = GetResourceString("runtime/styles.css"),
                    Name = "runtime",
                    Type = "link"
                });
        }

        /// <summary>
        /// The screen's page as the runtime shows it: Html with the extensions' tags first in the
        /// head, and last a script that binds Events and Renderers (runtime.js) and runs OnLoad
        /// when the page is ready and OnUnLoad when it is left.
        /// </summary>
        public string RuntimePage()
        {
            // The stored Html is not changed; the page is built on a separate parsed copy.
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(Html);
            // The body carries the screen id, as in the designer's preview (a duplicated or renamed
            // screen's Html keeps the old one).
            doc.DocumentNode.SelectSingleNode("//body").SetAttributeValue("id", Id);
            // The markup needs both a body and an html/head element, since both are used without
            // null checks.
            HtmlNode head = doc.DocumentNode.SelectSingleNode("/html/head");
            // Every extension is inserted before the head's original first child, so extensions
            // appear in list order ahead of the screen's own head content, e.g. [jQuery, designer]
            // gives jQuery, then designer, then the original tags.
            HtmlNode first = head.FirstChild;
            // Only the types "script" and "link" produce a tag; an extension with any other Type
            // is skipped.
            foreach (CTExtension extension in Extensions)
            {
                if (extension.Type == "script")
                    head.InsertBefore(HtmlNode.CreateNode("<script type=\"text/javascript\" src=\"" + extension.Source + "\">" + extension.Inner + "</script>"), first);
                if (extension.Type == "link")
                    head.InsertBefore(HtmlNode.CreateNode("<link href=\"" + extension.Source + "\" rel=\"stylesheet\" type=\"text/css\" />"), first);
            }
            // Each event becomes a call like FenreVan_bindEvent("Component1", "click", function
            // (event) { handler }); the handler text is inserted as is, and renderers get the same
            // wrapping without a type or event argument.
            string script = "\r\n";
            foreach (CTEvent e in Events)
                script += "FenreVan_bindEvent(\"" + e.Control + "\", \"" + e.Type + "\", function (event) {\r\n" + e.Handler + "\r\n});\r\n";
            foreach (CTEvent r in Renderers)
                script += "FenreVan_bindRenderer(\"" + r.Control + "\", function () {\r\n" + r.Handler + "\r\n});\r\n";
            // A null OnLoad or OnUnLoad concatenates as empty, which leaves an empty callback;
            // jQuery must already be loaded, which SetExtensions provides through its first entry.
            script += "jQuery(function () {\r\n" + OnLoad + "\r\n});\r\njQuery(window).on('unload', function () {\r\n" + OnUnLoad + "\r\n});\r\n";
            // Appended last in head, so it runs after the extension scripts and after the screen's
            // own head scripts.
            head.AppendChild(HtmlNode.CreateNode("<script type=\"text/javascript\">" + script + "</script>"));
            // The result is the serialised document; unlike the component edits, it does not
            // restore self-closing input or img tags.
            return doc.DocumentNode.OuterHtml;
        }

        /// <summary>
        /// Convenience function for projects
        /// </summary>
        /// <param name="scriptFile">the literal resource</param>
        /// <param name="absolute">boolean flag for absolute path</param>
        /// <returns>the value of the resource</returns>
        public string GetResourceString(string scriptFile, bool absolute = false)
        {
            // Resolution happens entirely in the owning project, so the screen needs a Parent;
            // absolute is passed through unchanged.
            return Parent.GetResourceString(scriptFile, absolute);
        }

    }
}
