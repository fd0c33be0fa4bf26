// Stand-in for HstLib's Config, DictatorInfo and JobInfo (the voice-recognition service client).
namespace HstLib
{
    /// <summary>
    /// The account and the service address. Here the base URL names the service's folder, as a
    /// file: URL or a plain path.
    /// </summary>
    public class Config
    {
        public Config(string userName, string password, string baseUrl)
        {
            UserName = userName;
            Password = password;
            BaseURL = baseUrl;
        }

        public string UserName { get; private set; }

        public string Password { get; private set; }

        public string BaseURL { get; private set; }
    }

    public class DictatorInfo
    {
        public int SiteID;
        public int DictatorID;
        public string ClientDictatorID;
        public string FirstName;
        public string LastName;
    }

    public class JobInfo
    {
        public int SiteID;
        public int JobID;
        public string AudioSource;
        public string FinalDocSource;
        public string ClientJobID;
        public int Priority;
        public int AudioFormat;
        public int Type;
        public bool bLegacy;
    }
}
