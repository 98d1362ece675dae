/*
 * Tests drive the real forms and TcpDataAccess against DoorStation.Serve, which runs on a
 * background loop on loopback at TcpDataAccess.Port and serves files from a fresh temporary
 * folder. Press loads a language file that does not exist, so every text stays its key and buttons
 * are found by key. The configuration tests copy config.xml from the working directory into that
 * folder. Parallel runs are turned off because Language keeps one table for the whole process.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using norlevio.stubs;
using Xunit;

// Language holds one table for the whole process, and the forms share one display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace norlevio.Tests
{
    public class ComfortOutdoorTests
    {
        private static readonly XmlSerializer _Serializer = new XmlSerializer(typeof(ComfortOutdoorConfig));
        /// <summary>
        /// The static initializer runs once, on first use of the class. TcpListener.Start throws if
        /// the port is taken, and every test of the class then fails.
        /// </summary>
        private static readonly string _Folder = StartStandIn();

        private static string StartStandIn()
        {
            string folder = Path.Combine(Path.GetTempPath(), "doorstation-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            TcpListener listener = new TcpListener(IPAddress.Loopback, TcpDataAccess.Port);
            listener.Start();
            // The background thread does not keep the process alive after the tests end. Clients
            // are served one at a time, and "1.2.3" is the version the version test expects.
            new Thread(() => { while (true) DoorStation.Serve(listener.AcceptTcpClient(), folder, "1.2.3"); }) { IsBackground = true }.Start();
            return folder;
        }

        /// <summary>
        /// Gathers the root and all nested controls depth-first, so tests can find controls by type
        /// or text without knowing the layout.
        /// </summary>
        private static List<Control> All(Control control)
        {
            List<Control> all = new List<Control> { control };
            foreach (Control child in control.Controls)
            {
                all.AddRange(All(child));
            }
            return all;
        }

        /// <summary>
        /// Compares configs by their XML, since ComfortOutdoorConfig defines no equality of its
        /// own.
        /// </summary>
        private static string Xml(ComfortOutdoorConfig config)
        {
            StringWriter writer = new StringWriter();
            _Serializer.Serialize(writer, config);
            return writer.ToString();
        }

        private static ComfortOutdoorConfig Read(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (ComfortOutdoorConfig)_Serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// Shows the main window with the keys as texts, types the stand-in's address and presses
        /// the button.
        /// </summary>
        private static List<Control> Press(string button)
        {
            Language.Load("missing.ts");
            ComfortOutdoor window = new ComfortOutdoor();
            window.Show();
            List<Control> controls = All(window);
            controls.OfType<TextBox>().Single().Text = "127.0.0.1";
            // PerformClick runs the handler synchronously. For BTNCONFIG, ShowDialog blocks here
            // until the timer closes the dialog.
            controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
            // The list is taken before Close, so callers can still read the version label's text.
            window.Close();
            return controls;
        }

        [Fact]
        public void VersionAndRestartReachTheDevice()
        {
            Assert.Contains(Press("BTNVERSION"), c => c.Text == "1.2.3");
            Press("BTNRESTART");
        }

        [Theory]
        [InlineData(DialogResult.OK, 9)]
        [InlineData(DialogResult.Cancel, 5)]
        public void ConfigurationIsWrittenBackOnlyOnOk(DialogResult result, int soundLevel)
        {
            // Overwriting resets the stored file before each case. Cancel expects 5, the level in
            // that file, and OK expects the 9 set by the timer.
            File.Copy("config.xml", Path.Combine(_Folder, "config.xml"), true);
            // A Forms timer ticks through the message loop that ShowDialog pumps, so the tick can
            // find the open modal dialog. Setting DialogResult then closes it.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                EditOutdoorConfig dialog = Application.OpenForms.OfType<EditOutdoorConfig>().Single();
                ComfortOutdoorConfig config = dialog.Config;
                config.SoundLevel = 9;
                dialog.Config = config;
                dialog.DialogResult = result;
                // Stopping keeps later ticks from calling Single when no dialog is open.
                timer.Stop();
            };
            timer.Start();
            Press("BTNCONFIG");
            Assert.Equal(soundLevel, Read(Path.Combine(_Folder, "config.xml")).SoundLevel);
        }

        [Fact]
        public void FailedRequestsNameCommandAndFile()
        {
            // An absent file makes Serve answer "status: error", so Request throws with "GetFile
            // missing.xml" in its message. An empty address fails at connect, and with no file
            // name the message holds only "GetVersion".
            IOException error = Assert.Throws<IOException>(() => new TcpDataAccess("127.0.0.1").GetFile("missing.xml"));
            Assert.Contains("GetFile missing.xml", error.Message);
            Assert.Contains("GetVersion", Assert.Throws<IOException>(() => new TcpDataAccess("").GetVersion()).Message);
        }

        /// <summary>
        /// Seconds in the dialog are milliseconds in the config, and a radar level of 0 is radar
        /// off; the enabled radar keeps its stored level rather than the default of 3. The editor
        /// beside the no-call label edits the no-call time.
        /// </summary>
        [Theory]
        [InlineData(7)]
        [InlineData(0)]
        public void DialogKeepsTheStoredConfig(int radarLevel)
        {
            ComfortOutdoorConfig config = Read("config.xml");
            config.RadarLevel = radarLevel;
            Language.Load("missing.ts");
            using (EditOutdoorConfig dialog = new EditOutdoorConfig())
            {
                dialog.Config = config;
                Assert.Equal(Xml(config), Xml(dialog.Config));
                Label label = All(dialog).OfType<Label>().Single(l => l.Text == "LBLSHOWTIMENOCALL");
                TableLayoutPanel panel = (TableLayoutPanel)label.Parent;
                ((NumericUpDown)panel.GetControlFromPosition(panel.GetColumn(label) + 1, panel.GetRow(label))).Value = 4;
                Assert.Equal(4000, dialog.Config.ShowTimeNoCall);
            }
        }

        [Fact]
        public void LanguageTranslatesTextsAndSavesEveryKeyMet()
        {
            string path = Path.GetTempFileName();
            // "no tab" has no tab, so Load skips it. The "0" entry checks that value editors,
            // whose Text can be "0", are not passed through the table.
            File.WriteAllLines(path, new[] { "FRMCONFIG\tSettings", "LBLMASTERKEY\tMaster key", "no tab", "0\tzero", "LNG_Deutsch\tGerman" });
            Language.Load(path);
            using (EditOutdoorConfig dialog = new EditOutdoorConfig())
            {
                List<Control> controls = All(dialog);
                Assert.Equal("Settings", dialog.Text);
                Assert.Contains(controls, c => c is Label && c.Text == "Master key");
                Assert.DoesNotContain(controls, c => c.Text == "zero");
                ComboBox languages = controls.OfType<ComboBox>().Single(c => c.Items.Contains("Deutsch"));
                Assert.Equal("German", languages.GetItemText("Deutsch"));
            }
            // Save also writes keys met only during construction, such as BTNOK, each with itself
            // as its text.
            Language.Save(path);
            string[] saved = File.ReadAllLines(path);
            Assert.Contains("BTNOK\tBTNOK", saved);
            Assert.Contains("FRMCONFIG\tSettings", saved);
            Assert.DoesNotContain("no tab", saved);
            // Loading an absent path empties the table, so the earlier "Settings" no longer
            // applies.
            Language.Load(path + ".missing");
            Assert.Equal("FRMCONFIG", Language.Translate("FRMCONFIG"));
        }

        [Fact]
        public void PictoListsHoldSevenImagesAndTheirInversions()
        {
            ImageList plain = Picto.GetImageList();
            ImageList inverted = Picto.GetInvertedImageList();
            // Index 0 is a blank image whose test pixel is fully transparent. Indices 1 to 6 each
            // have Picto1's size.
            Assert.Equal(7, plain.Images.Count);
            Assert.Equal(7, inverted.Images.Count);
            Assert.Equal(0, ((Bitmap)plain.Images[0]).GetPixel(1, 1).A);
            for (int i = 1; i < 7; i++)
            {
                Assert.Equal(Resource.Picto1.Size, plain.Images[i].Size);
                Color color = ((Bitmap)plain.Images[i]).GetPixel(1, 1);
                // Each channel is inverted, so (200, 10, 0) must become (55, 245, 255). FromArgb
                // with three values means alpha 255.
                Assert.Equal(Color.FromArgb(255 - color.R, 255 - color.G, 255 - color.B), ((Bitmap)inverted.Images[i]).GetPixel(1, 1));
            }
        }

        /// <summary>
        /// Two groups side by side: the second group's label and editor follow the divider column
        /// only when there is one.
        /// </summary>
        [Theory]
        [InlineData(false, 3)]
        [InlineData(true, 4)]
        public void GridPlacesEachGroupInItsOwnColumns(bool doubleLine, int secondLabelColumn)
        {
            using (GenericGrid grid = new GenericGrid(2, doubleLine))
            {
                GenericGrid.Row[] rows = Enumerable.Range(0, 4).Select(i => new GenericGrid.Row() { Left = new Label(), Right = new TextBox() }).ToArray();
                grid.SetRows(rows, false);
                TableLayoutPanel panel = grid.Controls.OfType<TableLayoutPanel>().Single();
                Assert.Equal(1, panel.GetColumn(rows[0].Left));
                // Row 0 goes to the first group and row 1 to the second. Without a divider, the
                // second label takes column 3; with a divider, it takes column 4, and its editor
                // sits one column further right.
                Assert.Equal(secondLabelColumn, panel.GetColumn(rows[1].Left));
                Assert.Equal(secondLabelColumn + 1, panel.GetColumn(rows[1].Right));
            }
        }
    }
}
