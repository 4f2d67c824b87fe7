/*
 * Runs Form1 in cloud mode against a region list and zip packages that Stage serves over HTTP. The
 * list fills cmbregion. Choosing a region and downloading stores its package as Output\APGDATA.dat
 * and switches to the import panel. A missing GDATA_Config.xml or region list leaves the combo
 * empty and shows a message.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OBDANEX.Tests
{
    // OBDANEX.exe 1: the import from the cloud, whose region list and packages the test serves on 127.0.0.1
    [Trait("Mode", "1")]
    public class CloudModeTests
    {
        static string Region(string name, string version, string url)
        {
            // One region entry of the list, with its name, version and package URL.
            return $"<REGION><NAME>{name}</NAME><VERSION>{version}</VERSION><URL>{url}</URL></REGION>";
        }

        [Fact]
        public void StartListsTheRegionsAndDownloadOpensTheImportPanelWithThePackage()
        {
            using (var stage = new Stage())
            {
                string cloud = Stage.NewFolder();
                string url = stage.ServeCloud(cloud, "G-DATAImportPath.XML");
                File.WriteAllText(Path.Combine(cloud, "G-DATAImportPath.XML"),
                    "<REGIONS>" + Region("NORTH", "1.0", url + "north.zip") + Region("SOUTH", "2.0", url + "south.zip") + "</REGIONS>");
                // The test later checks that this file arrives byte for byte.
                File.WriteAllBytes(Path.Combine(cloud, "south.zip"), new byte[] { 80, 75, 5, 6, 1, 2, 3 });
                stage.Run(form =>
                {
                    Assert.True(form.PanelDownload.Visible);
                    Assert.Equal("G-DATA Import - From Cloud", form.LblImportFrom.Text);
                    // Each entry reads as "NAME Ver: VERSION", in the order of the list.
                    Assert.Equal(new object[] { "NORTH Ver: 1.0", "SOUTH Ver: 2.0" }, form.cmbregion.Items.Cast<object>());
                    form.cmbregion.SelectedIndex = 1;
                    // The first message box after the click gets Yes.
                    stage.Answers.Enqueue(DialogResult.Yes);
                    form.BtnDownload.PerformClick();
                    // The download may end after the click returns, so messages are pumped until
                    // the import panel shows.
                    Stage.WaitFor(() => form.PanelImport.Visible);
                    Assert.Equal(Application.StartupPath + @"\Output\APGDATA.dat", form.TxtPath.Text);
                });
                Assert.Equal(new byte[] { 80, 75, 5, 6, 1, 2, 3 }, File.ReadAllBytes(Path.Combine(Stage.Bin, "Output", "APGDATA.dat")));
            }
        }

        [Fact]
        public void StartTellsAMissingConfigurationOrRegionList()
        {
            using (var stage = new Stage())
            {
                // The first run has no GDATA_Config.xml, since the Stage constructor deleted it.
                stage.Run(form => Assert.Empty(form.cmbregion.Items));
                stage.ServeCloud(Stage.NewFolder(), "G-DATAImportPath.XML");
                // The second run has a config that points at a list file the empty served folder
                // lacks.
                stage.Run(form => Assert.Empty(form.cmbregion.Items));
                Assert.Equal(new[] { "Configuration file not found", "Cloud file G-DATAImportPath.XML not found" }, stage.Messages);
            }
        }
    }
}
