namespace LANTEBEX
{
    /// <summary>
    /// One word-search web site from SYS.MISC: the name shown as "Search-&lt;name&gt;" and the URL
    /// the selected text is appended to.
    /// </summary>
    public class WebSearchLinks
    {
        public WebSearchLinks(string name, string url)
        {
            _Name = name;
            _URL = url;
        }

        public string _Name { get; set; }

        public string _URL { get; set; }
    }
}
