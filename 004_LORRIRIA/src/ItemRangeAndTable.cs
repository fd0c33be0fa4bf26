/*
 * Read-only bundle of a Word range, a table count and a table range. All three are set once
 * through the constructor and exposed only through getters.
 */
using Microsoft.Office.Interop.Word;

namespace LORRIRIA
{
    internal class ItemRangeAndTable
    {
        private Range range_;
        private int tableCount_;
        private Range tableRange_;

        /// <summary>
        /// No argument is checked, so either range may be null.
        /// </summary>
        public ItemRangeAndTable(Range range, int tableCount, Range tableRange)
        {
            range_ = range;
            tableCount_ = tableCount;
            tableRange_ = tableRange;
        }

        public Range range
        {
            get { return range_; }
        }

        public int tableCount
        {
            get { return tableCount_; }
        }

        public Range tableRange
        {
            get { return tableRange_; }
        }
    }
}
