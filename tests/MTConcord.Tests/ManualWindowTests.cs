/*
 * Drives MTConcord's no-argument window from end to end. The test sets the working folder to the
 * tree's BIN, starts a 200 ms WinForms timer and then invokes the assembly's entry point, which
 * blocks while its window is open. The timer's single tick runs on that message loop: it fills
 * text boxes, clicks buttons and checks the results against files in the service folder, then
 * closes the form so the entry point returns. Failures inside the tick are stored and rethrown
 * after the entry point returns, and the exit code must be 113.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MTConcord.Tests
{
    /// <summary>
    /// Started with no arguments MTConcord is a console with a button per service call. The test
    /// runs the exe's own Main and works the window from a timer on its message loop.
    /// </summary>
    public class ManualWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own tree, and Dispose
        /// removes it.
        /// </summary>
        private readonly HostTree tree = new HostTree();
        /// <summary>
        /// Captured at construction so Dispose can undo the change made before the entry point is
        /// invoked.
        /// </summary>
        private readonly string oldDirectory = Environment.CurrentDirectory;
        private Form form;

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDirectory;
            tree.Dispose();
        }

        [Fact]
        public void NoArguments_ButtonsReachTheServiceAndExitCodeIs113()
        {
            string wav = Path.Combine(tree.Queue, "Visit1.wav");
            // Any bytes serve as the audio here; the later check only looks for audio.wav at the
            // service.
            File.WriteAllBytes(wav, new byte[] { 1, 2, 3 });
            string draftCopy = Path.Combine(tree.Queue, "draft1.XML");
            string final = Path.Combine(tree.Queue, "final1.xml");
            File.WriteAllText(final, "alpha beta");
            Exception failure = null;

            // A WinForms timer ticks on the UI thread, so once the entry point's loop runs, the
            // script can touch controls directly.
            Timer script = new Timer();
            script.Interval = 200;
            script.Tick += delegate
            {
                // Stopped at once, so the script runs only once even while modal dialogs opened by
                // its clicks pump messages.
                script.Stop();
                try
                {
                    // Single() fails unless exactly one form, the main window, is open.
                    form = Application.OpenForms.Cast<Form>().Single();

                    Set("txtSiteID", "7");
                    Set("txtClientDictatorID", "DR9");
                    Set("txtFirstName", "Ann");
                    Set("txtLastName", "Lee");
                    Click("btnRegisterDictator");
                    // With no dictators yet in the service folder, the first registration gets
                    // number 1.
                    Assert.Equal("1", Get("txtHSTDictatorID"));

                    Set("textBox2", "7");
                    Set("textBox1", "1");
                    Click("btnValidateDictator");
                    // Dictator 1 exists at site 7 and validates as 1; dictator 2 was never
                    // registered and gives -2.
                    Assert.Equal("1", Get("txtValidateResult"));
                    Set("textBox1", "2");
                    Click("btnValidateDictator");
                    Assert.Equal("-2", Get("txtValidateResult"));

                    ClickThroughFileDialog("btnLoadFile", wav);
                    // Loading the WAV fills the client job ID with the file name minus its
                    // extension.
                    Assert.Equal("Visit1", Get("txtClientJobID"));
                    Set("txtJobSiteID", "7");
                    Set("txtJobDictatorID", "1");
                    Set("txtDocTypeID", "2");
                    Click("btnSubmitJob");
                    Assert.Equal("1", Get("txtHarmonyJobID"));
                    Assert.True(File.Exists(tree.ServiceFile("jobs", "1", "audio.wav")));

                    // Recognition at the service makes the draft.
                    File.WriteAllText(tree.ServiceFile("jobs", "1", "draft.xml"), "alpha gamma");
                    Click("btnGetAvailableDrafts");
                    // The job is listed only once draft.xml exists in its service folder.
                    Assert.Equal("1 | 7 | 1 | DR9 | Visit1", Get("txtFinalRslt"));

                    Set("txtDraftJobID", "1");
                    ClickThroughFileDialog("btnDownloadDraft", draftCopy);
                    Assert.Equal("1", Get("txtDownloadRslt"));
                    Assert.Equal("alpha gamma", File.ReadAllText(draftCopy));

                    Set("txtFinalJobID", "1");
                    ClickThroughFileDialog("btnSendFinalDocument", final);
                    Assert.Equal("1", Get("txtDownloadRslt"));
                    // Sending the final document reports in the same result box as the draft
                    // download, and clears the job ID box on success.
                    Assert.Equal("", Get("txtFinalJobID"));

                    Set("txtConcordIDforScore", "1");
                    Click("btnGetDictatorScore");
                    // The score of a dictator that has not been adapted reads 50 here; the two VR
                    // buttons then toggle the mode between 0 and 1.
                    Assert.Equal("50", Get("txtDictatorScore"));
                    Click("btnSetVRDisabled");
                    Assert.Equal("0", Get("txtVRMode"));
                    Click("btnSetVRMode");
                    Assert.Equal("1", Get("txtVRMode"));
                }
                catch (Exception e)
                {
                    failure = e;
                }
                // When the form was found, it is closed through its own button so the entry point
                // returns its exit code; otherwise Application.Exit ends the loop so the test
                // cannot hang.
                if (form != null)
                    Click("btnClose");
                else
                    Application.Exit();
            };

            Environment.CurrentDirectory = tree.Bin;
            script.Start();
            // Blocks until the message loop ends. The returned value is boxed, so the assertion
            // compares it with a boxed 113.
            object exitCode = typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });

            // Wrapping the stored exception keeps the original failure as the inner exception.
            if (failure != null)
                throw new Exception("Manual window step failed", failure);
            Assert.Equal(113, exitCode);
        }

        private Control Find(string name)
        {
            // Searches all nested controls and requires exactly one match for the name.
            return form.Controls.Find(name, true).Single();
        }

        private void Set(string name, string text)
        {
            Find(name).Text = text;
        }

        private string Get(string name)
        {
            return Find(name).Text;
        }

        private void Click(string name)
        {
            ((Button)Find(name)).PerformClick();
        }

        /// <summary>
        /// Clicks a button that opens a file dialog, then, as a user does, types the folder, then
        /// the file name, accepting each.
        /// </summary>
        private void ClickThroughFileDialog(string button, string path)
        {
            Timer answer = new Timer();
            answer.Interval = 300;
            answer.Tick += delegate
            {
                // Any open form other than the main window is taken as the dialog; until one
                // appears the tick returns and polls again 300 ms later.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                if (dialog == null)
                    return;
                answer.Stop();
                // The file-name box is found by position, as the combo box whose top is nearest
                // the "File name:" label.
                Label label = Descendants(dialog).OfType<Label>().First(l => l.Text == "File name:");
                Control name = Descendants(dialog).OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - label.Top)).First();
                // The folder is accepted first so the dialog moves there, then the bare file name
                // is accepted to choose the file.
                name.Text = Path.GetDirectoryName(path);
                dialog.AcceptButton.PerformClick();
                name.Text = Path.GetFileName(path);
                dialog.AcceptButton.PerformClick();
            };
            answer.Start();
            // Click blocks while the modal dialog runs, so the timer must be started before it; it
            // is stopped afterwards in case no dialog ever appeared.
            Click(button);
            answer.Stop();
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            // Depth-first: each control is yielded before its own children.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                    yield return grandChild;
            }
        }
    }
}
