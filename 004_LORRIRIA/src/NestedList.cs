using Microsoft.Office.Interop.Word;

namespace LORRIRIA
{
    /**
     * This class stores
     * 1. range. Range of a list element,
     * 2. listType. Type of list,
     * 3. depth. Depth of all nested list, relative to the first level list items (relative to the <table /> tag of list)
     **/
    public class NestedList
    {
        private Range range_;
        private string listType_;
        private int depth_;
        /// <summary>
        /// One logger is shared by all instances.
        /// </summary>
        private static Logger log_ = Logger.getLogger(typeof (NestedList));

        /// <summary>
        /// depth counts from the list's first-level items, not from the document. Range and list
        /// type are stored as given, without checks.
        /// </summary>
        public NestedList(Range range, string listType, int depth)
        {
            log_.debug("Entering NestedList.NestedList");
            range_ = range;
            listType_ = listType;
            depth_ = depth;
            log_.debug("Leaving NestedList.NestedList");
        }

        public Range range {
            get {
                return range_;
            }
            set {
                range_ = value;
            }
        }

        public string listType {
            get {
                return listType_;
            }
            set {
                listType_ = value;
            }
        }

        public int depth {
            get {
                return depth_;
            }
            set {
                depth_ = value;
            }
        }
    }
}
