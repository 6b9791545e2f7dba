/*
 * Keeps the program's settings and reads and writes them in the current user's registry under
 * CONFIG_PATH. The top key holds the last user name and the filter switch. Per-user values sit in
 * a subkey named by the text of that user name's hash code, which load, save and setDefaultCal
 * each compute the same way. load builds a Config in which every unreadable value falls back to a
 * default, then picks the credential. save and setDefaultCal need Credential set first, since both
 * read its UserName.
 */
using System;
using Google.GData.Client;
using Google.GData.Calendar;
using Google.GData.Extensions;
using Microsoft.Win32;

using Google.GData.Contacts;
using Microsoft.WindowsMobile.PocketOutlook;




namespace GSync
{
    class Config
    {
        private  const String GCAL_NAME = "gcalName";
        private  const String DEF_USER = "user";
        private  const String GCAL_FEED = "gcalFedd";
        private const String DELETE_BEFORE = "deleteBefore";
        private const String MAX_RESULTS = "maxResults";
        private const String SAVE_CREDENTIAL = "credential";
        public const String ACL = "acl";
        public const String USER_NAME = "mail";
        public const String SHOW_FILTER = "filterOn";
        public const String CONFIG_PATH = "SOFTWARE\\GSync\\Settings";
        /// <summary>
        /// 25 is the default page size: defaultQuery leaves max-results out when the value is 25,
        /// and load falls back to 25.
        /// </summary>
        private int maxResults = 25;

        private String query;
        private String textFilter;
        private bool showFilter;
        private bool saveCredential;
        private Credential credential;
        private bool defaultDeleteBeforeImport;
        private string defaultGCalName;
        private string defaultGCalFeedURI;

	    public  String TextFilter {
		    get { return textFilter; }
		    set { this.textFilter = value; }
	    }

        /// <summary>
        /// A null query is never returned as such: the getter rebuilds defaultQuery on each read,
        /// so it follows later MaxResults changes until a query is set.
        /// </summary>
        public String Query {
            get 
            {
                if (query == null)
                {
                    return defaultQuery();                    
                }
                return query; 
            }
            set { this.query = value; }
        }

	    public  bool ShowFilter {
		    get { return showFilter; }
		    set { this.showFilter = value; }
	    }

	    public  int MaxResults {
		    get { return maxResults; }
		    set { this.maxResults = value; }
	    }

	    public  bool SaveCredential {
		    get { return saveCredential; }
		    set { this.saveCredential = value; }
	    }

	    internal Credential Credential {
		    get { return credential; }
		    set { this.credential = value; }
	    }

	    public  bool DefaultDeleteBeforeImport {
		    get { return defaultDeleteBeforeImport; }
		    set { this.defaultDeleteBeforeImport = value; }
	    }

	    public  string DefaultGCalName {
		    get { return defaultGCalName; }
		    set { this.defaultGCalName = value; }
	    }

	    public  string DefaultGCalFeedURI {
            get { return defaultGCalFeedURI; }
            set  {this.defaultGCalFeedURI = value;}
	    }

        /// <summary>
        /// Returns null unless both the name and the feed URI are known, so callers can treat null
        /// as no default calendar; the feed URI becomes the item's Id.
        /// </summary>
        public GItem getDefaultCalItem()
        {
            GItem defaultCal = null;
            if (DefaultGCalName != null && DefaultGCalFeedURI != null)
            {
                defaultCal = new GItem();
                defaultCal.Id = DefaultGCalFeedURI;
                defaultCal.Title = DefaultGCalName;
            }
            return defaultCal;
        }

        /// <summary>
        /// Writes only the default calendar pair, and only when both parts are set; otherwise the
        /// values already in the user subkey stay. Credential must be non-null.
        /// </summary>
        public void setDefaultCal()
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(CONFIG_PATH);
            key.SetValue(DEF_USER, Credential.UserName);
            // Per-user subkey name: the decimal text of the user name's GetHashCode, the same
            // value load derives from DEF_USER.
            String userHash = Credential.UserName.GetHashCode().ToString();
            RegistryKey userKey = key.CreateSubKey(userHash);

            if (DefaultGCalName != null && DefaultGCalFeedURI != null)
            {
                userKey.SetValue(GCAL_NAME, DefaultGCalName);
                userKey.SetValue(GCAL_FEED, DefaultGCalFeedURI);
            }
            userKey.Close();
            key.Close();
        }
        /// <summary>
        /// Persists the import options, while setDefaultCal stores the default calendar. The
        /// credential itself is stored only when SaveCredential is on, keyed by the same hash.
        /// </summary>
        public void save()
        {       
            RegistryKey key = Registry.CurrentUser.CreateSubKey(CONFIG_PATH);
            key.SetValue(DEF_USER, Credential.UserName);
            String userHash = Credential.UserName.GetHashCode().ToString();
            RegistryKey userKey = key.CreateSubKey(userHash);

            // load reads these back, the bools through Boolean.Parse of a string cast and
            // MaxResults through an int cast, so a value of another type here makes load use the
            // default.
            userKey.SetValue(DELETE_BEFORE, DefaultDeleteBeforeImport);          
            userKey.SetValue(MAX_RESULTS, MaxResults);
            userKey.SetValue(SAVE_CREDENTIAL, SaveCredential);
            userKey.Close();
            key.Close();
            if (saveCredential) {
                Credential.save(userHash);
            }
        }


        public static Config load() {
            return load(null);
        }

        /// <summary>
        /// Example: MaxResults 50 gives
        /// "orderby=starttime&amp;futureevents=true&amp;max-results=50"; at 25 the parameter is
        /// left out.
        /// </summary>
        public String defaultQuery()
        {
            String query = "orderby=starttime&futureevents=true";
            if (MaxResults != 25)
            {
                query += "&max-results=" + MaxResults;
            }           
            return query;
        }

	    /// <summary>
	    /// Each step that can fail falls back to a default instead of throwing, so the result is
	    /// always a usable Config.
	    /// </summary>
	    public static Config load(Credential defaultCredential) {
		    RegistryKey key = Registry.CurrentUser.OpenSubKey(CONFIG_PATH);
		    
            Config settings = new Config();
		    String userHash = null;
		    try 
		    {
			    // A missing settings key leaves key null and a missing DEF_USER value leaves
			    // userHash null; either makes this try throw, and the catch returns defaults with
			    // a new empty Credential.
			    userHash = (String) key.GetValue(DEF_USER);
			    userHash = userHash.GetHashCode().ToString();
            } 
		    catch (Exception ex) {
                if (key != null)
                {
                    key.Close();
                }
                settings.Credential = new Credential();
			    return settings;
		    }
		    try 
		    {
			    if (key.GetValue(SHOW_FILTER) != null) {
                    settings.ShowFilter = Boolean.Parse( (String)key.GetValue(SHOW_FILTER));
                }
            } 
			catch (Exception ex) 
			{
                settings.ShowFilter = false;
            }

            // userKey is null when this user has no subkey yet; each GetValue below then throws
            // and its catch sets the default.
            RegistryKey userKey = key.OpenSubKey(userHash);
            try 
			{
			    settings.defaultGCalName = (String) userKey.GetValue(GCAL_NAME);
			    settings.defaultGCalFeedURI = (String) userKey.GetValue(GCAL_FEED);
            } 
		    catch (Exception ex) 
		    {
			    // Clearing the name alone is enough, because getDefaultCalItem needs both parts.
			    settings.defaultGCalName = null;
            }

            try 
            {            	
                settings.maxResults = (int) userKey.GetValue(MAX_RESULTS);
            } 
            catch (Exception ex) 
            {
                settings.maxResults = 25;
            }
		
		    try 
		    {
			    settings.defaultDeleteBeforeImport = Boolean.Parse((String) userKey.GetValue(DELETE_BEFORE));
		    } 
		    catch (Exception ex) 
		    {
			    settings.defaultDeleteBeforeImport = false;
		    }
		    try 
		    {
			    settings.SaveCredential = Boolean.Parse((String) userKey.GetValue(SAVE_CREDENTIAL));
		    } 
		    catch (Exception ex) 
		    {
			    settings.SaveCredential = false;
		    }
            if (userKey != null)
            {
                userKey.Close();
            }
            key.Close();

            // The stored credential is used when the user chose to save it or when the caller
            // offered none; otherwise the caller's credential is kept.
            if (settings.SaveCredential || defaultCredential == null)
            {
                Credential cred = Credential.load(userHash);
                settings.credential = cred;
            }
            else
            {
                settings.credential = defaultCredential;
            }
            return settings;
	    }
    }

}
