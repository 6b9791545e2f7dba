/*
 * Sets up a fake account for each test and tears it down afterwards. The constructor writes an XML
 * account (calendars with events, and contacts with emails, phones, addresses, IMs and
 * organizations) to a temp file. It publishes that file's path through the GDATA_ACCOUNT
 * environment variable and records the registry's current "user" value. Dispose deletes the file,
 * removes the per-user registry subkey and restores or clears "user". The environment variable and
 * registry values are shared by the whole process and user, so the assembly attribute runs tests
 * one at a time to keep them from overlapping.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GSync.Tests
{
    /// <summary>
    /// Writes the account file that the Google Data stand-in serves, points GDATA_ACCOUNT at it,
    /// and puts back the registry's default user when a test is done.
    /// </summary>
    public class TestAccount : IDisposable
    {
        public const string USER = "tester@example.com";
        public const string PASSWORD = "s3cret";
        /// <summary>
        /// Feed URL of the first calendar; it embeds USER with its '@' percent-encoded as %40.
        /// </summary>
        public const string HOME_FEED = "http://www.google.com/calendar/feeds/tester%40example.com/private/full";
        /// <summary>
        /// Prefix that Item puts before each short rel name, so "home" is written as REL + "home".
        /// </summary>
        public const string REL = "http://schemas.google.com/g/2005#";

        /// <summary>
        /// GetTempFileName already creates an empty file here; the constructor's Save overwrites it
        /// and Dispose deletes it.
        /// </summary>
        private readonly string path = Path.GetTempFileName();
        /// <summary>
        /// Null when the settings key or its "user" value was absent; Dispose then deletes "user"
        /// instead of restoring it.
        /// </summary>
        private readonly object previousUser;

        public TestAccount()
        {
            // Event times are offset from now: e1 and e4 start 10 and 5 days ahead and e3 30 days
            // back. e2 has no start and relies on its recurrence rule.
            DateTime now = DateTime.Now;
            XElement account = new XElement("account", new XAttribute("user", USER), new XAttribute("password", PASSWORD),
                new XElement("calendar", new XAttribute("title", "Casa"), new XAttribute("feed", HOME_FEED),
                    Event("e1", "Riunione", "bilancio", now.AddDays(10), "2026-01-03", new XElement("where", "Sala A"),
                        new XElement("reminder", new XAttribute("minutes", 15), new XAttribute("method", "alert"))),
                    Event("e2", "Compleanno", "", null, "2026-01-01", new XElement("recurrence", "RRULE:FREQ=YEARLY\nDTSTART;VALUE=DATE:20070315\nDTEND;VALUE=DATE:20070316")),
                    Event("e3", "Passato", "", now.AddDays(-30), "2026-01-02"),
                    Event("e4", "Cena", "con amici", now.AddDays(5), "2026-01-04", new XElement("where", "Trattoria"),
                        new XElement("reminder", new XAttribute("minutes", 10), new XAttribute("method", "email")))),
                new XElement("calendar", new XAttribute("title", "Lavoro"), new XAttribute("feed", "http://www.google.com/calendar/feeds/work/private/full")),
                new XElement("contact", new XAttribute("id", "http://www.google.com/m8/feeds/contacts/tester/base/1"), new XAttribute("title", "Mario Rossi"),
                    Item("email", "address", "mario@example.com", "other", true),
                    Item("email", "address", "mario@home.example.com", "home", false),
                    Item("email", "address", "mario@work.example.com", "work", false),
                    Item("phone", null, "333", "mobile", false),
                    Item("phone", null, "02-1", "home", true),
                    Item("phone", null, "02-2", "home", false),
                    Item("phone", null, "347", "car", false),
                    Item("phone", null, "02-3", "work", false),
                    Item("phone", null, "02-4", "home_fax", false),
                    Item("address", null, "Corso Italia 5", "work", false),
                    Item("address", null, "Via Roma 1", "home", true),
                    Item("im", "address", "im1", null, false),
                    Item("im", "address", "im-primary", null, true),
                    Item("im", "address", "im3", null, false),
                    Item("organization", "name", "Studio", null, false),
                    Item("organization", "name", "Rossi Srl", null, true)),
                new XElement("contact", new XAttribute("id", "http://www.google.com/m8/feeds/contacts/tester/base/2"), new XAttribute("title", "Anna Maria Bianchi"),
                    Item("address", null, "Piazza Navona 3", "other", false)));
            account.Save(path);
            Environment.SetEnvironmentVariable("GDATA_ACCOUNT", path);
            // Read-only open, which returns null when the key does not exist yet; that case leaves
            // previousUser null.
            RegistryKey settings = Registry.CurrentUser.OpenSubKey(Config.CONFIG_PATH);
            previousUser = settings == null ? null : settings.GetValue("user");
        }

        /// <summary>
        /// Adds start and end only when start is given, with end one hour later in the sortable "s"
        /// format. For example, a start of 09:00 gives an end of 10:00 on the same day.
        /// </summary>
        private static XElement Event(string id, string title, string summary, DateTime? start, string updated, params XElement[] content)
        {
            XElement e = new XElement("event", new XAttribute("id", id), new XAttribute("title", title),
                new XAttribute("summary", summary), new XAttribute("updated", updated), content);
            if (start != null)
            {
                e.Add(new XAttribute("start", start.Value.ToString("s")), new XAttribute("end", start.Value.AddHours(1).ToString("s")));
            }
            return e;
        }

        private static XElement Item(string name, string valueAttribute, string value, string rel, bool primary)
        {
            // With no valueAttribute the value becomes the element's text (as for phones and
            // addresses); otherwise it goes into that attribute.
            XElement e = valueAttribute == null ? new XElement(name, value) : new XElement(name, new XAttribute(valueAttribute, value));
            if (rel != null)
            {
                e.Add(new XAttribute("rel", REL + rel));
            }
            // Written on every item, so non-primary entries carry "false" rather than no
            // attribute.
            e.Add(new XAttribute("primary", primary));
            return e;
        }

        /// <summary>
        /// A config signed in as the given user, handed to the one GManager as Main's login does.
        /// </summary>
        internal static GManager Manager(string user, string password)
        {
            Config config = new Config();
            config.Credential = new Credential();
            config.Credential.UserName = user;
            config.Credential.Password = password;
            GManager manager = GManager.getInstance(config);
            // Assigning Config after getInstance leaves the returned manager holding this config,
            // whatever getInstance did with the one passed in.
            manager.Config = config;
            return manager;
        }

        public void Dispose()
        {
            File.Delete(path);
            // CreateSubKey opens the key writable and creates it if missing, so cleanup also works
            // when the constructor found no key.
            RegistryKey settings = Registry.CurrentUser.CreateSubKey(Config.CONFIG_PATH);
            // Per-user data lives under a subkey named by USER's hash code; passing false means an
            // absent subkey is not an error.
            settings.DeleteSubKeyTree(USER.GetHashCode().ToString(), false);
            if (previousUser != null)
            {
                settings.SetValue("user", previousUser);
            }
            else
            {
                // False makes deleting an absent value a no-op.
                settings.DeleteValue("user", false);
            }
        }
    }
}
