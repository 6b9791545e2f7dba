using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GSync.Tests
{
    public class MainFormTests
    {
        private static Control[] All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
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
                foreach (Control c in All(main).Where(c => !(c is TabPage)))
                {
                    Assert.True(c.Width > 0 && c.Height > 0, c.Name + " has no size");
                }
                ComboBox order = All(main).OfType<ComboBox>().Single(c => c.Name == "orderCombo");
                Assert.Equal(2, order.Items.Count);
                Assert.Equal(new[] { "Sincronizza", "Strumenti" }, main.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                Assert.Equal("Resetta", main.Menu.MenuItems[1].MenuItems[0].Text);
            }
        }
    }
}
