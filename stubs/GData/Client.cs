// Stand-in for Google.GData.Client, the Google Data API client, which no registry serves and
// whose servers can't be reached here. Only the members that the program uses; the service side
// is the account file that Account reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml.Linq;

namespace Google.GData.Client
{
    /// <summary>
    /// The account behind the stand-in services: one XML file whose path is the GDATA_ACCOUNT
    /// environment variable, or account.xml beside the program when it is unset. It is read anew
    /// on every query.
    /// </summary>
    internal static class Account
    {
        public const string SETTING = "GDATA_ACCOUNT";

        /// <summary>
        /// A user or password other than the account's is refused as the service refuses it: an
        /// exception whose inner exception tells of a 403.
        /// </summary>
        public static XElement SignIn(string userName, string password, string uri)
        {
            string path = Environment.GetEnvironmentVariable(SETTING);
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "account.xml");
            }
            XElement account = XElement.Load(path);
            if (userName != (string)account.Attribute("user") || password != (string)account.Attribute("password"))
            {
                throw Fail(uri, "(403) Forbidden");
            }
            return account;
        }

        public static Exception Fail(string uri, string status)
        {
            return new Exception("Execution of request failed: " + uri,
                new WebException("The remote server returned an error: " + status + "."));
        }

        public static bool Primary(XElement e)
        {
            return (bool?)e.Attribute("primary") ?? false;
        }
    }

    public abstract class Service
    {
        private string userName;
        private string password;

        protected Service(string applicationName)
        {
        }

        public void setUserCredentials(string username, string password)
        {
            this.userName = username;
            this.password = password;
        }

        internal XElement signIn(FeedQuery query)
        {
            return Account.SignIn(userName, password, query.BaseUri);
        }

        /// <summary>
        /// The stand-in account is read-only.
        /// </summary>
        public AtomEntry Insert(Uri feedUri, AtomEntry newEntry)
        {
            throw new NotSupportedException("The account file is read-only: " + feedUri);
        }
    }

    public class FeedQuery
    {
        private readonly string baseUri;

        public FeedQuery(string baseUri)
        {
            this.baseUri = baseUri;
        }

        internal string BaseUri
        {
            get { return baseUri; }
        }

        /// <summary>
        /// The full-text query.
        /// </summary>
        public string Query { get; set; }

        /// <summary>
        /// Further parameters in query-string form, such as "orderby=starttime&amp;max-results=10".
        /// </summary>
        public string ExtraParameters { get; set; }

        /// <summary>
        /// ExtraParameters by name; empty parts, as in "a=1&amp;&amp;b=2", are passed over.
        /// </summary>
        internal IDictionary<string, string> parameters()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string part in (ExtraParameters ?? "").Split('&'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0)
                {
                    result[part.Substring(0, eq)] = Uri.UnescapeDataString(part.Substring(eq + 1));
                }
            }
            return result;
        }

        internal int maxResults()
        {
            string value;
            return parameters().TryGetValue("max-results", out value) ? int.Parse(value) : 25;
        }
    }

    public class AtomFeed
    {
        private readonly List<AtomEntry> entries = new List<AtomEntry>();

        public List<AtomEntry> Entries
        {
            get { return entries; }
        }
    }

    public class AtomEntry
    {
        private readonly AtomTextConstruct title = new AtomTextConstruct();
        private readonly AtomTextConstruct summary = new AtomTextConstruct();
        private readonly AtomContent content = new AtomContent();
        private readonly AtomLinkCollection links = new AtomLinkCollection();
        private readonly List<object> extensionElements = new List<object>();

        public AtomTextConstruct Title
        {
            get { return title; }
        }

        public AtomTextConstruct Summary
        {
            get { return summary; }
        }

        public AtomContent Content
        {
            get { return content; }
        }

        public AtomLinkCollection Links
        {
            get { return links; }
        }

        public List<object> ExtensionElements
        {
            get { return extensionElements; }
        }

        public Uri Id { get; set; }

        /// <summary>
        /// The stand-in account is read-only.
        /// </summary>
        public AtomEntry Update()
        {
            throw new NotSupportedException("The account file is read-only.");
        }

        public void Delete()
        {
            throw new NotSupportedException("The account file is read-only.");
        }
    }

    public class AtomTextConstruct
    {
        public string Text { get; set; }
    }

    public class AtomContent
    {
        public string Content { get; set; }
    }

    public class AtomUri
    {
        public AtomUri(string content)
        {
            Content = content;
        }

        public string Content { get; set; }

        public override string ToString()
        {
            return Content;
        }
    }

    public class AtomLink
    {
        public string Rel { get; set; }
        public AtomUri HRef { get; set; }
    }

    public class AtomLinkCollection : List<AtomLink>
    {
        /// <summary>
        /// The first link of the given rel; the stand-in's links carry no type, so type is not
        /// compared.
        /// </summary>
        public AtomLink FindService(string rel, string type)
        {
            return Find(link => link.Rel == rel);
        }
    }
}
