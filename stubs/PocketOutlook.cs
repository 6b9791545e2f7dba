// Stand-in for the phone: Microsoft.WindowsMobile.PocketOutlook, the Windows Mobile contact and
// appointment store, which no registry serves. The store lives in memory for the program's life
// and holds only the types and members that the program uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class OutlookSession
    {
        private static readonly ContactFolder contacts = new ContactFolder();
        private static readonly AppointmentFolder appointments = new AppointmentFolder();

        public ContactFolder Contacts
        {
            get { return contacts; }
        }

        public AppointmentFolder Appointments
        {
            get { return appointments; }
        }
    }

    public class ContactFolder
    {
        private readonly ContactCollection items = new ContactCollection(new List<PimItem>(), null);

        public ContactCollection Items
        {
            get { return items; }
        }
    }

    public class AppointmentFolder
    {
        private readonly AppointmentCollection items = new AppointmentCollection(new List<PimItem>(), null);

        public AppointmentCollection Items
        {
            get { return items; }
        }
    }

    /// <summary>
    /// An item of the store. Update has nothing to write, since the store keeps the item itself;
    /// Delete takes it out of the store.
    /// </summary>
    public abstract class PimItem
    {
        internal List<PimItem> store;

        public string Body { get; set; } = "";
        public string Categories { get; set; } = "";

        public void Update()
        {
        }

        public void Delete()
        {
            if (store != null)
            {
                store.Remove(this);
                store = null;
            }
        }
    }

    /// <summary>
    /// A folder's items, or the items that a Restrict matched at that moment: an item added to
    /// the folder later is not in the latter, and a deleted item drops out of both at once.
    /// </summary>
    public abstract class PimItemCollection<T> : IEnumerable<T> where T : PimItem
    {
        private static readonly Regex restriction = new Regex("^\\[Categories\\]\\s*=\\s*\"([^\"]*)\"$");
        private readonly List<PimItem> store;
        private readonly List<T> matched;

        internal PimItemCollection(List<PimItem> store, List<T> matched)
        {
            this.store = store;
            this.matched = matched;
        }

        private IEnumerable<T> live()
        {
            return matched == null ? store.Cast<T>() : matched.Where(store.Contains);
        }

        public int Count
        {
            get { return live().Count(); }
        }

        public T this[int index]
        {
            get { return live().ElementAt(index); }
        }

        public void Add(T item)
        {
            store.Add(item);
            item.store = store;
        }

        public bool Contains(T item)
        {
            return live().Contains(item);
        }

        protected List<PimItem> Store
        {
            get { return store; }
        }

        /// <summary>
        /// Takes the form [Categories]="name" and keeps the items that list that category.
        /// </summary>
        protected List<T> match(string filter)
        {
            Match m = restriction.Match(filter.Trim());
            if (!m.Success)
            {
                throw new ArgumentException("Unsupported restriction: " + filter);
            }
            string category = m.Groups[1].Value;
            return live().Where(i => i.Categories.Split(',').Select(c => c.Trim()).Contains(category)).ToList();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return live().ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ContactCollection : PimItemCollection<Contact>
    {
        internal ContactCollection(List<PimItem> store, List<Contact> matched) : base(store, matched)
        {
        }

        public ContactCollection Restrict(string filter)
        {
            return new ContactCollection(Store, match(filter));
        }
    }

    public class AppointmentCollection : PimItemCollection<Appointment>
    {
        internal AppointmentCollection(List<PimItem> store, List<Appointment> matched) : base(store, matched)
        {
        }

        public AppointmentCollection Restrict(string filter)
        {
            return new AppointmentCollection(Store, match(filter));
        }
    }

    public class Contact : PimItem
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Nickname { get; set; }
        public string Email1Address { get; set; }
        public string Email2Address { get; set; }
        public string Email3Address { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string CompanyTelephoneNumber { get; set; }
        public string HomeFaxNumber { get; set; }
        public string IM1Address { get; set; }
        public string IM2Address { get; set; }
        public string IM3Address { get; set; }
        public string HomeAddressCity { get; set; }
        public string CompanyName { get; set; }
    }

    public class Appointment : PimItem
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Subject { get; set; }
        public string Location { get; set; }
        public int ReminderMinutesBeforeStart { get; set; }
        public RecurrencePattern RecurrencePattern { get; } = new RecurrencePattern();
    }

    /// <summary>
    /// How an appointment repeats; a new one does not.
    /// </summary>
    public class RecurrencePattern
    {
        public RecurrenceType RecurrenceType { get; set; }
    }

    public enum RecurrenceType
    {
        NoRecurrence,
        Daily,
        Weekly,
        Monthly,
        Yearly
    }
}
