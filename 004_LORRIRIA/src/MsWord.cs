/*
 * Drives one shared Microsoft Word automation instance for creating, opening, saving and closing
 * documents. getApplication, called by the create and open methods, attaches to a running Word or
 * starts a hidden one. It keeps the application in the static word_ and notes in
 * createNewInstance_ and wordInstanceID_ whether, and which, process it started. Document windows
 * are hidden unless DEBUGMODE_ is set. shutdown belongs last: it re-resolves the application and
 * quits Word only when a running WINWORD process has the recorded ID, then waits for it to exit.
 */
using System;
using System.IO;

using System.Runtime.InteropServices;
using System.Diagnostics;

using Word = Microsoft.Office.Interop.Word;
using System.Reflection;

namespace LORRIRIA
{
	public class MsWord
	{
		/// <summary>
		/// When true, both the Word application and new document windows are shown instead of
		/// hidden.
		/// </summary>
		static readonly bool DEBUGMODE_ = false;

		static readonly object msWordLock_ = new object();
		/// <summary>
		/// Set only when getApplication starts Word through the ProgID path. It stays int.MinValue
		/// if Word was only attached to; shutdown then finds no matching process and does not quit
		/// Word.
		/// </summary>
		static int wordInstanceID_ = int.MinValue;
        /// <summary>
        /// True only when the last getApplication call created Word rather than attaching to a
        /// running one. Its value becomes the Visible argument of Documents.Add and of
        /// openDocument(fileName, readOnly).
        /// </summary>
        static bool createNewInstance_ = false;
        /// <summary>
        /// Passed by ref for every optional COM argument so Word applies its own default.
        /// </summary>
        static object missing_ = System.Reflection.Missing.Value;

        /// <summary>
        /// Null until the first getApplication call, and again after shutdown quits Word.
        /// </summary>
        static Word.ApplicationClass word_;
        static Logger log_ = Logger.getLogger(typeof(MsWord));

        public static Word.ApplicationClass getWordInstance()
        {
            log_.debug("Entering/Leaving MsWord.getWordInstance");
            return word_;
        }

        public static Word.Document createNewDocument()
        {
            Word.Document doc = createNewDocument(string.Empty);
            return doc;
        }

        public static Word.Document createNewDocument(string template)
        {
            log_.debug("Entering MsWord.createNewDocument");

            Word.Document doc;

            Word.ApplicationClass app = getApplication();
            // Read after getApplication, so it reflects this call: true if Word was started here,
            // false if a running one was attached. The window visibility is overridden below
            // either way.
            object bVisible = createNewInstance_;
            object tmpl = template;

            //Template file is specified but not found
            if (!string.IsNullOrEmpty(template) && !File.Exists(template))
            {
                log_.info("Template file not found " + template);
                return null;
            }

            // A null or empty template becomes missing_, so Word bases the document on its default
            // template.
            if (string.IsNullOrEmpty(template))
            {
                tmpl = missing_;
            }

            doc = app.Documents.Add(ref tmpl, ref missing_, ref missing_, ref bVisible);

            // Overrides the Visible argument passed to Add: the new window is hidden unless
            // DEBUGMODE_ is on.
            if (!DEBUGMODE_)
            {
                doc.ActiveWindow.Visible = false;
            }
            else
            {
                doc.ActiveWindow.Visible = true;
            }

            log_.debug("Leaving MsWord.createNewDocument");

            return doc;
        }

        public static void closeDocument(Word.Document doc, bool save)
        {
            log_.debug("Entering MsWord.closeDocument");

            if (doc == null)
            {
                return;
            }

            object saveIt = save;
            // Hidden text is switched off and print layout set before Close, so these are the view
            // settings in place when Word saves.
            if (save)
            {
                doc.ActiveWindow.View.ShowHiddenText = false;
                doc.ActiveWindow.View.Type = Word.WdViewType.wdPrintView;
            }

            // Close saves only when save is true. Setting doc to null afterwards clears only this
            // local parameter, not the caller's reference.
            doc.Close(ref saveIt, ref missing_, ref missing_);
            doc = null;

            log_.debug("Leaving MsWord.closeDocument");
        }

        public static Word.Document openDocument(string fileName, bool readOnly)
        {
            // createNewInstance_ is read before the overload calls getApplication, so the
            // visibility reflects the previous call's outcome; on the very first call it is false.
            Word.Document doc = openDocument(fileName, readOnly, createNewInstance_);
            return doc;
        }

        public static Word.Document openDocument(string fileName, bool readOnly, bool visable)
        {
            log_.debug("Entering MsWord.openDocument");

            Word.Document doc = null;
            // A missing file is logged at Info and yields null; Word is not started in that case.
            if (File.Exists(fileName))
            {
                Word.ApplicationClass app = getApplication();
                object fileNm = fileName;
                object rdonly = readOnly;
                object view = visable;

                // Positional COM arguments: file name first, read-only third and Visible twelfth;
                // all others keep Word's defaults.
                doc = app.Documents.Open(ref fileNm,
                    ref missing_, ref rdonly, ref missing_, ref missing_,
                    ref missing_, ref missing_, ref missing_, ref missing_,
                    ref missing_, ref missing_, ref view, ref missing_,
                    ref missing_, ref missing_, ref missing_);
            }
            else
            {
                log_.info("File not found " + fileName);
            }

            log_.debug("Leaving MsWord.openDocument");

            return doc;
        }

        public static void saveAs(Word.Document doc, string fileName, string fileFormat)
        {
            log_.debug("Entering MsWord.saveAs");

            object saveAsFileName = fileName;
            // Stays missing_ for a null or unrecognised fileFormat, so Word picks its default
            // format. Matching ignores case, so "RTF" and "rtf" both select RTF.
            object saveFormat = missing_;

            string foldr = Path.GetDirectoryName(fileName);
            if (fileFormat != null)
            {
                if (fileFormat.Equals("rtf", StringComparison.InvariantCultureIgnoreCase))
                {
                    saveFormat = Word.WdSaveFormat.wdFormatRTF;
                }
                else if (fileFormat.Equals("word95", StringComparison.InvariantCultureIgnoreCase))
                {
                    saveFormat = 106;
                }
                else if (fileFormat.Equals("html", StringComparison.InvariantCultureIgnoreCase))
                {
                    saveFormat = Word.WdSaveFormat.wdFormatHTML;
                }
            }

            try
            {
                if (!Directory.Exists(foldr))
                {
                    Directory.CreateDirectory(foldr);
                }
                doc.SaveAs(ref saveAsFileName,
                        ref saveFormat,
                        ref missing_, ref missing_, ref missing_, ref missing_,
                        ref missing_, ref missing_, ref missing_, ref missing_,
                        ref missing_, ref missing_, ref missing_, ref missing_,
                        ref missing_, ref missing_);
            }
            catch
            {
                // Any failure, including one from creating the folder, is replaced by this generic
                // exception; the original exception is not attached.
                throw new Exception("Word cannot save or create this file. The disk may be full or write-protected: " + fileName);
            }
            log_.debug("Document saved as " + fileName);

            log_.debug("Leaving MsWord.saveAs");
        }

        /// <summary>
        /// Works under msWordLock_. A running Word found by GetActiveObject is used first;
        /// otherwise a previously created instance is kept, or a new hidden one is started.
        /// Example: a first call with no Word running creates one and sets createNewInstance_ to
        /// true; a later call that finds that Word running resets it to false.
        /// </summary>
        static Word.ApplicationClass getApplication()
        {
            log_.debug("Entering MsWord.getApplication");

            Type t = typeof(Word.Application);

            lock (msWordLock_)
            {
                //Get running instances
                if (t != null)
                {
                    try
                    {
                        // GetActiveObject throws when no Word is running. The catch drops a Word
                        // that was only attached to, as it may have been closed since, so the
                        // finally block decides whether to create one.
                        word_ = (Word.ApplicationClass)Marshal.GetActiveObject("Word.Application");
                        createNewInstance_ = false;
                    }
                    catch { if (!createNewInstance_) word_ = null; }
                    finally
                    {
                        if (word_ == null)
                        {
                            try
                            {
                                //Create new instance
                                t = Type.GetTypeFromProgID("Word.Application");
                                word_ = (Word.ApplicationClass)Activator.CreateInstance(t);

                                // Takes the first WINWORD process listed as the one just started.
                                // shutdown later quits Word only if a process with this ID is
                                // still running.
                                Process[] wordPs = Process.GetProcessesByName("WINWORD");
                                if (wordPs.Length > 0)
                                {
                                    wordInstanceID_ = wordPs[0].Id;
                                }

                                if (!DEBUGMODE_)
                                {
                                    word_.Visible = false;
                                }
                                else
                                {
                                    word_.Visible = true;
                                }

                                createNewInstance_ = true;
                            }
                            catch (Exception ex)
                            {
                                log_.info("Create Instance failed [Word.Application].", ex);
                                // Fallback when the ProgID lookup or activation throws: the
                                // interop class is constructed directly, and wordInstanceID_ is
                                // not updated on this path.
                                word_ = new Word.ApplicationClass();
                                createNewInstance_ = true;
                            }
                        }
                    }

                    log_.debug("Leaving MsWord.getApplication");

                    return word_;
                }
            }

            return null;
        }

        public static void shutdown()
        {
            log_.debug("Entering MsWord.shutdown");

            log_.info("Shutting down MsWord");
            // Nothing to do if getApplication never ran or an earlier shutdown already cleared
            // word_.
            if (word_ != null)
            {
                //Note: this function calls getApplication() which will create a new
                //instance of word if one has already been closed.  This is necessary
                //for closing word using the quit function below.
                word_ = getApplication();
 
                lock (msWordLock_)
                {
                    object saveChanges = false;
                    Process[] wordPs = Process.GetProcessesByName("WINWORD");
                    if (wordPs.Length > 0)
                    {
                        for (int i = 0; i < wordPs.Length; i++)
                        {
                            int wprocNum = wordPs[i].Id;
                            // Only the process whose ID was recorded at creation is quit. When no
                            // ID was ever recorded, nothing matches and Word is left running.
                            if (wprocNum == wordInstanceID_)
                            {
                                //Close word without prompting the user to save the Normal.dot file
                                word_.Quit(ref saveChanges, ref missing_, ref missing_);
                                word_ = null;

                                //Wait for the word process (WINWORD.EXE) to finish exiting.
                                //If we don't do this then WINWORD.EXE will not be closed when done.
                                DateTime sTime = DateTime.Now;
                                // Busy-waits on HasExited and gives up once more than 10 whole
                                // seconds have passed, so a Word that will not exit delays
                                // shutdown by about 11 seconds at most.
                                while (!wordPs[i].HasExited)
                                {
                                    TimeSpan ts = DateTime.Now - sTime;
                                    if (ts.Seconds > 10)
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            log_.debug("Leaving MsWord.shutdown");
        }
    }
    
}
