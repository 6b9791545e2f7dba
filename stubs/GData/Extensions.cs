// Stand-in for Google.GData.Extensions, the shared elements of the Google Data API client: only
// the members that the program reads and writes.
using System;

namespace Google.GData.Extensions
{
    public class When
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    public class Where
    {
        public string ValueString { get; set; }
    }

    public class Recurrence
    {
        public string Value { get; set; }
    }

    public class Reminder
    {
        public int Minutes { get; set; }

        /// <summary>
        /// How the reminder is given: "alert", "email" or "sms".
        /// </summary>
        public string Method { get; set; } = "";
    }

    public class ExtendedProperty
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class EMail
    {
        public string Address { get; set; }
        public string Rel { get; set; }
        public bool Primary { get; set; }
    }

    public class PhoneNumber
    {
        public string Value { get; set; }
        public string Rel { get; set; }
        public bool Primary { get; set; }
    }

    public class PostalAddress
    {
        public string Value { get; set; }
        public string Rel { get; set; }
        public bool Primary { get; set; }
    }

    public class IMAddress
    {
        public string Address { get; set; }
        public bool Primary { get; set; }
    }

    public class Organization
    {
        public string Name { get; set; }
        public bool Primary { get; set; }
    }
}
