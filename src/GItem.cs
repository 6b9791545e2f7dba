using System;

using Microsoft.WindowsMobile.PocketOutlook;
using Google.GData.Contacts;



namespace GSync
{
    /// <summary>
    /// One list entry for a calendar, an event or a contact. ToString returns Title, so list
    /// controls display the title.
    /// </summary>
    class GItem
    {
        String id;
        ContactEntry contact;
        String title;


        public ContactEntry Contact
        {
            get { return contact; }
            set { contact = value; }
        }
        public String Id
        {
            get { return id; }
            set { id = value; }
        }

        public String Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Matching is by contact when either item has one, then by Id, then by Title, so an item
        /// with a contact never equals one without.
        /// </summary>
        public override bool Equals(object o)
        {
            // Preconditions:
            // some contacts are identified by an Id_Mobile_Outlook that is the proprerty CategoryList
            //              in this edge the match is eseguitoo on the contact reference.
            // other contacts are identified by TitleID, so that the contact MObile and the google contact have 
            //              the same "Title" with id appendend to and they should be unique.
            //              in this edge match is eseguitoo on the ids,.
            if (o is GItem && (contact != null || ((GItem)o).Contact != null))
            {
                return Object.Equals(contact, ((GItem)o).Contact);

            }
            else
            {
                if (id != null)
                {
                    return id.Equals(((GItem)o).id);
                }
                else
                {
                    return title.Equals(((GItem)o).title);
                }
            }
        }

        /// <summary>
        /// Follows the same order as Equals, so two items that match on the same field hash alike
        /// in a Hashtable.
        /// </summary>
        public override int GetHashCode()
        {
            if (contact != null)
            {
                return contact.GetHashCode();
            }
            else
            {
                if (id != null)
                {
                    return id.GetHashCode();
                }
                else
                {
                    return title.GetHashCode();
                }
            }
        }

        public override String ToString()
        {
            return Title;
        }
    }
}
