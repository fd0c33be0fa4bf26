/*
 * Five style kinds numbered from zero in declaration order, starting with bold.
 */
namespace LORRIRIA
{
    public enum StyleCode
    {
        bold = 0,
        underline,
        italic,
        hidden,
        bookmark
    }
}
