namespace ObmeMex
{
    /// <summary>
    /// Asks for the abbreviation of a new expand type.
    /// </summary>
    public class ExpandTypeAddDialog : TextDialog
    {
        public ExpandTypeAddDialog()
            : base("ExpandType Quick Add", "Abbreviation for the selected text:")
        {
        }
    }
}
