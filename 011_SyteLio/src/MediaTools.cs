namespace SyteLio {
  using System;
  using System.IO;

  /// <summary>
  /// Uploads dictation audio to the media repository service. The format constants say how the
  /// server is to read the bytes.
  /// </summary>
  public class MediaTools : IDisposable {
    public const int WAV = 1;
    public const int WAV_ADPCM = 2;
    public const int OLYMPUS_DSS = 3;
    public const int RHET32 = 4;
    public const int WAV_GSM610 = 5;

    private WSMediaRepositoryImplService mediaRepository_;

    public MediaTools(string url) {
      mediaRepository_ = new WSMediaRepositoryImplService(url);
    }

    public System.Net.ICredentials Credentials {
      get { return mediaRepository_.Credentials; }
      set { mediaRepository_.Credentials = value; }
    }

    /// <summary>Sends the file's bytes; the server returns the id of the new media object.</summary>
    public ObjectId uploadAudio(string fileName, int format, ObjectId owner, string externalId) {
      byte[] audio = File.ReadAllBytes(fileName);
      return mediaRepository_.uploadAudio(owner, externalId, format, audio);
    }

    public void Dispose() {
      mediaRepository_.Dispose();
    }
  }
}
