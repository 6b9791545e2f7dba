// Stand-in for Google.GData.AccessControl, the access control lists of the Google Data API
// client. Only GCalendar's private samples use it, and the stand-in account holds no lists.
using Google.GData.Client;

namespace Google.GData.AccessControl
{
    public class AclQuery : FeedQuery
    {
        public AclQuery(string baseUri) : base(baseUri)
        {
        }
    }

    public class AclFeed : AtomFeed
    {
    }

    public class AclEntry : AtomEntry
    {
        public AclScope Scope { get; set; }
        public AclRole Role { get; set; }
    }

    public class AclScope
    {
        public string Type { get; set; }
        public string Value { get; set; }
    }

    public class AclRole
    {
    }
}
