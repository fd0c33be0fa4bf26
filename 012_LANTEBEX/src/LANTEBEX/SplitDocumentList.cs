namespace LANTEBEX
{
    /// <summary>
    /// One piece of a split report: its report key and the name its XML was saved under. The name
    /// is kept upper-cased, as the editor saves the piece files ("Split01" is saved as SPLIT01.XML).
    /// </summary>
    public class SplitDocumentList
    {
        public SplitDocumentList(string reportKey, string splitFileName)
        {
            _ReportKey = reportKey;
            _SplitFileName = splitFileName.ToUpper();
        }

        public string _ReportKey { get; set; }

        public string _SplitFileName { get; set; }
    }
}
