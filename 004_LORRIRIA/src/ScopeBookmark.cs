using Microsoft.Office.Interop.Word;

namespace LORRIRIA
{
    class ScopeBookmark
    {
        public Bookmark bookmark;
        public FieldConfig filedConfig;
        public string filterType;
        public string filter;
        /// <summary>
        /// int.MinValue ranks below any priority that is assigned later.
        /// </summary>
        public int priority = int.MinValue;//identifies the priority for scope. The higher the value, the higher the priority.

        /// <summary>
        /// Priority is not set here and keeps its lowest default.
        /// </summary>
        public ScopeBookmark(Bookmark bookmark, FieldConfig config, string filterType, string filter)
        {
            this.bookmark = bookmark;
            this.filedConfig = config;
            this.filterType = filterType;
            this.filter = filter;
        }
    }
}
