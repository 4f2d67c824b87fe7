/*
 * Each test makes a Stage, calls Run one or more times and disposes it, which kills every python3
 * process the Stage started. The constructor writes RPOS7.ini, refreshes and configures the MIT
 * folder, and deletes the cloud config and the MIT error log, so each test starts from files it
 * chose. Run blocks the test thread until the form's thread ends, then rethrows anything thrown
 * there. Query and Value read the RPOS7 database directly, so they see what the form committed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace OBDANEX.Tests
{
    // What a test stands on: the SQL Server stand-in on a free port with a fresh data folder, the program's settings and
    // the MasterImportTool beside the test program (its Application.StartupPath), a cloud served on 127.0.0.1, and Form1
    // shown on a UI thread of its own, whose message boxes are answered from Answers and kept in Messages.
    public sealed class Stage : IDisposable
    {
        public static readonly string Bin = Application.StartupPath;
        /// <summary>
        /// Five folders up from the test program's folder is where the stubs and src folders are
        /// found.
        /// </summary>
        static readonly string Repo = Path.GetFullPath(Path.Combine(Bin, "..", "..", "..", "..", ".."));
        const string Password = "Test#Pass";
        /// <summary>
        /// Every python3 server started by this Stage, killed in Dispose.
        /// </summary>
        readonly List<Process> Servers = new List<Process>();
        readonly string SqlServer;
        /// <summary>
        /// Message boxes take these answers in order, and once the queue is empty they get OK.
        /// </summary>
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        /// <summary>
        /// The text of each message box and the file type of each file dialog, in the order they
        /// appeared.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// A null value cancels the file dialog; otherwise this path is typed in and opened.
        /// </summary>
        public string FileToChoose;
        public Action OnMessage; // runs on the form's thread while the message box is up, before it is answered

        public Stage(string settingsPassword = Password)
        {
            int port = FreePort();
            // Each Stage has its own server with a new, empty data folder, so tests do not share
            // rows.
            Servers.Add(Serve(port, $"\"{Repo}/stubs/sqlserver/server.py\" --port {port} --data \"{NewFolder()}\" --password \"{Password}\""));
            SqlServer = $"Data Source=127.0.0.1,{port};User ID=sa;Password={Password}";
            // The [RPOS7] section holds the SERVER, USER and PASSWORD that common_connection
            // reads. settingsPassword lets a test write a wrong password here while the server
            // keeps Password.
            File.WriteAllText(Path.Combine(Bin, "RPOS7.ini"), $"[LOCAL]\nRPOS7PATH={Bin}\n[RPOS7]\nSERVER=127.0.0.1,{port}\nUSER=sa\nPASSWORD={settingsPassword}\n");
            string mit = Directory.CreateDirectory(Path.Combine(Bin, "MIT")).FullName;
            // Copies the built MasterImportTool files next to the test program, replacing older
            // copies.
            foreach (string file in Directory.GetFiles(Path.Combine(Repo, "src", "bin", "Debug", "MIT")))
            {
                File.Copy(file, Path.Combine(mit, Path.GetFileName(file)), true);
            }
            // Points the tool at this Stage's server, so it works on the same database as the
            // form.
            File.WriteAllText(Path.Combine(mit, "MasterImportTool.exe.config"),
                $"<configuration><connectionStrings><add name=\"SERVER\" connectionString=\"{SqlServer}\" /></connectionStrings></configuration>");
            // File.Delete does nothing when the file is absent, so a clean folder is fine.
            File.Delete(Path.Combine(mit, "ErrLog.txt"));
            // Without this file, cloud mode finds no configuration until ServeCloud writes one.
            File.Delete(Path.Combine(Bin, "GDATA_Config.xml"));
            // Dropping pooled connections keeps none open to an earlier Stage's server for reuse.
            SqlConnection.ClearAllPools();
        }

        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "obdanex-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        static int FreePort()
        {
            // Port 0 lets the system pick an unused port, which is read back before the listener
            // stops.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static Process Serve(int port, string pythonArgs)
        {
            // Polls up to 100 times, 100 ms apart (about 10 seconds), until a TCP connection to
            // the port succeeds. Only then is the process returned.
            var server = Process.Start(new ProcessStartInfo("python3", pythonArgs) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            for (int tries = 0; tries < 100; tries++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    return server;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("python3 " + pythonArgs + " did not start");
        }

        // Serves a folder over HTTP on 127.0.0.1 as the cloud and points GDATA_Config.xml at NAME in it
        public string ServeCloud(string folder, string listName)
        {
            int port = FreePort();
            // The script serves the files of the folder over HTTP on this port.
            Servers.Add(Serve(port, $"\"{Repo}/stubs/cloud/serve.py\" {port} \"{folder}\""));
            string url = $"http://127.0.0.1:{port}/";
            // Each call overwrites the config, so Form1 sees the cloud served last.
            File.WriteAllText(Path.Combine(Bin, "GDATA_Config.xml"), $"<OBDANEX><URL>{url}{listName}</URL></OBDANEX>");
            // The base URL ends in '/', so file names can be appended straight to it.
            return url;
        }

        public DataTable Query(string sql)
        {
            var table = new DataTable();
            // Pooling=false gives each query its own connection, closed when Fill ends, so none
            // stays open between calls.
            new SqlDataAdapter(sql, SqlServer + ";Initial Catalog=RPOS7;Pooling=false").Fill(table);
            return table;
        }

        public object Value(string sql)
        {
            // A result without rows throws IndexOutOfRangeException here.
            return Query(sql).Rows[0][0];
        }

        // Shows Form1 as Program.Main does, then runs the steps on its thread
        public void Run(Action<Form1> steps)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                var answered = new HashSet<Form>();
                // This WinForms timer ticks on the form's thread, and only while that thread pumps
                // messages. That happens inside a modal box's loop, in DoEvents and in WaitFor.
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    // answered.Add is false for a box already handled, which stops a box still
                    // open for another tick from being answered twice. ToList copies OpenForms
                    // because answering a box changes it.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answered.Add(f)).ToList())
                    {
                        // Forms that have a private msgbox_text field are taken as message boxes,
                        // and any other modal form is taken as the file dialog.
                        var field = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (field != null)
                        {
                            Messages.Add((string)field.GetValue(box));
                            // OnMessage runs before the answer, while the box is still up, so a
                            // test can look at the form as it stands behind the box.
                            OnMessage?.Invoke();
                            box.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                            continue;
                        }
                        // the file dialog: its file types are kept, then FileToChoose is typed in and opened, or it is cancelled
                        var controls = All(box.Controls).ToList();
                        // The file type list is a plain ComboBox in DropDownList style, and the
                        // file name box is the one in DropDown style.
                        Messages.Add(controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDownList).Text);
                        controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = FileToChoose;
                        controls.OfType<Button>().Single(b => b.Text == (FileToChoose == null ? "Cancel" : "Open")).PerformClick();
                    }
                };
                timer.Start();
                try
                {
                    // using disposes the form after the steps unless the steps already closed it.
                    using (var form = new Form1())
                    {
                        form.Show();
                        // DoEvents lets the form's Load and Shown handlers finish before the steps
                        // begin.
                        Application.DoEvents();
                        steps(form);
                    }
                }
                catch (Exception ex)
                {
                    // The failure is kept and rethrown on the test thread, because an exception on
                    // this thread would not fail the test.
                    failure = ex;
                }
                timer.Stop();
            });
            // WinForms controls and their dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread cannot keep the test process alive after a timeout.
            thread.IsBackground = true;
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(2)))
            {
                throw new TimeoutException("Form1 did not finish in 2 minutes; messages: " + string.Join(" | ", Messages));
            }
            if (failure != null)
            {
                // ExceptionDispatchInfo rethrows with the original stack trace kept.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        static IEnumerable<Control> All(Control.ControlCollection controls)
        {
            // Flattens the control tree depth first, each parent before its children.
            return controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c.Controls)));
        }

        public static void WaitFor(Func<bool> condition, int seconds = 60)
        {
            var deadline = DateTime.Now.AddSeconds(seconds);
            // Pumps messages on the calling thread between checks, so the form and the
            // box-answering timer keep running while it waits.
            while (!condition())
            {
                if (DateTime.Now > deadline)
                {
                    throw new TimeoutException("the condition did not come true in " + seconds + " seconds");
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // A G-DATA package as Form1.zip makes it: its version, one shade card (MRP 460, selling price 480) for each
        // product, and items given as "name|vendor code|CAT2|CAT3|CAT4|CAT6"
        public static string Package(Form1 form, string version, params string[] items)
        {
            var data = new DataSet();
            Table(data, "AP_GDATA_VERHISTORY", "GDATA_VERSION,GDATA_REVISION_DATE,GDATA_WITH_EFFECT_FROM,POS_COMPATIBLE_VERSION,REASON_FOR_GDATA_CHANGE,REMARKS_IF_ANY")
                .Rows.Add(version, "2026-11-01", "2026-11-15", "7.0", "Test G-DATA", "");
            var shades = Table(data, "MED_SHADE_CARD", "MSC_AUTOID,MSC_PARENT_ITEM_CODE,MSC_SEARCH_ITEM_NAME,MSC_VIRTUAL_NAME,MSC_COL1,MSC_COL2,MSC_COL3,MSC_COL4,MSC_COL5,MSC_COL6,MSC_COL7,MSC_COL8,MSC_COL9,MSC_COL10,MSC_MRP,MSC_MAX_RATE,MSC_PUR_PRICE,MSC_PURC_NET,MSC_BASE_DPL,MSC_COLOR_DPL,MSC_BASE_MARGIN,MSC_COLOR_MARGIN,MSC_INV_QTY,MSC_ITEMHDR_PRODNAME,MSC_Base_Vendorcode,MSC_IsWoodpalette");
            var apItems = Table(data, "AP_ITEM", "Item_code,Item_name,Alias,UPCEANCode,MFRname,DistributorName,Inclusive_Tax,BarcodeValue,SellingPrice,MRP,PurchasePrice,CurrentStock,BatchNO,CAT1,CAT2,CAT3,CAT4,CAT5,CAT6,CAT7,CAT8,CAT9,CAT10,ShortName,CompanyName,DivisionName,LocationName,BaseDpl,ColorDpl,Basemargin,Colormargin,Vendorcode,IsWoodpalette");
            foreach (string[] item in items.Select(i => i.Split('|')))
            {
                var row = apItems.Rows.Add();
                // Item codes follow the row count, so they run 1, 2, 3 and on.
                row["Item_code"] = apItems.Rows.Count;
                row["Item_name"] = item[0];
                row["Vendorcode"] = item[1];
                row["CAT2"] = item[2];
                row["CAT3"] = item[3];
                row["CAT4"] = item[4];
                row["CAT6"] = item[5];
                row["MRP"] = "460";
                row["SellingPrice"] = "450";
                // Every shade card column starts at "0", and then its id, product, MRP and rate
                // are set.
                var shade = shades.Rows.Add(shades.Columns.Cast<DataColumn>().Select(c => "0").ToArray());
                shade["MSC_AUTOID"] = shades.Rows.Count;
                shade["MSC_ITEMHDR_PRODNAME"] = item[2];
                shade["MSC_MRP"] = "460";
                shade["MSC_MAX_RATE"] = "480";
            }
            string folder = NewFolder();
            // DataSet.WriteXml writes each table as repeated row elements in output.dat.
            data.WriteXml(Path.Combine(folder, "output.dat"));
            // form.zip is called with the current directory at the package folder.
            Environment.CurrentDirectory = folder;
            form.zip(Path.Combine(folder, "output.dat"));
            // The package is expected as output.zip beside output.dat.
            return Path.Combine(folder, "output.zip");
        }

        static DataTable Table(DataSet data, string name, string columns)
        {
            var table = data.Tables.Add(name);
            foreach (string column in columns.Split(','))
            {
                // WriteXml leaves out null cells, so the "" default makes every column appear, at
                // least as an empty element.
                table.Columns.Add(column).DefaultValue = "";
            }
            return table;
        }

        public void Dispose()
        {
            // Pools are cleared before the servers stop, so no pooled connection outlives its
            // server.
            SqlConnection.ClearAllPools();
            foreach (var server in Servers)
            {
                server.Kill();
                server.WaitForExit();
            }
        }
    }
}
