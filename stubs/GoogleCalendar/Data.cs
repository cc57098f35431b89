// A stand-in for the event types of Google.Apis.Calendar.v3 (Google.Apis.Calendar.v3.Data), which is
// not served on NuGet: only the members that CTCalendar uses.
using System.Collections.Generic;

namespace Google.Apis.Calendar.v3.Data
{
    public class Event
    {
        public string Id { get; set; }
        public string Summary { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public EventDateTime Start { get; set; }
        public EventDateTime End { get; set; }
    }

    public class EventDateTime
    {
        public System.DateTime? DateTime { get; set; }
        public string Date { get; set; }
        public string TimeZone { get; set; }
    }

    public class Events
    {
        public IList<Event> Items { get; set; }
    }
}
