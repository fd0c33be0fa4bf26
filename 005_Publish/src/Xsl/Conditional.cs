namespace Publish.Xsl
{
    /// <summary>
    /// XPath tests paired with the keys of Value. Get tests that a part has text; for a whole
    /// name or address ("AuthorName") it tests that any part is present. GetFlat tests that the
    /// element holds text directly, outside any part.
    /// </summary>
    internal static class Conditional
    {
        internal static string Get(string key)
        {
            foreach (string entity in Value.Entities.Keys)
            {
                if (key.Equals(entity + "Name"))
                {
                    return "exists(" + Value.Entities[entity] + "/cda:name[1]/(" + string.Join(" | ", Value.NameParts.Values) + "))";
                }
                if (key.Equals(entity + "Address"))
                {
                    return "exists(" + Value.Entities[entity] + "/../cda:addr[1]/(" + string.Join(" | ", Value.AddressParts.Values) + "))";
                }
            }
            return "string-length(normalize-space(string-join(" + Value.Path(key) + ", ''))) &gt; 0";
        }

        internal static string GetFlat(string key)
        {
            return "string-length(" + Value.Path(key) + ") &gt; 0";
        }
    }
}
