/*
 * Imports G-DATA into the RPOS7 SQL Server database, either from a zip the user picks or from a
 * file downloaded for a region listed in a cloud XML index. Form1_Load reads the first
 * command-line argument to choose the mode, connects through classConnection and fills the region
 * list. BtnDownload_Click starts BackgroundWorker1, whose DoWork streams the file to
 * Output\APGDATA.dat and hands progress and completion to the UI thread through Invoke.
 * btnImport_Click then unzips, reads the XML into a DataSet, checks versions, backs up the
 * database, reloads shade and item data, runs an external migration tool and reposts tax and
 * margins, restoring the backup if a step fails after the backup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;
using Ionic.Zip;
using System.IO;
using System.Net;
using System.Xml;
using System.ComponentModel;
using System.Globalization;

namespace OBDANEX
{

    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class Form1 : Form
    {

        /// <summary>
        /// DoWork invokes DownloadComplete on the UI thread through this delegate; it passes true
        /// when the request failed or the download was cancelled, and false when the file was fully
        /// written.
        /// </summary>
        public delegate void DownloadCompleteSafe(bool cancelled);
        /// <summary>
        /// Matches ChangeTexts, so the worker thread can hand over total length, bytes received,
        /// rounded percent and measured speed in one Invoke call; only the percent is used by
        /// ChangeTexts.
        /// </summary>
        public delegate void ChangeTextsSafe(long length, long position, long percent, double speed);
        /// <summary>
        /// Wraps DoInvImport so the worker can switch the form from the download panel to the
        /// import panel on the UI thread once a download completes.
        /// </summary>
        public delegate void DoScreenEnableDelegate();
        /// <summary>
        /// Load, KeyDown and FormClosing are hooked before InitializeComponent runs; the control
        /// event handlers are attached inside InitializeComponent by the property setters as each
        /// control is assigned.
        /// </summary>
        public Form1()
        {
            FormClosing += Form1_FormClosing;
            KeyDown += Form1_KeyDown;
            Load += Form1_Load;
            ReapplyMsg = false;
            GdataVersion = "";
            InitializeComponent();
        }

        /// <summary>
        /// Maps each combobox entry, built as NAME + " Ver: " + VERSION, to that region's download
        /// URL. Dictionary.Add throws on a repeated key, so two REGION elements with the same name
        /// and version make Form1_Load fail into its catch and exit.
        /// </summary>
        private Dictionary<string, string> dic;
        /// <summary>
        /// The single connection object used by every query in the form. Connect replaces it, and
        /// RestoreDatabase switches it to MASTER and back to RPOS7, so nothing should keep its own
        /// copy across those calls.
        /// </summary>
        private classConnection SQLCONN;
        /// <summary>
        /// GetTable writes the query text into SQLCMD and then fills through SQLADAP, so the
        /// adapter must be the one that runs this command for the new text to take effect.
        /// </summary>
        private SqlCommand SQLCMD;
        private SqlDataAdapter SQLADAP;
        /// <summary>
        /// Filled by ValidateVersion from the last row of the file's AP_GDATA_VERHISTORY table and
        /// written by LogForImporting, so ValidateVersion must run first in an import.
        /// </summary>
        private string Newversion;
        /// <summary>
        /// Rows shown in GrdVersioninfo: a heading row added in Form1_Load, then one row per
        /// comparison added during an import. Only Form1_Load creates the list, so rows from
        /// earlier imports in the same session remain in it.
        /// </summary>
        private List<VersionDetails> ObjVerInfo;
        /// <summary>
        /// Element 0 is the program path, so the mode argument is at index 1.
        /// </summary>
        private string[] Cmdlinearg;
        /// <summary>
        /// The mode argument as an integer; 1 selects the cloud download, any other number the file
        /// import.
        /// </summary>
        private int OptionGet;
        /// <summary>
        /// Base folder of the POS application, read only when a mode argument was given; the MIT
        /// sub-folder under it holds MasterImportTool.exe and its ErrLog.txt.
        /// </summary>
        private string POSAPPPath;
        /// <summary>
        /// 1 for cloud mode, 0 for file mode; btnImport_Click uses it to decide whether an empty
        /// path reopens the file picker or returns to the download panel.
        /// </summary>
        private int ImportOptionType;
        /// <summary>
        /// Set by ValidateVersion when the file's version equals the database's, so btnImport_Click
        /// offers a reapply prompt instead of stopping; it is reset when the user declines.
        /// </summary>
        private bool ReapplyMsg;
        /// <summary>
        /// Target of the download, set on the UI thread before RunWorkerAsync and then read by
        /// DoWork on the worker thread and by DownloadComplete.
        /// </summary>
        private string whereToSave;
        /// <summary>
        /// Version text cut from the selected combobox entry in BtnDownload_Click and cleared by
        /// ClearControls.
        /// </summary>
        private string GdataVersion;

        // Doubles single quotes so that a value can be placed inside a quoted SQL literal
        private static string SqlQuote(object value)
        {
            // Operators.ConcatenateObject with an empty string turns a null value into an empty
            // string before the quotes are doubled, so a name such as O'Neil is written as O''Neil
            // inside the literal.
            return Conversions.ToString(Operators.ConcatenateObject(value, "")).Replace("'", "''");
        }

        // Formats a value as a numeric SQL literal, rejecting anything that is not a number
        private static string SqlNumber(object value)
        {
            // Converting with the invariant culture keeps the decimal point as a dot whatever the
            // machine's locale. A null value becomes an empty string, which fails the parse below.
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            decimal number;
            // NumberStyles.Float accepts a sign, a decimal point and an exponent but no thousands
            // separators, so "1.5E2" passes as 150 while "1,500" and an empty cell throw.
            if (!decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                throw new FormatException("Invalid numeric value in G-DATA file.");
            }
            // A decimal keeps its scale, so "12.50" is written back as 12.50 and never in exponent
            // form.
            return number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds a new classConnection for the given database. Only for MASTER are failures
        /// retried, up to three times with ten-second waits, giving at most four attempts; for any
        /// other database the first failure is logged with stoprun set and rethrown.
        /// </summary>
        public void Connect(string defaultdatabase)
        {
            int Count = 0;
            while (true)
            {
                try
                {
                    // Clearing SQLCONN first means that if the constructor throws, SQLCONN is left
                    // null rather than pointing at the previous connection.
                    SQLCONN = null;
                    SQLCONN = new classConnection(defaultdatabase);
                }
                catch (Exception ex)
                {
                    if (defaultdatabase.ToUpper() == "MASTER" & Count < 3)
                    {
                        WriteLog("Server not responding. Waiting for 10 seconds");
                        Count += 1;
                        System.Threading.Thread.Sleep(10000);
                        continue;
                    }
                    else
                    {
                        WriteLog(ex.Message, true, "Form1", "Connect", true);
                        throw ex;
                    }
                }
                // Reached only when the constructor returned without throwing, ending the retry
                // loop.
                break;
            }
        }
        // Puts back the backup that btnImport_Click took before it changed the database
        public void RestoreDatabase()
        {
            try
            {
                WriteLog("Restoring the database from the backup");
                SQLCONN.Close(); // the calls of InsertShadeCard leave their session open
                SqlConnection.ClearAllPools(); // the pool keeps RPOS7 sessions open, and a restore needs exclusive access
                // A database cannot be restored while sessions use it, so the restore runs from
                // MASTER.
                Connect("MASTER");
                try
                {
                    // WITH REPLACE overwrites the current RPOS7 with the backup btnImport_Click
                    // wrote to rpos7.bak beside the executable; the path goes in as a parameter
                    // rather than inside the text.
                    SQLCONN.GetDataTable("RESTORE DATABASE RPOS7 FROM DISK = @BackupFile WITH REPLACE", new[] { new SqlParameter("@BackupFile", Application.StartupPath + @"\rpos7.bak") });
                    WriteLog("Database restored");
                }
                finally
                {
                    // Runs whether or not the restore worked, so the form is connected to RPOS7
                    // again before the caller writes its failure log.
                    Connect("RPOS7");
                }
            }
            catch (Exception ex)
            {
                // Restore errors are only logged, not rethrown, so btnImport_Click's catch goes on
                // to report the import failure.
                WriteLog(ex.Message, true, "Form1", "RestoreDatabase");
            }
        }
        /// <summary>
        /// Resets both message labels, the version text and the path, and re-enables the download
        /// buttons; Form1_Load calls it when the configuration is missing or loading fails.
        /// </summary>
        public void ClearControls()
        {
            try
            {
                LblMsg.Text = "";
                LblDownloadmsg.Text = "";
                GdataVersion = "";
                TxtPath.Text = "";
                BtnDownload.Enabled = true;
                BtnDonwloadExit.Enabled = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Runs qry through SQLCMD and SQLADAP and returns the filled table; any exception is
        /// rethrown unchanged to the caller.
        /// </summary>
        public DataTable GetTable(object qry)
        {
            try
            {
                using (DataTable objDataTable = new DataTable())
                {
                    SQLCMD.CommandText = Conversions.ToString(qry);
                    SQLADAP.Fill(objDataTable);
                    return objDataTable;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //Create a Compress the File using a Password
        public void zip(string FilePath)
        {
            try
            {
                // Creates a password-protected archive holding the file under an OUTPUT folder,
                // the same layout Unzip and btnImport_Click expect.
                using (ZipFile oZip = new ZipFile())
                {
                    oZip.CompressionLevel = Ionic.Zlib.CompressionLevel.Default;
                    // CompressionMethod.None stores entries without deflating them, so the
                    // compression level above has no effect on the output.
                    oZip.CompressionMethod = CompressionMethod.None;
                    oZip.Password = "ZIP_PASSWORD_PLACEHOLDER";
                    // Only the file name is passed, so the file is looked up in the current
                    // working directory; the archive is saved there too, named after the file with
                    // a .zip extension.
                    oZip.AddFile(Path.GetFileName(FilePath), "OUTPUT");
                    oZip.Save(Path.GetFileNameWithoutExtension(FilePath) + ".zip");

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public void Unzip(string FilePath)
        {
            try
            {
                // Opens the archive chosen by the user or downloaded to Output\APGDATA.dat; either
                // way it must be a zip file whatever its extension.
                using (ZipFile oZip = Ionic.Zip.ZipFile.Read(FilePath))
                {
                    oZip.CompressionLevel = Ionic.Zlib.CompressionLevel.Default;
                    oZip.CompressionMethod = CompressionMethod.None;
                    oZip.Password = "ZIP_PASSWORD_PLACEHOLDER";
                    // Extracts beside the executable, overwriting without asking. An entry under
                    // OUTPUT lands at OUTPUT\output.dat, the path btnImport_Click checks next; the
                    // password set above is used for encrypted entries.
                    oZip.ExtractAll(Application.StartupPath, ExtractExistingFileAction.OverwriteSilently);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // btnImport stays disabled for the whole import run, so any attempt to close the form
            // in that time is cancelled; btnImport_Click re-enables it in its finally block before
            // its own Close call.
            if (!btnImport.Enabled)
            {
                e.Cancel = true;
            }
        }
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Alt+F4 before any control and suppresses the key
            // press.
            if (e.Alt & e.KeyCode == Keys.F4)
            {
                e.SuppressKeyPress = true;
            }
        }
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                // Called with RPOS7 before common_connection is set up for the same database.
                modApplicationPropertyInit_dotNet.InitApplicationPrep("RPOS7");
                Cmdlinearg = Environment.GetCommandLineArgs();
                common_connection.initializeConnectionObject("RPOS7");
                // Without an argument both panels keep the hidden state set in the designer and
                // POSAPPPath is not read.
                if (Cmdlinearg.Length > 1)
                {
                    // A non-numeric argument makes Conversions.ToInteger throw, which lands in the
                    // general catch, shows the error and exits.
                    OptionGet = Conversions.ToInteger(Cmdlinearg[1]);
                    if (OptionGet == 1)
                    {
                        ImportOptionType = 1;
                        LblImportFrom.Text = "G-DATA Import - From Cloud";
                        PanelDownload.Visible = true;
                        TxtPath.Text = "";
                    }
                    else
                    {
                        ImportOptionType = 0;
                        LblImportFrom.Text = "G-DATA Import - From File";
                        TxtPath.Text = "";
                        PanelDownload.Visible = false;
                        PanelImport.Visible = true;
                    }

                    POSAPPPath = common_connection.getLocalData("RPOS7PATH", "LOCAL");
                }

                ObjVerInfo = new List<VersionDetails>();
                // This heading row means ObjVerInfo.Count > 1 in btnImport_Click only once a real
                // comparison row has been added.
                AddVersionInfo("", "Current Version", "Updating Version");
                Progress.Visible = false;
                Connect("RPOS7");
                object sqlResult = null;
                // Prefills the VAT box with the sale tax rate of item code 1; isnull returns 0
                // when that rate is null.
                string vatPerc = Conversions.ToString(SQLCONN.GetValueFromTbl("select isnull(mtm_tngst_rate,0) from med_tax_mast inner join med_item_hdr on mih_saletax_code = mtm_tax_code where mih_item_code = 1", true, ref sqlResult, 30));

                TxtVatPerc.Text = vatPerc;
                // Only cloud mode reads the configuration file and the region index.
                if (ImportOptionType == 1)
                {
                    XmlDocument xd = new XmlDocument();
                    string URL;

                    // GDATA_Config.xml must sit beside the executable, and its /OBDANEX/URL node
                    // gives the location of the region index; a missing node leaves the URL empty
                    // for the Load below.
                    if (File.Exists(Application.StartupPath + "\\GDATA_Config.xml"))
                    {
                        XmlDocument xDUrl = new XmlDocument();
                        xDUrl.Load(Application.StartupPath + "\\GDATA_Config.xml");
                        var xNodURL = xDUrl.SelectSingleNode("/OBDANEX/URL");
                        if (xNodURL is object)
                        {
                            URL = xNodURL.InnerText;
                        }
                        else
                        {
                            URL = "";
                        }
                    }
                    else
                    {
                        // With no configuration file the form stays open with the download panel
                        // shown and an empty region list.
                        Interaction.MsgBox("Configuration file not found");
                        URL = "";
                        ClearControls();
                        return;
                    }

                    dic = new Dictionary<string, string>();
                    xd.Load(URL);
                    // Each REGION element needs NAME, VERSION and URL children; a missing child
                    // returns null and its InnerText throws, ending in the general catch. NAME
                    // "North" with VERSION "3.1" becomes the entry "North Ver: 3.1".
                    XmlNodeList nodeListOfRegions = xd.GetElementsByTagName("REGION");
                    foreach (XmlElement element in nodeListOfRegions)
                    {
                        dic.Add(element["NAME"].InnerText + " Ver: " + element["VERSION"].InnerText, element["URL"].InnerText);
                        cmbregion.Items.Add(element["NAME"].InnerText + " Ver: " + element["VERSION"].InnerText);
                    }

                    // With no REGION elements the list is empty and setting index 0 throws, so the
                    // form reports the error and exits.
                    cmbregion.SelectedIndex = 0;
                }
            }
            catch (SqlException SqlExcep)
            {
                WriteLog(SqlExcep.Message, true, "Form1", "Form1_Load");
                string message;
                // Known SQL Server error numbers get a plainer message; any other error shows its
                // own text, and the application then exits.
                if (SqlExcep.Number == 102)
                {
                    message = " Incorrect syntax. Cannot execute the query ";
                }
                else if (SqlExcep.Number == 3202 | SqlExcep.Number == 2)
                {
                    message = " Error occured while connecting to SQL SERVER. Check whether sql service is running or not";
                }
                else if (SqlExcep.Number == 911)
                {
                    message = " Database not found ";
                }
                else if (SqlExcep.Number == 4060)
                {
                    message = " System can't login the database. Please check database and login credentials";
                }
                else if (SqlExcep.Number == 18456)
                {
                    message = " Login failed. Please make sure that user name and password are correct";
                }
                else
                {
                    message = SqlExcep.Message;
                }
                Interaction.MsgBox(message, MsgBoxStyle.Critical, "G-DATA Import");
                Application.Exit();
            }
            catch (Exception Excep)
            {
                WriteLog(Excep.Message, true, "Form1", "Form1_Load");
                // These branches compare against the exact English text of the exception message,
                // so any other wording falls through to the generic message.
                if (Excep.Message.Contains("The remote name could not be resolved: 'www.evvevo.com'"))
                {
                    Interaction.MsgBox("Please Check your Internet Connection", MsgBoxStyle.Information, "G-DATA Import");
                }
                else if (Excep.Message.Contains("The remote server returned an error: (404) Not Found."))
                {
                    Interaction.MsgBox("Cloud file G-DATAImportPath.XML not found", MsgBoxStyle.Critical, "G-DATA Import");
                }
                else
                {
                    Interaction.MsgBox("Error Found" + "\r\n" + Excep.Message, MsgBoxStyle.Critical, "GDATA Import");
                }

                // Any other failure during loading clears the controls and ends the application.
                ClearControls();
                Application.Exit();
            }
        }
        /// <summary>
        /// Inserts every row of the file's MED_SHADE_CARD table with its own MSC_AUTOID, stepping
        /// the progress bar once per row; Application.DoEvents keeps the window repainting while
        /// the loop runs.
        /// </summary>
        public void InsertShadeCard(DataTable DtShade)
        {
            try
            {
                this.Refresh();
                Progress.Visible = true;
                Progress.Maximum = DtShade.Rows.Count;
                Progress.Value = 0;
                Progress.Step = 1;
                Progress.Text = "Inserting Shade details";
                Progress.Refresh();
                object sqlResult = null;
                // IDENTITY_INSERT applies to one session. The ON statement, each insert and the
                // OFF statement all pass false, unlike the other queries in this form, so they
                // share the session kept open between them.
                SQLCONN.ExecuteQry("SET IDENTITY_INSERT MED_SHADE_CARD ON", false, ref sqlResult, 30000);
                foreach (DataRow objDr in DtShade.Rows)
                {
                    string qry = "INSERT INTO MED_SHADE_CARD(MSC_AUTOID,MSC_PARENT_ITEM_CODE,MSC_SEARCH_ITEM_NAME,MSC_VIRTUAL_NAME,MSC_COL1,MSC_COL2,MSC_COL3,MSC_COL4,MSC_COL5,MSC_COL6,MSC_COL7,MSC_COL8,MSC_COL9,MSC_COL10,MSC_MRP,MSC_MAX_RATE,MSC_PUR_PRICE,MSC_PURC_NET,MSC_BASE_DPL,MSC_COLOR_DPL,MSC_BASE_MARGIN,MSC_COLOR_MARGIN,MSC_INV_QTY,MSC_ITEMHDR_PRODNAME,MSC_Base_Vendorcode,MSC_IsWoodpalette) VALUES(";
                    // Numeric columns pass through SqlNumber, so an empty or non-numeric cell
                    // throws FormatException and stops the load part-way; the exception reaches
                    // btnImport_Click, which restores the backup.
                    qry += SqlNumber(objDr["MSC_AUTOID"]) + ",";
                    qry += SqlNumber(objDr["MSC_PARENT_ITEM_CODE"]) + ",";
                    // Text columns are quoted with SqlQuote; a row with MSC_AUTOID 7 and name
                    // Red's starts as VALUES(7,...,'Red''s',...).
                    qry += "'" + SqlQuote(objDr["MSC_SEARCH_ITEM_NAME"]) + "',";
                    qry += "'" + SqlQuote(objDr["MSC_VIRTUAL_NAME"]) + "',";
                    qry += "'" + SqlQuote(objDr["MSC_COL1"]) + "',";
                    qry += "'" + SqlQuote(objDr["MSC_COL2"]) + "',";
                    qry += "'" + SqlQuote(objDr["MSC_COL3"]) + "',";
                    qry += "'" + SqlQuote(objDr["MSC_COL4"]) + "',";
                    qry += "'" + SqlQuote(objDr["MSC_COL5"]) + "',";
                    qry += "'" + SqlQuote(objDr["MSC_COL6"]) + "',";
                    qry += "'" + SqlQuote(objDr["MSC_COL7"]) + "',";
                    qry += "'" + SqlQuote(objDr["MSC_COL8"]) + "',";
                    qry += "'" + SqlQuote(objDr["MSC_COL9"]) + "',";
                    qry += "'" + SqlQuote(objDr["MSC_COL10"]) + "',";
                    qry += SqlNumber(objDr["MSC_MRP"]) + ",";
                    qry += SqlNumber(objDr["MSC_MAX_RATE"]) + ",";
                    qry += SqlNumber(objDr["MSC_PUR_PRICE"]) + ",";
                    qry += SqlNumber(objDr["MSC_PURC_NET"]) + ",";
                    qry += SqlNumber(objDr["MSC_BASE_DPL"]) + ",";
                    qry += SqlNumber(objDr["MSC_COLOR_DPL"]) + ",";
                    qry += SqlNumber(objDr["MSC_BASE_MARGIN"]) + ",";
                    qry += SqlNumber(objDr["MSC_COLOR_MARGIN"]) + ",";
                    // MSC_INV_QTY is written as a quoted string, unlike the price and margin
                    // columns around it.
                    qry += "'" + SqlQuote(objDr["MSC_INV_QTY"]) + "',";
                    qry += "'" + SqlQuote(objDr["MSC_ITEMHDR_PRODNAME"]) + "',";
                    qry += "'" + SqlQuote(objDr["MSC_Base_Vendorcode"]) + "',";
                    // The last value closes the VALUES list instead of adding a comma.
                    qry += SqlNumber(objDr["MSC_IsWoodpalette"]) + ")";

                    sqlResult = null;
                    SQLCONN.ExecuteQry(qry, false, ref sqlResult, 30000);
                    Progress.Value += 1;
                    Progress.Refresh();
                    Application.DoEvents();
                }
                sqlResult = null;
                // Reached only when every row was inserted; when an insert fails, the exception
                // skips this statement.
                SQLCONN.ExecuteQry("SET IDENTITY_INSERT MED_SHADE_CARD OFF", false, ref sqlResult, 30000);
            }
            catch (SqlException sqlEx)
            {
                WriteLog(sqlEx.Message, true, "Form1", "InsertShadeCard");
                throw sqlEx;
            }
            catch (Exception Ex)
            {
                WriteLog(Ex.Message, true, "Form1", "InsertShadeCard");
                throw Ex;
            }
            finally
            {
                // The progress bar is hidden whether the load succeeded or failed.
                Progress.Visible = false;
            }
        }
        /// <summary>
        /// Copies the file's AP_ITEM rows into the AP_ITEM staging table, every value written as a
        /// quoted string to match its nvarchar columns.
        /// </summary>
        public void APITEM(DataTable DtAP_ITEM)
        {
            try
            {
                this.Refresh();
                Progress.Visible = true;
                Progress.Maximum = DtAP_ITEM.Rows.Count;
                Progress.Value = 0;
                Progress.Step = 1;
                Progress.Text = "Copying data for migrtion";
                Progress.Refresh();
                foreach (DataRow objDr in DtAP_ITEM.Rows)
                {
                    string qryInsrtAP = "insert into AP_ITEM(Item_code,Item_name,Alias,UPCEANCode,MFRname,DistributorName,SalesTax,PurchaseTax,Inclusive_Tax,BarcodeValue,SellingPrice,MRP,PurchasePrice,CurrentStock,BatchNO,CAT1,CAT2,CAT3,CAT4,CAT5,CAT6,CAT7,CAT8,CAT9,CAT10,ShortName,CompanyName,DivisionName,LocationName,BaseDpl,ColorDpl,Basemargin,Colormargin,Vendorcode,IsWoodpalette) Values(";
                    qryInsrtAP += "'" + SqlQuote(objDr["Item_code"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["Item_name"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["Alias"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["UPCEANCode"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["MFRname"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["DistributorName"]) + "',";
                    // Sales and purchase tax are not taken from the row but from the VAT box;
                    // Conversion.Val stops at the first non-numeric character, so "12.5x" gives
                    // 12.5.
                    qryInsrtAP += "'" + Conversion.Val(TxtVatPerc.Text) + "',";
                    qryInsrtAP += "'" + Conversion.Val(TxtVatPerc.Text) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["Inclusive_Tax"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["BarcodeValue"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["SellingPrice"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["MRP"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["PurchasePrice"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["CurrentStock"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["BatchNO"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["CAT1"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["CAT2"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["CAT3"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["CAT4"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["CAT5"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["CAT6"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["CAT7"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["CAT8"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["CAT9"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["CAT10"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["ShortName"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["CompanyName"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["DivisionName"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["LocationName"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["BaseDpl"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["ColorDpl"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["Basemargin"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["Colormargin"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["Vendorcode"]) + "',";
                    qryInsrtAP += "'" + SqlQuote(objDr["IsWoodpalette"]) + "')";
                    object sqlResult = null;
                    // Each insert passes true, unlike the shade inserts, which share one open
                    // session.
                    SQLCONN.ExecuteQry(qryInsrtAP, true, ref sqlResult, 30000);
                    Progress.Value += 1;
                    Progress.Refresh();
                    Application.DoEvents();
                }
            }
            catch (SqlException SqlEx)
            {
                WriteLog(SqlEx.Message, true, "Form1", "APITEM");
                throw SqlEx;
            }
            catch (Exception Ex)
            {
                WriteLog(Ex.Message, true, "Form1", "APITEM");
                throw Ex;
            }
            finally
            {
                Progress.Visible = false;
            }
        }
        /// <summary>
        /// Appends the trimmed message to RTBLog, moves the caret to the end so the newest line
        /// stays in view, then passes the untrimmed message to ErrorHandler. It touches RTBLog, so
        /// code on the worker thread calls it through Invoke.
        /// </summary>
        public void WriteLog(string Msg, bool isError = false, string Formname = "", string methodname = "", bool stoprun = false)
        {
            try
            {
                RTBLog.Text += Strings.Trim(Msg) + "\r\n";
                RTBLog.SelectionStart = RTBLog.Text.Length + 1;
                RTBLog.ScrollToCaret();
                ErrorHandler.WriteErrorLog(Msg, isError, Formname, methodname, stoprun);
            }
            catch (Exception Ex)
            {
            }
        }
        /// <summary>
        /// Drops AP_ITEM if it exists and recreates it with every column nvarchar(255) and
        /// IsWoodpalette nvarchar(10); a longer value makes the insert in APITEM fail with a
        /// SqlException.
        /// </summary>
        public void Create_AP_ITEM_TABLE()
        {
            try
            {
                object sqlResult = null;
                SQLCONN.ExecuteQry("IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[AP_ITEM]') AND type in (N'U')) DROP TABLE [dbo].[AP_ITEM]", true, ref sqlResult, 30000);
                sqlResult = null;
                SQLCONN.ExecuteQry("CREATE TABLE [dbo].[AP_ITEM]( [Item_code] [nvarchar](255) NULL,[Item_name] [nvarchar](255) NULL,[Alias] [nvarchar](255) NULL,[UPCEANCode] [nvarchar](255) NULL,[MFRname] [nvarchar](255) NULL,[DistributorName] [nvarchar](255) NULL,[SalesTax] [nvarchar](255) NULL,[PurchaseTax] [nvarchar](255) NULL,[Inclusive_Tax] [nvarchar](255) NULL,[BarcodeValue] [nvarchar](255) NULL,[SellingPrice] [nvarchar](255) NULL,[MRP] [nvarchar](255) NULL,[PurchasePrice] [nvarchar](255) NULL,[CurrentStock] [nvarchar](255) NULL,[BatchNO] [nvarchar](255) NULL,[CAT1] [nvarchar](255) NULL,[CAT2] [nvarchar](255) NULL,[CAT3] [nvarchar](255) NULL,[CAT4] [nvarchar](255) NULL,[CAT5] [nvarchar](255) NULL,[CAT6] [nvarchar](255) NULL,[CAT7] [nvarchar](255) NULL,[CAT8] [nvarchar](255) NULL,[CAT9] [nvarchar](255) NULL,[CAT10] [nvarchar](255) NULL,[ShortName] [nvarchar](255) NULL,[CompanyName] [nvarchar](255) NULL,[DivisionName] [nvarchar](255) NULL,[LocationName] [nvarchar](255) NULL,[BaseDpl] [nvarchar](255) NULL,[ColorDpl] [nvarchar](255) NULL,[Basemargin] [nvarchar](255) NULL,[Colormargin] [nvarchar](255) NULL,[Vendorcode] [nvarchar](255) NULL,[IsWoodpalette] [nvarchar](10) NULL) ON [PRIMARY]", true, ref sqlResult, 30000);
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message, true, "Form1", "Create_AP_ITEM_TABLE");
                throw ex;
            }
        }
        /// <summary>
        /// Returns an empty string when the import may go on and a message otherwise; equal
        /// versions also set ReapplyMsg. The database version is the highest GDATA_VERSION
        /// converted to float, and the file's is taken from its last history row.
        /// </summary>
        public string ValidateVersion(DataSet DS)
        {
            try
            {
                string CurrentVersion;
                if (DS.Tables.Contains("AP_GDATA_VERHISTORY"))
                {
                    CurrentVersion = "";
                    if (DS.Tables["AP_GDATA_VERHISTORY"].Rows.Count > 0)
                    {
                        object sqlResult = null;
                        // An empty result means no version was applied before, and the first
                        // branch below lets the import go on.
                        CurrentVersion = Conversions.ToString(SQLCONN.GetValueFromTbl("select max(convert(float,GDATA_VERSION)) from AP_GDATA_VERHISTORY", true, ref sqlResult, 0));
                        Newversion = Convert.ToString(DS.Tables["AP_GDATA_VERHISTORY"].Rows[DS.Tables["AP_GDATA_VERHISTORY"].Rows.Count - 1]["GDATA_VERSION"]);
                        // The comparison row is added before any check, so the grid shows it even
                        // when the import is refused.
                        AddVersionInfo("Version", CurrentVersion, Newversion);
                        if (CurrentVersion == "")
                        {
                            return "";
                        }
                        else if (Newversion == "")
                        {
                            return "Version information not specified.";
                        }
                        else if (Conversion.Val(CurrentVersion) > Conversion.Val(Newversion))
                        {
                            return "Current version: " + CurrentVersion + ". You cannot apply lower version (" + Newversion + ").";
                        }
                        else if (Conversion.Val(CurrentVersion) == Conversion.Val(Newversion))
                        {
                            ReapplyMsg = true;
                            return "This version (" + Newversion + ") already applied.";
                        }
                        else if (Conversion.Val(CurrentVersion) < Conversion.Val(Newversion))
                        {
                            return "";
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return "Version information not found";
                    }
                }
                else
                {
                    return "Version information not found";
                }
            }
            catch (Exception Ex)
            {
                WriteLog(Ex.Message, true, "Form1", "ValidateVersion");
                // An exception turns into a returned message, so btnImport_Click treats it like a
                // failed check and stops.
                return Ex.Message;
            }
        }
        /// <summary>
        /// Inserts only the last row of the file's version table, reading columns by position, so
        /// the file's column order must be version, revision date, effective date, compatible
        /// version, reason, remarks.
        /// </summary>
        public void UpdateVersion(DataTable DtVersion)
        {
            try
            {
                if (DtVersion.Rows.Count > 0)
                {
                    string qry = "INSERT INTO AP_GDATA_VERHISTORY(GDATA_VERSION,GDATA_REVISION_DATE,GDATA_WITH_EFFECT_FROM,POS_COMPATIBLE_VERSION,REASON_FOR_GDATA_CHANGE,REMARKS_IF_ANY) VALUES(";
                    qry += "'" + SqlQuote(DtVersion.Rows[DtVersion.Rows.Count - 1][0]) + "',";
                    // Conversions.ToDate throws on a value that is not a date, and the exception
                    // goes back to btnImport_Click after logging.
                    qry += "'" + Strings.Format(Conversions.ToDate(DtVersion.Rows[DtVersion.Rows.Count - 1][1]), "yyyy/MM/dd") + "',";
                    qry += "'" + Strings.Format(Conversions.ToDate(DtVersion.Rows[DtVersion.Rows.Count - 1][2]), "yyyy/MM/dd") + "',";
                    qry += "'" + SqlQuote(DtVersion.Rows[DtVersion.Rows.Count - 1][3]) + "',";
                    qry += "'" + SqlQuote(DtVersion.Rows[DtVersion.Rows.Count - 1][4]) + "',";
                    qry += "'" + SqlQuote(DtVersion.Rows[DtVersion.Rows.Count - 1][5]) + "')";
                    object sqlResult = null;
                    SQLCONN.ExecuteQry(qry, true, ref sqlResult, 30000);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message, true, "Form1", "UpdateVersion");
                throw ex;
            }
        }
        /// <summary>
        /// Appends one grid row; btnImport_Click rebinds GrdVersioninfo to the list so new rows
        /// show up.
        /// </summary>
        public void AddVersionInfo(string Caption, string Oldinfo, string NewInfo)
        {
            ObjVerInfo.Add(new VersionDetails(Caption, Oldinfo, NewInfo));
        }
        public string DownloadFile(string URL)
        {
            try
            {
                System.Uri uri = new Uri("http://www.google.com/");
                // The download is attempted only after the reachability check succeeds; a failed
                // check returns its message without touching Output.zip.
                if (My.MyProject.Computer.Network.Ping(uri))
                {
                    Interaction.MsgBox("Server pinged successfully.", MsgBoxStyle.OkOnly);
                }
                else
                {
                    return "System cannot connect to remote server. Please check internet available or not";
                }

                // An earlier Output.zip is removed first, so the existence check after the
                // download tells whether this download produced the file.
                if (File.Exists(Application.StartupPath + @"\Output.zip"))
                {
                    System.IO.File.Delete(Application.StartupPath + @"\Output.zip");
                }

                My.MyProject.Computer.Network.DownloadFile(URL, Application.StartupPath + @"\Output.zip");
                // URL downloaded returns no error
                if (File.Exists(Application.StartupPath + @"\Output.zip"))
                {
                    // Success is signalled by this exact returned text; every other return value
                    // is a message to show.
                    return "Succes";
                }
                else
                {
                    // No download 
                    return "Succes but file not found. Try again..";
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message, true, "Form1", "DownloadFile");
                return ex.Message;
            }
        }
        /// <summary>
        /// Opens a status row with the version and a start time before the migration tool runs;
        /// UpdateLogForImporting completes that row afterwards.
        /// </summary>
        public void LogForImporting(string Version)
        {
            try
            {
                object sqlResult = null;
                SQLCONN.ExecuteQry("insert into AP_IMPORT_STATUS(AP_VERSION,AP_BEGIN_TIME) values('" + SqlQuote(Version) + "',getdate())", true, ref sqlResult, 30000);
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message, true, "Form1", "LogForImporting");
                throw ex;
            }
        }
        public void UpdateLogForImporting()
        {
            try
            {
                object sqlResult = null;
                // Completes the row with the highest ap_id, which is the one LogForImporting added
                // if no later row was written. datediff counts minute boundaries crossed, so a
                // start at 10:59:50 and an end at 11:00:10 record 1 minute.
                SQLCONN.ExecuteQry("update AP_IMPORT_STATUS set AP_END_TIME= getdate(),AP_TIME_TAKEN = datediff(minute,AP_BEGIN_TIME ,getdate()),AP_STATUS='Success' where ap_id=(Select max(ap_id) from AP_IMPORT_STATUS)", true, ref sqlResult, 30000);
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message, true, "Form1", "UpdateLogForImporting");
                throw ex;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        private void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            double speed;
            speed = -1;

            // web client
            WebRequest request;
            WebResponse response;
            try
            {
                // e.Argument is TxtPath.Text as passed to RunWorkerAsync, the URL chosen for the
                // region.
                request = WebRequest.Create(Conversions.ToString(e.Argument));
                response = request.GetResponse();
            }
            catch (Exception Ex)
            {
                // A 404 ends the application at once through EndApp; any other failure is shown,
                // then reported as a cancelled download on the UI thread.
                if (Ex.Message.Contains("The remote server returned an error: (404) Not Found."))
                {
                    Interaction.MsgBox("Cloud Path or GDATA New Version File not found");
                    Microsoft.VisualBasic.CompilerServices.ProjectData.EndApp();
                }
                else
                {
                    Interaction.MsgBox(Ex.Message);
                }
                DownloadCompleteSafe handler = DownloadComplete;
                Invoke(handler, true);
                return;
            }

            // ContentLength is -1 when the server gives no length, and the percent below then
            // stays 0.
            long length = response.ContentLength;
            ChangeTextsSafe handle = ChangeTexts;
            // Invoke blocks until the UI thread has run ChangeTexts, so the worker never gets
            // ahead of the progress display.
            Invoke(handle, length, 0, 0, 0);
            // saving file
            FileStream fs = new FileStream(whereToSave, FileMode.Create);

            Stopwatch stopWatch = new Stopwatch();
            int predictionCorrector = 0;
            try
            {
                long pos;
                pos = 0;
                while (true)
                {
                    // Cancellation is checked once per block, before the next read starts.
                    if (BackgroundWorker1.CancellationPending)
                        break;
                    stopWatch.Start();
                    var bytes = new byte[4096];
                    int read = response.GetResponseStream().Read(bytes, 0, 4096); // number of bytes read to bytes byte array
                    pos += read;
                    // Percent is rounded from bytes received: 4,096 of 10,000 bytes gives 40.96,
                    // shown as 41.
                    long percent = length > 0 ? (long)Math.Round((double)pos * 100 / length) : 0;
                    Invoke(handle, length, pos, percent, speed);
                    // A read of 0 bytes marks the end of the stream; progress is reported before
                    // the break, so the last update shows the full total.
                    if (read == 0)
                        break;
                    fs.Write(bytes, 0, read);
                    stopWatch.Stop();
                    predictionCorrector += 1;
                    // speed is measured over every 5 blocks
                    if (predictionCorrector >= 5)
                    {
                        // Speed is 5 blocks of 4,096 bytes divided by the seconds measured for
                        // them: 20,480 bytes in 500 ms gives 40,960 bytes per second.
                        speed = 4096 * 5 / (stopWatch.ElapsedMilliseconds / 1000d);
                        // Resetting keeps the next measurement to the next five blocks only.
                        stopWatch.Reset();
                        predictionCorrector = 0;
                        // if we dont do it it will get the whole elapse time which will be too much
                    }
                }

                response.GetResponseStream().Close();                                            // *** Closes the Response
                fs.Close();                                                                     // *** Closes the FileStream

                if (BackgroundWorker1.CancellationPending)
                {
                    // A cancelled download deletes the partial file so it cannot be imported.
                    File.Delete(whereToSave);
                    DownloadCompleteSafe handler1 = DownloadComplete;
                    Invoke(handler1, true);
                }
                else
                {
                    DownloadCompleteSafe handler1 = DownloadComplete;
                    Invoke(handler1, false);
                    // After a complete download the form switches to the import panel for the VAT
                    // entry.
                    DoScreenEnableDelegate EnableScreen = DoInvImport;
                    Invoke(EnableScreen);
                }
            }
            catch (Exception Ex)
            {
                // This cross-thread message is compared by its exact text and kept out of the
                // message box, but is still logged below.
                if (Ex.Message == "Cross-thread operation not valid: Control \'Form1\' accessed from a thread other than the thread it was created on.")
                {
                }
                else
                {
                    Interaction.MsgBox("Error while downloading..." + "\r\n" + Ex.Message, MsgBoxStyle.Critical, "G-DATA Import");
                }

                // WriteLog touches RTBLog, so it runs on the UI thread through Invoke.
                Invoke(new Action(() => WriteLog(Ex.Message, true, "Form1", "Backgroundworker1_DoWork", true)));
            }
            finally
            {
                // Runs on every path after the file was opened; closing the already closed
                // FileStream again has no effect.
                response.Close();
                fs.Close();
            }
        }

        private bool IsConnectionAvailable()
        {
            // Sends a request with a ten-second timeout; any exception, including the timeout,
            // returns false.
            Uri Url = new Uri("http://www.google.com/");
            WebRequest request = WebRequest.Create(Url);
            request.Timeout = 10000;
            WebResponse objResp;
            try
            {
                objResp = request.GetResponse();
                objResp.Close();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Runs on the UI thread through Invoke. A cancelled download is reported on LblMsg in the
        /// import panel; a finished one puts the saved path into TxtPath, which btnImport_Click
        /// later unzips.
        /// </summary>
        public void DownloadComplete(bool cancelled)
        {
            try
            {
                if (cancelled)
                {
                    LblMsg.Text = "Download cancelled";
                }
                else
                {
                    LblDownloadmsg.Text = "Downloaded Successfully...";
                    TxtPath.Text = whereToSave;
                    Progress.Visible = false;
                }

                Progress.Value = 0;
            }
            catch (Exception ex)
            {
            }
        }
        public void DoInvImport()
        {
            // The folder button is hidden so the downloaded file stays the import source, and the
            // wait cursor set in BtnDownload_Click is cleared.
            PanelDownload.Visible = false;
            PanelImport.Visible = true;
            btnfolder.Visible = false;
            this.Cursor = Cursors.Default;
            TxtVatPerc.Focus();
        }
        public void ChangeTexts(long length, long position, long percent, double speed)
        {
            // Only the percent is used, so the bar moves from 0 to 100 and its Maximum must be at
            // least 100 while downloading.
            Progress.Value = (int)percent;
        }
        private void BtnDownload_Click(object sender, EventArgs e)
        {
            string serverpath = "";
            if (Interaction.MsgBox("Wish to download G-DATA from cloud ?", MsgBoxStyle.YesNo | MsgBoxStyle.Question, "G-DATA Import") == MsgBoxResult.No)
            {
                return;
            }

            // The key is the combobox text exactly as Form1_Load built it for dic.
            serverpath = dic[cmbregion.SelectedItem.ToString()];
            LblDownloadmsg.Text = "Download in progress..";
            BtnDonwloadExit.Enabled = false;
            BtnDownload.Enabled = false;
            // Puts the bar along the bottom of the download panel: with the designer's sizes, 39 +
            // 90 − 19 gives Y = 110.
            Progress.Location = new System.Drawing.Point(0, PanelDownload.Location.Y + PanelDownload.Height - Progress.Height);
            if (!Directory.Exists(Application.StartupPath + "\\Output"))
            {
                Directory.CreateDirectory(Application.StartupPath + "\\Output");
            }

            // Removes the earlier download so FileMode.Create in DoWork starts from an empty file.
            if (File.Exists(Application.StartupPath + "\\Output\\APGDATA.dat"))
            {
                File.Delete(Application.StartupPath + "\\Output\\APGDATA.dat");
            }

            whereToSave = Application.StartupPath + @"\Output\APGDATA.dat";
            // Server data download
            if (Strings.Trim(serverpath) != "")
            {
                TxtPath.Text = serverpath;
                // InStr gives the 1-based position of "Ver" and +5 skips "Ver: ": in "North Ver:
                // 3.1", "Ver" is at 7 and Mid from 12 returns "3.1". The search is case-sensitive
                // and takes the first "Ver", even one inside the region name.
                GdataVersion = Strings.Mid(cmbregion.Text, Strings.InStr(cmbregion.Text, "Ver", Microsoft.VisualBasic.CompareMethod.Binary) + 5);
            }

            if (TxtPath.Text != "" & whereToSave != "")
            {
                // Both buttons are already disabled, so the worker is not started a second time
                // while it runs.
                this.Cursor = Cursors.WaitCursor;
                Progress.Visible = true;
                BackgroundWorker1.RunWorkerAsync(TxtPath.Text);
            }
        }
        private void BtnDonwloadExit_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Allows only digits, backspace (8) and one dot, at most two digits after the dot, and a
        /// value no higher than 99; rejected keys are replaced by '\0'.
        /// </summary>
        private void TxtVatPerc_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Enter runs the import directly; the '\r' then fails the character test below and
                // is suppressed.
                btnImport_Click(null, new EventArgs());
            }

            if (Versioned.IsNumeric(e.KeyChar) | e.KeyChar == 8 | e.KeyChar == '.' | e.KeyChar >= '0' & e.KeyChar <= '9')
            {
                // A second dot is refused.
                if (Strings.InStr(TxtVatPerc.Text, ".", Microsoft.VisualBasic.CompareMethod.Binary) != 0 & e.KeyChar == '.')
                {
                    e.KeyChar = '\0';
                    return;
                }

                if (Strings.Len(TxtVatPerc.Text) != 0 & Strings.InStr(TxtVatPerc.Text, ".", Microsoft.VisualBasic.CompareMethod.Binary) != 0)
                {
                    // With two digits already after the dot, a further key other than backspace is
                    // refused, so "12.50" takes no more decimals.
                    if (Strings.Len(Strings.Mid(TxtVatPerc.Text, Strings.InStr(TxtVatPerc.Text, ".", Microsoft.VisualBasic.CompareMethod.Binary) + 1)) > 1 & e.KeyChar != 8)
                    {
                        e.KeyChar = '\0';
                    }
                }

                if (Strings.Len(TxtVatPerc.Text) != 0 & e.KeyChar != 8)
                {
                    // The typed key is appended to the end of the current text: "10" then "0"
                    // gives 100 and is refused, while "99" then "." gives 99 and is accepted.
                    if (Conversions.ToDouble(TxtVatPerc.Text + Conversions.ToString(e.KeyChar)) > 99d)
                    {
                        e.KeyChar = '\0';
                    }
                }
            }
            else
            {
                e.KeyChar = '\0';
            }
        }
        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void btnfolder_Click(object sender, EventArgs e)
        {
            try
            {
                // Lets the user pick the zip archive that btnImport_Click extracts; cancelling
                // leaves the current path unchanged.
                var dialog = new OpenFileDialog();
                dialog.Title = "Select excel sheet.";
                dialog.InitialDirectory = Application.ExecutablePath;
                dialog.Filter = "Zip files (*.ZIP)|*.ZIP";
                dialog.FilterIndex = 2;
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    TxtPath.Text = dialog.FileName;
                    TxtVatPerc.Focus();
                }
                else
                {
                    return;
                }

                this.Refresh();
            }
            catch (Exception Ex)
            {
                WriteLog(Ex.Message, true, "Form1", "btnfolder_Click");
                Interaction.MsgBox("Error:" + "\r\n" + Ex.Message);
            }
        }
        private void btnImport_Click(object sender, EventArgs e)
        {
            // Err decides whether the form closes at the end; shadesRestore becomes true once the
            // database backup and snapshots exist, and from then on any failure restores the
            // backup.
            bool Err = false;
            bool shadesRestore = false;

            try
            {
                if (Strings.Trim(TxtVatPerc.Text) == "")
                {
                    Interaction.MsgBox("Please input the Local Vat%", MsgBoxStyle.Information, "G-DATA Import");
                    TxtVatPerc.Focus();
                    return;
                }

                if (Strings.Trim(TxtPath.Text) == "")
                {
                    Interaction.MsgBox("Please select the G-DATA file", MsgBoxStyle.Exclamation, "G-DATA Import");
                    // In file mode the picker opens again; in cloud mode the form goes back to the
                    // download panel.
                    if (ImportOptionType == 0)
                    {
                        btnfolder_Click(null, new EventArgs());
                        return;
                    }
                    else
                    {
                        PanelImport.Visible = false;
                        PanelDownload.Visible = true;
                        return;
                    }
                }

                if (Interaction.MsgBox("Continue applying VAT " + Conversions.ToString(Conversion.Val(TxtVatPerc.Text)) + "% for all Contoso SKU's ? ", MsgBoxStyle.YesNo | MsgBoxStyle.Question, "G-DATA Import") == MsgBoxResult.No)
                {
                    return;
                }

                // The migration tool's ErrLog.txt is removed first because its presence after the
                // tool runs is treated as failure.
                if (File.Exists(POSAPPPath + @"\MIT\ErrLog.txt"))
                {
                    File.Delete(POSAPPPath + @"\MIT\ErrLog.txt");
                }

                TxtPath.Enabled = false;
                TxtVatPerc.Enabled = false;
                // Disabling btnImport also makes Form1_FormClosing cancel any close until the
                // finally block re-enables it.
                btnImport.Enabled = false;
                btnExit.Enabled = false;
                btnfolder.Enabled = false;
                string query;
                string qryTaxUpdate;
                this.Cursor = Cursors.WaitCursor;
                WriteLog(Strings.StrDup(40, "="));
                WriteLog("Import - Begin started...");
                WriteLog(Strings.StrDup(40, "="));
                WriteLog("TaxValue given by the User is : " + Conversions.ToString(Conversion.Val(TxtVatPerc.Text)));
                if (OptAllItem.Checked)
                {
                    WriteLog("Update TAX% for all Items option selected by the user.");
                }
                else
                {
                    WriteLog("Only for New Items option selected by the user.");
                }

                LblMsg.Text = "Extracting file...";

                this.Refresh();
                WriteLog("Extracting file...");

                // The archive must contain OUTPUT\output.dat; any other layout stops the import at
                // the check below.
                Unzip(TxtPath.Text);

                if (!File.Exists(Application.StartupPath + @"\OUTPUT\output.dat"))
                {
                    WriteLog("Data file not found from extracted folder.", true);
                    WriteLog("Import Failed: Data file not found from extracted folder", true);
                    return;
                }

                LblMsg.Text = "Reading G-DATA...";
                this.Refresh();
                WriteLog("Reading XML and loading in memory");

                using (DataSet DS = new DataSet())
                {
                    // ReadXml creates one table per repeated element, so the file is expected to
                    // hold AP_GDATA_VERHISTORY, MED_SHADE_CARD and AP_ITEM tables.
                    DS.ReadXml(Application.StartupPath + @"\OUTPUT\output.dat");
                    if (File.Exists(Application.StartupPath + @"\OUTPUT\output.dat"))
                    {
                        // The extracted data file is deleted as soon as it is read, so a later run
                        // cannot pick up a stale copy.
                        File.Delete(Application.StartupPath + @"\OUTPUT\output.dat");
                    }

                    LblMsg.Text = "Validating G-DATA..";
                    this.Refresh();
                    string ErrorMessage;
                    ErrorMessage = ValidateVersion(DS);
                    if (ErrorMessage != "")
                    {
                        // Every message except the equal-version one stops the import with a log
                        // entry and a message box.
                        if (!ReapplyMsg)
                        {
                            WriteLog(ErrorMessage);
                            this.WriteLog(Strings.StrDup(80, "=") + "\r\n" + Conversions.ToString(DateAndTime.Now) + " :: Import - Failed \r\n" + Strings.StrDup(80, "="), true);
                            Interaction.MsgBox(ErrorMessage, MsgBoxStyle.Information, "G-DATA Import");
                            LblMsg.Text = "";
                            return;
                        }

                        // For an equal version the user chooses; Yes carries on with the import as
                        // if validation had passed.
                        if (Interaction.MsgBox(ErrorMessage + " Do you wish to reapply now?", MsgBoxStyle.YesNo | MsgBoxStyle.Question, "G-DATA Import") == MsgBoxResult.No)
                        {
                            WriteLog(ErrorMessage + " and No for Reapply Option");
                            WriteLog("Import - Failed ", true);
                            LblMsg.Text = "";
                            ReapplyMsg = false;
                            return;
                        }
                    }

                    object sqlResult = null;
                    if (DS.Tables.Contains("AP_ITEM"))
                    {
                        sqlResult = null;
                        // Compares the count of item codes below 500000 in the database with the
                        // row count in the file.
                        AddVersionInfo("Master's count", Conversions.ToString(SQLCONN.GetValueFromTbl("Select Count(mih_item_code) from med_item_hdr where mih_item_code < 500000", true, ref sqlResult, 30)), Conversions.ToString(DS.Tables["AP_ITEM"].Rows.Count));
                    }

                    if (DS.Tables.Contains("MED_SHADE_CARD"))
                    {
                        sqlResult = null;
                        AddVersionInfo("Shades count", Conversions.ToString(Conversion.Val(SQLCONN.GetValueFromTbl("Select Count(*) from MED_SHADE_CARD", true, ref sqlResult, 30))), Conversions.ToString(DS.Tables["MED_SHADE_CARD"].Rows.Count));
                    }

                    // Setting DataSource fires GrdVersioninfo_InitializeLayout, which sizes the
                    // grid to its rows; the grid is then put in RTBLog's place, the form grows by
                    // the grid and progress bar heights, and the log and bar move below with
                    // 5-pixel gaps.
                    if (ObjVerInfo.Count > 1 & GrdVersioninfo.Visible == false)
                    {
                        GrdVersioninfo.DataSource = ObjVerInfo;
                        GrdVersioninfo.Visible = true;
                        GrdVersioninfo.Width = RTBLog.Width;
                        GrdVersioninfo.Top = RTBLog.Top;
                        GrdVersioninfo.Left = 5;
                        this.Size = new System.Drawing.Size(this.Width, this.Height + GrdVersioninfo.Height + Progress.Height);
                        RTBLog.Location = new System.Drawing.Point(5, GrdVersioninfo.Height + GrdVersioninfo.Location.Y + 5);
                        Progress.Location = new System.Drawing.Point(5, RTBLog.Height + RTBLog.Location.Y + 5);
                        Application.DoEvents();
                    }
                    else if (ObjVerInfo.Count > 1)
                    {
                        GrdVersioninfo.DataSource = ObjVerInfo;
                        GrdVersioninfo.Visible = true;
                        GrdVersioninfo.Width = RTBLog.Width;
                        GrdVersioninfo.Top = RTBLog.Top;
                        GrdVersioninfo.Left = 5;
                        this.Size = new System.Drawing.Size(this.Width, this.Height + GrdVersioninfo.Height + Progress.Height);
                        RTBLog.Location = new System.Drawing.Point(5, GrdVersioninfo.Height + GrdVersioninfo.Location.Y + 5);
                        Progress.Location = new System.Drawing.Point(5, RTBLog.Height + RTBLog.Location.Y + 5);
                        Application.DoEvents();
                    }

                    if (ObjVerInfo.Count > 1 & GrdVersioninfo.Visible == false)
                    {
                        GrdVersioninfo.DataSource = ObjVerInfo;
                        GrdVersioninfo.Visible = true;
                        this.Height = PanelImport.Height + GrdVersioninfo.Height;
                        GrdVersioninfo.Location = new System.Drawing.Point(0, btnImport.Location.Y + btnImport.Height + 10);
                        GrdVersioninfo.Width = this.Width;
                        this.Size = new System.Drawing.Size(this.Width, this.Height + GrdVersioninfo.Height);
                        this.Refresh();
                    }
                    else if (ObjVerInfo.Count > 1)
                    {
                        GrdVersioninfo.DataSource = ObjVerInfo;
                        this.Refresh();
                    }

                    LblMsg.Text = "Taking backup..";
                    this.Refresh();
                    // BACKUP DATABASE appends a new backup set to an existing file, and RESTORE
                    // without a FILE option reads the first set, so the old file is deleted to
                    // make RestoreDatabase restore this backup.
                    if (File.Exists(Application.StartupPath + @"\rpos7.bak"))
                    {
                        File.Delete(Application.StartupPath + @"\rpos7.bak");
                    }

                    System.Threading.Thread.Sleep(10000);
                    sqlResult = null;
                    SQLCONN.ExecuteQry("Backup database RPOS7 to Disk ='" + SqlQuote(Application.StartupPath) + @"\rpos7.bak'", true, ref sqlResult, 0);
                    WriteLog("Backup taken for existing shade card details and then truncated");
                    sqlResult = null;
                    // MED_SHADE_CARD is copied to TEMP_MED_SHADE_CARD and then truncated, so the
                    // shade load below starts from an empty table.
                    SQLCONN.ExecuteQry("IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[TEMP_MED_SHADE_CARD]') AND type in (N'U')) DROP TABLE [dbo].[TEMP_MED_SHADE_CARD]", true, ref sqlResult, 0);

                    sqlResult = null;
                    SQLCONN.ExecuteQry("IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[MED_SHADE_CARD]') AND type in (N'U')) Select * into TEMP_MED_SHADE_CARD from MED_SHADE_CARD", true, ref sqlResult, 0);
                    sqlResult = null;
                    SQLCONN.ExecuteQry("IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[MED_SHADE_CARD]') AND type in (N'U')) Truncate table MED_SHADE_CARD", true, ref sqlResult, 0);
                    sqlResult = null;
                    // AP_TEMP_ITEM_HDR is a snapshot of the item headers before migration; the
                    // new-items-only tax update later uses its vendor codes to tell old items from
                    // new ones.
                    SQLCONN.ExecuteQry("IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[AP_TEMP_ITEM_HDR]') AND type in (N'U')) DROP TABLE [dbo].[AP_TEMP_ITEM_HDR]", true, ref sqlResult, 30000);
                    sqlResult = null;
                    SQLCONN.ExecuteQry("IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[MED_ITEM_HDR]') AND type in (N'U')) Select * into AP_TEMP_ITEM_HDR from MED_ITEM_HDR", true, ref sqlResult, 30000);

                    // Set only after the backup and snapshots, so an earlier failure does not
                    // restore a backup that was never written.
                    shadesRestore = true;

                    WriteLog("Inserting Shade details");
                    LblMsg.Text = "Inserting Shade details";
                    this.Refresh();
                    InsertShadeCard(DS.Tables["MED_SHADE_CARD"]);
                    WriteLog("Inserting Version Details");
                    LblMsg.Text = "Inserting Version Details";
                    this.Refresh();
                    UpdateVersion(DS.Tables["AP_GDATA_VERHISTORY"]);
                    WriteLog("Creating AP_ITEM table for migration");
                    Create_AP_ITEM_TABLE();
                    sqlResult = null;
                    SQLCONN.ExecuteQry("IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[AP_ITEM]') AND type in (N'U')) TRUNCATE TABLE [dbo].[AP_ITEM]", true, ref sqlResult, 30000);
                    WriteLog("Inserting item details ");
                    LblMsg.Text = "Inserting item details";
                    this.Refresh();
                    APITEM(DS.Tables["AP_ITEM"]);
                    LblMsg.Text = "";

                    // Finds items 2 to 5000 whose name and categories 2, 3, 4 and 6 match an
                    // AP_ITEM row but whose vendor code differs; any such row lists the item names
                    // in the log and aborts the import, which restores the backup.
                    query = "select mih_item_name ItemName,mcd1.mcd_cat_name ProductName,mcd2.mcd_cat_name Packing,mcd3.mcd_cat_name ShadeName,mih_vendor_code OldVendorCode,vendorcode NewVendorCode from med_item_hdr ";
                    query += "left join med_category_dtl mcd1 on mih_category_2 = mcd1.mcd_cat_code and mcd1.mcd_cat_aname = 'mih_category_2' ";
                    query += "left join med_category_dtl mcd2 on mih_category_3 = mcd2.mcd_cat_code and mcd2.mcd_cat_aname = 'mih_category_3' ";
                    query += "left join med_category_dtl mcd3 on mih_category_4 = mcd3.mcd_cat_code and mcd3.mcd_cat_aname = 'mih_category_4' ";
                    query += "left join med_category_dtl mcd4 on mih_category_6 = mcd4.mcd_cat_code and mcd4.mcd_cat_aname = 'mih_category_6' ";
                    query += "inner join ap_item on mih_item_name = item_name and mcd1.mcd_cat_name = cat2 and mcd2.mcd_cat_name = cat3 and mcd3.mcd_cat_name = cat4 and mcd4.mcd_cat_name = cat6 ";
                    query += "and mih_vendor_code <> vendorcode where mih_item_code between 2 and 5000 ";

                    sqlResult = null;
                    var objDataTable = (DataTable)SQLCONN.GetValueFromTbl(query, true, ref sqlResult, 0);

                    if (objDataTable is object && objDataTable.Rows.Count > 0)
                    {
                        WriteLog("Duplicate Vendor code found for the same combination of Items. Please refer the Log file");
                        WriteLog("------------------------------------------------------------------------------------------");
                        for (int rowno = 0; rowno < objDataTable.Rows.Count; rowno++)
                            WriteLog(objDataTable.Rows[rowno]["ItemName"].ToString());
                        WriteLog("------------------------------------------------------------------------------------------");
                        throw new Exception("Duplicate Vendor code found for the same combination of Items. Please refer the Log file");
                    }

                    // The status row is opened before the migration tool runs, so the tool's run
                    // falls between the begin time and the end time set by UpdateLogForImporting.
                    LogForImporting(Newversion);
                    WriteLog("Migrating data");
                    string shellpath;
                    shellpath = POSAPPPath + @"\MIT\MasterImportTool.exe RPOS7" + "!#!" + "TEMP55" + "!#!" + "MED_ITEM_HDR" + "!#!" + "MDMT" + "!#!";
                    // Shell with Wait set to true blocks until MasterImportTool.exe exits, so the
                    // form does not respond while the migration runs.
                    Interaction.Shell(shellpath, AppWinStyle.MaximizedFocus, true);

                    if (File.Exists(POSAPPPath + @"\MIT\ErrLog.txt"))
                    {
                        throw new Exception("MIT migration failed. Kindly verify MIT ErrorLog.txt file");
                    }
                    // VERIFY MIT STATUS
                    sqlResult = null;
                    // Zero items below code 500000 after migration counts as failure.
                    if (Operators.ConditionalCompareObjectEqual(SQLCONN.GetValueFromTbl("select count(mih_item_code) from med_item_hdr where mih_item_code<500000", true, ref sqlResult, 30), 0, false))
                    {
                        throw new Exception("No items available");
                    }

                    sqlResult = null;
                    // The newest status row must carry AP_MIT_STATUS equal to SUCCESS, compared
                    // upper-cased, with null read as empty text.
                    if (Operators.ConditionalCompareObjectNotEqual(SQLCONN.GetValueFromTbl("SELECT TOP 1 ISNULL(UPPER(AP_MIT_STATUS),'') FROM AP_IMPORT_STATUS ORDER BY AP_ID DESC", true, ref sqlResult, 30), "SUCCESS", false))
                    {
                        throw new Exception("MIT migration failed due to some unexpected error or interruption");
                    }

                    qryTaxUpdate = "";
                    string strPerc = Conversions.ToString(Conversion.Val(TxtVatPerc.Text));
                    sqlResult = null;
                    // Finds the tax code whose rate equals the VAT entered, e.g. 12.5 becomes
                    // "where mtm_tngst_rate = 12.5"; a code that evaluates to 0 leaves every
                    // item's tax unchanged.
                    string strTaxCode = Conversions.ToString(SQLCONN.GetValueFromTbl("select isnull(mtm_tax_code,0) from med_tax_mast where mtm_tngst_rate = " + strPerc, true, ref sqlResult, 0));
                    if (Conversion.Val(strTaxCode) != 0)
                    {
                        if (OptAllItem.Checked)
                        {
                            WriteLog("Updating the given Tax% to all items in item hdr");
                            // All items 1 to 500000 get the new code as both purchase and sale
                            // tax.
                            qryTaxUpdate = "update med_item_hdr set mih_purtax_code = " + Conversions.ToString(Conversion.Val(strTaxCode)) + ",mih_saletax_code = " + Conversions.ToString(Conversion.Val(strTaxCode)) + " where mih_item_code between 1 and 500000";
                            sqlResult = null;
                            SQLCONN.ExecuteQry(qryTaxUpdate, true, ref sqlResult, 0);
                        }
                        else
                        {
                            WriteLog("Updating the given Tax% to only new items in item hdr");
                            // Only items whose vendor code is not in the pre-migration snapshot
                            // get the new code.
                            qryTaxUpdate = "update MIH set MIH.mih_purtax_code = " + Conversions.ToString(Conversion.Val(strTaxCode)) + ",MIH.mih_saletax_code = " + Conversions.ToString(Conversion.Val(strTaxCode));
                            qryTaxUpdate += " from med_item_hdr MIH where mih.mih_item_code between 1 and 500000 and MIH.mih_vendor_code not in (select mih_vendor_code from AP_TEMP_ITEM_HDR where mih_item_code between 1 and 500000)";
                            sqlResult = null;
                            SQLCONN.ExecuteQry(qryTaxUpdate, true, ref sqlResult, 0);

                            WriteLog("Updating the given old Tax% to AP_ITEM for old items");
                            // For items already in the snapshot, AP_ITEM's tax columns are set
                            // back to the rates of their earlier tax codes instead of the VAT
                            // entered.
                            qryTaxUpdate = "update AI set AI.purchasetax = (select mtm_tngst_rate from med_tax_mast where mtm_tax_code = ATIH.mih_purtax_code),";
                            qryTaxUpdate += "AI.salestax = (select mtm_tngst_rate from med_tax_mast where mtm_tax_code = ATIH.mih_saletax_code) ";
                            qryTaxUpdate += "from AP_ITEM AI inner join AP_TEMP_ITEM_HDR ATIH on mih_vendor_code = vendorcode where mih_item_code between 1 and 500000 ";
                            sqlResult = null;
                            SQLCONN.ExecuteQry(qryTaxUpdate, true, ref sqlResult, 0);
                        }
                    }

                    // margin settings are reposted when the procedure exists
                    sqlResult = null;
                    // OBJECT_ID returns NULL when the procedure is missing; that result reads as
                    // empty here, so the repost runs only when the procedure is present.
                    if (string.IsNullOrEmpty(SQLCONN.GetValueFromTbl("select OBJECT_ID(N'[dbo].[Proc_AP_MarginTaxSSPRepost]')", true, ref sqlResult, 30).ToString()) == false)
                    {
                        WriteLog("Updating existing margin settings to new shade details and item hdr");
                        sqlResult = null;
                        SQLCONN.ExecuteQry("exec Proc_AP_MarginTaxSSPRepost 1", true, ref sqlResult, 0);
                    }

                    WriteLog("Recalcaulting the selling price for shades when the Selling price is greater than MRP");
                    // One row per item 2 to 500000 with its sale tax rate and category names,
                    // ordered by rate; there is no grouping, so the same combination is reposted
                    // once per item that has it.
                    query = "select mtm_tngst_rate TaxPerc,C2.MCD_CAT_NAME Cat2,C4.MCD_CAT_NAME Cat4,C3.MCD_CAT_NAME Cat3 FROM MED_ITEM_HDR with (nolock) ";
                    query += "LEFT JOIN MED_CATEGORY_DTL C2 ON C2.MCD_CAT_CODE = MIH_CATEGORY_2 AND C2.MCD_CAT_ANAME = 'MIH_CATEGORY_2' ";
                    query += "LEFT JOIN MED_CATEGORY_DTL C4 ON C4.MCD_CAT_CODE = MIH_CATEGORY_4 AND C4.MCD_CAT_ANAME = 'MIH_CATEGORY_4' ";
                    query += "LEFT JOIN MED_CATEGORY_DTL C3 ON C3.MCD_CAT_CODE = MIH_CATEGORY_3 AND C3.MCD_CAT_ANAME = 'MIH_CATEGORY_3' ";
                    query += "inner join med_tax_mast on mtm_tax_code = MIH_SALETAX_CODE where MIH_ITEM_CODE BETWEEN 2 AND 500000 order by mtm_tngst_rate";
                    var rstCat = SQLCONN.GetDataTable(query, null);
                    if (rstCat.Rows.Count > 0)
                    {
                        for (int rowno = 0; rowno < rstCat.Rows.Count; rowno++)
                        {
                            // The rate goes in unquoted while the category names are quoted: rate
                            // 18 with categories Paint, Blue and 1L gives
                            // Proc_AP_ShadeMarginTaxRepost 18,'Paint','Blue','1L'.
                            query = "Proc_AP_ShadeMarginTaxRepost " + rstCat.Rows[rowno]["TaxPerc"].ToString() + ",'" + SqlQuote(rstCat.Rows[rowno]["Cat2"]) + "','" + SqlQuote(rstCat.Rows[rowno]["Cat4"]) + "','" + SqlQuote(rstCat.Rows[rowno]["Cat3"]) + "'";
                            sqlResult = null;
                            SQLCONN.ExecuteQry(query, true, ref sqlResult, 0);
                        }
                    }

                    // Closes the status row opened before the migration and marks it Success.
                    UpdateLogForImporting();
                }

                WriteLog("Import - Finished.");
                Interaction.MsgBox("GDATA VERSION  Succesfully imported", MsgBoxStyle.Information, "GDATA Import Tool");
            }
            catch (SqlException sqlEx)
            {
                LblMsg.Text = "";
                this.Refresh();
                Err = true;
                string message;
                // The same error-number messages as Form1_Load; the backup is restored only once
                // shadesRestore is set.
                if (sqlEx.Number == 102)
                {
                    message = " Incorrect syntax. Cannot execute the query ";
                }
                else if (sqlEx.Number == 3202 | sqlEx.Number == 2)
                {
                    message = " Error occured while connecting to SQL SERVER. Check whether sql service is running or not";
                }
                else if (sqlEx.Number == 911)
                {
                    message = " Database not found ";
                }
                else if (sqlEx.Number == 4060)
                {
                    message = " System can't login the database. Please check database and login credentials";
                }
                else if (sqlEx.Number == 18456)
                {
                    message = " Login failed. Please make sure that user name and password are correct";
                }
                else
                {
                    message = sqlEx.Message;
                }

                Interaction.MsgBox(message, MsgBoxStyle.Critical, "G-DATA Import");
                if (shadesRestore == true)
                {
                    RestoreDatabase();
                }

                this.WriteLog("Error:" + sqlEx.Message);
                WriteLog(sqlEx.Message, true, "Form1", "btnImport_click");
                WriteLog("Import - Failed ");
            }
            catch (Exception ex)
            {
                LblMsg.Text = "";
                this.Refresh();
                Err = true;
                // The cursor is reset here because the message box below waits for the user.
                this.Cursor = Cursors.Arrow;
                WriteLog(ex.Message, true, "Form1", "btnImport_click");
                Interaction.MsgBox("Error:" + "\r\n" + ex.Message, MsgBoxStyle.Critical, "G-DATA Import");
                if (shadesRestore == true)
                {
                    RestoreDatabase();
                }

                this.WriteLog(Strings.StrDup(80, "=") + "\r\n" + Conversions.ToString(DateAndTime.Now) + "Import - Failed \r\n" + Strings.StrDup(80, "="), false);
            }
            finally
            {
                // Runs on every path, including the early returns, re-enabling the controls
                // disabled at the start and removing any extracted output.xml.
                LblMsg.Text = "";
                this.Refresh();
                if (File.Exists(Application.StartupPath + @"\OUTPUT\output.xml"))
                {
                    File.Delete(Application.StartupPath + @"\OUTPUT\output.xml");
                }

                Progress.Visible = false;
                btnImport.Enabled = true;
                TxtVatPerc.Enabled = true;
                TxtPath.Enabled = true;
                btnfolder.Enabled = true;
                btnExit.Enabled = true;
                this.Cursor = Cursors.Arrow;
            }
            // The early returns inside try skip this line, so the form closes only after a run
            // that reached the end without an exception.
            if (!Err)
            {
                Close();
            }
        }
        private void GrdVersioninfo_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // The grid is sized to fit its rows: three rows of 20 pixels give 3 × 20 + 10 = 70.
            // ObjVerInfo always holds its heading row when bound, so Rows[0] exists.
            GrdVersioninfo.Height = GrdVersioninfo.Rows.Count * GrdVersioninfo.Rows[0].Height + 10;
            // This placement is temporary; btnImport_Click sets Top and Left again right after
            // binding.
            GrdVersioninfo.Location = StsBar.Location;
            // Reset discards the designer's layout before the plain single-band style below is
            // applied.
            GrdVersioninfo.DisplayLayout.Reset();
            GrdVersioninfo.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            GrdVersioninfo.ContextMenu = new System.Windows.Forms.ContextMenu();
            GrdVersioninfo.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            GrdVersioninfo.DisplayLayout.Appearance.BackColor = Color.White;
            GrdVersioninfo.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            GrdVersioninfo.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            GrdVersioninfo.DisplayLayout.GroupByBox.Hidden = true;
            GrdVersioninfo.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.None;
            GrdVersioninfo.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            GrdVersioninfo.DisplayLayout.Bands[0].ColHeadersVisible = false;
            GrdVersioninfo.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            GrdVersioninfo.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            GrdVersioninfo.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
        }
        private void TxtPath_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every typed character is discarded, so the path changes only through the file
            // dialog, the download or code.
            e.KeyChar = '\0';
        }
        private void TxtVatPerc_ValueChanged(object sender, EventArgs e)
        {
        }
    }
}
