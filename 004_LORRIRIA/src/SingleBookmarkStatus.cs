namespace LORRIRIA
{
    /// <summary>
    /// Every flag starts false, so a fresh status means matched, non-empty and kept.
    /// </summary>
    class SingleBookmarkStatus
    {
        public bool noMatch = false;//match CDA or not
        public bool emptyBody = false;
        public bool emptyTitle = false;
        public bool groupEmpty = false; //change it to be false whenever if need to show section or group
        public bool delScopeRange = false;// mark to show the status, if delScopeRange is true, the scoperange will be deleted
    }
}
