/*
 * Drives Form1 in file mode through what a user sees. It checks the start panel and its VAT, the
 * key filter of the VAT box, the zip chooser, a full import checked in the database, the exit
 * guard and the log writer. KnownItem and NewItem are items in the pipe-separated format of
 * Stage.Package. The import test expects V1001 to be treated as an existing item and V2001 as a
 * new one.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace OBDANEX.Tests
{
    // OBDANEX.exe 0: the import from a G-DATA file chosen on disk
    [Trait("Mode", "0")]
    public class FileModeTests
    {
        public const string KnownItem = "EMULSION WHITE 1 LTR|V1001|EMULSION|1 LTR|WHITE|INTERIOR";
        public const string NewItem = "ENAMEL RED 4 LTR|V2001|ENAMEL|4 LTR|RED|EXTERIOR";

        /// <summary>
        /// Calls a protected On... method of Control by reflection, so the form's handlers run as
        /// if Windows had raised the event. Because the method is virtual, an override on the form
        /// is reached as well.
        /// </summary>
        static void Raise(Control control, string onEvent, EventArgs e)
        {
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Feeds each character through the VAT box's KeyPress handlers, then applies it as the
        /// TextBox would. A character is dropped when a handler sets Handled or clears KeyChar,
        /// backspace removes the last character, and anything else is appended. The caret is
        /// ignored, so input always goes to the end.
        /// </summary>
        static void Type(Form1 form, string keys)
        {
            foreach (char key in keys)
            {
                var e = new KeyPressEventArgs(key);
                Raise(form.TxtVatPerc, "OnKeyPress", e);
                if (e.KeyChar != '\0' && !e.Handled)
                {
                    form.TxtVatPerc.Text = e.KeyChar == '\b' ? form.TxtVatPerc.Text.Remove(form.TxtVatPerc.Text.Length - 1) : form.TxtVatPerc.Text + e.KeyChar;
                }
            }
        }

        [Fact]
        public void StartShowsTheImportPanelWithItem1sVatRate()
        {
            using (var stage = new Stage())
            {
                stage.Run(form =>
                {
                    Assert.True(form.PanelImport.Visible);
                    Assert.False(form.PanelDownload.Visible);
                    Assert.Equal("G-DATA Import - From File", form.LblImportFrom.Text);
                    // 12.5 is item 1's VAT rate in the server's starting data.
                    Assert.Equal("12.5", form.TxtVatPerc.Text);
                });
                Assert.Empty(stage.Messages);
            }
        }

        [Fact]
        public void VatKeyFilterTakesDigitsOneDotTwoDecimalsUpTo99()
        {
            using (var stage = new Stage())
            {
                stage.Run(form =>
                {
                    form.TxtVatPerc.Text = "";
                    // Trace of "1a2.5.78": 'a' is refused, the second '.' is refused, '7' is the
                    // second decimal and '8' would be a third decimal, which leaves "12.57".
                    Type(form, "1a2.5.78");
                    Assert.Equal("12.57", form.TxtVatPerc.Text);
                    // Four backspaces leave "1", and '9' then makes "19".
                    Type(form, "\b\b\b\b9");
                    Assert.Equal("19", form.TxtVatPerc.Text);
                    form.TxtVatPerc.Text = "9";
                    // From "9": '9' gives "99", '5' would give 995 and is refused, '.' gives
                    // "99.", and '5' would give 99.5, which is over 99 and is refused.
                    Type(form, "95.5");
                    Assert.Equal("99.", form.TxtVatPerc.Text);
                });
            }
        }

        [Fact]
        public void FolderButtonChoosesAZipFile()
        {
            using (var stage = new Stage())
            {
                stage.Run(form =>
                {
                    // A set FileToChoose makes Stage type this path into the file dialog and press
                    // Open.
                    stage.FileToChoose = Stage.Package(form, "1.0", NewItem);
                    form.btnfolder.PerformClick();
                    Assert.Equal(stage.FileToChoose, form.TxtPath.Text);
                });
                // Stage records the file dialog's file type text as a message.
                Assert.Equal(new[] { "Zip files (*.ZIP)" }, stage.Messages);
            }
        }

        [Fact]
        public void ImportWritesThePackageAndAppliesTheVatToNewItemsOnly()
        {
            (bool AboveLog, int Rows) grid = default;
            using (var stage = new Stage())
            {
                stage.Run(form =>
                {
                    form.TxtPath.Text = Stage.Package(form, "1.0", KnownItem, NewItem);
                    form.TxtVatPerc.Text = "5";
                    stage.Answers.Enqueue(DialogResult.Yes);
                    // This runs at every message box. The last one, the success message shown
                    // before the form closes, decides the captured layout and row count.
                    stage.OnMessage = () => grid = (form.GrdVersioninfo.Bottom <= form.RTBLog.Top, form.GrdVersioninfo.Rows.Count);
                    form.btnImport.PerformClick();
                    // A successful import closes and disposes the form.
                    Assert.True(form.IsDisposed);
                });
                Assert.Equal((true, 4), grid); // at the success message: the version grid (its header and three rows) above the log box
                Assert.Equal("GDATA VERSION  Succesfully imported", stage.Messages.Last());
                Assert.Equal(2, stage.Query("select * from MED_SHADE_CARD").Rows.Count);
                // The highest stored rate is the package's MRP of 460, not its MSC_MAX_RATE of
                // 480.
                Assert.Equal(460d, stage.Value("select max(MSC_MAX_RATE) from MED_SHADE_CARD"));
                Assert.Equal(2, stage.Query("select * from AP_ITEM").Rows.Count);
                Assert.Equal("1.0", stage.Value("select GDATA_VERSION from AP_GDATA_VERHISTORY"));
                // V2001, the new item, is expected to carry tax code 2 after the 5% VAT, while
                // V1001 carries code 3.
                Assert.Equal(2, stage.Value("select mih_saletax_code from med_item_hdr where mih_vendor_code = 'V2001'"));
                Assert.Equal(3, stage.Value("select mih_saletax_code from med_item_hdr where mih_vendor_code = 'V1001'"));
                var status = stage.Query("select AP_STATUS, AP_MIT_STATUS, AP_VERSION from AP_IMPORT_STATUS").Rows.Cast<DataRow>().Single();
                Assert.Equal(new object[] { "Success", "SUCCESS", "1.0" }, status.ItemArray);
            }
        }

        [Fact]
        public void ExitIsRefusedWhileAnImportRunsAndAltF4IsSwallowed()
        {
            using (var stage = new Stage())
            {
                stage.Run(form =>
                {
                    var altF4 = new KeyEventArgs(Keys.Alt | Keys.F4);
                    // Alt+F4 is expected to be swallowed through SuppressKeyPress.
                    Raise(form, "OnKeyDown", altF4);
                    Assert.True(altF4.SuppressKeyPress);
                    // A disabled import button stands for an import in progress, and closing must
                    // then be refused.
                    form.btnImport.Enabled = false;
                    form.Close();
                    Assert.False(form.IsDisposed);
                    form.btnImport.Enabled = true;
                    // Once the button is enabled again, Exit closes and disposes the form.
                    form.btnExit.PerformClick();
                    Assert.True(form.IsDisposed);
                });
            }
        }

        [Fact]
        public void WriteLogShowsTheLineAndKeepsItInTheErrorLog()
        {
            using (var stage = new Stage())
            {
                // A fresh GUID makes the line unique, so the last line of ErrorLog.txt cannot come
                // from an earlier run.
                string line = "log line " + Guid.NewGuid();
                stage.Run(form =>
                {
                    form.WriteLog(line, true, "Form1", "Test");
                    Assert.Contains(line, form.RTBLog.Text);
                });
                // A true flag is expected to log the line at ERROR level with "Form1.Test" as its
                // source.
                Assert.EndsWith(" ERROR Form1.Test: " + line, File.ReadAllLines(Path.Combine(Stage.Bin, "ErrorLog.txt")).Last());
            }
        }
    }
}
