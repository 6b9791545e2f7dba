using System;
using System.Text;
using System.Windows.Forms;
using GSync.Properties;

namespace GSync
{
    using System.ComponentModel;
    using System.Drawing;


    partial class Main
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.TabControl tabControll;
        private System.Windows.Forms.TabPage calPage;
        private System.Windows.Forms.TabPage Option;
        private System.Windows.Forms.TextBox userName;
        private System.Windows.Forms.Label passwordL;
        private System.Windows.Forms.Label userNameL;
        private System.Windows.Forms.TextBox password;
        private System.Windows.Forms.CheckBox saveLogin;
        private System.Windows.Forms.Button loginOk;
        private System.Windows.Forms.Button loginCancel;
        private System.Windows.Forms.TextBox eventView;
        private System.Windows.Forms.ListBox eventBox;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.TabPage ViewPanel;
        private System.Windows.Forms.Button viewItem;
        private System.Windows.Forms.Button importSingle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox deleteBeforeCheck;
        private System.Windows.Forms.Label defaultCalendar;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Label maxItemsL;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.Button defaulCalButton;
        private System.Windows.Forms.ProgressBar importBar;
        private System.Windows.Forms.Button openCalButton;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox calToSynch;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage aboutPage;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.LinkLabel urlBlogGsync;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.PictureBox logoBox;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox maxItems;
        private System.Windows.Forms.TextBox queryBox;
        private System.Windows.Forms.TabPage filterPage;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label endDateLabel;
        private System.Windows.Forms.Label startLabel;
        private System.Windows.Forms.TextBox titleFilterText;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Button applyFilter;
        private System.Windows.Forms.Label orderByLabel;
        private System.Windows.Forms.ComboBox orderCombo;
        private System.Windows.Forms.DateTimePicker startDatePicker;
        private System.Windows.Forms.DateTimePicker endDatePicker;
        private System.Windows.Forms.Button resetFilter;
        private System.Windows.Forms.TabPage contacts;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button buttontO2G;
        private System.Windows.Forms.Button buttonLoadG;
        private System.Windows.Forms.Label outlookC;
        private System.Windows.Forms.Label googleC;
        private System.Windows.Forms.Label googleImported;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label googleDivisor;
        private System.Windows.Forms.ProgressBar importContact;
        private System.Windows.Forms.Button removeImport;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            mainMenu1 = new MainMenu();
            menuItem1 = new MenuItem();
            menuItem2 = new MenuItem();
            menuItem3 = new MenuItem();
            tabControll = new TabControl();
            calPage = new TabPage();
            label3 = new Label();
            label4 = new Label();
            statusBar = new StatusBar();
            defaulCalButton = new Button();
            importBar = new ProgressBar();
            openCalButton = new Button();
            button1 = new Button();
            calToSynch = new ComboBox();
            queryBox = new TextBox();
            contacts = new TabPage();
            removeImport = new Button();
            buttonLoadG = new Button();
            importContact = new ProgressBar();
            label14 = new Label();
            googleDivisor = new Label();
            googleImported = new Label();
            outlookC = new Label();
            googleC = new Label();
            buttontO2G = new Button();
            label8 = new Label();
            label13 = new Label();
            filterPage = new TabPage();
            orderByLabel = new Label();
            titleLabel = new Label();
            endDateLabel = new Label();
            startLabel = new Label();
            resetFilter = new Button();
            endDatePicker = new DateTimePicker();
            startDatePicker = new DateTimePicker();
            orderCombo = new ComboBox();
            titleFilterText = new TextBox();
            applyFilter = new Button();
            label10 = new Label();
            label12 = new Label();
            ViewPanel = new TabPage();
            label1 = new Label();
            importSingle = new Button();
            viewItem = new Button();
            eventView = new TextBox();
            eventBox = new ListBox();
            label2 = new Label();
            Option = new TabPage();
            maxItems = new TextBox();
            maxItemsL = new Label();
            deleteBeforeCheck = new CheckBox();
            defaultCalendar = new Label();
            panel1 = new Panel();
            saveLogin = new CheckBox();
            password = new TextBox();
            userNameL = new Label();
            passwordL = new Label();
            userName = new TextBox();
            loginOk = new Button();
            loginCancel = new Button();
            aboutPage = new TabPage();
            logoBox = new PictureBox();
            label11 = new Label();
            urlBlogGsync = new LinkLabel();
            label9 = new Label();
            versionLabel = new Label();
            label7 = new Label();
            label5 = new Label();
            label6 = new Label();
            timer1 = new Timer();
            tabControll.SuspendLayout();
            calPage.SuspendLayout();
            contacts.SuspendLayout();
            filterPage.SuspendLayout();
            ViewPanel.SuspendLayout();
            Option.SuspendLayout();
            panel1.SuspendLayout();
            aboutPage.SuspendLayout();
            SuspendLayout();
            // 
            // mainMenu1
            // 
            mainMenu1.MenuItems.Add(menuItem1);
            mainMenu1.MenuItems.Add(menuItem2);
            // 
            // menuItem1
            // 
            resources.ApplyResources(menuItem1, "menuItem1");
            menuItem1.Click += new EventHandler(importItem_Click);
            // 
            // menuItem2
            // 
            menuItem2.MenuItems.Add(menuItem3);
            resources.ApplyResources(menuItem2, "menuItem2");
            // 
            // menuItem3
            // 
            resources.ApplyResources(menuItem3, "menuItem3");
            menuItem3.Click += new EventHandler(removeImportedGCal);
            // 
            // tabControll
            // 
            tabControll.Controls.Add(calPage);
            tabControll.Controls.Add(contacts);
            tabControll.Controls.Add(filterPage);
            tabControll.Controls.Add(ViewPanel);
            tabControll.Controls.Add(Option);
            tabControll.Controls.Add(aboutPage);
            resources.ApplyResources(tabControll, "tabControll");
            tabControll.Name = "tabControll";
            tabControll.SelectedIndex = 0;
            tabControll.SelectedIndexChanged += new EventHandler(tabPage_openTab);
            // 
            // calPage
            // 
            calPage.Controls.Add(label3);
            calPage.Controls.Add(label4);
            calPage.Controls.Add(statusBar);
            calPage.Controls.Add(defaulCalButton);
            calPage.Controls.Add(importBar);
            calPage.Controls.Add(openCalButton);
            calPage.Controls.Add(button1);
            calPage.Controls.Add(calToSynch);
            calPage.Controls.Add(queryBox);
            resources.ApplyResources(calPage, "calPage");
            calPage.Name = "calPage";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.ForeColor = Color.Blue;
            label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // statusBar
            // 
            resources.ApplyResources(statusBar, "statusBar");
            statusBar.Name = "statusBar";
            // 
            // defaulCalButton
            // 
            resources.ApplyResources(defaulCalButton, "defaulCalButton");
            defaulCalButton.Name = "defaulCalButton";
            defaulCalButton.Click += new EventHandler(defaulCal_Click);
            // 
            // importBar
            // 
            resources.ApplyResources(importBar, "importBar");
            importBar.Name = "importBar";
            // 
            // openCalButton
            // 
            resources.ApplyResources(openCalButton, "openCalButton");
            openCalButton.Name = "openCalButton";
            openCalButton.Click += new EventHandler(synch_Click);
            // 
            // button1
            // 
            resources.ApplyResources(button1, "button1");
            button1.Name = "button1";
            button1.Click += new EventHandler(initializeCal_Click);
            // 
            // calToSynch
            // 
            resources.ApplyResources(calToSynch, "calToSynch");
            calToSynch.Name = "calToSynch";
            // 
            // queryBox
            // 
            resources.ApplyResources(queryBox, "queryBox");
            queryBox.Name = "queryBox";
            queryBox.TextChanged += new EventHandler(queryBox_TextChanged);
            // 
            // contacts
            // 
            contacts.Controls.Add(removeImport);
            contacts.Controls.Add(buttonLoadG);
            contacts.Controls.Add(importContact);
            contacts.Controls.Add(label14);
            contacts.Controls.Add(googleDivisor);
            contacts.Controls.Add(googleImported);
            contacts.Controls.Add(outlookC);
            contacts.Controls.Add(googleC);
            contacts.Controls.Add(buttontO2G);
            contacts.Controls.Add(label8);
            contacts.Controls.Add(label13);
            resources.ApplyResources(contacts, "contacts");
            contacts.Name = "contacts";
            // 
            // removeImport
            // 
            resources.ApplyResources(removeImport, "removeImport");
            removeImport.Name = "removeImport";
            removeImport.Click += new EventHandler(this.deleteContact);
            // 
            // buttonLoadG
            // 
            resources.ApplyResources(buttonLoadG, "buttonLoadG");
            buttonLoadG.Name = "buttonLoadG";
            buttonLoadG.Click += new EventHandler(this.loadGoogleContacts);
            // 
            // importContact
            // 
            resources.ApplyResources(importContact, "importContact");
            importContact.Name = "importContact";
            // 
            // label14
            // 
            resources.ApplyResources(label14, "label14");
            label14.ForeColor = SystemColors.ActiveBorder;
            label14.Name = "label14";
            // 
            // googleDivisor
            // 
            resources.ApplyResources(googleDivisor, "googleDivisor");
            googleDivisor.ForeColor = SystemColors.ActiveBorder;
            googleDivisor.Name = "googleDivisor";
            // 
            // googleImported
            // 
            resources.ApplyResources(googleImported, "googleImported");
            googleImported.Name = "googleImported";
            // 
            // outlookC
            // 
            resources.ApplyResources(outlookC, "outlookC");
            outlookC.Name = "outlookC";
            // 
            // googleC
            // 
            resources.ApplyResources(googleC, "googleC");
            googleC.Name = "googleC";
            // 
            // buttontO2G
            // 
            resources.ApplyResources(buttontO2G, "buttontO2G");
            buttontO2G.Name = "buttontO2G";
            buttontO2G.Click += new EventHandler(this.importContactsFromGoogle);
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.ForeColor = Color.Blue;
            label8.Name = "label8";
            // 
            // label13
            // 
            resources.ApplyResources(label13, "label13");
            label13.Name = "label13";
            // 
            // filterPage
            // 
            filterPage.Controls.Add(orderByLabel);
            filterPage.Controls.Add(titleLabel);
            filterPage.Controls.Add(endDateLabel);
            filterPage.Controls.Add(startLabel);
            filterPage.Controls.Add(resetFilter);
            filterPage.Controls.Add(endDatePicker);
            filterPage.Controls.Add(startDatePicker);
            filterPage.Controls.Add(orderCombo);
            filterPage.Controls.Add(titleFilterText);
            filterPage.Controls.Add(applyFilter);
            filterPage.Controls.Add(label10);
            filterPage.Controls.Add(label12);
            resources.ApplyResources(filterPage, "filterPage");
            filterPage.Name = "filterPage";
            // 
            // orderByLabel
            // 
            resources.ApplyResources(orderByLabel, "orderByLabel");
            orderByLabel.Name = "orderByLabel";
            // 
            // titleLabel
            // 
            resources.ApplyResources(titleLabel, "titleLabel");
            titleLabel.Name = "titleLabel";
            // 
            // endDateLabel
            // 
            resources.ApplyResources(endDateLabel, "endDateLabel");
            endDateLabel.Name = "endDateLabel";
            // 
            // startLabel
            // 
            resources.ApplyResources(startLabel, "startLabel");
            startLabel.Name = "startLabel";
            // 
            // resetFilter
            // 
            resources.ApplyResources(resetFilter, "resetFilter");
            resetFilter.Name = "resetFilter";
            // 
            // endDatePicker
            // 
            resources.ApplyResources(endDatePicker, "endDatePicker");
            endDatePicker.Format = DateTimePickerFormat.Custom;
            endDatePicker.Name = "endDatePicker";
            // 
            // startDatePicker
            // 
            resources.ApplyResources(startDatePicker, "startDatePicker");
            startDatePicker.Format = DateTimePickerFormat.Custom;
            startDatePicker.Name = "startDatePicker";
            // 
            // orderCombo
            // 
            orderCombo.Items.Add(resources.GetString("orderCombo.Items"));
            orderCombo.Items.Add(resources.GetString("orderCombo.Items1"));
            resources.ApplyResources(orderCombo, "orderCombo");
            orderCombo.Name = "orderCombo";
            // 
            // titleFilterText
            // 
            resources.ApplyResources(titleFilterText, "titleFilterText");
            titleFilterText.Name = "titleFilterText";
            // 
            // applyFilter
            // 
            resources.ApplyResources(applyFilter, "applyFilter");
            applyFilter.Name = "applyFilter";
            applyFilter.Click += new EventHandler(this.applyFilter_Click);
            // 
            // label10
            // 
            resources.ApplyResources(label10, "label10");
            label10.ForeColor = Color.Blue;
            label10.Name = "label10";
            // 
            // label12
            // 
            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";
            // 
            // ViewPanel
            // 
            ViewPanel.Controls.Add(label1);
            ViewPanel.Controls.Add(importSingle);
            ViewPanel.Controls.Add(viewItem);
            ViewPanel.Controls.Add(eventView);
            ViewPanel.Controls.Add(eventBox);
            ViewPanel.Controls.Add(label2);
            resources.ApplyResources(ViewPanel, "ViewPanel");
            ViewPanel.Name = "ViewPanel";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.ForeColor = Color.Blue;
            label1.Name = "label1";
            // 
            // importSingle
            // 
            resources.ApplyResources(importSingle, "importSingle");
            importSingle.Name = "importSingle";
            importSingle.Click += new EventHandler(importSingle_Click);
            // 
            // viewItem
            // 
            resources.ApplyResources(viewItem, "viewItem");
            viewItem.Name = "viewItem";
            viewItem.Click += new EventHandler(viewItem_Click);
            // 
            // eventView
            // 
            resources.ApplyResources(eventView, "eventView");
            eventView.Name = "eventView";
            // 
            // eventBox
            // 
            resources.ApplyResources(eventBox, "eventBox");
            eventBox.Name = "eventBox";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // Option
            // 
            Option.Controls.Add(maxItems);
            Option.Controls.Add(maxItemsL);
            Option.Controls.Add(deleteBeforeCheck);
            Option.Controls.Add(defaultCalendar);
            Option.Controls.Add(panel1);
            Option.Controls.Add(loginOk);
            Option.Controls.Add(loginCancel);
            resources.ApplyResources(Option, "Option");
            Option.Name = "Option";
            // 
            // maxItems
            // 
            resources.ApplyResources(maxItems, "maxItems");
            maxItems.Name = "maxItems";
            maxItems.Validating += new CancelEventHandler(maxItems_Validating);
            // 
            // maxItemsL
            // 
            resources.ApplyResources(maxItemsL, "maxItemsL");
            maxItemsL.Name = "maxItemsL";
            // 
            // deleteBeforeCheck
            // 
            resources.ApplyResources(deleteBeforeCheck, "deleteBeforeCheck");
            deleteBeforeCheck.Name = "deleteBeforeCheck";
            // 
            // defaultCalendar
            // 
            resources.ApplyResources(defaultCalendar, "defaultCalendar");
            defaultCalendar.Name = "defaultCalendar";
            // 
            // panel1
            // 
            panel1.Controls.Add(saveLogin);
            panel1.Controls.Add(password);
            panel1.Controls.Add(userNameL);
            panel1.Controls.Add(passwordL);
            panel1.Controls.Add(userName);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // saveLogin
            // 
            resources.ApplyResources(saveLogin, "saveLogin");
            saveLogin.Name = "saveLogin";
            saveLogin.CheckStateChanged += new EventHandler(this.saveLogin_CheckStateChanged);
            // 
            // password
            // 
            resources.ApplyResources(password, "password");
            password.Name = "password";
            // 
            // userNameL
            // 
            resources.ApplyResources(userNameL, "userNameL");
            userNameL.Name = "userNameL";
            // 
            // passwordL
            // 
            resources.ApplyResources(passwordL, "passwordL");
            passwordL.Name = "passwordL";
            // 
            // userName
            // 
            resources.ApplyResources(userName, "userName");
            userName.Name = "userName";
            // 
            // loginOk
            // 
            resources.ApplyResources(loginOk, "loginOk");
            loginOk.Name = "loginOk";
            loginOk.Click += new EventHandler(loginOk_Click);
            // 
            // loginCancel
            // 
            resources.ApplyResources(loginCancel, "loginCancel");
            loginCancel.Name = "loginCancel";
            loginCancel.Click += new EventHandler(loginCancel_Click);
            // 
            // aboutPage
            // 
            aboutPage.Controls.Add(logoBox);
            aboutPage.Controls.Add(label11);
            aboutPage.Controls.Add(urlBlogGsync);
            aboutPage.Controls.Add(label9);
            aboutPage.Controls.Add(versionLabel);
            aboutPage.Controls.Add(label7);
            aboutPage.Controls.Add(label5);
            aboutPage.Controls.Add(label6);
            resources.ApplyResources(aboutPage, "aboutPage");
            aboutPage.Name = "aboutPage";
            // 
            // logoBox
            // 
            resources.ApplyResources(logoBox, "logoBox");
            logoBox.Name = "logoBox";
            // 
            // label11
            // 
            label11.ForeColor = System.Drawing.Color.FromArgb(0, 128, 255);
            resources.ApplyResources(label11, "label11");
            label11.Name = "label11";
            // 
            // urlBlogGsync
            // 
            urlBlogGsync.ForeColor = System.Drawing.Color.FromArgb(0, 128, 255);
            resources.ApplyResources(urlBlogGsync, "urlBlogGsync");
            urlBlogGsync.Name = "urlBlogGsync";
            urlBlogGsync.Click += new EventHandler(this.OpenLocationFromTxtBox);
            // 
            // label9
            // 
            label9.ForeColor = Color.FromArgb(0, 0, 0);
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // versionLabel
            // 
            resources.ApplyResources(versionLabel, "versionLabel");
            versionLabel.Name = "versionLabel";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.ForeColor = Color.Blue;
            label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // timer1
            // 
            timer1.Interval = 3500;
            timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // Main
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            Controls.Add(tabControll);
            this.Menu = mainMenu1;
            Name = "Main";
            tabControll.ResumeLayout(false);
            calPage.ResumeLayout(false);
            contacts.ResumeLayout(false);
            filterPage.ResumeLayout(false);
            ViewPanel.ResumeLayout(false);
            Option.ResumeLayout(false);
            panel1.ResumeLayout(false);
            aboutPage.ResumeLayout(false);
            ResumeLayout(false);

        }


    }


}
