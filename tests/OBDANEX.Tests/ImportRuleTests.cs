/*
 * Covers the import rules and failure paths of Form1. These are the version checks against
 * AP_GDATA_VERHISTORY, the VAT and file prompts, a duplicate vendor code, a shade card without
 * MRP, a failing MasterImportTool run, SqlNumber's refusal of non-numbers and a wrong password.
 * The failure tests check that the database is back at its starting rows afterwards, judged by the
 * shade card names and row counts.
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
    // The rules and error paths that the import (OBDANEX.exe 0) rests on
    [Trait("Mode", "0")]
    public class ImportRuleTests
    {
        [Fact]
        public void ValidateVersionRefusesLowerAsksBeforeSameAndNeedsVersionInformation()
        {
            using (var stage = new Stage())
            {
                // With 2.0 recorded, a 1.0 package is lower and a 2.0 package is the same version.
                stage.Query("insert into AP_GDATA_VERHISTORY(GDATA_VERSION) values('2.0')");
                stage.Run(form =>
                {
                    form.TxtPath.Text = Stage.Package(form, "1.0", FileModeTests.NewItem);
                    // Yes goes to the first box shown, and the refusal is then the last message.
                    // The stored 2.0 appears as "2" in it.
                    stage.Answers.Enqueue(DialogResult.Yes);
                    form.btnImport.PerformClick();
                    Assert.Equal("Current version: 2. You cannot apply lower version (1.0).", stage.Messages.Last());

                    form.TxtPath.Text = Stage.Package(form, "2.0", FileModeTests.NewItem);
                    stage.Answers.Enqueue(DialogResult.Yes);
                    // Yes goes to the first box and No to the question about applying again, so
                    // nothing is imported.
                    stage.Answers.Enqueue(DialogResult.No);
                    form.btnImport.PerformClick();
                    Assert.Equal("This version (2.0) already applied. Do you wish to reapply now?", stage.Messages.Last());

                    // A DataSet without the version table gives this message.
                    Assert.Equal("Version information not found", form.ValidateVersion(new DataSet()));
                    stage.Query("delete from AP_GDATA_VERHISTORY");
                    form.Unzip(form.TxtPath.Text);
                    var data = new DataSet();
                    data.ReadXml(Path.Combine(Stage.Bin, "OUTPUT", "output.dat"));
                    // With the history emptied, any version passes and ValidateVersion returns an
                    // empty string. Unzip is expected to put output.dat under Bin\OUTPUT.
                    Assert.Equal("", form.ValidateVersion(data));
                });
                // None of these attempts may write an import status row.
                Assert.Equal(0, stage.Value("select count(*) from AP_IMPORT_STATUS"));
            }
        }

        [Fact]
        public void ImportAsksForTheVatAndTheFileFirst()
        {
            using (var stage = new Stage())
            {
                stage.Run(form =>
                {
                    form.TxtVatPerc.Text = "";
                    // An empty VAT is asked for first. With a VAT but no file, the file prompt
                    // follows and then the zip chooser opens, which Stage cancels because
                    // FileToChoose is null.
                    form.btnImport.PerformClick();
                    form.TxtVatPerc.Text = "5";
                    form.btnImport.PerformClick();
                    Assert.True(form.btnImport.Enabled);
                });
                Assert.Equal(new[] { "Please input the Local Vat%", "Please select the G-DATA file", "Zip files (*.ZIP)" }, stage.Messages);
            }
        }

        [Fact]
        public void DuplicateVendorCodeStopsTheImportAndRestoresTheDatabase()
        {
            using (var stage = new Stage())
            {
                stage.Run(form =>
                {
                    // The second item repeats KnownItem's name and categories under another vendor
                    // code, V9999.
                    form.TxtPath.Text = Stage.Package(form, "1.0", FileModeTests.NewItem, "EMULSION WHITE 1 LTR|V9999|EMULSION|1 LTR|WHITE|INTERIOR");
                    stage.Answers.Enqueue(DialogResult.Yes);
                    form.btnImport.PerformClick();
                    Assert.False(form.IsDisposed);
                });
                Assert.Equal("Error:\r\nDuplicate Vendor code found for the same combination of Items. Please refer the Log file", stage.Messages.Last());
                // Only the shade card of the starting data remains, and no version was recorded.
                Assert.Equal("EMULSION WHITE", stage.Value("select group_concat(MSC_SEARCH_ITEM_NAME) from MED_SHADE_CARD"));
                Assert.Equal(0, stage.Value("select count(*) from AP_GDATA_VERHISTORY"));
            }
        }

        [Fact]
        public void ShadeCardWithoutMrpStopsTheImportAndRestoresTheDatabase()
        {
            using (var stage = new Stage())
            {
                stage.Run(form =>
                {
                    form.TxtPath.Text = Stage.Package(form, "1.0", FileModeTests.NewItem);
                    string data = Path.Combine(Path.GetDirectoryName(form.TxtPath.Text), "output.dat");
                    // Empties the MRP of the package's only shade card and rebuilds the zip from
                    // the edited file. The current directory is still the package folder that
                    // Stage.Package set before its own zip call.
                    File.WriteAllText(data, File.ReadAllText(data).Replace("<MSC_MRP>460</MSC_MRP>", "<MSC_MRP></MSC_MRP>"));
                    form.zip(data);
                    stage.Answers.Enqueue(DialogResult.Yes);
                    form.btnImport.PerformClick();
                });
                Assert.Equal("Error:\r\nInvalid numeric value in G-DATA file.", stage.Messages.Last());
                Assert.Equal("EMULSION WHITE", stage.Value("select group_concat(MSC_SEARCH_ITEM_NAME) from MED_SHADE_CARD"));
            }
        }

        [Fact]
        public void FailedMasterImportToolRunIsReportedAndRestored()
        {
            using (var stage = new Stage())
            {
                stage.Run(form =>
                {
                    form.TxtPath.Text = Stage.Package(form, "1.0", FileModeTests.NewItem);
                    form.TxtVatPerc.Text = "7";
                    stage.Answers.Enqueue(DialogResult.Yes);
                    form.btnImport.PerformClick();
                });
                // This package and VAT are expected to make the MasterImportTool step fail.
                // med_item_hdr is then back at its two starting rows and no status row is written.
                Assert.Equal("Error:\r\nMIT migration failed. Kindly verify MIT ErrorLog.txt file", stage.Messages.Last());
                Assert.Equal(2, stage.Value("select count(*) from med_item_hdr"));
                Assert.Equal(0, stage.Value("select count(*) from AP_IMPORT_STATUS"));
            }
        }

        [Fact]
        public void SqlNumberRefusesANonNumericValue()
        {
            var sqlNumber = typeof(Form1).GetMethod("SqlNumber", BindingFlags.NonPublic | BindingFlags.Static);
            // "1e3" parses as a number and comes back in plain form as "1000".
            Assert.Equal("1000", sqlNumber.Invoke(null, new object[] { "1e3" }));
            // Text that is not a number throws FormatException, which reflection wraps in
            // TargetInvocationException.
            var refused = Assert.Throws<TargetInvocationException>(() => sqlNumber.Invoke(null, new object[] { "1;drop table x" }));
            Assert.IsType<FormatException>(refused.InnerException);
        }

        [Fact]
        public void WrongPasswordInTheSettingsShowsLoginFailed()
        {
            // Stage writes "wrong" into RPOS7.ini while the server keeps Test#Pass.
            using (var stage = new Stage("wrong"))
            {
                stage.Run(form => { });
                // The login failure is the only message, and the leading space is part of the
                // expected text.
                Assert.Equal(new[] { " Login failed. Please make sure that user name and password are correct" }, stage.Messages);
            }
        }
    }
}
