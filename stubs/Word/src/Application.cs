// Stand-in for the Microsoft Word application (Microsoft.Office.Interop.Word.Application,
// ApplicationClass, Documents): holds the open documents, the active one and the clipboard.
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public interface Application
    {
        Selection Selection { get; }
        float InchesToPoints(float Inches);
        bool Visible { get; set; }
        Documents Documents { get; }
        ListGalleries ListGalleries { get; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class ApplicationClass : Application
    {
        internal List<Document> documents_ = new List<Document>();
        internal Document active_;
        internal Fragment clipboard_;
        Documents documentsView_;

        public ApplicationClass()
        {
            documentsView_ = new Documents(this);
        }

        public Selection Selection { get { return active_ == null ? null : active_.ActiveWindow.Selection; } }
        public float InchesToPoints(float Inches) { return Inches * 72f; }
        public bool Visible { get; set; }
        public Documents Documents { get { return documentsView_; } }
        public ListGalleries ListGalleries { get { return new ListGalleries(); } }

        /// <summary>
        /// Every document is dropped without saving or prompting, whatever SaveChanges holds. Word
        /// saves or asks according to that argument.
        /// </summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            documents_.Clear();
            active_ = null;
        }
    }

    public class Documents
    {
        ApplicationClass app_;

        internal Documents(ApplicationClass app) { app_ = app; }

        /// <summary>A new document holding the template's content, or an empty one.</summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            string template = Template as string;
            return Load(string.IsNullOrEmpty(template) ? null : File.ReadAllBytes(template));
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // Only FileName is used. ReadOnly, the passwords, Format and the other arguments are
            // ignored, whereas Word applies them.
            return Load(File.ReadAllBytes((string)FileName));
        }

        Document Load(byte[] package)
        {
            Document doc = new Document(app_);
            if (package != null)
            {
                DocxFile.Load(doc, package);
            }
            app_.documents_.Add(doc);
            app_.active_ = doc;
            return doc;
        }
    }
}
