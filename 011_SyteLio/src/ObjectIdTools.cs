namespace SyteLio {
  using System;

  /// <summary>
  /// Turns an ObjectId into the text kept in INI files and back: "root:extension".
  /// </summary>
  public class ObjectIdTools {
    private const char SEPARATOR = ':';

    /// <summary>Null for an empty text or one without a root.</summary>
    public static ObjectId construct(string text) {
      if (text == null)
        return null;
      int at = text.IndexOf(SEPARATOR);
      if (at <= 0)
        return null;
      ObjectId oid = new ObjectId();
      oid.root = text.Substring(0, at);
      oid.extension = text.Substring(at + 1);
      return oid;
    }

    /// <summary>"" for a null id.</summary>
    public static string toString(ObjectId oid) {
      if (oid == null)
        return "";
      return oid.root + SEPARATOR + oid.extension;
    }

    /// <summary>The same text for an id of the older BLWebService proxies.</summary>
    public static string toString(BLWebService.ObjectId oid) {
      if (oid == null)
        return "";
      return oid.root + SEPARATOR + oid.extension;
    }
  }
}
