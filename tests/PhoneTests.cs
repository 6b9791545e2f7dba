using System;
using System.Linq;
using Microsoft.WindowsMobile.PocketOutlook;
using Xunit;

namespace GSync.Tests
{
    public class PhoneTests
    {
        private const string IMPORTED = "[Categories]=\"GoogleImported\"";

        private static GManager SignedIn()
        {
            GManager manager = TestAccount.Manager(TestAccount.USER, TestAccount.PASSWORD);
            manager.RetriveUserCalendars();
            manager.removeAppoint();
            manager.deleteContact();
            return manager;
        }

        private static AppointmentCollection Appointments(GManager manager)
        {
            // Restrict gives the items that match at that moment, so items imported later are not
            // in it; the tests call this anew after each change.
            return manager.getOutlookSession().Appointments.Items.Restrict(IMPORTED);
        }

        private static ContactCollection Contacts(GManager manager)
        {
            return manager.getOutlookSession().Contacts.Items.Restrict(IMPORTED);
        }

        [Fact]
        public void ImportsTheEventsOfACalendarAndEditsThemTheSecondTime()
        {
            using (new TestAccount())
            {
                GManager manager = SignedIn();
                string[] ids = manager.GetAllEvents("Casa").Cast<GItem>().Select(i => i.Id).ToArray();
                Assert.All(ids, id => Assert.Equal(GManager.INSERT_EVENT, manager.importGCal(id)));
                // A second import of the same id edits the appointment instead of adding another,
                // so three events give three appointments, not six.
                Assert.All(ids, id => Assert.Equal(GManager.EDITED_EVENT, manager.importGCal(id)));
                Assert.Equal(3, Appointments(manager).Count);
                Appointment meeting = Appointments(manager).Single(a => a.Subject == "Riunione");
                // The body is the event's note, a blank line, then e1, the bracketed part of the
                // id Riunione--(e1).
                Assert.Equal("bilancio\n\ne1", meeting.Body);
                Assert.Equal("Sala A", meeting.Location);
                Assert.Equal(15, meeting.ReminderMinutesBeforeStart);
                Assert.Equal(DateTimeKind.Utc, meeting.Start.Kind);
                // Cena gives 0 reminder minutes, where Riunione gives 15.
                Assert.Equal(0, Appointments(manager).Single(a => a.Subject == "Cena").ReminderMinutesBeforeStart);
                // A recurring event starts on its first occurrence and keeps its rule.
                Appointment birthday = Appointments(manager).Single(a => a.Subject == "Compleanno");
                // An all-day event on 2007-03-15, so it ends at midnight the next day.
                Assert.Equal(new[] { new DateTime(2007, 3, 15), new DateTime(2007, 3, 16) }, new[] { birthday.Start, birthday.End });
                Assert.Equal(RecurrenceType.Yearly, birthday.RecurrencePattern.RecurrenceType);
                Assert.Equal(RecurrenceType.NoRecurrence, meeting.RecurrencePattern.RecurrenceType);
            }
        }

        [Fact]
        public void RemovesTheImportedAppointmentsOnly()
        {
            using (new TestAccount())
            {
                GManager manager = SignedIn();
                manager.GetAllEvents("Casa");
                manager.importGCal("Cena--(e4)");
                Appointment own = new Appointment();
                // An appointment of the phone's own, with no category, must survive removeAppoint,
                // which reports one removal, the imported Cena.
                manager.getOutlookSession().Appointments.Items.Add(own);
                Assert.Equal(1, manager.removeAppoint());
                Assert.Equal(0, Appointments(manager).Count);
                Assert.True(manager.getOutlookSession().Appointments.Items.Contains(own));
                // Deleted by hand so that it does not stay in the static store for the other
                // tests.
                own.Delete();
            }
        }

        [Fact]
        public void ImportsTheContactsAndEditsThemTheSecondTime()
        {
            using (new TestAccount())
            {
                GManager manager = SignedIn();
                manager.retriveContacts();
                foreach (GItem contact in manager.Contacts)
                {
                    Assert.Equal(GManager.INSERT_EVENT, manager.importContact(contact));
                }
                // Called between the two passes; after it the same contacts are reported as edited
                // rather than inserted.
                manager.setAlredyAdded();
                foreach (GItem contact in manager.Contacts)
                {
                    Assert.Equal(GManager.EDITED_EVENT, manager.importContact(contact));
                }
                // The bulk import after the single ones still leaves two contacts, one for each
                // Google contact.
                manager.importContacts();
                Assert.Equal(2, Contacts(manager).Count);
                Assert.Equal(2, manager.deleteContact());
                Assert.Equal(0, Contacts(manager).Count);
            }
        }

        [Fact]
        public void MapsAGoogleContactOntoThePhone()
        {
            using (new TestAccount())
            {
                GManager manager = SignedIn();
                manager.retriveContacts();
                GItem[] people = manager.Contacts.Cast<GItem>().ToArray();
                // Fills a fresh Contact and returns it; the first person in the feed is Mario
                // Rossi.
                Contact mario = manager.creaOLCItem(people[0].Contact, new Contact());
                Assert.Equal(new[] { "Mario", "Rossi", "mario" }, new[] { mario.FirstName, mario.LastName, mario.Nickname });
                Assert.Equal(new[] { "mario@example.com", "mario@home.example.com", "mario@work.example.com" },
                    new[] { mario.Email1Address, mario.Email2Address, mario.Email3Address });
                // Expected values in order: the mobile, home, second home, car, company and home
                // fax numbers.
                Assert.Equal(new[] { "333", "02-1", "02-2", "347", "02-3", "02-4" },
                    new[] { mario.MobileTelephoneNumber, mario.HomeTelephoneNumber, mario.Home2TelephoneNumber,
                        mario.CarTelephoneNumber, mario.CompanyTelephoneNumber, mario.HomeFaxNumber });
                Assert.Equal("Via Roma 1", mario.HomeAddressCity);
                // The primary IM goes in the first slot, the other one in the second, and the
                // third slot stays null when there is no third.
                Assert.Equal(new[] { "im-primary", "im3", null }, new[] { mario.IM1Address, mario.IM2Address, mario.IM3Address });
                Assert.Equal("Rossi Srl", mario.CompanyName);
                // The body holds a link of the contact, not a note.
                Assert.Equal("http://www.google.com/m8/feeds/contacts/tester/base/1", mario.Body);
                Assert.Equal("GoogleImported", mario.Categories);
                Contact anna = manager.creaOLCItem(people[1].Contact, new Contact());
                // The title is split at its first space: "Anna Maria Bianchi" gives the first name
                // Anna and the last name Maria Bianchi.
                Assert.Equal(new[] { "Anna", "Maria Bianchi", "Piazza Navona 3" }, new[] { anna.FirstName, anna.LastName, anna.HomeAddressCity });
            }
        }
    }
}
