/*
 * Event data holding the author ID passed to its constructor, stored as given, null included, and
 * read back through authorID.
 */
using System;

namespace DeviceManagerSDK_Sample
{
    public class AuthorIDChangeEventArgs : EventArgs
    {
        private string changeAuthorID;
        public AuthorIDChangeEventArgs(string authorID)
        {
            this.changeAuthorID = authorID;
        }

        public String authorID
        {
            get { return this.changeAuthorID; }
        }
    }
}
