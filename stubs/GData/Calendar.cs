// Stand-in for Google.GData.Calendar, the calendar part of the Google Data API client: the
// calendar list and event feeds, served from the account file (see Account in Client.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Google.GData.AccessControl;
using Google.GData.Client;
using Google.GData.Extensions;

namespace Google.GData.Calendar
{
    /// <summary>
    /// Both Query overloads for calendars and events first sign in against the account file with
    /// the service's stored credentials, so setUserCredentials must come before any query. The
    /// calendar list's entries carry a feed link that is used as the BaseUri of an EventQuery. That
    /// query finds the calendar whose feed attribute equals it and builds each EventEntry from an
    /// event element through the internal constructor. It then filters, sorts and trims the entries
    /// in memory, whereas the real client asks the server for them.
    /// </summary>
    public enum CalendarSortOrder
    {
        ascending,
        descending
    }

    public class CalendarService : Service
    {
        public const string CALENDARS_URI = "http://www.google.com/calendar/feeds/default";

        public CalendarService(string applicationName) : base(applicationName)
        {
        }

        /// <summary>
        /// The calendar list: one entry a calendar, whose "alternate" link is its event feed.
        /// </summary>
        public AtomFeed Query(FeedQuery query)
        {
            XElement account = signIn(query);
            if (query.BaseUri != CALENDARS_URI)
            {
                throw Account.Fail(query.BaseUri, "(404) Not Found");
            }
            AtomFeed feed = new AtomFeed();
            foreach (XElement cal in account.Elements("calendar"))
            {
                AtomEntry entry = new AtomEntry();
                entry.Title.Text = (string)cal.Attribute("title");
                AtomLink link = new AtomLink();
                link.Rel = "alternate";
                link.HRef = new AtomUri((string)cal.Attribute("feed"));
                entry.Links.Add(link);
                feed.Entries.Add(entry);
            }
            return feed;
        }

        /// <summary>
        /// The events of one calendar feed, filtered by the full-text query, futureevents,
        /// start-min and start-max, ordered by orderby (starttime or lastmodified) and SortOrder,
        /// and cut at max-results. Recurring events are not expanded, whatever SingleEvents says;
        /// one with no times passes every time filter and sorts first by start time.
        /// </summary>
        public EventFeed Query(EventQuery query)
        {
            XElement account = signIn(query);
            XElement calendar = account.Elements("calendar").FirstOrDefault(c => (string)c.Attribute("feed") == query.BaseUri);
            if (calendar == null)
            {
                throw Account.Fail(query.BaseUri, "(404) Not Found");
            }
            IDictionary<string, string> p = query.parameters();
            string value;
            DateTime startMin = query.StartTime;
            DateTime startMax = query.EndTime;
            if (p.TryGetValue("start-min", out value))
            {
                startMin = DateTime.Parse(value, CultureInfo.InvariantCulture);
            }
            if (p.TryGetValue("start-max", out value))
            {
                startMax = DateTime.Parse(value, CultureInfo.InvariantCulture);
            }
            if (query.FutureEvents || (p.TryGetValue("futureevents", out value) && value == "true"))
            {
                startMin = DateTime.Now > startMin ? DateTime.Now : startMin;
            }

            IEnumerable<EventEntry> events = calendar.Elements("event").Select(e => new EventEntry(e)).Where(e =>
                (string.IsNullOrEmpty(query.Query) || contains(e.Title.Text, query.Query) || contains(e.Summary.Text, query.Query))
                && (e.Times.Count == 0 || ((startMin == DateTime.MinValue || e.Times[0].EndTime > startMin)
                    && (startMax == DateTime.MinValue || e.Times[0].StartTime < startMax))));
            if (p.TryGetValue("orderby", out value) && value == "starttime")
            {
                events = events.OrderBy(e => e.Times.Count > 0 ? e.Times[0].StartTime : DateTime.MinValue);
            }
            else
            {
                events = events.OrderBy(e => e.Updated);
            }
            if (query.SortOrder == CalendarSortOrder.descending)
            {
                events = events.Reverse();
            }
            EventFeed feed = new EventFeed();
            feed.Entries.AddRange(events.Take(query.maxResults()));
            return feed;
        }

        private static bool contains(string text, string word)
        {
            return text != null && text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// The stand-in account holds no access control lists.
        /// </summary>
        public AclFeed Query(AclQuery query)
        {
            throw Account.Fail(query.BaseUri, "(404) Not Found");
        }
    }

    public class EventQuery : FeedQuery
    {
        public EventQuery(string baseUri) : base(baseUri)
        {
        }

        public bool SingleEvents { get; set; }
        public CalendarSortOrder SortOrder { get; set; }
        public bool FutureEvents { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    public class EventFeed : AtomFeed
    {
    }

    public class EventEntry : AtomEntry
    {
        private readonly List<When> times = new List<When>();
        private readonly List<Where> locations = new List<Where>();

        public EventEntry()
        {
        }

        /// <summary>
        /// An event of the account file: its id, title, summary, start, end and updated
        /// attributes, and its where, reminder and recurrence elements.
        /// </summary>
        internal EventEntry(XElement e)
        {
            EventId = (string)e.Attribute("id");
            Title.Text = (string)e.Attribute("title");
            Summary.Text = (string)e.Attribute("summary") ?? "";
            Updated = (DateTime?)e.Attribute("updated") ?? DateTime.MinValue;
            if (e.Attribute("start") != null)
            {
                When when = new When();
                when.StartTime = (DateTime)e.Attribute("start");
                when.EndTime = (DateTime?)e.Attribute("end") ?? when.StartTime;
                times.Add(when);
            }
            foreach (XElement where in e.Elements("where"))
            {
                Where loc = new Where();
                loc.ValueString = where.Value;
                locations.Add(loc);
            }
            XElement reminder = e.Element("reminder");
            if (reminder != null)
            {
                Reminder = new Reminder();
                Reminder.Minutes = (int)reminder.Attribute("minutes");
                Reminder.Method = (string)reminder.Attribute("method") ?? "";
            }
            XElement recurrence = e.Element("recurrence");
            if (recurrence != null)
            {
                Recurrence = new Recurrence();
                Recurrence.Value = recurrence.Value;
            }
        }

        public string EventId { get; set; }

        internal DateTime Updated { get; set; }

        public List<When> Times
        {
            get { return times; }
        }

        public List<Where> Locations
        {
            get { return locations; }
        }

        public Recurrence Recurrence { get; set; }

        public Reminder Reminder { get; set; }
    }
}
