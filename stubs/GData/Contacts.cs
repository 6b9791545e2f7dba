// Stand-in for Google.GData.Contacts, the contacts part of the Google Data API client: the
// contacts feed, served from the account file (see Account in Client.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Google.GData.Client;
using Google.GData.Extensions;

namespace Google.GData.Contacts
{
    public class ContactsService : Service
    {
        public ContactsService(string applicationName) : base(applicationName)
        {
        }

        /// <summary>
        /// The account's contacts, cut at max-results.
        /// </summary>
        public ContactsFeed Query(ContactsQuery query)
        {
            XElement account = signIn(query);
            if (query.BaseUri != ContactsQuery.CreateContactsUri("default"))
            {
                throw Account.Fail(query.BaseUri, "(404) Not Found");
            }
            ContactsFeed feed = new ContactsFeed();
            // Of the query only max-results is applied here, 25 when it is absent; the full-text
            // Query and the other parameters are not applied, unlike the real service, which
            // passes them to the server.
            feed.Entries.AddRange(account.Elements("contact").Take(query.maxResults()).Select(c => new ContactEntry(c)));
            return feed;
        }
    }

    public class ContactsQuery : FeedQuery
    {
        public ContactsQuery(string baseUri) : base(baseUri)
        {
        }

        public static string CreateContactsUri(string user)
        {
            return "http://www.google.com/m8/feeds/contacts/" + user + "/full";
        }
    }

    public class ContactsFeed : AtomFeed
    {
    }

    public class ContactEntry : AtomEntry
    {
        private readonly List<EMail> emails = new List<EMail>();
        private readonly List<PhoneNumber> phonenumbers = new List<PhoneNumber>();
        private readonly List<PostalAddress> postalAddresses = new List<PostalAddress>();
        private readonly List<IMAddress> ims = new List<IMAddress>();
        private readonly List<Organization> organizations = new List<Organization>();

        /// <summary>
        /// A contact of the account file: its id and title attributes, and its email, phone,
        /// address, im and organization elements, each with a primary attribute.
        /// </summary>
        internal ContactEntry(XElement c)
        {
            Id = new Uri((string)c.Attribute("id"));
            Title.Text = (string)c.Attribute("title") ?? "";
            foreach (XElement e in c.Elements("email"))
            {
                EMail email = new EMail();
                email.Address = (string)e.Attribute("address");
                email.Rel = (string)e.Attribute("rel");
                email.Primary = Account.Primary(e);
                emails.Add(email);
            }
            foreach (XElement e in c.Elements("phone"))
            {
                PhoneNumber number = new PhoneNumber();
                number.Value = e.Value;
                number.Rel = (string)e.Attribute("rel");
                number.Primary = Account.Primary(e);
                phonenumbers.Add(number);
            }
            foreach (XElement e in c.Elements("address"))
            {
                PostalAddress address = new PostalAddress();
                address.Value = e.Value;
                address.Rel = (string)e.Attribute("rel");
                address.Primary = Account.Primary(e);
                postalAddresses.Add(address);
            }
            foreach (XElement e in c.Elements("im"))
            {
                IMAddress im = new IMAddress();
                im.Address = (string)e.Attribute("address");
                im.Primary = Account.Primary(e);
                ims.Add(im);
            }
            foreach (XElement e in c.Elements("organization"))
            {
                Organization org = new Organization();
                org.Name = (string)e.Attribute("name");
                org.Primary = Account.Primary(e);
                organizations.Add(org);
            }
        }

        public List<EMail> Emails
        {
            get { return emails; }
        }

        public List<PhoneNumber> Phonenumbers
        {
            get { return phonenumbers; }
        }

        public List<PostalAddress> PostalAddresses
        {
            get { return postalAddresses; }
        }

        public List<IMAddress> IMs
        {
            get { return ims; }
        }

        public List<Organization> Organizations
        {
            get { return organizations; }
        }
    }
}
