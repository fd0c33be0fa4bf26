using System;
using System.IO;
using System.Text;
using System.Net;

namespace LANTEBEX
{
    public class CNHTTPClient
    {
        /// <summary>
        /// POSTs to gHostURL + "mtwebsvr.dll/request", so gHostURL must end with "/". Returns the
        /// response body, or null on any failure, which is only traced.
        /// </summary>
        public string XMLRequest(string reqString)
        {
            try
            {
                // Create a request using the host URL
                string hostURL = CNGlobal.gHostURL + "mtwebsvr.dll" + "/request";

                WebRequest request = WebRequest.Create(hostURL);

                // Set the Method property of the request to POST.
                request.Method = "POST";

                // Create POST data and convert it to a byte array.
                string postData = reqString;
                // ContentLength is the UTF-8 byte count, not the character count, so non-ASCII
                // text is sized correctly. The body is not URL-encoded despite the content type.
                byte[] byteArray = Encoding.UTF8.GetBytes(postData);

                
                // Set the ContentType property of the WebRequest.
                request.ContentType = "application/x-www-form-urlencoded";

                // Set the ContentLength property of the WebRequest.
                request.ContentLength = byteArray.Length;

                // Get the request stream.
                Stream dataStream = request.GetRequestStream();

                // Write the data to the request stream.
                dataStream.Write(byteArray, 0, byteArray.Length);

                // Close the Stream object.
                dataStream.Close();

                // Get the response.
                using (WebResponse response = request.GetResponse())
                {
                    // Get the stream containing content returned by the server.
                    dataStream = response.GetResponseStream();

                    // Open the stream using a StreamReader for easy access.
                    StreamReader reader = new StreamReader(dataStream);

                    // Read the content.
                    string responseFromServer = reader.ReadToEnd();

                    // Clean up the streams.
                    reader.Close();
                    dataStream.Close();
                    response.Close();

                    return responseFromServer;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("**  ERROR ** " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Saves the response as text in the temp folder. It returns false and sets ExceptError on
        /// failure. The content is decoded and re-encoded as text, so binary files belong in
        /// FileBinaryRequest.
        /// </summary>
        public bool FileRequest(string RequestedFile, string outputFileName)
        {
            bool retVal = true;
            string outFile = CNGlobal.gLocalTempFolder + outputFileName;

            try
            {
                //Create a request using a URL that can receive a post. 
                WebRequest request = WebRequest.Create(RequestedFile);

                // If required by the server, set the credentials.
                request.Credentials = CredentialCache.DefaultCredentials;

                // Get the response.
                using (WebResponse response = request.GetResponse())
                {
                    // Get the stream containing content returned by the server.
                    Stream dataStream = response.GetResponseStream();

                    StreamReader srdr = new StreamReader(dataStream);

                    // Read the content.
                    string responseFromServer = srdr.ReadToEnd();
                    
                    File.WriteAllText(outFile, responseFromServer);

                    // Clean up the streams.
                    srdr.Close();

                    response.Close();
                }
            }
            catch (Exception ex)
            {
                CNGlobal.ExceptError = "CNHTTPClient.FileRequest: " + ex.Message;
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Errors are not thrown; they are recorded only in ExceptError and the debug log. An
        /// existing output file is overwritten.
        /// </summary>
        public void FileBinaryRequest(string RequestedFile, string outputFileName)
        {
            using (WebClient wClient = new WebClient())
            {
                string outFile = CNGlobal.gLocalTempFolder + outputFileName;
                try
                {
                    CNGlobal.DebugLog("FileBinaryRequest-RequestedFile:" + RequestedFile);
                    CNGlobal.DebugLog("FileBinaryRequest-outputFile:" + outFile);
                    wClient.DownloadFile(RequestedFile, outFile);
                }

                catch (Exception ex)
                {
                    CNGlobal.DebugLog(" - CNHTTPClient.FileBinaryRequest.outputFile:" + outFile);
                    CNGlobal.DebugLog(" - CNHTTPClient.FileBinaryRequest.RequestedFile:" + RequestedFile);
                    CNGlobal.DebugLog(" - CNHTTPClient.FileBinaryRequest.Error:" + ex.Message);
                    CNGlobal.ExceptError = "CNHTTPClient.FileBinaryRequest: " + ex.Message;
                }
            }

        }

        /// <summary>
        /// Returns the HttpStatusCode name, e.g. "OK" or "Created". GetResponse throws WebException
        /// for non-success codes, and nothing here catches it.
        /// </summary>
        public string SendStringToHost(string datastring, string postURL)
        {
            
            byte[] byteArray = Encoding.UTF8.GetBytes(datastring);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(postURL);

            request.Method = "PUT";

            request.Credentials = new NetworkCredential(CNGlobal.gScribe, CNGlobal.gHostPassword);
            request.PreAuthenticate = true;


            // Set the ContentType property of the WebRequest.
            request.ContentType = "text/xml";

            // Set the ContentLength property of the WebRequest.
            request.ContentLength = byteArray.Length;

            // Get the request stream.
            Stream dataStream = request.GetRequestStream();

            // Write the data to the request stream.
            dataStream.Write(byteArray, 0, byteArray.Length);

            // Close the Stream object.
            dataStream.Close();

            // Get the response.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                string statusCode = (response.StatusCode).ToString();

                return statusCode;
            }
        }

        /// <summary>
        /// Any WebException, including a non-success status, returns "500". Other errors return "",
        /// while success returns a name such as "OK", so callers must handle all three forms.
        /// </summary>
        public string SendFileToHost(string FilePath, string postURL)
        {
            string statusCode = "";
            try
            {
                string datastring = File.ReadAllText(FilePath);
                byte[] byteArray = Encoding.UTF8.GetBytes(datastring);

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(postURL);
                

                request.Method = "PUT";

                request.Credentials = new NetworkCredential("app_service", "<password>");
                request.PreAuthenticate = true;


                // Set the ContentType property of the WebRequest.
                request.ContentType = "text/xml";

                // Set the ContentLength property of the WebRequest.
                request.ContentLength = byteArray.Length;

                // Get the request stream.
                Stream dataStream = request.GetRequestStream();

                // Write the data to the request stream.
                dataStream.Write(byteArray, 0, byteArray.Length);

                // Close the Stream object.
                dataStream.Close();

                // Get the response.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    statusCode = (response.StatusCode).ToString();
                }
            }
            catch (WebException wex)
            {
                statusCode = "500";
                CNGlobal.DebugLog("CNHTTPClient SendFileToHost WebException:" + wex.Message);
            }
            catch (Exception ex)
            {
                CNGlobal.DebugLog("CNHTTPClient SendFileToHost ERROR:" + ex.Message);
            }



            return statusCode;
        }
    }
}
