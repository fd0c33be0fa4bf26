using System;
using Microsoft.Office.Interop.Word;

namespace LORRIRIA
{
    internal partial class DocumentProcessing
    {
        /// <summary>
        /// The level of a scope, field or complex field bookmark is the number of scope bookmarks
        /// that enclose it, a scope counting itself: a top scope and its fields are 1, a scope
        /// inside it is 2. Existing entries are overwritten, so the call may be repeated.
        /// </summary>
        public void updateBookmarkLevelInfo(Bookmarks bookmarks)
        {
            log_.debug("Entering DocumentProcessing.updateBookmarkLevelInfo");
            foreach (Bookmark bookmark in bookmarks)
            {
                string name = bookmark.Name;
                bool isScope = name.StartsWith(Common.scopeTypeBookmarkPrefix, StringComparison.InvariantCultureIgnoreCase);
                if (!isScope && !name.StartsWith(Common.fieldTyBookmarkpePrefix, StringComparison.InvariantCultureIgnoreCase)
                    && !name.StartsWith(Common.complexFieldTyBookmarkpePrefix, StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }
                int level = 0;
                foreach (Bookmark scope in doc_.Bookmarks)
                {
                    if (scope.Name.StartsWith(Common.scopeTypeBookmarkPrefix, StringComparison.InvariantCultureIgnoreCase)
                        && scope.Start <= bookmark.Start && scope.End >= bookmark.End)
                    {
                        level++;
                    }
                }
                bookmarkLevelInfo_[name] = level;
                if (isScope && level > deepestLevel_)
                {
                    deepestLevel_ = level;
                }
            }
            log_.debug("Leaving DocumentProcessing.updateBookmarkLevelInfo");
        }
    }
}
