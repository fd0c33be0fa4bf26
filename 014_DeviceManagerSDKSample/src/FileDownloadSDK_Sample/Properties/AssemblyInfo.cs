using System.Runtime.CompilerServices;

// FileOperation and CNResult are internal; the tests and the library example use them.
[assembly: InternalsVisibleTo("FileDownloadSDK_Sample.Tests")]
[assembly: InternalsVisibleTo("DeviceManagerExample")]
