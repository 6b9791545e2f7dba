/*
 * Connects Google calendars and contacts, through a GManager, with the device's Pocket Outlook
 * data, behind a tabbed form whose handlers are wired in InitializeComponent. The constructor
 * loads a Config; the GManager in gcal is created only when an action first needs Google data, and
 * both fields are shared by every handler. The calendar flow runs in order: initializeCal_Click
 * fills the calendar list, synch_Click lists the chosen calendar's events and switches to the view
 * tab, and viewItem_Click and importSingle_Click act on one listed event. importItem_Click imports
 * a whole calendar. The contact handlers count, load, import and delete contacts. loginOk_Click
 * saves the options and reconciles the reloaded config with an existing manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using GSync.Properties;
using Google.GData.Extensions;
using System.Reflection;
using Microsoft.WindowsMobile.PocketOutlook;

using Google.GData.Client;
using System.Resources;
using Google.GData.Contacts;

namespace GSync
{
    public partial class Main : Form
    {
        /// <summary>
        /// Null until initializeGManager or one of the handlers that check it first asks
        /// GManager.getInstance for a manager.
        /// </summary>
        private GManager gcal;
        /// <summary>
        /// Loaded in InitializeConfig; after OK or Cancel on the options tab it can be swapped for
        /// gcal.Config, so that the window and the manager share one object.
        /// </summary>
        private Config config;
        
        public Main()
        {
            // InitializeComponent must run first, because the lines below write to controls it
            // creates.
            InitializeComponent();
            Assembly asm = Assembly.GetExecutingAssembly();
            string versionStr = asm.GetName().Version.ToString();
            versionLabel.Text = versionLabel.Text + " " + versionStr;

            // config is still null here, so clearStatus skips the default-calendar label and
            // maxItems; InitializeConfig fills them next.
            clearStatus();
            InitializeConfig();
            
        }

        /// <summary>
        /// Puts the calendar side back to its empty state: lists cleared, event text hidden, and
        /// the buttons that need a loaded calendar or event disabled. Used at startup and when OK
        /// finds a different user name.
        /// </summary>
        private void clearStatus()
        {
            calToSynch.Items.Clear();
            eventBox.Items.Clear();
            openCalButton.Enabled=false;
            defaulCalButton.Enabled=false;
            eventView.Text = "";
            eventView.Visible = false;
            viewItem.Enabled = false;
            importSingle.Enabled = false;
            // Guards the first call from the constructor, which runs before any config is loaded.
            if (config != null)
            {
                defaultCalendar.Text = Resources.LABEL_DEFAULT_CAL + (config.DefaultGCalName != null ? config.DefaultGCalName : Resources.LABEL_NOT_SET);
                maxItems.Text = config.MaxResults.ToString();
            }

            // Resets the filter window to run from now to one year ahead; applyFilter_Click reads
            // these pickers' text.
            startDatePicker.Value = System.DateTime.Now;
            endDatePicker.Value = System.DateTime.Now.AddYears(1);
        }

        /// <summary>
        /// Copies the saved settings into the option fields. Cancel also calls it to throw away
        /// unsaved edits.
        /// </summary>
        private void InitializeConfig() {

            config = Config.load();

            // The fields are filled and saveLogin ticked only when a set credential was loaded;
            // otherwise they keep whatever text they already hold.
            if (config.Credential != null && config.Credential.Setted)
            {
                userName.Text = config.Credential.UserName;
                password.Text = config.Credential.Password;
                saveLogin.Checked = true;
            }

            deleteBeforeCheck.Checked = config.DefaultDeleteBeforeImport;
            maxItems.Text = config.MaxResults.ToString();

            defaultCalendar.Text = Resources.LABEL_DEFAULT_CAL + (config.DefaultGCalName != null ? config.DefaultGCalName : Resources.LABEL_NOT_SET);
            // A stored default calendar is offered as the only entry, but only when the list is
            // empty. Enabling the open button lets events be listed without fetching the calendars
            // first.
            if (config.getDefaultCalItem() != null) {
                if (calToSynch.Items == null || calToSynch.Items.Count == 0) {
                    calToSynch.Items.Add(config.getDefaultCalItem());
                    openCalButton.Enabled = true;
                }
            }
            queryBox.Visible = config.ShowFilter;
            // Setting the text raises queryBox_TextChanged when the text changes, which copies it
            // into config.Query.
            queryBox.Text = config.defaultQuery();

        }

        /// <summary>
        /// Returns false after an alert when no credential is set. Otherwise it asks
        /// GManager.getInstance for the manager on every call, replaces gcal with the result and
        /// returns true. Callers stop on false.
        /// </summary>
        private bool initializeGManager() {
            if (config == null || !config.Credential.Setted)
            {
                MessageBox.Show(Resources.MSG_ALERT + "\r\n" + Resources.MSG_ACCESS_DATA);
                return false;
            }
            waitCursor();
            gcal = GManager.getInstance(config);
            defaultCursor();
            return true;
        }

        /// <summary>
        /// Records the calendar's title and id as the default name and feed URI, then calls
        /// config.setDefaultCal. importItem_Click falls back to this feed URI when nothing is
        /// selected.
        /// </summary>
        private void setDefaultCal(GItem defaultCal) {
            config.DefaultGCalName = (defaultCal.Title).ToString();
            config.DefaultGCalFeedURI = (defaultCal.Id).ToString();
            config.setDefaultCal();
        }

        /// <summary>
        /// Returns the previous cursor. Callers here ignore it and pair this with defaultCursor,
        /// usually in a finally block.
        /// </summary>
        private Cursor waitCursor() {
            Cursor x = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            return x;
        }

        private Cursor defaultCursor() {
            Cursor x = Cursor.Current;
            Cursor.Current = Cursors.Default;
            return x;
        }

        /// <summary>
        /// Fills the two contact labels: every Outlook contact, those whose Categories equal
        /// "GoogleImported", and the contacts gcal currently holds. That last count changes only
        /// after retriveContacts has run.
        /// </summary>
        private void calculateContact() {
            if (!initializeGManager())
            {
                return;
            }
            int outlookContact =gcal
                    .getOutlookSession().Contacts.Items.Count;
            int outlookImported = gcal.getOutlookSession().Contacts.Items.Restrict("[Categories]=\"GoogleImported\"").Count;
            int googleContact = gcal.Contacts.Count;
            googleC.Text = Resources.LABEL_THERE_ARE + " " + googleContact + " " + Resources.LABEL_CONTACTS;
            outlookC.Text = Resources.LABEL_THERE_ARE + " " + outlookContact + " " + Resources.LABEL_CONTACTS + ". " + Resources.LABEL_IMPORTED + " " + outlookImported;
        }

        /// <summary>
        /// Lists the events of the selected calendar, looked up by its title, and moves to the view
        /// tab. It creates the manager inline, with the same credential check as
        /// initializeGManager.
        /// </summary>
        private void synch_Click(object sender, EventArgs e)
        {
            if (gcal == null) {
                if (config == null || !config.Credential.Setted) {
                   MessageBox.Show( Resources.MSG_ALERT+"\r\n"+Resources.MSG_ACCESS_DATA);
                   return ;
                }
                gcal = GManager.getInstance(config);
            }
            // The list is cleared before the selection check, so a click with no calendar selected
            // just empties the view.
            eventBox.Items.Clear();
            if (calToSynch.SelectedItem != null) {
                waitCursor();
                try
                {
                    string calName = ((GItem)calToSynch.SelectedItem).Title.ToString();
                    ArrayList allEvents = gcal.GetAllEvents(calName);
                    statusBar.Text = Resources.LABEL_FOUND + " " + (allEvents.Count) + " " + Resources.LABEL_TAB_VIEW;
                    eventBox.BeginUpdate();
                    foreach (GItem t in allEvents)
                    {
                        eventBox.Items.Add(t);
                    }
                    eventBox.EndUpdate();
                    viewItem.Enabled = true;
                    importSingle.Enabled = true;
                    // The tab is found with IndexOf, so reordering the pages does not change which
                    // one opens.
                    tabControll.SelectedIndex = this.tabControll.TabPages.IndexOf(ViewPanel);
                    ViewPanel.Focus();

                }
                catch (System.Exception t)
                {
                    MessageBox.Show(Resources.MSG_ALERT + "\r\n" + t.Message);
                }
                finally {
                    defaultCursor();
                }
            }
        }

        /// <summary>
        /// Fetches the user's calendars into the combo box. The open and default buttons stay
        /// disabled when the fetch fails, because the catch returns before they are re-enabled; the
        /// finally still restores the cursor.
        /// </summary>
        private void initializeCal_Click(object sender, EventArgs e)
        {
            if (!initializeGManager())
            {
                return;
            }
            
            waitCursor();
            try
            {
                openCalButton.Enabled = false;
                defaulCalButton.Enabled = false;
                ICollection calendars = gcal.RetriveUserCalendars();
                GItem defaultCal = null;
                calToSynch.BeginUpdate();
                calToSynch.Items.Clear();
                foreach (GItem t in calendars)
                {
                    calToSynch.Items.Add(t);
                    // After the loop this holds the last calendar enumerated. It is used only when
                    // exactly one calendar exists; for example, a single calendar "Work" becomes
                    // the default, while two calendars leave the default unchanged.
                    defaultCal = t;
                }
                calToSynch.EndUpdate();
                if (calendars.Count == 1) {
                    setDefaultCal(defaultCal);
                }
            }
            catch (System.Exception t)
            {
                MessageBox.Show(Resources.MSG_ALERT + "\r\n" + t.Message);
                return;
            }
            finally
            {
               defaultCursor();
            }
            openCalButton.Enabled = true;
            defaulCalButton.Enabled = true;
        }

        /// <summary>
        /// Shows the text form of the selected event, fetched again by its id. With no selection,
        /// item is null and the Id access throws; the catch reports it as an alert.
        /// </summary>
        private void viewItem_Click(object sender, EventArgs e)
        {
            try
            {
                waitCursor();
                GItem item = (GItem)eventBox.SelectedItem;
                string itemkey = (item.Id).ToString();
                eventView.Text = gcal.getEventEntryToString(itemkey);
                eventView.Visible = true;
            }
            catch (System.Exception t)
            {
                MessageBox.Show(Resources.MSG_ALERT + "\r\n" + t.Message);
            }
            finally
            {
                defaultCursor();
            }
        }

        /// <summary>
        /// Imports only the selected event by id. The result code is not read here, so nothing
        /// reports whether the event was inserted or replaced.
        /// </summary>
        private void importSingle_Click(object sender, EventArgs e)
        {
            if (eventBox.SelectedItem == null) {
                MessageBox.Show(Resources.MSG_EVENT_NOT_SELECTED);
                return;
            }
            waitCursor();
            try
            {
                GItem item = (GItem)eventBox.SelectedItem;
                string itemkey = (item.Id).ToString();
                gcal.importGCal(itemkey);
            }
            catch (System.Exception t)
            {
                MessageBox.Show(Resources.MSG_ALERT + ":" +t.Message);
            }
            finally
            {
                defaultCursor();
            }
        }

        /// <summary>
        /// Clears and hides the event text shown by viewItem_Click.
        /// </summary>
        private void close_Click(object sender, EventArgs e)
        {
            eventView.Text = "";
            eventView.Visible = false;
        }

        /// <summary>
        /// Imports every event of one calendar. The selected combo item, by name, wins; with no
        /// selection the stored default feed URI is used, and with neither the import stops. For
        /// example, a default feed set and nothing selected gives feed=true and GetAllEventsByFeed;
        /// a selected "Work" gives GetAllEvents("Work").
        /// </summary>
        private void importItem_Click(object sender, EventArgs e)
        {
            tabControll.SelectedIndex = 0;
            calPage.Focus();
            string currentCalName = config.DefaultGCalName;
            bool feed = true;
            if (calToSynch.SelectedItem != null)
            {
                currentCalName = calToSynch.SelectedItem.ToString();
                feed = false;
            }
            else if (config.DefaultGCalFeedURI == null)
            {
                MessageBox.Show(Resources.MSG_CALENDAR_NOT_SELECTED);
                return;
            }
            int inserted = 0;
            int replaced = 0;
            try
            {
                statusBar.Text = Resources.LABEL_SET_CAL+" " + currentCalName;
                statusBar.Update();
                importBar.Visible = true;
                importBar.Value = 0;
                ArrayList allEvents = null;
                // Returning here still runs the finally block, so the summary dialog appears with
                // zero counts.
                if (!initializeGManager()) {
                    return;
                }
                waitCursor();
                if (feed)
                {
                    allEvents = gcal.GetAllEventsByFeed(config.DefaultGCalFeedURI);
                }
                else
                {
                    allEvents = gcal.GetAllEvents(currentCalName);
                }
                defaultCursor();
                // One progress step per event, plus one for the delete pass. For example, 10
                // events with delete-before-import on gives Maximum 11: the delete pass takes the
                // bar to 1, and each event adds one more, up to 11.
                importBar.Maximum = allEvents.Count;
                statusBar.Text = Resources.LABEL_FOUND + " " + (allEvents.Count) + " " + Resources.LABEL_TAB_VIEW;
                statusBar.Update();
                if (config.DefaultDeleteBeforeImport)
                {
                    importBar.Maximum = importBar.Maximum + 1;
                    // A failed removeAppoint is ignored so that the import goes on; its progress
                    // step is still taken.
                    try
                    {
                        waitCursor();
                        int deleted = gcal.removeAppoint();
                        defaultCursor();
                        statusBar.Text = Resources.MSG_DELETED + " " + (deleted) + " " + Resources.LABEL_TAB_VIEW;
                        statusBar.Update();
                    }
                    catch (System.Exception)
                    {
                    }
                    importBar.Value = importBar.Value + 1;
                }
                // Each event has its own try block, so one failure shows an alert and the loop
                // continues; the bar advances either way.
                foreach (GItem t in allEvents)
                {
                    try
                    {
                        // The return value is read as INSERT_EVENT for a new appointment and
                        // EDITED_EVENT for a replaced one; any other value counts toward neither total.
                        int result = gcal.importGCal(t.Id);
                        if (result == GManager.INSERT_EVENT)
                        {
                            inserted++;
                        }
                        else if (result == GManager.EDITED_EVENT)
                        {
                            replaced++;
                        }
                        // Any result other than INSERT_EVENT, including values that were not counted
                        // as replaced, is reported with the edited message.
                        statusBar.Text = ((result == GManager.INSERT_EVENT) ? Resources.MSG_IMPORTED : Resources.MSG_EDITED) + " " + gcal.getEventNameByEventId(t.Id);
                        statusBar.Update();
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(Resources.MSG_ALERT + ":" + ex.Message);
                    }
                    importBar.Value = importBar.Value + 1;
                }
            }
            catch (System.Exception t)
            {
                MessageBox.Show(Resources.MSG_ALERT + "\r\n" + t.Message);
            }
            finally {
                // Runs after success, error or early return alike, reporting both counters for the
                // calendar name and hiding the bar again.
                MessageBox.Show(Resources.MSG_IMPORTED + ": " + inserted + " " + Resources.MSG_EVENT_OF_CAL + ": " + currentCalName + "\n " + Resources.MSG_EDITED + ": " + replaced + " " + Resources.MSG_EVENT_OF_CAL + ": " + currentCalName);
                importBar.Value = 0;
                importBar.Visible = false;
                defaultCursor();
            }
        }

        /// <summary>
        /// Applies the options tab. A maximum that is not a number becomes 25, both in config and
        /// in the field.
        /// </summary>
        private void loginOk_Click(object sender, EventArgs e)
        {
            String user = (userName.Text).Trim();
            String psswd = (password.Text).Trim();
            try
            {
                config.MaxResults = int.Parse(maxItems.Text.ToString());
            }
            catch (System.Exception)
            {
                config.MaxResults = 25;
                maxItems.Text = "25";
            }
            // A different user name clears the loaded calendars and events. A missing credential
            // gets a new one, so the lines below can write to it.
            if (config.Credential != null && config.Credential.UserName != user )
            {
                //user changed: reset the view
                clearStatus();
            }
            else if (config.Credential == null)
            {
                //new configuration
                config.Credential = new Credential();
            }
            // changeUserDetail records a new user name or password; c records a changed save-login
            // or delete-before-import choice. Both decide what is pushed to an existing manager
            // below.
            bool changeUserDetail = false;
            if (config.Credential.UserName != user) {
                config.Credential.UserName = user;
                changeUserDetail = true;
            }
            if (config.Credential.Password != psswd)
            {
                config.Credential.Password = psswd;
                changeUserDetail = true;
            }
            bool c=false;
            if (config.SaveCredential != saveLogin.Checked || config.DefaultDeleteBeforeImport!= deleteBeforeCheck.Checked)
            {
                config.SaveCredential = saveLogin.Checked;
                config.DefaultDeleteBeforeImport = deleteBeforeCheck.Checked;
                c=true;
            }
            // Saves, then loads the config again, passing along the credential now in memory.
            config.save();
            Credential credential = config.Credential;
            config = Config.load(credential);
            // A new user name or password hands the reloaded config to the existing manager;
            // otherwise the manager keeps its config, and with it the calendars already loaded: the
            // saved options and default calendar are copied onto it, and the window reads it too.
            if (gcal != null && changeUserDetail!=false )
            {
                gcal.Config = config;
           }
            else if (gcal != null)
            {
                gcal.Config.MaxResults = config.MaxResults;
                gcal.Config.DefaultGCalName = config.DefaultGCalName;
                gcal.Config.DefaultGCalFeedURI = config.DefaultGCalFeedURI;
                if (c) {
                    gcal.Config.SaveCredential = saveLogin.Checked;
                    gcal.Config.DefaultDeleteBeforeImport = deleteBeforeCheck.Checked;
                }
                config = gcal.Config;
           }
            // Reads config, which after the branches above may be gcal.Config.
            defaultCalendar.Text   = Resources.LABEL_DEFAULT_CAL+(config.DefaultGCalName != null ? config.DefaultGCalName : Resources.LABEL_NOT_SET);
            tabControll.SelectedIndex = 0;
            calPage.Focus();
       }

        /// <summary>
        /// Discards the edits on the options tab and goes back to the calendar tab.
        /// </summary>
        private void loginCancel_Click(object sender, EventArgs e)
        {
            InitializeConfig();
            // The saved options are back in the fields; an existing manager keeps its config, and
            // with it the calendars already loaded, and the window reads it too, as after OK.
            if (gcal != null)
            {
                config = gcal.Config;
            }
            tabControll.SelectedIndex = 0;
            calPage.Focus();
        }

        /// <summary>
        /// Makes the selected calendar the default and refreshes the label; with no selection it
        /// only shows a message.
        /// </summary>
        private void defaulCal_Click(object sender, EventArgs e)
        {
            if (calToSynch.SelectedItem == null) {
                MessageBox.Show(Resources.MSG_CALENDAR_NOT_SELECTED);
                return;
            }
            waitCursor();
            GItem defaultCal = (GItem)calToSynch.SelectedItem;
            setDefaultCal(defaultCal);            
            defaultCursor();
            defaultCalendar.Text = Resources.LABEL_DEFAULT_CAL + (config.DefaultGCalName != null ? config.DefaultGCalName : Resources.LABEL_NOT_SET);
        }

        /// <summary>
        /// Asks for confirmation, then has the manager remove appointments and reports how many
        /// were deleted. Choosing No does nothing.
        /// </summary>
        private void removeImportedGCal(object sender, EventArgs e)
        {
            String message = Resources.MSG_DELETE_ALL;
            String cap = Resources.MSG_ALERT;
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DialogResult result;
            result = MessageBox.Show(message, cap, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {
                if (!initializeGManager())
                {
                    return;
                }
                waitCursor();
                int deleted = gcal.removeAppoint();
                defaultCursor();
                MessageBox.Show(Resources.MSG_DELETED + ": " + deleted + " " + Resources.MSG_EVENT_OF_CAL);
            }
        }

        /// <summary>
        /// Keeps focus in the field until its text parses as an int: "abc" is refused, "50"
        /// accepted. Only the format is checked, not the range.
        /// </summary>
        private void maxItems_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                int.Parse(((TextBox)sender).Text.ToString());
                e.Cancel = false;
            }
            catch (System.Exception t)
            {
                MessageBox.Show(Resources.MSG_ALERT + "\r\n" + t.Message);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Opening the last tab shows the logo and starts timer1, whose 3500 ms interval is set in
        /// InitializeComponent. The Enabled check stops the timer restarting while the logo is up.
        /// Opening the contacts tab recounts, which can create the manager or show the credentials
        /// alert.
        /// </summary>
        private void tabPage_openTab(object sender, EventArgs e)
        {
            if (tabControll.SelectedIndex == this.tabControll.TabPages.Count - 1 && timer1.Enabled==false)
            {
                logoBox.Visible = true;
                timer1.Enabled = true;
            }
            if (tabControll.SelectedIndex == this.tabControll.TabPages.IndexOf(contacts))
            {
                calculateContact();
            }
 
        }

        /// <summary>
        /// Disabling the timer makes the logo display one-shot.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            logoBox.Visible = false;
            timer1.Enabled = false;
        }

        /// <summary>
        /// Opens the link label's own text as the address in IExplore.exe.
        /// </summary>
        private void OpenLocationFromTxtBox(object sender, EventArgs e)
        {
            Process.Start("IExplore.exe", ((LinkLabel)sender).Text.ToString());
        }

        /// <summary>
        /// Keeps config.Query in step with every edit, including text set by InitializeConfig and
        /// applyFilter_Click.
        /// </summary>
        private void queryBox_TextChanged(object sender, EventArgs e)
        {
            config.Query = ((TextBox)sender).Text.ToString();
        }

        private void saveLogin_CheckStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds a feed query from the pickers' displayed text, the order choice and MaxResults.
        /// The result goes into queryBox and from there into config.Query.
        /// </summary>
        private void applyFilter_Click(object sender, EventArgs e)
        {
            string startDate = startDatePicker.Text;
            string endDate = endDatePicker.Text;
            int orderBy = orderCombo.SelectedIndex;
            // No choice in the combo gives index -1, which is treated as 0, "starttime"; index 1
            // selects "lastmodified".
            if (orderBy == -1) {
                orderBy = 0;
            }
            string[] _order = new string[] { "starttime", "lastmodified" };
            // A blank title field leaves any earlier config.TextFilter in place rather than
            // clearing it.
            if (titleFilterText.Text != null && titleFilterText.Text.Trim().Length >0)
            {
                config.TextFilter = titleFilterText.Text;
            }
            // For example, order index 1 with MaxResults 25 gives orderby=lastmodified, the start
            // and end picker texts, and max-results=25.
            queryBox.Text = "orderby=" + _order[orderBy] + "&start-min=" + startDate + "&start-max=" + endDate + "&&max-results=" + config.MaxResults;
        }

        /// <summary>
        /// Imports the contacts gcal holds into Outlook. When it holds none, it first offers to
        /// load them: No ends here, and a load that still finds none shows the count and ends.
        /// </summary>
        private void importContactsFromGoogle(object sender, EventArgs e)
        {
            try
            {
                if (gcal == null)
                {
                    if (config == null || !config.Credential.Setted)
                    {
                        MessageBox.Show(Resources.MSG_ALERT + "\r\n" + Resources.MSG_ACCESS_DATA);
                        return;
                    }
                    gcal = GManager.getInstance(config);
                }
                // A count under 1 means either nothing has been retrieved yet or the account has
                // no contacts; both lead to the load prompt.
                int googleContact = gcal.Contacts.Count;
                if (googleContact < 1)
                {
                    String message = Resources.LABEL_THERE_ARE+" "+googleContact+" "+Resources.LABEL_CONTACTS+".\n\r" + Resources.MSG_LOAD + "?";
                    String cap = Resources.MSG_ALERT;
                    MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                    DialogResult result;
                    result = MessageBox.Show(message, cap, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.No)
                    {
                        return;
                    }
                    waitCursor();
                    gcal.retriveContacts();
                    googleContact = gcal.Contacts.Count;
                    if (googleContact < 1)
                    {
                        MessageBox.Show(Resources.LABEL_THERE_ARE + "  " + googleContact + " " + Resources.LABEL_CONTACTS);
                        return;
                    }
                }
                importContact.Visible = true;
                importContact.Value = 0;
                // One progress step per contact held.
                importContact.Maximum = googleContact;
                waitCursor();
                int inserted = 0;
                int replaced = 0;
                // Contacts imported by an earlier run are looked up afresh, so they are edited
                // rather than added again.
                gcal.setAlredyAdded();
                foreach (GItem t in gcal.Contacts)
                {
                    int i = gcal.importContact(t);
                    importContact.Value += 1;
                    // Codes other than these two are counted in neither total.
                    switch (i)
                    {
                        case GManager.INSERT_EVENT:
                            inserted++;
                            break;
                        case GManager.EDITED_EVENT:
                            replaced++;
                            break;
                    }
                }
                // Shows for example "3 imported/2 edited", using the resource words.
                googleImported.Text = inserted + " " + Resources.MSG_IMPORTED + "/" + replaced + " " + Resources.MSG_EDITED;
                // Recounts so the Outlook label includes the contacts just added.
                calculateContact();
                MessageBox.Show(Resources.LABEL_CONTACTS + " " + Resources.LABEL_IMPORTED + " " + inserted);
            }
            catch (System.Exception t)
            {
                MessageBox.Show(Resources.MSG_ALERT + "\r\n" + t.Message);
            }
            finally
            {
                defaultCursor();
            }
        }

        /// <summary>
        /// Refreshes the Google contacts gcal holds. calculateContact runs before retriveContacts,
        /// so its Google count is the old one; googleC is then overwritten with the fresh count.
        /// </summary>
        private void loadGoogleContacts(object sender, EventArgs e)
        {
            try
            {
                if (gcal == null)
                {
                    if (config == null || !config.Credential.Setted)
                    {
                        MessageBox.Show(Resources.MSG_ALERT + "\r\n" + Resources.MSG_ACCESS_DATA);
                        return;
                    }
                    gcal = GManager.getInstance(config);
                }
                waitCursor();
                calculateContact();
                gcal.retriveContacts();
                int googleContact = gcal.Contacts.Count;
                googleC.Text =Resources.LABEL_THERE_ARE + " " + googleContact + " " + Resources.LABEL_CONTACTS;
            }
            catch (System.Exception t)
            {
                MessageBox.Show(Resources.MSG_ALERT + "\r\n" + t.Message);
            }
            finally
            {
                defaultCursor();
            }
        }

        /// <summary>
        /// After a Yes to the confirmation, has the manager delete contacts, recounts, and clears
        /// the import summary label.
        /// </summary>
        private void deleteContact(object sender, EventArgs e)
        {
            String message = Resources.MSG_DELETE_ALL_CONTACT;
            String cap = Resources.MSG_ALERT;
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DialogResult result;
            result = MessageBox.Show(message, cap, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {
                if (!initializeGManager())
                {
                    return;
                }
                try
                {
                    waitCursor();
                    // Errors are swallowed and the cursor is restored.
                    gcal.deleteContact();
                    calculateContact();
                    googleImported.Text = "";
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    defaultCursor();
                }
            }
        }



    }

}
