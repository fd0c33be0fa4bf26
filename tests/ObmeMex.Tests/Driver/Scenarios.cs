/*
 * Builds the step list for one named scenario of the editor driver. Build stores the caller's list
 * in s, and the helpers append Func<bool> steps to it in scenario order. Do steps run an action
 * and return true. Wait, Answer and Dialog steps return false until the window, message box or
 * dialog they need has come, so a false step has not yet done its work. Most scenarios end by
 * closing the window, but save, required, split and stats end on an answered message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using HstCtrl;
using static ObmeMexDriver.Driver;

namespace ObmeMexDriver
{
    /// <summary>
    /// One scenario per job. Every message box is answered by the rule of the scenario and written
    /// out as "msg: caption | text".
    /// </summary>
    public static class Scenarios
    {
        /// <summary>
        /// Set by Build, and every helper appends to it, so the helpers only make sense during a
        /// Build call; a later Build switches them to a new list.
        /// </summary>
        static List<Func<bool>> s;

        static void Do(Action a)
        {
            // The action is wrapped to return true, so the step counts as done after its first
            // run.
            s.Add(() => { a(); return true; });
        }

        static void Wait(Func<bool> f)
        {
            s.Add(f);
        }

        /// <summary>
        /// Waits for the message box whose text holds part and presses button; other message boxes
        /// met meanwhile are answered by Default.
        /// </summary>
        static void Answer(string part, string button)
        {
            s.Add(() =>
            {
                // No message box yet: the step is not done.
                Form box = Open("MessageBoxForm");
                if (box == null)
                {
                    return false;
                }
                string text = F<string>(box, "msgbox_text");
                // Every box met is written out, with both Windows and bare newlines turned into
                // spaces so it fits on one line.
                Out("msg: " + box.Text + " | " + text.Replace(Environment.NewLine, " ").Replace("\n", " "));
                bool mine = text.Contains(part);
                // A box not holding part is answered by Default, and the step returns false, so it
                // stays pending until its own box comes.
                Press(box, mine ? button : Default(text));
                return mine;
            });
        }

        static string Default(string text)
        {
            // A box whose text starts with "Not in the dictionary" gets No; every other unexpected
            // box gets OK.
            return text.StartsWith("Not in the dictionary") ? "No" : "OK";
        }

        static void Press(Form box, string button)
        {
            // Labels are compared with '&' removed, so "&Yes" matches "Yes". Null slots are
            // skipped, and if no label matches, nothing is pressed.
            foreach (Button b in F<Button[]>(box, "buttons"))
            {
                if (b != null && b.Text.Replace("&", "") == button)
                {
                    b.PerformClick();
                    return;
                }
            }
        }

        /// <summary>
        /// Waits for a dialog, puts text in its filter or value box (when given), selects the list
        /// row whose first column is row (when given) and presses OK.
        /// </summary>
        static void Dialog(string type, string text, string row)
        {
            s.Add(() =>
            {
                Form d = Open(type);
                if (d == null)
                {
                    return false;
                }
                if (text != null)
                {
                    // Dialogs with a txtFilter among their direct controls get the text there;
                    // others get it in txtValue.
                    Find(d, d.Controls.ContainsKey("txtFilter") ? "txtFilter" : "txtValue").Text = text;
                }
                if (row != null)
                {
                    ListView lv = (ListView)Find(d, "lvRows");
                    foreach (ListViewItem item in lv.Items)
                    {
                        // Every row is assigned, so only the row whose first column equals row
                        // ends up selected, and none is selected if nothing matches.
                        item.Selected = item.Text == row;
                    }
                    // All row texts are written out in list order, showing what the dialog
                    // offered.
                    Out(type + " rows: " + string.Join(", ", lv.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
                }
                Click(Find(d, "btnOK"));
                return true;
            });
        }

        static HstEd Editor
        {
            get { return F<HstEd>(Win, "HstCtrl1"); }
        }

        static RichTextBox Box
        {
            get { return F<RichTextBox>(Editor, "rtb"); }
        }

        static Panel Rds
        {
            get { return F<Panel>(Win, "panelRDS"); }
        }

        static TextEdit Field(string name)
        {
            // The first TextEdit on the panel whose name ends with "_" + name, e.g. "_DIAG" for
            // Field("DIAG"); First throws if there is none.
            return Rds.Controls.OfType<TextEdit>().First(t => t.Name.EndsWith("_" + name));
        }

        static void Loaded()
        {
            // Waits until the window is visible, the editor holds text, the panel has fields, and
            // the template data flag is set.
            Wait(() => Win != null && Win.Visible && Box.TextLength > 0 && Rds.Controls.OfType<TextEdit>().Any() && LANTEBEX.CNGlobal.TemplatedataLoaded);
        }

        static void ShowFields()
        {
            Do(() =>
            {
                // Sorted by Top so the fields come out in on-screen order, with line breaks in
                // values written as "/".
                foreach (TextEdit t in Rds.Controls.OfType<TextEdit>().OrderBy(c => c.Top))
                {
                    Out("field " + t.Name + " " + t.EditorTypeName + " = " + t.Text.Replace(Environment.NewLine, "/"));
                }
            });
        }

        static void ShowText()
        {
            Do(() => Out("text: " + Box.Text.Replace("\n", "/")));
        }

        static void Caret(string before)
        {
            // Puts the caret right after the first occurrence of before; e.g. "days." found at
            // index 40 puts the caret at 45. The text must contain before.
            Do(() => Box.Select(Box.Text.IndexOf(before) + before.Length, 0));
        }

        public static void Build(string name, List<Func<bool>> steps)
        {
            // An unknown name matches no case and leaves the list as it was.
            s = steps;
            switch (name)
            {
                case "start":
                    Loaded();
                    Do(() =>
                    {
                        foreach (string l in new string[] { "lblJob", "lblOriginalJob", "lblSite", "lblPatientAge", "lblReceived", "lblReportTypeDescription", "lblAudioLength" })
                        {
                            Out(l + " = " + F<Label>(Win, l).Text);
                        }
                        Out("reporttype = " + F<ButtonEdit>(Win, "buttoneditReportType").Text);
                        Out("prompts: " + string.Join(", ", Rds.Controls.OfType<Label>().Where(l => l.Name.StartsWith("LBL_")).Select(l => l.Text).ToArray()));
                    });
                    ShowFields();
                    ShowText();
                    Do(() => Win.Close());
                    break;

                case "save":
                    Loaded();
                    // A field is changed before saving, and Answer confirms the save prompt with
                    // Yes.
                    Do(() => Field("DIAG").Text = "DM");
                    Do(() => Click(F<Button>(Win, "bntSave")));
                    Answer("Are you sure you want to Save?", "Yes");
                    break;

                case "required":
                    Loaded();
                    // Emptying PTNAME makes the save report a required field; then the cancel
                    // prompt is confirmed.
                    Do(() => Field("PTNAME").Text = "");
                    Do(() => Menu("mnuFileSave"));
                    Answer("is required", "OK");
                    Do(() => Click(F<Button>(Win, "btnCancel")));
                    Answer("Are you sure you want to Cancel", "Yes");
                    break;

                case "lookups":
                    Loaded();
                    // F1 in a field opens its lookup dialog, where the row with the given first
                    // column is picked.
                    Do(() => Key(Field("DOCTOR"), Keys.F1));
                    Dialog("Provider", null, "D200");
                    Do(() => Key(Field("MRUN"), Keys.F1));
                    Dialog("MPI", "DOE", "DOE, JANE");
                    // The address and diagnosis lookups are opened through the button inside each
                    // field instead.
                    Do(() => Field("ADDRCODE").Controls.OfType<Button>().First().PerformClick());
                    Dialog("Address", null, "AD1");
                    Do(() => Field("DIAG").Controls.OfType<Button>().First().PerformClick());
                    Dialog("GenDict", null, "DM");
                    ShowFields();
                    Do(() => Click(F<Button>(Win, "btnValidate")));
                    Do(() => Click(F<Button>(Win, "btnMasterSearch")));
                    // Master search reuses the MPI dialog, here with an empty filter.
                    Dialog("MPI", "", "DOE, JANE");
                    Do(() => F<ButtonEdit>(Win, "buttoneditReportType").Controls.OfType<Button>().First().PerformClick());
                    Dialog("ReportType", null, "CON");
                    // Choosing a new report type asks for confirmation; afterwards the new type,
                    // its description and the fields are written out.
                    Answer("change the Report Type", "Yes");
                    Do(() => Out("reporttype = " + F<ButtonEdit>(Win, "buttoneditReportType").Text + " " + F<Label>(Win, "lblReportTypeDescription").Text));
                    ShowFields();
                    Do(() => Win.Close());
                    break;

                case "validatempi":
                    Loaded();
                    // A key press, a new value and a direct OnLeave call imitate typing into MRUN
                    // and leaving it, without moving focus.
                    Do(() => { Key(Field("MRUN"), Keys.D2); Field("MRUN").Text = "MR200"; Call(Field("MRUN"), "OnLeave", EventArgs.Empty); });
                    ShowFields();
                    Do(() => Win.Close());
                    break;

                case "insert":
                    Loaded();
                    // The caret goes after "days." so that the inserted items land there.
                    Caret("days.");
                    Do(() => Menu("mnuInsertTemplateNormal"));
                    Dialog("Templates", null, "NORMAL");
                    Do(() => Menu("mnuInsertBookmark"));
                    Dialog("BookMarkDialog", "check", null);
                    Do(() => Menu("mnuInsertProviderFullName"));
                    Dialog("Provider", null, "D100");
                    Do(() => Menu("mnuInsertProviderLastName"));
                    Dialog("Provider", null, "D200");
                    Do(() => Menu("mnuInsertAddress"));
                    Dialog("Address", null, "AD1");
                    Do(() => Menu("mnuInsertSymbol"));
                    // Clicks the first symbol button, and the clipboard's text is written out
                    // next.
                    Wait(() => { Form d = Open("SymbolDialog"); if (d == null) return false; Click(Find(d, "btnSymbol0")); return true; });
                    Do(() => Out("clipboard: " + Clipboard.GetText()));
                    ShowText();
                    // The caret goes to the start of the text before Find, and the find step
                    // closes its own dialog after writing out the selection.
                    Do(() => { Box.Select(0, 0); Menu("mnuEditFind"); });
                    Wait(() => { Form d = Open("FindDialog"); if (d == null) return false; Find(d, "findText").Text = "PLAN"; Click(Find(d, "findNext")); Out("found: " + Box.SelectedText); d.Close(); return true; });
                    Do(() => { Box.Select(0, 0); Menu("mnuParagraphToggleSelection"); });
                    // Bold, italic and underline are applied to the first three characters, and
                    // the combined style is written out.
                    Do(() => { Box.Select(0, 3); Menu("mnuTextBold"); Menu("mnuTextItalic"); Menu("mnuTextUnderline"); Out("style: " + Box.SelectionFont.Style); });
                    // A table is created at the end with one row and one column added, written
                    // out, then the column and row are deleted and the text written out again.
                    Do(() => { Box.Select(Box.TextLength, 0); Menu("mnuTableCreateTable"); Menu("mnuTableAddRowBelow"); Menu("mnuTableAddColumnRight"); });
                    ShowText();
                    Do(() => { Menu("mnuTableDeleteColumn"); Menu("mnuTableDeleteRow"); });
                    ShowText();
                    Do(() => Win.Close());
                    break;

                case "audio":
                    Loaded();
                    Do(() => Out("length = " + Editor.AudioGetLengthMsecs()));
                    Do(() => Click(F<Button>(Win, "btnPlay")));
                    Do(() => Out("playing = " + Editor.AudioIsPlaying()));
                    Do(() => Click(F<Button>(Win, "btnStop")));
                    Do(() => Out("playing = " + Editor.AudioIsPlaying()));
                    Do(() => { Click(F<Button>(Win, "btnEnd")); Out("pos = " + Editor.AudioGetPos()); });
                    Do(() => { Click(F<Button>(Win, "btnRewind")); Out("pos = " + Editor.AudioGetPos()); });
                    // Begin then Forward, so the position shows a single forward step from the
                    // start.
                    Do(() => { Click(F<Button>(Win, "btnBegin")); Click(F<Button>(Win, "btnForward")); Out("pos = " + Editor.AudioGetPos()); });
                    // Picks speed index 5 and reads the resulting value from the editor's
                    // non-public audioSpeed field.
                    Do(() => { F<ComboBox>(Win, "comboBoxAudioSpeed").SelectedIndex = 5; Out("speed = " + Editor.GetType().GetField("audioSpeed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Editor)); });
                    Do(() => { F<ComboBox>(Win, "comboBoxScreenSize").SelectedIndex = 0; Out("zoom = " + Box.ZoomFactor); });
                    Caret("days.");
                    // Ctrl+G is pressed with the caret after "days.", and Ctrl+B with the first
                    // seven characters selected.
                    Do(() => Key(Box, Keys.Control | Keys.G));
                    Do(() => { Box.Select(0, 0); Menu("mnuEditFindIncompleteMarker"); Out("mark: " + Box.SelectedText); });
                    Do(() => { Box.Select(0, 7); Key(Box, Keys.Control | Keys.B); Out("bold = " + Box.SelectionFont.Bold); });
                    Caret("week.");
                    // Ctrl+A after "week." opens the Address dialog handled in the next step.
                    Do(() => Key(Box, Keys.Control | Keys.A));
                    Dialog("Address", null, "AD1");
                    ShowText();
                    Do(() => Win.Close());
                    break;

                case "settings":
                    Loaded();
                    // Writes out the indexes the window opened with, then changes both before
                    // closing.
                    Do(() => Out("speedindex = " + F<ComboBox>(Win, "comboBoxAudioSpeed").SelectedIndex + " zoomindex = " + F<ComboBox>(Win, "comboBoxScreenSize").SelectedIndex));
                    Do(() => { F<ComboBox>(Win, "comboBoxAudioSpeed").SelectedIndex = 8; F<ComboBox>(Win, "comboBoxScreenSize").SelectedIndex = 1; });
                    Do(() => Win.Close());
                    break;

                case "preview":
                    Loaded();
                    // These scenarios only open each menu item and then close the window.
                    Do(() => Menu("mnuReportPrintPreview"));
                    Do(() => Win.Close());
                    break;

                case "helper":
                    Loaded();
                    Do(() => Menu("mnuReportPreviousReports"));
                    Do(() => Menu("mnuReportCCList"));
                    Do(() => Menu("mnuReportInstructions"));
                    Do(() => Menu("mnuReportReportNotes"));
                    Do(() => Menu("mnuUserExpandTypeMaintenance"));
                    Do(() => Win.Close());
                    break;

                case "split":
                    Loaded();
                    // The caret goes after "days." and its newline, at the start of the next line.
                    Caret("days.\n");
                    Do(() => Menu("mnuReportSplitDocumentAtCursor"));
                    Answer("OK to split the document", "Yes");
                    Answer("CLEAR the MPI information", "No");
                    // After the split, writes out the report key and the number of jobs.
                    Do(() => Out("reportkey = " + LANTEBEX.CNGlobal.gReportKey + " jobs = " + Editor.SplitJobCount));
                    ShowText();
                    // Choosing another entry in jobBox switches the job, and the report key is
                    // written out after each switch.
                    Do(() => F<ComboBox>(Editor, "jobBox").SelectedIndex = 0);
                    Do(() => Out("switched reportkey = " + LANTEBEX.CNGlobal.gReportKey + " fields = " + Rds.Controls.OfType<TextEdit>().Count()));
                    ShowText();
                    Do(() => F<ComboBox>(Editor, "jobBox").SelectedIndex = 1);
                    Do(() => Out("switched reportkey = " + LANTEBEX.CNGlobal.gReportKey));
                    Do(() => Menu("mnuFileSave"));
                    Answer("Are you sure you want to Save?", "Yes");
                    // Saving a split document ends with a completion box acknowledged with OK.
                    Answer("Complete Split Document", "OK");
                    break;

                case "stats":
                    Loaded();
                    Do(() => Menu("mnuReportDocumentStatistics"));
                    // Reads the three totals from the statistics dialog, then closes it with OK.
                    Wait(() =>
                    {
                        Form d = Open("DocStats");
                        if (d == null) return false;
                        Out("stats: " + Find(d, "lblTotalChars").Text + " " + Find(d, "lblTotalVBC").Text + " " + Find(d, "lblTotalSpaces").Text);
                        Click(Find(d, "btnOK"));
                        return true;
                    });
                    Do(() => Menu("mnuFileSave"));
                    Answer("Are you sure you want to Save?", "Yes");
                    break;

                case "expand":
                    Loaded();
                    // Selects "chest pain" by its ten characters and quick-adds it, with "cp" as
                    // the short form.
                    Do(() => { Box.Select(Box.Text.IndexOf("chest pain"), 10); Menu("mnuUserExpandTypeQuickAdd"); });
                    Dialog("ExpandTypeAddDialog", "cp", null);
                    Answer("was added to your ExpandType", "OK");
                    Caret("week.");
                    Do(() => Menu("mnuUserExpandTypeLookup"));
                    Dialog("ExpandType", null, "hpi");
                    // Each abbreviation is typed after a space and followed by a Space key press;
                    // the text is then written out.
                    Do(() => { Box.SelectedText = " hpi"; Key(Box, Keys.Space); });
                    Do(() => { Box.SelectedText = " cp"; Key(Box, Keys.Space); });
                    ShowText();
                    Do(() => Win.Close());
                    break;

                case "pedal":
                    Loaded();
                    // Appends a button event line to footpedal.events in the application folder;
                    // the next step waits until the audio position moves above 0.
                    Do(() => System.IO.File.AppendAllText(System.IO.Path.Combine(Application.StartupPath, "footpedal.events"), "Buttons1 128" + Environment.NewLine));
                    Wait(() => Editor.AudioGetPos() > 0);
                    Do(() => Out("pos = " + Editor.AudioGetPos() + " center = " + LANTEBEX.CNGlobal.fCenterD));
                    Do(() => Win.Close());
                    break;

                case "search":
                    Loaded();
                    Do(() =>
                    {
                        ContextMenuStrip menu = Box.ContextMenuStrip;
                        // The first context menu item starting with "Search-" is written out, then
                        // clicked with "chest" selected.
                        ToolStripMenuItem item = menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text.StartsWith("Search-"));
                        Out("item = " + item.Text);
                        Box.Select(Box.Text.IndexOf("chest"), 5);
                        item.PerformClick();
                    });
                    Do(() => Win.Close());
                    break;
            }
        }
    }
}
