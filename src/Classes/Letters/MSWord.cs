/*
 * Drives Microsoft Word through COM to build letters and export them as PDF, or to open a file for
 * the user to edit. Every public operation first gets a Word instance through OpenMSWord, which
 * attaches to a running one when it can, and stores it in WordApplication for the later steps to
 * share. Make inserts a text document into a template at a placeholder, then rewrites the
 * copy-recipient block, plain-text keys and merge fields; MakeRough only opens a file hidden.
 * Either returns the open Document, which SavePdfAndClose exports and closes. For editing,
 * OpenWordForEdit hooks Word's save and close events, and CloseWordForEdit and DeleteFiles tidy up
 * afterwards.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Salary.Classes.Letters
{
    /// <summary>
    /// An instance holds one Word application at a time in WordApplication. Each Open call replaces
    /// that field, so calls on one instance are expected to run one after another.
    /// </summary>
    public class MSWord : IDisposable
    {
        /// <summary>
        /// Passed by ref wherever a COM optional parameter is left unset, so Word uses its own
        /// default for it.
        /// </summary>
        private object oMissing = System.Reflection.Missing.Value;
        private const uint WM_CLOSE = 0x0010;

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Posts WM_CLOSE to the given window handle and returns at once without waiting for the
        /// window to handle it. The result of PostMessage is ignored.
        /// </summary>
        public void ForceCloseWordWindow(int hwnd)
        {
            PostMessage((IntPtr)hwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Set only by a successful OpenMSWord. Every other Word call in the class goes through
        /// this instance.
        /// </summary>
        private Application WordApplication;
        private string TempleteFileName;
        private string TextFileName;
        /// <summary>
        /// Set only by OpenWordForEdit. Both event handlers match Word documents against it by
        /// Name.
        /// </summary>
        private Document TempleteDocument;
        public event Action Saved;
        public event Action Closed;
        #region Open/Close MS Word
        /// <summary>
        /// Attaches to a running Word first. Only if that fails does it create a new instance from
        /// the fixed CLSID and wait for it to accept calls. It returns a failure result instead of
        /// throwing, and sets WordApplication only on success.
        /// </summary>
        private MSWordReturn OpenMSWord(bool visible = false)
        {
            Application app = null;
            try
            {
                try
                {
                    app = (Application)Marshal.GetActiveObject("Word.Application");
                }
                catch (Exception)
                {
                    // A newly started COM server can reject calls while it is still starting.
                    // Setting ScreenUpdating is retried up to 10 times, 500 ms apart, so it waits
                    // about 5 seconds at most.
                    int count = 10;
                    app = (Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046")));
                    while (count > 0)
                    {
                        try
                        {
                            app.ScreenUpdating = false;
                            break;
                        }
                        catch (COMException)
                        {
                            count--;
                            Thread.Sleep(500);
                        }
                    }
                    // count reaches 0 only when all 10 attempts threw. The half-started instance
                    // is released before the error is returned.
                    if (count == 0)
                    {
                        ReleaseCOMObject(app);
                        return new MSWordReturn(ExitCode.ApplicationError, "Can not open MS Word");
                    }
                }
            }
            catch (Exception e)
            {
                return new MSWordReturn(ExitCode.FileOpenFailure, e);
            }
            // Alerts and side panels are turned off so that later opens and closes do not stop on
            // a dialog.
            app.DisplayDocumentInformationPanel = false;
            app.DisplayAlerts = WdAlertLevel.wdAlertsNone;
            app.PrintPreview = false;
            app.Visible = visible;
            // The retry loop left ScreenUpdating off for a new instance, so a visible session
            // turns it back on.
            if (visible)
            {
                app.ScreenUpdating = true;
            }
            WordApplication = app;
            return MSWordReturn.OK();
        }
        /// <summary>
        /// Quits Word only when it has no open documents left, without saving. Otherwise Word is
        /// left running for those documents, made visible and given its alerts back. In both cases
        /// this class's COM reference is released.
        /// </summary>
        private void CloseMSWord()
        {
            if (this.WordApplication != null)
            {
                object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                object optional = System.Reflection.Missing.Value;
                if (WordApplication.Documents.Count == 0)
                {
                    WordApplication.Quit(ref saveChanges, ref optional, ref optional);
                }
                else
                {
                    WordApplication.Visible = true;
                    WordApplication.DisplayDocumentInformationPanel = false;
                    WordApplication.DisplayAlerts = WdAlertLevel.wdAlertsAll;
                }
                ReleaseCOMObject(WordApplication);
            }
        }
        /// <summary>
        /// Raises Closed only for the document opened by OpenWordForEdit. Any exception, including
        /// one from reading the names, is ignored so that Word's close goes on.
        /// </summary>
        private void WordApplication_DocumentBeforeClose(Document Doc, ref bool Cancel)
        {
            try
            {
                if (Doc.Name == TempleteDocument.Name)
                    Closed?.Invoke();
            }
            catch { }
        }
        /// <summary>
        /// Steps run in order: close the document, release or quit Word, then delete the files. An
        /// exception from any step silently skips the steps after it.
        /// </summary>
        public void CloseWordForEdit()
        {
            try
            {
                // The document is closed through Word, which returns once it is closed, so Word
                // can then be quit and the files deleted.
                CloseDocument(TempleteDocument);
                CloseMSWord();
                DeleteFiles();
            }
            catch { }
        }

        /// <summary>
        /// For the edited document, Cancel stops Word's own save, including any Save As dialog. The
        /// document is then saved in place with Save, and Saved is raised after the save completes.
        /// </summary>
        private void WordApplication_DocumentBeforeSave(Document Doc, ref bool SaveAsUI, ref bool Cancel)
        {
            if (TempleteDocument != null && Doc.Name == TempleteDocument.Name)
            {
                Cancel = true;
                Doc.Save();
                Saved?.Invoke();
            }
        }

        /// <summary>
        /// Opens the file in a visible Word for the user to edit. The document is kept as
        /// TempleteDocument, so saving it raises Saved and closing it raises Closed; the file is
        /// the one DeleteFiles removes.
        /// </summary>
        public MSWordReturn OpenWordForEdit(string fileName)
        {
            // Recorded first, so DeleteFiles knows the file even if opening fails.
            TempleteFileName = fileName;
            try
            {
                var openAppResult = OpenMSWord(true);
                if (openAppResult.Code != ExitCode.Success)
                    return openAppResult;
                var openDocResult = OpenDocument(fileName, out TempleteDocument, true);
                if (openDocResult.Code != ExitCode.Success)
                {
                    // The document did not open, so Word is released, and quit if it has no other
                    // documents.
                    CloseMSWord();
                    return openDocResult;
                }
                // The handlers are attached only after both Word and the document have opened.
                WordApplication.DocumentBeforeSave += WordApplication_DocumentBeforeSave;
                WordApplication.DocumentBeforeClose += WordApplication_DocumentBeforeClose;
                return MSWordReturn.OK();
            }
            catch (Exception e)
            {
                return new MSWordReturn(ExitCode.FileOpenFailure, e);
            }
        }

        #endregion
        #region Open/Close MS Word Documents
        /// <summary>
        /// Wraps OpenNoRepairDialog, passing the visibility flag through and turning repair off.
        /// doc is set to null on failure because an out parameter must be assigned on every path.
        /// </summary>
        private MSWordReturn OpenDocument(string inputFile, out Document doc, bool visible = false)
        {
            try
            {
                Microsoft.Office.Interop.Word.Documents docs = WordApplication.Documents;
                object fileName = inputFile;
                object readOnly = false;
                object password = "";
                object visibleDocument = visible;
                object openAndRepair = false;
                // The arguments follow the COM method's positional order. oMissing fills every
                // slot this code does not set.
                doc = docs.OpenNoRepairDialog(ref fileName,
                ref oMissing,
                ref readOnly,
                ref oMissing,
                ref password,
                ref oMissing,
                ref oMissing,
                ref password,
                ref oMissing,
                ref oMissing,
                ref oMissing,
                ref visibleDocument,
                ref openAndRepair,
                ref oMissing,
                ref oMissing,
                ref oMissing);
                // Only a visible document gets a view: print layout, with reading layout turned
                // off, so the user sees page layout.
                if (visible)
                {
                    doc.ActiveWindow.View.Type = WdViewType.wdPrintView;
                    doc.ActiveWindow.View.ReadingLayout = false;
                }
                return MSWordReturn.OK();
            }
            catch (Exception ex)
            {
                doc = null;
                return new MSWordReturn(ExitCode.FileOpenFailure, ex);
            }
        }
        /// <summary>
        /// Closes without saving and releases the COM object, so the Document must not be used
        /// afterwards. Background save and alerts are turned off first so Close returns without
        /// waiting or prompting. Any failure is ignored.
        /// </summary>
        private void CloseDocument(Document doc)
        {
            try
            {
                object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                WordApplication.Options.BackgroundSave = false;
                WordApplication.DisplayAlerts = WdAlertLevel.wdAlertsNone;
                doc.Close(ref saveChanges, ref oMissing, ref oMissing);
                ReleaseCOMObject(doc);
            }
            catch
            {
            }
        }
        #endregion
        #region Make Mail Merge
        /// <summary>
        /// Opens the file in a hidden Word and hands the still-open Document to the caller, who is
        /// expected to pass it to SavePdfAndClose. TempleteFileName is recorded so DeleteFiles
        /// removes the file later.
        /// </summary>
        public MSWordReturn MakeRough(string fileName, out Document document)
        {
            TempleteFileName = fileName;
            document = null;
            try
            {
                var openAppResult = OpenMSWord(false);
                if (openAppResult.Code != ExitCode.Success)
                    return openAppResult;
                var openDocResult = OpenDocument(fileName, out Document doc, false);
                if (openDocResult.Code != ExitCode.Success)
                {
                    CloseMSWord();
                    return openDocResult;
                }
                document = doc;
                return MSWordReturn.OK();
            }
            catch (Exception e)
            {
                return new MSWordReturn(ExitCode.FileOpenFailure, e);
            }
        }
        /// <summary>
        /// Deletes whichever files were recorded by the last Open/Make call. The fields are not
        /// cleared, so a second call targets the same paths, and File.Delete does not throw for a
        /// file that no longer exists.
        /// </summary>
        public void DeleteFiles()
        {
            if (TempleteFileName != null)
                File.Delete(TempleteFileName);
            if (TextFileName != null)
                File.Delete(TextFileName);
        }

        /// <summary>
        /// Opens the template and the text file hidden, copies the text file's styles into the
        /// template file, and puts the text content in place of the placeholder. It then rewrites
        /// the copy block, replaces plain keys and fills merge fields. On success the template
        /// Document stays open in document; on an exception both documents are closed.
        /// </summary>
        public MSWordReturn Make(string textFileName, string templeteFileName, Dictionary<string, string> mergeLists, Dictionary<string, string> replacements, bool showCopyOfLetter, string copyOfLetter, out Document document)
        {
            TextFileName = textFileName;
            TempleteFileName = templeteFileName;
            Document docTemplete = null;
            Document textDoc = null;
            document = null;
            try
            {
                var openAppResult = OpenMSWord(false);
                if (openAppResult.Code != ExitCode.Success)
                    return openAppResult;
                var openDocResult = OpenDocument(templeteFileName, out docTemplete, false);
                if (openDocResult.Code != ExitCode.Success)
                {
                    CloseMSWord();
                    return openDocResult;
                }

                var openDocResult1 = OpenDocument(textFileName, out textDoc, false);
                if (openDocResult1.Code != ExitCode.Success)
                {
                    CloseDocument(docTemplete);
                    return openDocResult1;
                }
                // A HashSet keeps each style name once, so a style used by many paragraphs is
                // copied only one time.
                HashSet<string> styles = new HashSet<string>();
                foreach (Paragraph paragraph in textDoc.Paragraphs)
                {
                    try
                    {
                        // Reading a style can throw, or return something that is not a Style.
                        // Either way that paragraph is skipped instead of ending the loop.
                        if (paragraph.get_Style() is Style style)
                        {
                            styles.Add(style.NameLocal);
                        }
                    }
                    catch { }
                }
                foreach (Table table in textDoc.Tables)
                {
                    try
                    {
                        if (table.get_Style() is Style style)
                        {
                            styles.Add(style.NameLocal);
                        }
                    }
                    catch { }
                }
                foreach (string styleName in styles)
                {
                    try
                    {
                        // OrganizerCopy works on the files named by path, copying the style from
                        // the text file into the template file. A style that fails to copy is
                        // skipped.
                        WordApplication.OrganizerCopy(textFileName, templeteFileName, styleName, WdOrganizerObject.wdOrganizerObjectStyles);
                    }
                    catch { }
                }
                Range contentTextRange = textDoc.Content;
                Range destinationRange = docTemplete.Content;
                // Find.Execute on a Range narrows that Range to the match. After a hit,
                // destinationRange covers only the placeholder, so only the placeholder is
                // replaced, keeping the text's formatting. If there is no hit, the text is not
                // inserted.
                Find find = destinationRange.Find;
                find.Text = "ببمتنبب";
                if (find.Execute())
                {
                    destinationRange.FormattedText = contentTextRange.FormattedText;
                }

                CloseDocument(textDoc);
                // The copy block is shown only when it is asked for and there is text for it. For
                // example, a null copyOfLetter becomes an empty string, so the flag is false and
                // the block is removed.
                CopyOfLetter(docTemplete, showCopyOfLetter && !string.IsNullOrEmpty(copyOfLetter), copyOfLetter ?? string.Empty);
                ReplaceAll(docTemplete, replacements);
                // Merge fields are processed only when values are supplied. An empty dictionary
                // leaves the fields untouched.
                if (mergeLists != null && mergeLists.Count > 0)
                    ReplaceMergeFields(docTemplete, mergeLists);
                document = docTemplete;
                return MSWordReturn.OK();
            }
            catch (Exception e)
            {
                if (textDoc != null)
                    CloseDocument(textDoc);
                if (docTemplete != null)
                    CloseDocument(docTemplete);
                return new MSWordReturn(ExitCode.FileOpenFailure, e);
            }
        }
        /// <summary>
        /// Exports the document as a PDF to a fresh temporary path, then closes it. Word itself is
        /// not quit here. On failure pdfFileName is null and the document is not closed by this
        /// method.
        /// </summary>
        public MSWordReturn SavePdfAndClose(Document wordDoc, out string pdfFileName)
        {
            try
            {
                // GetTempFileName creates a zero-byte file. It is deleted so the export writes a
                // new file under that unique name, which keeps its .tmp extension.
                pdfFileName = Path.GetTempFileName();
                File.Delete(pdfFileName);
                bool bUseISO19005_1 = false;
                bool bBitmapMissingFonts = false;
                bool bDocStructureTags = false;
                bool bIncludeDocProps = false;
                WdExportOptimizeFor saveOption = WdExportOptimizeFor.wdExportOptimizeForPrint;
                WdExportItem exportItem = WdExportItem.wdExportDocumentContent;
                WdExportCreateBookmarks createBookmarks = WdExportCreateBookmarks.wdExportCreateNoBookmarks;
                float wordVersion = Convert.ToSingle(WordApplication.Version, new CultureInfo("en-US"));
                // Exports the whole document as content only, with no markup, optimised for print,
                // without opening the result. Document properties, bookmarks, structure tags and
                // bitmaps for missing fonts are all left out, and the PDF/A flag is off.
                wordDoc.ExportAsFixedFormat(pdfFileName, WdExportFormat.wdExportFormatPDF, false, saveOption, WdExportRange.wdExportAllDocument, 1, 1, exportItem, bIncludeDocProps, true, createBookmarks, bDocStructureTags, bBitmapMissingFonts, bUseISO19005_1, Type.Missing);

                CloseDocument(wordDoc);
                return MSWordReturn.OK();
            }
            catch (Exception ex)
            {
                pdfFileName = null;
                return new MSWordReturn(ExitCode.FileOpenFailure, ex);
            }
        }

        /// <summary>
        /// Finds the title placeholder of the copy block. If the block is not shown, it deletes the
        /// title paragraph and the paragraph after it. Otherwise it writes the title text and
        /// replaces the following paragraph with one bulleted paragraph for each line. If the
        /// placeholder is missing, nothing changes.
        /// </summary>
        private void CopyOfLetter(Document doc, bool showCopyOfLetter, string copyOfLetter)
        {
            // Empty lines are dropped. For example, "A" + NewLine + NewLine + "B" gives two bullet
            // lines, "A" and "B".
            string[] copyOfLetters = copyOfLetter.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            bool isCopy = !showCopyOfLetter;
            Range content = doc.Content;
            Find find = content.Find;
            find.ClearFormatting();
            find.Text = "ببرونوشتتیتربب";
            if (find.Execute())
            {
                // After the hit, content has been narrowed to the placeholder, so its first
                // paragraph is the one holding the title.
                Paragraph paragraph = content.Paragraphs[1];
                if (isCopy)
                {
                    paragraph.Range.Delete();
                    Paragraph next = paragraph.Next();
                    if (next == null)
                        return;
                    next.Range.Delete();
                }
                else
                {
                    paragraph.Range.Text = "رونوشت";
                    Paragraph next = paragraph.Next();
                    // Bullets are added only when a paragraph follows the title. Without one, the
                    // lines are not written.
                    if (next != null)
                    {
                        next.Range.Delete();
                        foreach (string c in copyOfLetters)
                        {
                            Paragraph p = doc.Content.Paragraphs.Add(paragraph.Range);
                            p.Range.Text = c;
                            p.Range.ListFormat.ApplyBulletDefault();
                            p.Range.InsertParagraphAfter();
                            // Each new paragraph becomes the anchor for the next, so the lines are
                            // added in a chain starting from the title.
                            paragraph = p;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Captures the field name after MERGEFIELD, either quoted or up to the first whitespace or
        /// backslash, where switches start. For example, MERGEFIELD Amount:money \* MERGEFORMAT
        /// gives Amount:money.
        /// </summary>
        private readonly Regex MergeFieldRegex = new Regex(
    @"MERGEFIELD\s+(""(?<name>[^""]+)""|(?<name>[^\s\\]+))",
    RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Walks every story type, and for each one follows the NextStoryRange chain to the linked
        /// stories of the same type. In each story it fills merge fields in the text and inside
        /// inline shapes.
        /// </summary>
        private void ReplaceMergeFields(Document doc, Dictionary<string, string> data)
        {
            var app = doc.Application;

            // همه بازه‌ها (بدنه + هدر/فوتر اصلی)
            foreach (object obj in doc.StoryRanges)
            {
                Microsoft.Office.Interop.Word.Range r =
                    (Microsoft.Office.Interop.Word.Range)obj;

                do
                {
                    // ۱) فیلدهای متنی داخل همین بازه
                    ReplaceInFields(r.Fields, data, app);

                    // ۲) فیلدهای داخل InlineShapes
                    try
                    {
                        foreach (InlineShape inline in r.InlineShapes)
                        {
                            try
                            {
                                ReplaceInFields(inline.Range.Fields, data, app);
                            }
                            catch { /* برخی تصاویر هیچ فیلدی ندارند */ }
                        }
                    }
                    catch { /* بازه‌ای که هیچ تصویری ندارد */ }

                    // The loop ends when the chain of linked stories runs out and NextStoryRange
                    // gives null.
                    Microsoft.Office.Interop.Word.Range next = r.NextStoryRange;
                    r = next;
                }
                while (r != null);
            }
        }
        /// <summary>
        /// Converts a raw value according to the type suffix taken from the field name. A null or
        /// unknown type, or any parse or conversion error, returns the value unchanged.
        /// </summary>
        internal static string FormatMailMerge(string value, string type)
        {
            try
            {
                switch (type?.Trim())
                {
                    case "date":
                        // Dates are parsed with the en-US culture, so the input format does not
                        // depend on the machine's settings.
                        return DatabaseOperator.Date2Persian(DateTime.Parse(value, new CultureInfo("en-US")));
                    case "rdate":
                        var datex = DateTime.Parse(value, new CultureInfo("en-US"));
                        return DatabaseOperator.Date2PersianReverse(datex);
                    case "money":
                        // "N0" adds group separators using the current culture, for example
                        // 1234567 gives 1,234,567. The digits then go through
                        // ConvertNumbersToPersian, and each ',' is swapped for the separator
                        // character in the literal.
                        return DatabaseOperator.ConvertNumbersToPersian(long.Parse(value).ToString("N0")).Replace(',', '٬');
                    case "emoney":
                        // Same grouping as money, but the digits and separator are left as they
                        // are.
                        return long.Parse(value).ToString("N0");
                    case "moneyword":
                        return PNumberTString.num2str(long.Parse(value));
                    default:
                        return value;
                }
            }
            catch { return value; }

        }
        // متد جایگزینی داخلی روی Fields
        private void ReplaceInFields(Fields fields, Dictionary<string, string> data, Application wordApp)
        {
            // A list is taken first, because each replaced field is unlinked and leaves the
            // collection; walking the collection itself would skip the field after it.
            foreach (Microsoft.Office.Interop.Word.Field field in fields.Cast<Microsoft.Office.Interop.Word.Field>().ToList())
            {
                try
                {
                    // Only merge fields are handled. Any other field type is left as it is.
                    if (field.Type != WdFieldType.wdFieldMergeField)
                        continue;

                    // کد کامل فیلد: MERGEFIELD "FirstName""FirstName""
                    string code = field.Code?.Text ?? string.Empty;

                    // به‌دنبال نام بین گیومه یا بدون آن
                    var match = MergeFieldRegex.Match(code);
                    // A field whose code does not match the pattern is skipped.
                    if (!match.Success) continue;

                    // A name such as Amount:money splits into the lookup key Amount and the format
                    // type money. Without a colon, the type is empty and the value is used as it
                    // is.
                    var arr = match.Groups["name"].Value.Trim().Split(':');
                    string name = arr[0];
                    string type = arr.Length > 1 ? arr[1] : string.Empty;
                    // Names not found in data leave the field in place, still linked.
                    if (data.TryGetValue(name, out var value))
                    {
                        try
                        {
                            // When the result cannot be set directly, the field is selected and
                            // the text is typed over it through the application's Selection.
                            field.Result.Text = FormatMailMerge(value, type);
                        }
                        catch
                        {
                            try
                            {
                                field.Select();
                                wordApp.Selection.TypeText(FormatMailMerge(value, type));
                            }
                            catch
                            {
                            }
                        }
                        // حذف MERGEFIELD
                        // حذف MERGEFIELD و فعال‌سازی Result
                        try
                        {
                            // Unlink turns the field into its current result as plain text, so the
                            // value stays fixed and the field leaves the collection.
                            field.Unlink();
                        }
                        catch { }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Replaces every key with its value in the main text and in each section's headers and
        /// footers, covering all header and footer types.
        /// </summary>
        public void ReplaceAll(Document doc, Dictionary<string, string> replacements)
        {
            Microsoft.Office.Interop.Word.Application wordApp = doc.Application;

            DoReplaceInRange(doc.Content, replacements);

            // متن قسمت‌های Header/Footer
            foreach (Section section in doc.Sections)
            {
                foreach (HeaderFooter h in section.Headers)
                    DoReplaceInRange(h.Range, replacements);
                foreach (HeaderFooter f in section.Footers)
                    DoReplaceInRange(f.Range, replacements);
            }
        }

        // متد کلی برای Find/Replace
        private void DoReplaceInRange(Range rng, Dictionary<string, string> replacements)
        {
            // Pairs run in dictionary order, so a value that contains a later key is replaced
            // again by that later pair.
            foreach (var kv in replacements)
            {
                var find = rng.Find;
                find.ClearFormatting();
                find.Text = kv.Key;
                find.Replacement.ClearFormatting();
                find.Replacement.Text = kv.Value;
                object missing = System.Reflection.Missing.Value;
                // FindText and ReplaceWith are passed as Missing, so Execute uses the text set on
                // find and find.Replacement. Each call replaces every match in rng.
                object replaceAll = WdReplace.wdReplaceAll;

                // فراخوانی با آرگومان‌های صحیح
                find.Execute(
                    FindText: ref missing,
                    MatchCase: ref missing,
                    MatchWholeWord: ref missing,
                    MatchWildcards: ref missing,
                    MatchSoundsLike: ref missing,
                    MatchAllWordForms: ref missing,
                    Forward: ref missing,
                    Wrap: ref missing,
                    Format: ref missing,
                    ReplaceWith: ref missing,
                    Replace: ref replaceAll
                );
            }
        }

        #endregion
        /// <summary>
        /// FinalReleaseComObject drops every .NET reference to the COM object at once. Null and
        /// non-COM objects are ignored, and any failure is swallowed.
        /// </summary>
        protected static void ReleaseCOMObject(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (Marshal.IsComObject(obj))
                        Marshal.FinalReleaseComObject(obj);
                }
            }
            catch
            {
            }
            finally
            {
                obj = null;
            }
        }

        /// <summary>
        /// Starts CloseMSWord on a thread-pool task and returns without waiting. Word may still be
        /// shutting down after Dispose returns, and an exception from the task is not seen by the
        /// caller.
        /// </summary>
        public void Dispose()
        {
            System.Threading.Tasks.Task.Run(() => { CloseMSWord(); });
        }
    }
}
