/*
 * Drives GManager against the account file of a TestAccount: signing in, listing calendars,
 * opening a calendar's events, showing one event, listing contacts, refusing a wrong password and
 * filtering events by query. Event items carry ids of the form title--(id), which Titles cuts back
 * to the title so results can be compared by name. SignedIn lists the calendars first, and most
 * tests then open the calendar Casa by its title.
 */
using System;
using System.Collections;
using System.Linq;
using Xunit;

namespace GSync.Tests
{
    public class GoogleAccountTests
    {
        /// <summary>
        /// Cuts each id at its first "--(", so "Riunione--(e1)" gives "Riunione"; an id without
        /// that marker makes Substring throw, since IndexOf then gives -1.
        /// </summary>
        private static string[] Titles(ArrayList items)
        {
            return items.Cast<GItem>().Select(i => i.Id.Substring(0, i.Id.IndexOf("--("))).ToArray();
        }

        private static GManager SignedIn()
        {
            GManager manager = TestAccount.Manager(TestAccount.USER, TestAccount.PASSWORD);
            manager.RetriveUserCalendars();
            return manager;
        }

        [Fact]
        public void LoadsTheCalendars()
        {
            using (new TestAccount())
            {
                GManager manager = TestAccount.Manager(TestAccount.USER, TestAccount.PASSWORD);
                // Sorted by title so the assertion does not depend on the order the calendars
                // arrive in; Casa then comes first and its id is compared with the home feed.
                GItem[] calendars = manager.RetriveUserCalendars().Cast<GItem>().OrderBy(c => c.Title).ToArray();
                Assert.Equal(new[] { "Casa", "Lavoro" }, calendars.Select(c => c.Title));
                Assert.Equal(TestAccount.HOME_FEED, calendars[0].Id);
            }
        }

        [Fact]
        public void OpensACalendarWithItsComingEvents()
        {
            using (new TestAccount())
            {
                // The titles are compared in the order GetAllEvents returns them, not sorted.
                Assert.Equal(new[] { "Compleanno", "Cena", "Riunione" }, Titles(SignedIn().GetAllEvents("Casa")));
            }
        }

        [Fact]
        public void ShowsOneEvent()
        {
            using (new TestAccount())
            {
                GManager manager = SignedIn();
                manager.GetAllEvents("Casa");
                // Events are looked up by the full title--(id) string, after GetAllEvents has
                // loaded Casa's events on this manager.
                string meeting = manager.getEventEntryToString("Riunione--(e1)");
                Assert.Contains("Titolo:Riunione", meeting);
                Assert.Contains("Note/Body:bilancio", meeting);
                Assert.Contains("Inizio:", meeting);
                Assert.Contains("Luogo: Sala A", meeting);
                string birthday = manager.getEventEntryToString("Compleanno--(e2)");
                Assert.Contains("Tutto il giorno", birthday);
                Assert.Contains("Evento Ricorrente:RRULE:FREQ=YEARLY", birthday);
            }
        }

        [Fact]
        public void LoadsTheContacts()
        {
            using (new TestAccount())
            {
                GManager manager = SignedIn();
                manager.retriveContacts();
                Assert.Equal(new[] { "Mario Rossi", "Anna Maria Bianchi" }, manager.Contacts.Cast<GItem>().Select(c => c.Title));
                // A contact's item and a plain one with the same id do not match, either way round.
                GItem mario = (GItem)manager.Contacts[0];
                GItem plain = new GItem();
                mario.Id = plain.Id = "1";
                // Checked both ways round because Equals need not be symmetric: an item built from
                // a contact must not equal a plain item even when both have the id "1".
                Assert.False(plain.Equals(mario) || mario.Equals(plain));
            }
        }

        [Fact]
        public void RefusesAWrongPasswordWithThe403Hint()
        {
            using (new TestAccount())
            {
                GManager manager = TestAccount.Manager(TestAccount.USER, "wrong");
                Exception e = Assert.Throws<Exception>(() => manager.RetriveUserCalendars());
                Assert.Contains("403", e.Message);
                // The message must carry both the status code and the hint text from the
                // resources.
                Assert.Contains(Properties.Resources.MSG_ERROR_403, e.Message);
                // Contacts fail too with the wrong password, though any exception type is accepted
                // here.
                Assert.ThrowsAny<Exception>(() => manager.retriveContacts());
            }
        }

        // The queries that the filter tab and the default config send.
        [Theory]
        [InlineData("orderby=lastmodified&start-min={0}&start-max={1}&&max-results=25", null, -40, 20, "Compleanno,Passato,Riunione,Cena")]
        [InlineData("orderby=starttime&start-min={0}&start-max={1}&&max-results=25", null, 0, 7, "Compleanno,Cena")]
        [InlineData("orderby=starttime&start-min={0}&start-max={1}&&max-results=2", null, -40, 20, "Compleanno,Passato")]
        [InlineData("orderby=starttime&futureevents=true", "AMICI", 0, 0, "Cena")]
        public void FilterQueries(string query, string text, int fromDays, int toDays, string expected)
        {
            using (new TestAccount())
            {
                GManager manager = SignedIn();
                manager.Config.Query = string.Format(query, DateTime.Today.AddDays(fromDays).ToString("yyyy-MM-dd"),
                    DateTime.Today.AddDays(toDays).ToString("yyyy-MM-dd"));
                manager.Config.TextFilter = text;
                Assert.Equal(expected.Split(','), Titles(manager.GetAllEvents("Casa")));
            }
        }
    }
}
