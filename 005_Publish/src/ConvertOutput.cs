using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace Publish
{
    static class ConvertOutput
    {
        /// <summary>
        /// Declaration placed in front of every XML part and of the content-types document when
        /// they go into the zip.
        /// </summary>
        private const string xmlDec = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>";

        #region ToDocx
        /// <summary>
        /// The input's root must be the package element, and its children must each be a part
        /// element carrying name and contentType attributes in the xmlPackage namespace.
        /// </summary>
        internal static Byte[] ToDocx(string wordML)
        {
            List<string> fileExtensions = new List<string>();
            Dictionary<string, string> xmlDocs = new Dictionary<string, string>();
            Dictionary<string, Byte[]> mediaFiles = new Dictionary<string, byte[]>();
            StringBuilder contentTypesXml = new StringBuilder();

            // The two Default entries cover every .rels and .xml file. This is why relationship
            // parts get no Override below.
            contentTypesXml.Append(xmlDec);
            contentTypesXml.Append("<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">");
            contentTypesXml.Append(
                "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>");
            contentTypesXml.Append("<Default Extension=\"xml\" ContentType=\"application/xml\"/>");

            XmlReader reader = Tools.ConvertToXmlReader(wordML);
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);
            XPathNavigator nav = doc.CreateNavigator();
            //package tag
            nav.MoveToFirstChild();
            //document tag
            nav.MoveToFirstChild();
            // Inside a part, the first child is its data wrapper. For XML parts the wrapper's
            // InnerXml is the part's markup; for binary parts it is the base64 text.
            do
            {
                string name = nav.GetAttribute("name", "http://schemas.microsoft.com/office/2006/xmlPackage");
                string type = nav.GetAttribute("contentType", "http://schemas.microsoft.com/office/2006/xmlPackage");
                nav.MoveToFirstChild();

                // A type such as
                // "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml"
                // ends in "xml", so that part is stored as XML. A type such as "image/png" goes to
                // the binary branch.
                if (type.EndsWith("xml"))
                {
                    string xml = nav.InnerXml;
                    if (!name.EndsWith("rels"))//flat xml rels file inserted by filter are broken
                        contentTypesXml.Append(string.Concat("<Override PartName=\"", name, "\" ContentType=\"", type, "\"/>"));
                    // The Override keeps the leading slash of the package part name, but zip entry
                    // names must not have it, so "/word/document.xml" is stored as
                    // "word/document.xml".
                    if (name.StartsWith("/"))
                        name = name.Substring(1);
                    xmlDocs.Add(name, xmlDec + xml);
                }
                else
                {
                    if (name.StartsWith("/"))
                        name = name.Substring(1);
                    // Line breaks inside the base64 text are removed before it is decoded.
                    Byte[] image = Convert.FromBase64String(nav.InnerXml.Replace("\r\n",""));
                    mediaFiles.Add(name, image);
                    // For "word/media/image1.png" this takes "png". The first part with each
                    // extension sets that extension's content type for all later files with the
                    // same extension.
                    string ext = name.Substring(name.LastIndexOf(".") + 1);
                        if (!fileExtensions.Contains(ext))
                        {
                            fileExtensions.Add(ext);
                            contentTypesXml.Append(string.Concat("<Default Extension=\"", ext, "\" ContentType=\"", type, "\"/>"));
                        }
                }
                // Goes back from the data wrapper to the part, so that MoveToNext moves to the
                // next sibling part.
                nav.MoveToParent();
            } while (nav.MoveToNext());

            contentTypesXml.Append("</Types>");

            UTF8Encoding utf8 = new UTF8Encoding();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream zs = null;
            try
            {
                zs = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(ms);
                // Level 9 is SharpZipLib's highest compression level.
                zs.SetLevel(9);

                foreach (string name in xmlDocs.Keys)
                {
                    ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(name);
                    zs.PutNextEntry(entry);
                    byte[] body = utf8.GetBytes(xmlDocs[name]);
                    zs.Write(body, 0, body.Length);
                    zs.Flush();
                }

                //content_types.xml is required in this form in order to work properly, MUST COME BEFORE IMAGES FILES
                ICSharpCode.SharpZipLib.Zip.ZipEntry content_types_xml = new ICSharpCode.SharpZipLib.Zip.ZipEntry("[Content_Types].xml");
                zs.PutNextEntry(content_types_xml);
                byte[] contentTypes = utf8.GetBytes(contentTypesXml.ToString());
                zs.Write(contentTypes, 0, contentTypes.Length);
                zs.Flush();

                foreach (string name in mediaFiles.Keys)
                {
                    ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(name);
                    zs.PutNextEntry(entry);
                    zs.Write(mediaFiles[name], 0, mediaFiles[name].Length);
                    zs.Flush();
                }
                   
            }
            catch (Exception)
            {
                
            }
            finally
            {
                zs.Finish();
                zs.Close();
            }
            // MemoryStream.ToArray still returns the written bytes after the stream has been
            // closed.
            return ms.ToArray();
        }
        #endregion
    }
}
