// A stand-in for Google.Apis.Calendar.v3's CalendarService, which is not served on NuGet and would need
// Google's servers: each calendar's events are kept in a JSON file <calendar id>.json under the folder
// named by FENREVAN_CALENDAR_STORE, or else under <ApplicationData>/FenreVan/Calendars.
using System;
using System.Collections.Generic;
using System.IO;
using Google.Apis.Calendar.v3.Data;
using Google.Apis.Services;
using Newtonsoft.Json;

namespace Google.Apis.Calendar.v3
{
    public class CalendarService
    {
        public static class Scope
        {
            public const string Calendar = "https://www.googleapis.com/auth/calendar";
        }

        public CalendarService(BaseClientService.Initializer initializer)
        {
            Initializer = initializer;
            Events = new EventsResource();
        }

        public BaseClientService.Initializer Initializer { get; }

        public EventsResource Events { get; }
    }

    public class EventsResource
    {
        public InsertRequest Insert(Event body, string calendarId) => new InsertRequest(body, calendarId);

        public DeleteRequest Delete(string calendarId, string eventId) => new DeleteRequest(calendarId, eventId);

        public ListRequest List(string calendarId) => new ListRequest(calendarId);

        public class InsertRequest
        {
            private readonly Event body;
            private readonly string calendarId;

            public InsertRequest(Event body, string calendarId)
            {
                this.body = body;
                this.calendarId = calendarId;
            }

            public Event Execute()
            {
                var items = Store.Read(calendarId);
                // The id is made here and written onto the caller's body, which is then returned.
                // The real service assigns the id on Google's side and returns a new Event read
                // from the response, leaving body as it was.
                body.Id = Guid.NewGuid().ToString("N");
                items.Add(body);
                Store.Write(calendarId, items);
                return body;
            }
        }

        public class DeleteRequest
        {
            private readonly string calendarId, eventId;

            public DeleteRequest(string calendarId, string eventId)
            {
                this.calendarId = calendarId;
                this.eventId = eventId;
            }

            public string Execute()
            {
                var items = Store.Read(calendarId);
                // An id that is not stored removes nothing and gives no error, unlike the real
                // service, which throws for an unknown event.
                items.RemoveAll(e => e.Id == eventId);
                Store.Write(calendarId, items);
                return "";
            }
        }

        public class ListRequest
        {
            private readonly string calendarId;

            public ListRequest(string calendarId)
            {
                this.calendarId = calendarId;
            }

            /// <summary>
            /// Every stored event comes back in one list, with no paging, unlike the real service,
            /// which returns results page by page.
            /// </summary>
            public Events Execute() => new Events { Items = Store.Read(calendarId) };
        }
    }

    internal static class Store
    {
        private static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("FENREVAN_CALENDAR_STORE");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FenreVan", "Calendars");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        private static string FileOf(string calendarId)
        {
            foreach (char c in Path.GetInvalidFileNameChars()) calendarId = calendarId.Replace(c, '_');
            return Path.Combine(Folder, calendarId + ".json");
        }

        internal static List<Event> Read(string calendarId)
        {
            string file = FileOf(calendarId);
            if (!File.Exists(file)) return new List<Event>();
            return JsonConvert.DeserializeObject<List<Event>>(File.ReadAllText(file)) ?? new List<Event>();
        }

        internal static void Write(string calendarId, List<Event> items)
        {
            File.WriteAllText(FileOf(calendarId), JsonConvert.SerializeObject(items, Formatting.Indented));
        }
    }
}
