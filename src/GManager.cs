/*
 * Links the Google calendar and contacts feeds to the device's Pocket Outlook store. A single
 * shared instance, built from a Config, owns a GCalendar for event queries and a ContactsService
 * for contacts, and it opens the Outlook session on first use. Events and contacts become Outlook
 * appointments and contacts tagged with the GoogleImported category, with the Google id written at
 * the end of each Body. Later imports use that tag and suffix to find an earlier copy to update,
 * and the delete methods use the tag to find what to remove.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Google.GData.Client;
using Google.GData.Calendar;
using Google.GData.Extensions;

using Google.GData.Contacts;
using Microsoft.WindowsMobile.PocketOutlook;

namespace GSync
{
    class GManager
    {
        public const String appService = "SybeVia-GSync-01";
        /// <summary>
        /// Result codes returned by importContact and importGCal.
        /// </summary>
        public const int INSERT_EVENT = 1;
	    public const int EDITED_EVENT = 2;
	    public const int DELETED_EVENT = 3;

 
        private ArrayList contacts = new ArrayList();
        private Config config;
	    private ContactsService contactService;
        private GCalendar gcal;
        private String extraParam = "";
        /// <summary>
        /// volatile so the double-checked test in getInstance sees a fully built instance.
        /// </summary>
        private static volatile GManager instance = null;
        private static object syncRoot = new object();
        private OutlookSession outlookSession;

        /// <summary>
        /// Replacing the config rebuilds the GCalendar with the new credential; unlike the
        /// constructor, it does not add the default calendar to it.
        /// </summary>
        internal Config Config
        {
            get { return config; }
            set
            {
                config = value;
                gcal = new GCalendar(config.Credential.UserName, config.Credential.Password);
            }
        }

        public ArrayList Contacts
        {
            get { return contacts; }
            set { contacts = value; }
        }
        /// <summary>
        /// Private: instances come only from getInstance. Config.Credential must be non-null.
        /// </summary>
        private GManager(Config  config)
        {
            this.config = config;
            gcal = new GCalendar(this.Config.Credential.UserName, this.Config.Credential.Password);
            addDefaultCal();
            contactService = new ContactsService(appService);
        }

        /// <summary>
        /// Creates the session on the first call and reuses it. A failure is rethrown and leaves
        /// the field null, so the next call tries again.
        /// </summary>
        public OutlookSession getOutlookSession() 
        {
            // If the Pocket Outlook session cannot be created the error is passed on to the caller.
            try {
            if (outlookSession == null) 
            {
                outlookSession = new OutlookSession();                     
            }
            } catch (Exception ex) {
                throw;
            }
            return outlookSession;
        }

        /// <summary>
        /// Double-checked locking takes the lock only while no instance exists. Only the first call
        /// uses the config argument; later calls return the existing instance and ignore it, and
        /// the Config setter is the way to change it.
        /// </summary>
        public static GManager getInstance(Config config)
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {

                        instance = new GManager(config);
                        
                    }
                }
            }
            return instance;
        }


        /// <summary>
        /// Hands the saved default calendar to gcal when both its name and feed URI are known.
        /// </summary>
        private void addDefaultCal()
        {
            if (config.getDefaultCalItem() != null)
            {
                gcal.addCalendario(config.getDefaultCalItem());
            }        
        }
    
        public ICollection RetriveUserCalendars()
        {
            return gcal.RetriveUserCalendars();
        }

        public ArrayList GetAllEvents(String itemName)
        {
            return gcal.GetAllEventsByName(itemName,extraQuery(),config.TextFilter);
        }
	    public String getFeedURI(String gcalName) {	
		    return gcal.getFeedURI(gcalName);
	    }

        public ArrayList GetAllEventsByFeed(String FeedUriN)
        {         
            return gcal.GetAllEvents(FeedUriN, extraQuery(), config.TextFilter);
        }

	    public void setExtraParam(String extra) 
        {
		    extraParam = extra;
	    }

	    /// <summary>
	    /// Reads Config.Query on each call, so a changed query or MaxResults applies to the next
	    /// event request.
	    /// </summary>
	    private String extraQuery() 
        {
            return Config.Query;
            
        }

	    public EventEntry getEventEntry(String eventId) {	
            return gcal.getEventEntry(eventId);
	    }
      
	    /// <summary>
	    /// Builds a labelled summary from the localized resources, one CRLF-ended line per item:
	    /// the title, the body if non-empty, the start and end of the first time pair or else a
	    /// fixed line, the recurrence text, and one line per location.
	    /// </summary>
	    public String getEventEntryToString(String eventId) 
	    {
            EventEntry eventEntry = gcal.getEventEntry(eventId);
		    String entry = Properties.Resources.LABEL_TITLE+":" + eventEntry.Title.Text + "\r\n";
		   if (eventEntry.Summary.Text != null && eventEntry.Summary.Text.Length > 0 ) {
			    entry = entry  + Properties.Resources.LABEL_BODY+":" + eventEntry.Summary.Text + "\r\n";
		   }		   
		   if (eventEntry.Times.Count  > 0) {
			   entry = entry +  Properties.Resources.LABEL_START+":" + eventEntry.Times[0].StartTime + "\r\n" 
                            +  Properties.Resources.LABEL_END+":" +eventEntry.Times[0].EndTime + "\r\n";
		   } 
		   else 
		   {
			   entry = entry +"Tutto il giorno\r\n";
		   }

		   if (eventEntry.Recurrence != null && eventEntry.Recurrence.Value != null) {
			   entry = entry + Properties.Resources.LABEL_RECURENT + ":" + eventEntry.Recurrence.Value + "\r\n";
		   }
		
		   if (eventEntry.Locations != null && eventEntry.Locations.Count > 0 ) {
			   foreach(	Where loc in	eventEntry.Locations ) {
				   entry = entry + Properties.Resources.LABEL_WHERE + ": " + loc.ValueString + "\r\n";
			   }
		   }
           return entry;
	    }

	    /// <summary>
	    /// Cuts the id at its last "--(", so "Party--(x)" gives "Party". Without that marker
	    /// LastIndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
	    /// </summary>
	    public String getEventNameByEventId(String eventId) {
		    int index = eventId.LastIndexOf("--(");
		    return eventId.Substring(0, index);
	    }

        /// <summary>
        /// Cached device contacts tagged GoogleImported, filled on first need and refreshed by
        /// importContacts and deleteContact.
        /// </summary>
        private ContactCollection contactAlredyAdded;

        public void setAlredyAdded()
        {
		    contactAlredyAdded = getOutlookSession().Contacts.Items.Restrict("[Categories]=\"GoogleImported\"");         
        }

	    /// <summary>
	    /// The new contact is built first so that its Body, the Google id URI, can be matched
	    /// against the ends of the cached contacts' bodies. On a match the listed fields are copied
	    /// onto the existing contact, its other fields are kept, and EDITED_EVENT is returned;
	    /// otherwise the new contact is added.
	    /// </summary>
	    public int  importContact(GItem contact)
        {
		    Contact newOlItem = new Contact();
            if( contactAlredyAdded == null) {
                setAlredyAdded();
            }

            creaOLCItem(contact.Contact, newOlItem);      
            foreach( Contact it  in   contactAlredyAdded) {
                if (it != null && it.Body.ToString().EndsWith(newOlItem.Body))
                {    
                    it.Nickname = newOlItem.Nickname;
                    it.FirstName = newOlItem.FirstName;
                    it.LastName = newOlItem.LastName;
                    it.Email1Address = newOlItem.Email1Address;
                    it.Email2Address = newOlItem.Email2Address;
                    it.Email3Address = newOlItem.Email3Address;
                    it.HomeTelephoneNumber = newOlItem.HomeTelephoneNumber;
                    it.Home2TelephoneNumber = newOlItem.Home2TelephoneNumber;
                    it.CarTelephoneNumber = newOlItem.CarTelephoneNumber;
                    it.MobileTelephoneNumber = newOlItem.MobileTelephoneNumber;
                    it.CompanyTelephoneNumber = newOlItem.CompanyTelephoneNumber;
                    it.HomeFaxNumber = newOlItem.HomeFaxNumber;
                    it.IM1Address = newOlItem.IM1Address;
                    it.IM2Address = newOlItem.IM2Address;
                    it.IM3Address = newOlItem.IM3Address;
                    it.HomeAddressCity = newOlItem.HomeAddressCity;
                    it.CompanyName = newOlItem.CompanyName;
                    it.Update();
                    return EDITED_EVENT;
                }
            }
            getOutlookSession().Contacts.Items.Add(newOlItem);
            newOlItem.Update();
            return INSERT_EVENT;
        }

        /// <summary>
        /// Unlike importContact, this only adds: a contact whose id already ends an imported Body
        /// is skipped, not updated. The cache is refreshed first so that contacts added or deleted
        /// since the last call are seen.
        /// </summary>
        public void importContacts()
        {                          
            // Retrieve the contacts feed.
            contactService.setUserCredentials(config.Credential.UserName, config.Credential.Password);
            ContactsQuery query = new ContactsQuery(ContactsQuery.CreateContactsUri("default"));

            // Asks for up to 9999 contacts in the one feed request.
            query.ExtraParameters += "max-results=9999";

            try 
            {           
                ContactsFeed resultFeed = contactService.Query(query);


			  // Iterate through all of the entries in the feed.
                // An earlier copy is found by the Google id at the end of Body, as in importContact.
                setAlredyAdded();
                foreach (ContactEntry contactEntry in resultFeed.Entries)
                {
				    Console.WriteLine(contactEntry.Title.Text);

                    Contact sfItem = new Contact();
                    creaOLCItem(contactEntry,sfItem);
                    bool alredyAdded = false;
                    // The OR keeps the result true once any match is found, though the loop still
                    // visits every cached contact.
                    foreach (Contact it in contactAlredyAdded) {
                        alredyAdded = alredyAdded || it.Body.EndsWith(sfItem.Body);
                    }
                    if (!alredyAdded) {
					    getOutlookSession().Contacts.Items.Add(sfItem);
    				    sfItem.Update();
                    }
                }                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

	    /// <summary>
	    /// Refills Contacts with one GItem per titled entry, judging duplicates by GItem's own
	    /// equality. The list is cleared only after the query succeeds, so a failed query leaves
	    /// the earlier list.
	    /// </summary>
	    public void retriveContacts()
        {                          
            // Retrieve the contacts feed.
            contactService.setUserCredentials(config.Credential.UserName, config.Credential.Password);
            ContactsQuery query = new ContactsQuery(ContactsQuery.CreateContactsUri("default"));
            query.ExtraParameters += "max-results=9999";            

            try 
            {           
                ContactsFeed resultFeed = contactService.Query(query);

			    // Iterate through all of the entries in the feed.
			    contacts.Clear();
				GItem gItem;
                foreach (ContactEntry contactEntry in resultFeed.Entries)
                {
				    Console.WriteLine(contactEntry.Title.Text);

				    // Entries with an empty title are left out.
				    if (contactEntry.Title.Text.Length > 0) {
                        gItem = new GItem();
							gItem.Contact = contactEntry;
                            gItem.Title = contactEntry.Title.Text.ToString();
						    if (!contacts.Contains(gItem)) 
						    {
							    contacts.Add(gItem);
						    }
					    }                
               }                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills the given Outlook contact in place and returns it.
        /// </summary>
        public Contact creaOLCItem(ContactEntry googleC, Contact outlook)
        {
		    // Splits on single spaces: "A" sets FirstName A, "A B" sets A and B, and "A B C" gives
		    // FirstName A and LastName "B C". Four or more parts set no name, and consecutive
		    // spaces yield empty parts that change the count.
		    String[] names = googleC.Title.Text.Split(" ".ToCharArray());
		    if (names != null) {
			    int i = names.Length;
			    switch(i) {
				    case 1: 
					    outlook.FirstName = names[0];
					    break;                  
				    case 2: 
					    outlook.LastName = names[1];
					    outlook.FirstName = names[0];
					    break;
				    case 3: 
					    outlook.LastName = names[1] +" "+names[2];
					    outlook.FirstName = names[0];
					    break;
				    default:
					    break;
			    }
		    } 
		    else
		    {
			    outlook.FirstName = googleC.Title.Text;
            }


		    // The primary address goes to Email1, and its text before '@' becomes Nickname. Home
		    // goes to Email2 and work to Email3, and any other kind reaches Email3 only when the
		    // contact has exactly three addresses. A later address overwrites an earlier one in
		    // the same slot.
		    foreach (EMail email in googleC.Emails)
            {
			    if (email != null && email.Address != null) {
				    if  (email.Primary) 
				    {
					    outlook.Email1Address = email.Address.ToString();
					    String[] mailNick = email.Address.ToString().Split("@".ToCharArray());
					    outlook.Nickname = mailNick != null && mailNick.Length > 0 ? mailNick[0]:  googleC.Title.Text;                          
				    } 
				    else  if (email.Rel == "http://schemas.google.com/g/2005#home") 
				    {
					    outlook.Email2Address = email.Address.ToString();
				    }
				    else if (email.Rel == "http://schemas.google.com/g/2005#work") 
				    {
					    outlook.Email3Address = email.Address.ToString();
				    }				
				    else if (googleC.Emails.Count == 3) {
					    outlook.Email3Address = email.Address.ToString();
				    }
			    }
            }

            // Phones are placed by their rel, with home numbers split by the Primary flag. Kinds
            // not listed are dropped, and a later number overwrites an earlier one of the same
            // kind.
            foreach (PhoneNumber number in googleC.Phonenumbers)
            {
			    if (number != null && number.Value != null) {
				    if (number.Rel == "http://schemas.google.com/g/2005#mobile") 
				    {
					    outlook.MobileTelephoneNumber = number.Value.ToString();                   
				    }	
				    else if (number.Rel == "http://schemas.google.com/g/2005#home" &&  number.Primary) 
				    {
					    outlook.HomeTelephoneNumber = number.Value.ToString();                     
				    }
				    else if (number.Rel == "http://schemas.google.com/g/2005#home" &&  !number.Primary) 
				    {
					    outlook.Home2TelephoneNumber = number.Value.ToString();                     
				    }
				    else if (number.Rel == "http://schemas.google.com/g/2005#car") 
				    {
					    outlook.CarTelephoneNumber = number.Value.ToString();                     
				    }
			  	    else if (number.Rel == "http://schemas.google.com/g/2005#work") 
				    {
					    outlook.CompanyTelephoneNumber = number.Value.ToString();                   
				    }
				    else if (number.Rel == "http://schemas.google.com/g/2005#home_fax") 
				    {
					    outlook.HomeFaxNumber = number.Value.ToString();                     
				    }
			    }
            }

            int addressNum = googleC.PostalAddresses.Count;
		    // The whole address text goes into HomeAddressCity. A primary home address always
		    // takes it, and any other address takes it only while it is empty, so the first
		    // address wins unless a primary home one follows.
		    foreach (PostalAddress address in googleC.PostalAddresses)
            {
			    if (address != null && address.Value != null) {
				    if (address.Rel == "http://schemas.google.com/g/2005#home")	{
					    if (address.Primary || addressNum == 0) {
                            outlook.HomeAddressCity = address.Value;
						    continue;
					    }
				    }

				    if (outlook.HomeAddressCity == null || outlook.HomeAddressCity.Length == 0 ) {
					    outlook.HomeAddressCity = address.Value;
				    }
                }
            }

            foreach (IMAddress im in googleC.IMs)
            {
			    if (im != null && im.Address != null) {
				    // A primary IM always takes slot 1, replacing what was there. Others fill the
				    // first empty slot of 1 to 3, and any beyond three are dropped.
				    if (im.Primary || outlook.IM1Address == null || outlook.IM1Address.Length == 0) {
					    outlook.IM1Address = im.Address.ToString();
				    } else if (outlook.IM2Address == null || outlook.IM2Address.Length == 0) {
					    outlook.IM2Address = im.Address.ToString();                  
				    } else if (outlook.IM3Address == null || outlook.IM3Address.Length == 0) {
					    outlook.IM3Address = im.Address.ToString();                  
				    }
			    }
            }

            foreach (Organization org in googleC.Organizations)
            {
			    if (org != null && org.Name != null) {
				    // A primary organization wins; otherwise the first named one is kept.
				    if (org.Primary) {
					    outlook.CompanyName = org.Name;
				    } else if (outlook.CompanyName == null || outlook.CompanyName.Length == 0) {
					    outlook.CompanyName = org.Name;
				    }
			    }
            }
            // The Google id URI is the identity key: importContact and importContacts match
            // earlier copies by a Body ending with it, and the category lets Restrict find all
            // imported items.
            outlook.Body = googleC.Id.AbsoluteUri.ToString();

		    outlook.Categories = "GoogleImported";
            return outlook;

        }





	    //Put the event entry in, updating an already imported copy if there is one
	    public int importGCal(String idValue) {
		    // The new appointment is built first; its Body ends with the event id, the suffix
		    // searched for among earlier imports.
		    EventEntry googleApp = gcal.getEventEntry(idValue);
            Appointment sfItem = new Appointment();
            sfItem = createOLAItem(sfItem, googleApp);
            //Check for a duplicate
            AppointmentCollection sfItems = getOutlookSession().Appointments.Items.Restrict("[Categories]=\"GoogleImported\"");

            foreach(Appointment appoint in sfItems) 
            {
			    if ( appoint.Body.EndsWith(googleApp.EventId.ToString( ))) {
                    appoint.Start = sfItem.Start;
                    appoint.End = sfItem.End;
                    appoint.Body = sfItem.Body;
                    appoint.Subject = sfItem.Subject;
                    appoint.Location = sfItem.Location;
                    // Only these fields are copied onto the existing appointment; its reminder and
                    // other device-side values stay.
                    appoint.RecurrencePattern.RecurrenceType = sfItem.RecurrencePattern.RecurrenceType;
                    appoint.Update();
				    return EDITED_EVENT;
                }
            }
            getOutlookSession().Appointments.Items.Add(sfItem);
            sfItem.Update();
            return INSERT_EVENT;
        }
	


	    //Remove all Google synchronized calendar items from the device
        public int removeAppoint()
        {
		    int numDeleted = 0;
            // Errors are swallowed, and the return value counts the deletions made before any
            // failure.
            try
            {
			    AppointmentCollection sfItemList = getOutlookSession().Appointments.Items.Restrict("[Categories]=\"GoogleImported\"");
                // Count is read once and item 0 is taken on each pass, so the loop relies on each
                // Delete dropping that item from the restricted collection.
                int ItemCount = sfItemList.Count;
			    for(int i = 0; i < ItemCount; i++) {
				    Appointment sfItem = sfItemList[0];
                    sfItem.Delete();
				    numDeleted++;
                }
            }
            catch (Exception ex)
            {
            }		
            return numDeleted;
        }

        public int deleteContact()
        {
		    int numDeleted = 0;
            if( contactAlredyAdded == null) {
                setAlredyAdded();
            }

            try
            {
			    ContactCollection sfItemList = getOutlookSession().Contacts.Items.Restrict("[Categories]=\"GoogleImported\"");
                int ItemCount = sfItemList.Count;
			    for(int i = 0; i < ItemCount; i++) {
				    Contact sfItem = sfItemList[0];
                    sfItem.Delete();
				    numDeleted++;
                }
            }
            catch (Exception ex)
            {
            }	

            // Refreshes the cache so that later imports don't match against deleted contacts.
            setAlredyAdded();
            return numDeleted;
        }

	    //Convert an event in Google to an event in Outlook Appoint)
        public Appointment createOLAItem(Appointment outlook, EventEntry google)
        {
		    // Tagged first so that the GoogleImported restrictions used elsewhere find the item.
		    outlook.Categories =  "GoogleImported" ;
		    if (google.Times.Count  > 0) {
                    // When times are present, the first pair is marked UTC without shifting its
                    // clock value.
                    DateTime st = DateTime.SpecifyKind(google.Times[0].StartTime,DateTimeKind.Utc);
                    DateTime end = DateTime.SpecifyKind(google.Times[0].EndTime,DateTimeKind.Utc);
                    outlook.Start = st;
                    outlook.End = end;
		    } 
		    else if (google.Recurrence != null) {
			    // The recurrence is iCalendar text; the lines before a time zone block (BEGIN:) are
			    // the event's own: its first occurrence (DTSTART, DTEND) and its rule (RRULE).
			    foreach (String line in google.Recurrence.Value.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)) {
				    if (line.StartsWith("BEGIN:")) {
					    break;
				    }
				    // Keeps the text after the last colon, so "DTSTART;VALUE=DATE:20070315"
				    // reduces to "20070315".
				    String value = line.Substring(line.LastIndexOf(':') + 1);
				    if (line.StartsWith("DTSTART")) {
					    outlook.Start = icalTime(value);
				    } else if (line.StartsWith("DTEND")) {
					    outlook.End = icalTime(value);
				    } else if (line.StartsWith("RRULE")) {
					    // A frequency that the phone has no pattern for (HOURLY and finer) is left out.
					    RecurrenceType type;
					    foreach (String part in value.Split(';')) {
						    // TryParse, ignoring case, maps the FREQ value onto the RecurrenceType
						    // member of the same name. A value with no such member leaves the
						    // pattern unchanged.
						    if (part.StartsWith("FREQ=") && Enum.TryParse(part.Substring(5), true, out type)) {
							    outlook.RecurrencePattern.RecurrenceType = type;
						    }
					    }
				    }
			    }
            }
		
		
            outlook.Subject = google.Title.Text;
            // The event id goes last, after a blank line, so importGCal can find this item again
            // with EndsWith.
            outlook.Body = google.Summary.Text + "\n\n"+google.EventId.ToString();


		    // Only an alert reminder is carried over.
		    if (google.Reminder != null && google.Reminder.Method.ToString().Equals("alert") ) {
			    outlook.ReminderMinutesBeforeStart = google.Reminder.Minutes;
		    }

		    if (google.Locations != null && google.Locations.Count > 0) {
			    // With several locations, the last one is kept.
			    foreach(Where loc in google.Locations ) {
				    outlook.Location = loc.ValueString;
			    }
		    }

            return outlook;
        }

        // An iCalendar date ("20070315") or time ("20070315T090000", in UTC with a final Z).
        private DateTime icalTime(String value)
        {
            // The Z is removed before parsing, and without it the result keeps an unspecified
            // kind. "20070315T090000Z" gives 09:00 UTC on that date, and a date alone gives
            // midnight. Any other form throws FormatException, which passes up through
            // createOLAItem and importGCal.
            DateTime time = DateTime.ParseExact(value.TrimEnd('Z'), new String[] { "yyyyMMdd", "yyyyMMdd'T'HHmmss" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
            return value.EndsWith("Z") ? DateTime.SpecifyKind(time, DateTimeKind.Utc) : time;
        }

    }

}
