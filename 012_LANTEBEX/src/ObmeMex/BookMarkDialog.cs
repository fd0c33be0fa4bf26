namespace ObmeMex
{
    /// <summary>
    /// Asks for the text of a bookmark.
    /// </summary>
    public class BookMarkDialog : TextDialog
    {
        public BookMarkDialog()
            : base("Bookmark", "Bookmark text:")
        {
        }
    }
}
