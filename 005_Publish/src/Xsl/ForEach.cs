/*
 * Supplies fixed XSLT for-each markup: an opening tag iterating log entries that carry an MT
 * attribute, and its closing tag.
 */
namespace Publish.Xsl
{
    internal static class ForEach
    {
        internal static string EndForEach
        {
            get
            {
                return "</xsl:for-each>";
            }
        }

        internal static string MT
        {
            get
            {
                return "<xsl:for-each select=\"/cda:ClinicalDocument/mm:log/mm:logEntry[@MT]\">";
            }
        }
    }
}
