// Strongly-typed access to Resources.resx, as ResXFileCodeGenerator would give it (one line per image).
using System.Drawing;
using System.Globalization;

namespace FenreVan.Properties
{
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("FenreVan.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        private static Bitmap Get(string name) => (Bitmap)ResourceManager.GetObject(name, Culture);

        internal static Bitmap DELETE1 => Get("DELETE1");
        internal static Bitmap MasterMuteOff => Get("MasterMuteOff");
        internal static Bitmap MasterMuteOn => Get("MasterMuteOn");
        internal static Bitmap MicMuteOff => Get("MicMuteOff");
        internal static Bitmap MicMuteOn => Get("MicMuteOn");
        internal static Bitmap _new => Get("_new");
        internal static Bitmap addnewscreen => Get("addnewscreen");
        internal static Bitmap agent_Appointment => Get("agent_Appointment");
        internal static Bitmap agent_CallBackNow => Get("agent_CallBackNow");
        internal static Bitmap agent_CallEndNeg => Get("agent_CallEndNeg");
        internal static Bitmap agent_CallEndPos => Get("agent_CallEndPos");
        internal static Bitmap agent_Message => Get("agent_Message");
        internal static Bitmap agent_Pauze => Get("agent_Pauze");
        internal static Bitmap agent_Record => Get("agent_Record");
        internal static Bitmap agent_Recording => Get("agent_Recording");
        internal static Bitmap agent_SwitchLanguage => Get("agent_SwitchLanguage");
        internal static Bitmap background => Get("background");
        internal static Bitmap bar_chart => Get("bar_chart");
        internal static Bitmap bold => Get("bold");
        internal static Bitmap border => Get("border");
        internal static Bitmap borderbottom => Get("borderbottom");
        internal static Bitmap borderleft => Get("borderleft");
        internal static Bitmap bordernone => Get("bordernone");
        internal static Bitmap borderright => Get("borderright");
        internal static Bitmap bordertop => Get("bordertop");
        internal static Bitmap button => Get("button");
        internal static Bitmap callinfo => Get("callinfo");
        internal static Bitmap center => Get("center");
        internal static Bitmap checkboxgroup => Get("checkboxgroup");
        internal static Bitmap color => Get("color");
        internal static Bitmap copyscreen => Get("copyscreen");
        internal static Bitmap css => Get("css");
        internal static Bitmap datagrid => Get("datagrid");
        internal static Bitmap datetime => Get("datetime");
        internal static Bitmap delete => Get("delete");
        internal static Bitmap doughnut_chart => Get("doughnut_chart");
        internal static Bitmap down => Get("down");
        internal static Bitmap dropdown => Get("dropdown");
        internal static Bitmap edit => Get("edit");
        internal static Bitmap endcall => Get("endcall");
        internal static Bitmap events => Get("events");
        internal static Bitmap export => Get("export");
        internal static Bitmap externalwebpage_16 => Get("externalwebpage_16");
        internal static Bitmap find => Get("find");
        internal static Bitmap fontdown => Get("fontdown");
        internal static Bitmap fontup => Get("fontup");
        internal static Bitmap google => Get("google");
        internal static Bitmap image2 => Get("image2");
        internal static Bitmap import => Get("import");
        internal static Bitmap italic => Get("italic");
        internal static Bitmap javascript => Get("javascript");
        internal static Bitmap justify => Get("justify");
        internal static Bitmap label => Get("label");
        internal static Bitmap languages => Get("languages");
        internal static Bitmap left1 => Get("left1");
        internal static Bitmap line_chart => Get("line_chart");
        internal static Bitmap on_hold => Get("on_hold");
        internal static Bitmap open => Get("open");
        internal static Bitmap pie_chart => Get("pie_chart");
        internal static Bitmap propertywindow => Get("propertywindow");
        internal static Bitmap pyramid_chart => Get("pyramid_chart");
        internal static Bitmap radioboxgroup => Get("radioboxgroup");
        internal static Bitmap redo => Get("redo");
        internal static Bitmap report => Get("report");
        internal static Bitmap resources => Get("resources");
        internal static Bitmap revisions => Get("revisions");
        internal static Bitmap right => Get("right");
        internal static Bitmap runactiveproject => Get("runactiveproject");
        internal static Bitmap save => Get("save");
        internal static Bitmap scriptexplorer => Get("scriptexplorer");
        internal static Bitmap settings => Get("settings");
        internal static Bitmap switchlanguage => Get("switchlanguage");
        internal static Bitmap take_back => Get("take_back");
        internal static Bitmap take_call => Get("take_call");
        internal static Bitmap textarea => Get("textarea");
        internal static Bitmap textfield => Get("textfield");
        internal static Bitmap toolbox2 => Get("toolbox2");
        internal static Bitmap underline => Get("underline");
        internal static Bitmap undo => Get("undo");
        internal static Bitmap up => Get("up");
        internal static Bitmap url => Get("url");
        internal static Bitmap variablelist => Get("variablelist");
    }
}
