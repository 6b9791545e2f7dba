/*
 * Wraps a Google Calendar data service for one account: the constructor logs the service in,
 * RetriveUserCalendars fills a title-keyed table of calendars whose Ids are their alternate links,
 * and GetAllEventsByName looks a calendar up by title and passes its link to GetAllEvents.
 * GetAllEvents turns each event in the feed into a display GItem and keeps the raw entry in a
 * second table under the same key, so getEventEntry can return the entry behind a chosen item.
 * Calendars must therefore be loaded before events are listed, and events listed before entries
 * are looked up. The private helpers query, create and update events and read or change access
 * lists with the same kinds of service calls.
 */
using System;
using System.Collections;
using Google.GData.Calendar;
using Google.GData.Client;

using Google.GData.Extensions;
using Google.GData.AccessControl;


namespace GSync
{
    class GCalendar
    {
        String userName;
        String userPassword;
        String feedUri;
        CalendarService service;
        /// <summary>
        /// Maps a calendar title to its GItem, whose Id holds the calendar's alternate link; read
        /// by GetAllEventsByName and getFeedURI.
        /// </summary>
        Hashtable calendari;
		/// <summary>
		/// Maps "Title--(EventId)" keys to the EventEntry objects from the most recent GetAllEvents
		/// call; each call replaces the whole table.
		/// </summary>
		Hashtable events;

        public String UserPassword
        {
            get { return userPassword; }
            set { userPassword = value; }
        }

        public String FeedUri
        {
            get { return feedUri; }
            set { feedUri = value; }
        }

        public String UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// Adds only when no table exists yet, so only the first call on a fresh instance adds
        /// anything; after RetriveUserCalendars or an earlier add, calls do nothing.
        /// </summary>
        public void addCalendario(GItem cal)
        {
            if (calendari == null)
            {
                calendari = new Hashtable(1);
                calendari.Add(cal.Title.ToString(), cal);
            }
        }


        /// <summary>
        /// Returns the GItem values of a freshly built table; entry order follows the Hashtable,
        /// not the feed.
        /// </summary>
        public ICollection RetriveUserCalendars()
        {

            FeedQuery query = new FeedQuery(
              "http://www.google.com/calendar/feeds/default");

            // Replaced before the query, so after a failed query the table is empty rather than
            // null and GetAllEventsByName no longer throws its load-first message.
            calendari = new Hashtable(1);

            try
            {

                AtomFeed calendarFeed = service.Query(query);

                if (calendarFeed != null)
                {
                    calendari = new Hashtable(calendarFeed.Entries.Count);

                    for (int i = 0; i < calendarFeed.Entries.Count; i++)
                    {
                        try
                        {
                            GItem gi = new GItem();
                            gi.Title = calendarFeed.Entries[i].Title.Text;
                            gi.Id = getUrlFromFeed(calendarFeed.Entries[i], "alternate");
                            // A duplicate title makes Hashtable.Add throw, and the empty catch
                            // below skips that entry, so the first calendar with a given title
                            // wins; an entry with no title is skipped the same way.
                            calendari.Add(gi.Title.ToString(), gi);

                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Access-denied errors get the resource message appended, and connection failures
                // are rethrown with just the inner message; anything else goes up unchanged.
                if (ex.InnerException != null && ex.InnerException.Message.IndexOf("403") > -1)
                {
                    // Error Messaging
                    throw new Exception(ex.InnerException.Message + "\n" + Properties.Resources.MSG_ERROR_403, ex);
                }
                else
                    if (ex.InnerException != null && ex.InnerException.Message.IndexOf("Could not establish connection") > -1)
                    {
                        throw new Exception(ex.InnerException.Message, ex);
                    }
                    else
                        throw ex;
            }

            return calendari.Values;
        }


        /// <summary>
        /// Scans every link, so if several share the rel the last one wins; returns an empty string
        /// when none match.
        /// </summary>
        private static string getUrlFromFeed(AtomEntry entry, string rel)
        {
            string retVal = "";

            foreach (AtomLink link in entry.Links)
            {
                if (link.Rel == rel)
                {
                    retVal = link.HRef.Content;
                }
            }
            return retVal;
        }


        /// <summary>
        /// For a name missing from a loaded table the lookup is null and the cast-then-Id access
        /// throws NullReferenceException.
        /// </summary>
        public ArrayList GetAllEventsByName(String itemName, String extraQuery, String textFilter)
        {
            if (calendari == null)
            {
                throw new Exception(Properties.Resources.BUTTON_LOAD_CAL + Properties.Resources.LABEL_TAB_GCAL);
            }
            return GetAllEvents(((GItem)calendari[itemName]).Id.ToString(), extraQuery, textFilter);
        }


        /// <summary>
        /// GItem.ToString returns its Title, so this yields the stored item's title text; an
        /// unknown name throws NullReferenceException.
        /// </summary>
        public string getFeedURI(string gcalName)
        {
            return calendari[gcalName].ToString();
        }

        public ArrayList GetAllEvents(String FeedUriN, String extraQuery, String textFilter)
        {
            EventQuery query = new EventQuery(FeedUriN);
            // SingleEvents expands recurring events into separate instances, and results come back
            // sorted ascending.
            query.SingleEvents = true;
            query.SortOrder = CalendarSortOrder.ascending;
            
            if (textFilter != null && textFilter.Trim().Length > 0)
            {
                query.Query = textFilter;
            }
            // Assigned even when null or empty.
            query.ExtraParameters = extraQuery;

            EventFeed calFeed = service.Query(query);
            ArrayList ret = new ArrayList(1);
			events = new Hashtable();
            if (calFeed != null && calFeed.Entries.Count > 0)
            {
                ret = new ArrayList(calFeed.Entries.Count);
                for (int i = 0; i < calFeed.Entries.Count; i++)
                {
                    EventEntry entry = (EventEntry)calFeed.Entries[i];
                    // Items with a time show the start in the "M" (month-day) pattern of the
                    // current culture. Items without one show the raw recurrence text, if any, instead.
                    string data = entry.Times.Count > 0 ? string.Format(" {0:M}",entry.Times[0].StartTime ) : entry.Recurrence != null ? entry.Recurrence.Value : "";

                    GItem gi = new GItem();
                    gi.Title = entry.Title.Text + "  " + data;
                    // Key format is title, "--(", the event id and ")", e.g. title "Lunch" with id
                    // "x1" gives "Lunch--(x1)"; the same string keys the events table, so
                    // getEventEntry(gi.Id) finds this entry.
                    gi.Id = entry.Title.Text + "--(" + entry.EventId + ")";
                    ret.Add(gi);
                    // Two events with the same title and id make Add throw ArgumentException,
                    // which is not caught here and ends the whole call.
                    events.Add(entry.Title.Text + "--(" + entry.EventId + ")",entry);
                }
            }

			return ret;
        }


		/// <summary>
		/// Returns null for a key not in the last GetAllEvents result.
		/// </summary>
		public EventEntry getEventEntry(string eventId)
		{
			return (EventEntry)events[eventId];
		}

        private void FullTextQuery(CalendarService service, string queryString)
        {
            // Needs FeedUri to be set first; it is not filled in by the constructor.
            EventQuery query = new EventQuery(FeedUri);
            query.Query = queryString;

            // Setting FutureEvents to true will expand recurring events and
            // including ones in the future,
            query.FutureEvents = true;

            // Send the request and receive the response:
            EventFeed calFeed = service.Query(query);
		
            for (int i = 0; i < calFeed.Entries.Count; i++)
            {
                EventEntry entry = (EventEntry)calFeed.Entries[i];
            }
        }

        private void DateRangeQuery(CalendarService service, DateTime startTime, DateTime endTime)
        {
            EventQuery query = new EventQuery(FeedUri);
            query.StartTime = startTime;
            query.EndTime = endTime;

            EventFeed calFeed = service.Query(query);
            for (int i = 0; i < calFeed.Entries.Count; i++)
            {
                EventEntry entry = (EventEntry)calFeed.Entries[i];
            }
        }

        /// <summary>
        /// A null recurData gives a single event starting now and lasting 30 minutes; otherwise the
        /// text becomes the recurrence and no When is added.
        /// </summary>
        private EventEntry CreateEvent(CalendarService service, string entryTitle, string recurData)
        {
            EventEntry entry = new EventEntry();

            // Set the title and content of the entry.
            entry.Title.Text = entryTitle;
            entry.Content.Content = "Meet for a quick lesson.";

            // Set a location for the event.
            Where eventLocation = new Where();
            eventLocation.ValueString = "South Tennis Courts";
            entry.Locations.Add(eventLocation);

            // If a recurrence pattern is specified, add a recurring event, otherwise
            // add a single event.
            if (recurData == null)
            {
                When eventTime = new When();
                eventTime.StartTime = System.DateTime.Now;
                eventTime.EndTime = eventTime.StartTime.AddMinutes(30);
                entry.Times.Add(eventTime);
            }
            else
            {
                Recurrence recurrence = new Recurrence();
                recurrence.Value = recurData;
                entry.Recurrence = recurrence;
            }

            // Send the request and receive the response:
            Uri postUri = new Uri(FeedUri);
            AtomEntry insertedEntry = service.Insert(postUri, entry);
            // Returns the server's copy of the inserted entry, not the local object.
            return (EventEntry)insertedEntry;
        }

        private EventEntry CreateSingleEvent(CalendarService service, string entryTitle)
        {
            return CreateEvent(service, entryTitle, null);
        }

        private EventEntry CreateRecurringEvent(CalendarService service, string entryTitle)
        {

            // iCalendar lines, each ended by CRLF, giving a one-day event repeating weekly on
            // Tuesdays until an end date.
            string recurData =
              "DTSTART;VALUE=DATE:20070501\r\n" +
              "DTEND;VALUE=DATE:20070502\r\n" +
              "RRULE:FREQ=WEEKLY;BYDAY=Tu;UNTIL=20070904\r\n";

            return CreateEvent(service, entryTitle, recurData);
        }

        private EventEntry UpdateTitle(EventEntry entry, string newTitle)
        {
            entry.Title.Text = newTitle;

            // Update sends the changed entry and returns the server's version; callers should keep
            // the returned entry rather than the one passed in.
            return (EventEntry)entry.Update();
        }

        private EventEntry AddReminder(EventEntry entry, int numMinutes)
        {
            Reminder reminder = new Reminder();
            reminder.Minutes = numMinutes;
            // Setting Reminder replaces any reminder already on the entry before the update is
            // sent.
            entry.Reminder = reminder;

            return (EventEntry)entry.Update();
        }

        private EventEntry AddExtendedProperty(EventEntry entry)
        {
            const string EXT_PROP_KEY =
              "http://www.example.com/schemas/2005#mycal.id";

            ExtendedProperty extProp = new ExtendedProperty();
            extProp.Name = EXT_PROP_KEY;
            extProp.Value = "1234";
            // The property is added to the entry's extension elements, so it is sent with the
            // update below.
            entry.ExtensionElements.Add(extProp);

            return (EventEntry)entry.Update();
        }

        private void RetrieveAcls(CalendarService service)
        {
            // Before retrieving the ACL feed, we need to get the ACL link from
            // the calendar feed.  Let's get our own list of calendars.
            FeedQuery query = new FeedQuery(
              "http://www.google.com/calendar/feeds/default");

            AtomFeed calendarFeed = service.Query(query);

            foreach (AtomEntry entry in calendarFeed.Entries)
            {
                // Fetch the ACL link to the feed.  The feed is a 'feed'
                // with rel="http://schemas.google.com/acl/2007#accessControlList".
                AtomLink link = entry.Links.FindService(
                  "http://schemas.google.com/acl/2007#accessControlList", null);
                // Calendars whose entries carry no ACL link are skipped.
                if (link != null)
                {
                    AclQuery aclQuery = new AclQuery(link.HRef.ToString());
                    AclFeed aclFeed = service.Query(aclQuery);

                    foreach (AclEntry aclEntry in aclFeed.Entries)
                    {
                    }
                }
            }
        }

        private AclEntry AddAccessControl(CalendarService service,
          string aclFeedUri,
          string userEmail,
          AclRole role)
        {
            // Create the entry to insert.
            AclEntry newEntry = new AclEntry();
            // The scope must exist before its Type and Value can be set.
            newEntry.Scope = new AclScope();

            // The scope refers to our friend, whose e-mail address is specified
            // in the userEmail variable.
            newEntry.Scope.Type = "user";
            newEntry.Scope.Value = userEmail;

            // give the user the requested role.
            newEntry.Role = role;

            // Send the request and receive the response:
            Uri SCOPEURI = new Uri("http://www.google.com/calendar/feeds/calendar.owner@mail.example/acl/full");
            // The as cast yields null if the response is not an AclEntry, so callers must check
            // the result.
            AclEntry insertedEntry = service.Insert(SCOPEURI, newEntry) as AclEntry;
            return insertedEntry;
        }

        private AclEntry UpdateEntry(AclEntry entry, AclRole newRole)
        {
            entry.Role = newRole;

            // Returns the server's updated entry, or null if the response is not an AclEntry.
            AclEntry updatedEntry = entry.Update() as AclEntry;
            return updatedEntry;
        }

        private void DeleteEntry(AclEntry entry)
        {
            entry.Delete();
        }

        public GCalendar(String UserName,
                      String UserPassword)
        {
            this.UserName = UserName;
            this.UserPassword = UserPassword;
            service = new CalendarService("YOUR_APPLICATION_NAME");
            // Credentials are handed to the service once here; changing UserName or UserPassword
            // later does not update this service.
            service.setUserCredentials(UserName, UserPassword);
        }

        public void RunSample()
        {
            // Builds a local service that shadows the field, so the stored service is not touched.
            CalendarService service = new CalendarService("YOUR_APPLICATION_NAME");

            service.setUserCredentials(UserName, UserPassword);
        }
    }
}
