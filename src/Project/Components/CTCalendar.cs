/*
 * Defines a calendar component for the screen designer that can read and change events in a Google
 * calendar. The service account, certificate resource, calendar id and a variable for the events
 * are kept as XML attributes, and a wizard edits them. Every AddEvent, RemoveEvent or ListEvents
 * call first builds a fresh CalendarService through getService. That method looks up the
 * certificate resource again and signs in as the service account. ListEvents turns the calendar's
 * events into JSON text with JavaScript date expressions.
 */
namespace FenreVan.Project.Components {
  using HtmlAgilityPack;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using System.Xml.Serialization;
  using FenreVan;
  using FenreVan.Project;
  using System.Drawing.Design;
  using FenreVan.Designer;
  using Google.Apis.Calendar.v3;
  using Google.Apis.Auth.OAuth2;
  using System.Security.Cryptography.X509Certificates;
  using Google.Apis.Services;
  using Google.Apis.Calendar.v3.Data;

  [Serializable]
  [XmlRoot("div")]
  public class CTCalendar : CTComponent {

    private string google_serviceaccount;
    private string google_certificatelocation;
    private CTResource google_certificate;
    private string google_calendar;
    private bool disable, showcalendar;
    private string events;
    private string type;

    /// <summary>
    /// Starts hidden from the toolbox and appends the runtime type name to CssClass, so a plain
    /// CTCalendar gets " CTCalendar" added.
    /// </summary>
    public CTCalendar() {
      ToolboxCaption = "Calendar";
      ToolboxIcon = new System.Drawing.Bitmap(FenreVan.Properties.Resources.google);
      ExplorerImageIndex = 18;
      this.ToolboxCategory = CTComponent.ToolboxType.composed;
      this.ToolboxVisible = false;
      this.CssClass = this.CssClass + " " + this.GetType().Name;
    }

    [Browsable(false), XmlIgnore]
    public string[] AvailableCalendarTypes {
      set { CalendarListConverter.value = value; }
    }

    [XmlAttribute("type")]
    [Category("\t\t\t\tComponent")]
    [Browsable(true)]
    [TypeConverter(typeof(CalendarListConverter))]
    [Description("Calendar type")]
    public string Type {
      get {
        // A null or empty type is replaced by "Google" and stored, so reading the property can
        // change the field.
        if (string.IsNullOrEmpty(type)) type = "Google";
        return type;
      }
      set {
        type = value;
        OnPropertyChanged("Type", "", "");
      }
    }

    [XmlAttribute("serviceaccount")]
    [Category("\t\t\t\tComponent")]
    [ReadOnly(true)]
    [Browsable(true)]
    [Description("Google service account")]
    public string GoogleServiceAccount {
      get {
        return google_serviceaccount;
      }
      set {
        google_serviceaccount = value;
        OnPropertyChanged("GoogleServiceAccount", "", "");
      }
    }

    [XmlAttribute("certificatelocation")]
    [ReadOnly(true)]
    [Category("\t\t\t\tComponent")]
    [Description("Certificate path")]
    public string GoogleCertificateLocation {
      get {
        return google_certificatelocation;
      }
      set {
        google_certificatelocation = value;
        // The resource is looked up only when the component has a parent, and Parent.Parent must
        // then be non-null. SingleOrDefault gives null when no resource has this reference and
        // throws when two or more do.
        if (this.Parent != null) {
          google_certificate = this.Parent.Parent.Resources.Where(r => r.Reference == google_certificatelocation).SingleOrDefault();
        }

        OnPropertyChanged("GoogleCertificateLocation", "", "");
      }
    }

    [XmlIgnore]
    [Browsable(false)]
    public CTResource GoogleCertificate {
      get {
        return google_certificate;
      }
      set {
        google_certificate = value;
        OnPropertyChanged("GoogleCertificate", "", "");
      }
    }

    [XmlAttribute("calendar")]
    [Category("\t\t\t\tComponent")]
    [ReadOnly(true)]
    [Browsable(true)]
    [Description("Calendar to use")]
    public string GoogleCalendar {
      get {
        return google_calendar;
      }
      set {
        google_calendar = value;
        OnPropertyChanged("GoogleCalendar", "", "");
      }
    }

    [XmlAttribute("showcalendar")]
    [Category("\t\t\t\tComponent")]
    [Browsable(true)]
    [Description("Display calendar interface")]
    public bool ShowCalendar {
      get {
        return showcalendar;
      }
      set {
        showcalendar = value;
        OnPropertyChanged("ShowCalendar", "", "");
      }
    }

    [Category("\t\t\t\tComponent")]
    [Description("Indicates whether this component is disabled.")]
    [XmlIgnore]
    public bool Disable {
      get {
        return disable;
      }
      set {
        disable = value;
        OnPropertyChanged("Disable", "", "");
      }
    }

    [Category("\tVariables")]
    [DisplayName("Events")]
    [Description("Variable that holds the events in JSON format")]
    [TypeConverter(typeof(VariableListConverter))]
    [ReadOnly(true)]
    [XmlAttribute("events")]
    public string Events {
      get {
        return events;
      }
      set {
        // CreateNewVariable may rewrite value through ref before it is stored, passing String as
        // the variable type.
        this.CreateNewVariable(ref value, (int)CTVariable.VarType.String);
        events = value;
        OnPropertyChanged("Variable", "", "");
      }
    }

    /// <summary>
    /// Fills the shared list with Basic and Google, the two choices the Type drop-down then offers.
    /// </summary>
    public void SetAvailableCalendarTypes() {
      this.AvailableCalendarTypes = new string[] { "Basic", "Google" };
    }

    public override void ParseHTML() {
    }

    /// <summary>
    /// Writes only an empty calendar div inside the outer div; none of the component's settings
    /// appear in the markup.
    /// </summary>
    public override HtmlNode GenerateHTML() {
      HtmlNode divnode = HtmlNode.CreateNode("<div>");
      divnode.AppendChild(HtmlNode.CreateNode("<div class='calendar'>"));

      return divnode;
    }

    /// <summary>
    /// Returns true only when the wizard closes with OK. The dialog is disposed once ShowDialog
    /// returns normally.
    /// </summary>
    public override bool ShowWizard() {
      bool result = false;
      CalendarWizard wizarddialog = new CalendarWizard(this);
      wizarddialog.StartPosition = FormStartPosition.CenterParent;
      wizarddialog.ShowDialog();
      if (wizarddialog.DialogResult == DialogResult.OK) {
        result = true;
      }
      wizarddialog.Dispose();
      return result;
    }

    /// <summary>
    /// Missing description, location or timezone keys fall back to "". The end is the start plus
    /// duration minutes, so 10:00 with 90 gives 11:30. Returns the id Google assigns to the new
    /// event.
    /// </summary>
    public string AddEvent(string title, DateTime time, int duration, Dictionary<string,string> extraparams) {
      string description = "", location = "", timezone = "";
      CalendarService service = getService();

      if (extraparams.ContainsKey("description")) description = extraparams["description"];
      if (extraparams.ContainsKey("location")) location = extraparams["location"];
      if (extraparams.ContainsKey("timezone")) timezone = extraparams["timezone"];

      return service.Events.Insert(new Event() {
        Summary = title,
        Start = new EventDateTime() {
          DateTime = time, TimeZone = timezone
        },
        End = new EventDateTime() {
          DateTime = time.AddMinutes(duration), TimeZone = timezone
        },
        Description = description,
        Location = location
      }, google_calendar).Execute().Id;
    }

    /// <summary>
    /// Deletes by an event id, such as one AddEvent returned, in the calendar named by
    /// GoogleCalendar.
    /// </summary>
    public void RemoveEvent(string eventid) {
      getService().Events.Delete(google_calendar, eventid).Execute();
    }

    private CalendarService getService() {
      // The certificate is resolved again on each call, so a changed location is picked up.
      // Without a parent, the last resolved resource is kept. If nothing matches,
      // GoogleCertificate is null and reading its Location throws.
      if (this.Parent != null) {
        // ensure the correct google certificate is loaded
        this.GoogleCertificate = this.Parent.Parent.Resources.Where(r => r.Reference == google_certificatelocation).SingleOrDefault();
      }
      var certificate = new X509Certificate2(GoogleCertificate.Location, "notasecret", X509KeyStorageFlags.Exportable);

      // Signs in as google_serviceaccount with the Calendar scope as the only requested scope.
      ServiceAccountCredential credentialinitializer = new ServiceAccountCredential(
                     new ServiceAccountCredential.Initializer(google_serviceaccount)
                     {
                       Scopes = new[] { CalendarService.Scope.Calendar },
                     }.FromCertificate(certificate));

      return new CalendarService(new BaseClientService.Initializer()
      {
        HttpClientInitializer = credentialinitializer,
        ApplicationName = "FenreVan",
      });
    }

    /// <summary>
    /// Returns a JSON array whose start and end strings hold "new Date(y,m,d,h,min)" text. The
    /// month is reduced by one for the zero-based JavaScript months, so March (3) is written as 2.
    /// An all-day event, which has a date and no time, starts and ends at midnight. No events give
    /// "[]". Only the single page returned by Execute is read.
    /// </summary>
    public string ListEvents() {
      string result = "[";
      Events calendarevents = getService().Events.List(google_calendar).Execute();
      for (int i = 0; i < calendarevents.Items.Count; i++) {
        var e = calendarevents.Items[i];
        // All-day events have no DateTime, so the Date text is parsed with the invariant culture
        // and the time becomes midnight.
        var estart = e.Start.DateTime ?? DateTime.Parse(e.Start.Date, System.Globalization.CultureInfo.InvariantCulture);
        var eend = e.End.DateTime ?? DateTime.Parse(e.End.Date, System.Globalization.CultureInfo.InvariantCulture);
        // Titles pass through JsonStringEncode. Start and end are strings holding JavaScript
        // source, not JSON dates, and seconds are dropped, so 09:30:45 is written as hour 9 and
        // minute 30.
        result += (i > 0 ? "," : "") + "{ \"title\": \"" + JsonStringEncode(e.Summary) + "\", \"start\": \"new Date("
              + estart.Year + "," + (estart.Month - 1) + "," + estart.Day + "," + estart.Hour + "," + estart.Minute + 
              ")\", \"end\": \"new Date(" + eend.Year + "," + (eend.Month - 1) + "," + eend.Day + "," + eend.Hour + "," + eend.Minute + ")\"}";
      }
      return result + "]";
    }

    private static string JsonStringEncode(string s) {
      if (s == null) return "";
      var sb = new System.Text.StringBuilder(s.Length);
      foreach (char c in s) {
        switch (c) {
          case '"': sb.Append("\\\""); break;
          case '\\': sb.Append("\\\\"); break;
          case '\n': sb.Append("\\n"); break;
          case '\r': sb.Append("\\r"); break;
          case '\t': sb.Append("\\t"); break;
          default:
            if (c < 0x20 || c == '<' || c == '>' || c == '&' || c == '\'' || c == '\u2028' || c == '\u2029') {
              sb.Append("\\u").Append(((int)c).ToString("x4"));
            } else {
              sb.Append(c);
            }
            break;
        }
      }
      return sb.ToString();
    }

  }
}
