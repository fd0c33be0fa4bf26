/*
 * Holds one abbreviation entry, with its abbreviation, a keep-format flag and RTF text, all
 * settable after construction.
 */
namespace PowerEditor
{
    public class CNExpandTypeList
    {
        public CNExpandTypeList(string abbreviation, bool keepFormat, string rtfText)
        {
            _Abbrev = abbreviation;
            _KeepFormat = keepFormat;
            _RTFText = rtfText;
        }

        public string _Abbrev { get; set; }

        public bool _KeepFormat { get; set; }

        public string _RTFText { get; set; }
    }
}
