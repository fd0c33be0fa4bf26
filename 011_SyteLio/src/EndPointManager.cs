namespace SyteLio {
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Knows the servers a proxy may talk to. This one serves a single server: every object id is
  /// routed to it, and there is no proxy in between.
  /// </summary>
  public class EndPointManager {
    private static Dictionary<string, EndPointManager> instances_ = new Dictionary<string, EndPointManager>();

    private List<string> urlList_ = new List<string>();

    public event EventHandler UrlChanged;

    private EndPointManager(List<string> urls) {
      foreach (string url in urls) {
        Uri uri = new Uri(url);
        string server = uri.Scheme + "://" + uri.Host + ":" + uri.Port;
        if (!urlList_.Contains(server))
          urlList_.Add(server);
      }
    }

    public static EndPointManager GetInstance(string url) {
      List<string> urls = new List<string>();
      urls.Add(url);
      return GetInstance(urls);
    }

    public static EndPointManager GetInstance(List<string> urls) {
      string key = string.Join(";", urls.ToArray());
      lock (instances_) {
        EndPointManager manager;
        if (!instances_.TryGetValue(key, out manager)) {
          manager = new EndPointManager(urls);
          instances_[key] = manager;
        }
        return manager;
      }
    }

    /// <summary>The path and query of the url, without scheme, host and port.</summary>
    public static string ExtractNonProtocolServerFromUrl(string url) {
      return new Uri(url).PathAndQuery;
    }

    public static void ExtractUrlParts(string url, out string ipAddress, out string servicePath) {
      Uri uri = new Uri(url);
      ipAddress = uri.Host + ":" + uri.Port;
      servicePath = uri.PathAndQuery;
    }

    public string GetGlobalActiveUrl() {
      return urlList_[0];
    }

    /// <summary>The server that holds the object; a null id goes to the active server.</summary>
    public string GetActiveUrlFromOid(ObjectId oid) {
      return GetGlobalActiveUrl();
    }

    public List<string> GetUrlList() {
      return new List<string>(urlList_);
    }

    /// <summary>No proxy server: requests go straight to the service.</summary>
    public string GetProxyUrl() {
      return null;
    }

    public void Refresh() {
      if (UrlChanged != null)
        UrlChanged(this, EventArgs.Empty);
    }
  }
}
