/*
 * Builds the Main window and checks its layout, then drives it the way a user would: typing into
 * named controls and calling the private click handlers through reflection. Controls are found by
 * name anywhere in the control tree, so renaming a control or a handler breaks these tests. The
 * second test signs in, picks a calendar, closes the options by either button, sets a title filter
 * and synchronises, expecting only the matching event in the list.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GSync.Tests
{
    public class MainFormTests
    {
        private static Control[] All(Control parent)
        {
            // Depth first: each control is followed by all of its descendants, so controls nested
            // in panels and tab pages are searched too.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }

        private static T Find<T>(Main main, string name) where T : Control
        {
            // Single throws when no control, or more than one control, of that type has the name.
            return All(main).OfType<T>().Single(c => c.Name == name);
        }

        private static void Click(Main main, string handler)
        {
            // Handlers get a null sender and EventArgs.Empty; GetMethod returns null for a renamed
            // handler, and the Invoke call then throws.
            typeof(Main).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void OpensWithItsTabsMenuAndPlacedControls()
        {
            using (Main main = new Main())
            {
                TabControl tabs = All(main).OfType<TabControl>().Single();
                Assert.Equal(new[] { "GCalendar", "Contatti", "Filtro", "Visualizza", "Opzioni", "Info" },
                    tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal(new Size(240, 268), main.ClientSize);
                // Every control except the tab pages must have been given a width and a height.
                foreach (Control c in All(main).Where(c => !(c is TabPage)))
                {
                    Assert.True(c.Width > 0 && c.Height > 0, c.Name + " has no size");
                }
                ComboBox order = Find<ComboBox>(main, "orderCombo");
                Assert.Equal(2, order.Items.Count);
                Assert.Equal(new[] { "Sincronizza", "Strumenti" }, main.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                Assert.Equal("Resetta", main.Menu.MenuItems[1].MenuItems[0].Text);
            }
        }

        [Theory]
        [InlineData("loginOk_Click")]
        [InlineData("loginCancel_Click")]
        public void FilterStillAppliesAfterOptionsAreClosedKeepingTheLogin(string closeOptions)
        {
            using (new TestAccount())
            using (Main main = new Main())
            {
                // As at a fresh start, the window creates the one manager itself.
                typeof(GManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                main.Show();
                Find<TextBox>(main, "userName").Text = TestAccount.USER;
                Find<TextBox>(main, "password").Text = TestAccount.PASSWORD;
                Click(main, "loginOk_Click");
                Click(main, "initializeCal_Click");
                ComboBox calendars = Find<ComboBox>(main, "calToSynch");
                // The combo holds GItem objects, so the calendar is chosen by its Title.
                calendars.SelectedItem = calendars.Items.Cast<GItem>().Single(c => c.Title == "Casa");
                Find<TextBox>(main, "maxItems").Text = "10";
                Click(main, closeOptions);
                TabControl tabs = Find<TabControl>(main, "tabControll");
                tabs.SelectedTab = Find<TabPage>(main, "filterPage");
                Find<TextBox>(main, "titleFilterText").Text = "cena";
                Click(main, "applyFilter_Click");
                Click(main, "synch_Click");
                // The filter text is lower case and still picks Cena--(e4), and only it, whichever
                // button closed the options.
                Assert.Equal(new[] { "Cena--(e4)" }, Find<ListBox>(main, "eventBox").Items.Cast<GItem>().Select(i => i.Id));
            }
        }
    }
}
