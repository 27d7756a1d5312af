/*
 * Drives scanning, snapshots, image saving, ROI, exposure, illumination, aiming, coordinates,
 * saved settings and resizing through the window, checking controls and the frames the imager
 * printed. Restart leaves the imager running, so what one connection sets is read back by the
 * next; WithImager resets the imager, its settings file, JPEGs and the registry key before each
 * test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

namespace IdentImage.Tests
{
    public class ImagerJobsTests : WithImager
    {
        /// <summary>
        /// Read it only inside app.On or an Until condition, which run on the window's thread.
        /// </summary>
        ListView.ListViewItemCollection Log { get { return app.Get<ListView>("RxListView").Items; } }

        string[] Row(int index)
        {
            return app.On(() => Log[index].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text.TrimEnd('\0')).ToArray());
        }

        bool ImageShown()
        {
            var box = app.Get<PictureBox>("image_view_wnd");
            // The imager draws 640 by 480 pictures, so a stretched 640-wide image tells one apart
            // from the 240-wide centered picture the disconnect test expects.
            return box.SizeMode == PictureBoxSizeMode.StretchImage && box.Image.Width == 640;
        }

        void Restart()
        {
            // The imager keeps running with its state, so the new connection reads back whatever
            // the last one set.
            app.Dispose();
            app = new App();
            app.Connect();
        }

        void Remember(string path)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\IdentImage"))
            {
                key.SetValue("Enable", 1);
                key.SetValue("Path", path);
            }
        }

        [Test]
        public void ScanLogsTheDecodedTextNewestFirstAndShowsItsImage()
        {
            app = new App();
            app.Connect();
            Imager.Received();
            // First an image cut short: its header announces 100000 bytes and 10 follow. It is
            // dropped, and the scan's reply after it is read as a reply.
            byte[] header = new byte[38];
            // 38 bytes is the 28-byte header plus the 10 body bytes.
            Encoding.ASCII.GetBytes("*IMG*").CopyTo(header, 0);
            BitConverter.GetBytes(100000).CopyTo(header, 8);
            // Writing to the imager's end of the pty makes the bytes reach the program as if the
            // imager sent them.
            using (var port = new FileStream("imager", FileMode.Open, FileAccess.Write)) port.Write(header, 0, header.Length);
            Thread.Sleep(300);

            app.Click("scan_button");
            app.Until(() => Log.Count == 1 && ImageShown(), "the text is logged and its image shown");
            string[] row = Row(0);
            Assert.AreEqual("001", row[0]);
            StringAssert.IsMatch(@"^\d\d:\d\d:\d\d$", row[1]);
            // After the number and time come the length and the text: HELLO 123 has 9 characters.
            CollectionAssert.AreEqual(new[] { "9", "HELLO 123" }, row.Skip(2));

            app.Click("scan_button");
            app.Until(() => Log.Count == 2, "the second text is logged");
            // Newest first, so row 0 is now scan 002 with Second text, 11 characters; index 1, the
            // time, is skipped.
            CollectionAssert.AreEqual(new[] { "002", "11", "Second text" }, Row(0).Where((s, i) => i != 1));
            Assert.AreEqual("001", Row(1)[0]);
            // Expect returns everything since the Received call above, so equality also shows no
            // other frame was sent.
            CollectionAssert.AreEqual(new[] { "sb", "td", "sb", "td" }, Imager.Expect("sb", "td", "sb", "td"));
        }

        [Test]
        public void OutputOverTwoKilobytesIsNotTakenForDecodedData()
        {
            Imager.Stop();
            // 2049 characters, one past two kilobytes, sent back in a single write.
            Imager.Start(new string('x', 2049));
            app = new App();
            app.Connect();
            Imager.Received();

            app.Click("scan_button");

            Imager.Expect("sb");
            // No row within 700 ms and no td fetched for the rejected text.
            Thread.Sleep(700);
            Assert.AreEqual(0, app.On(() => Log.Count));
            CollectionAssert.IsEmpty(Imager.Received());
        }

        [Test]
        public void RepeatScanScansEverySecondUntilStopped()
        {
            app = new App();
            app.Connect();
            app.Toggle("repeat_scan_checkBox");

            app.Click("scan_button");
            app.Until(() => app.Text("scan_button") == "Stop" && !app.Enabled("snapshot_button"), "Scan turns into Stop");
            app.Until(() => Log.Count >= 3, "three scans are logged", 5000);

            app.Click("scan_button");
            app.Until(() => app.Text("scan_button") == "Scan" && app.Enabled("snapshot_button") && app.Enabled("control_panel"), "the scan stops");
            // The first sleep lets a scan already under way finish; after it the count must hold
            // for 1.5 seconds.
            Thread.Sleep(1000);
            int count = app.On(() => Log.Count);
            Thread.Sleep(1500);
            Assert.AreEqual(count, app.On(() => Log.Count));
            Assert.IsTrue(app.Enabled("control_panel") && app.Enabled("snapshot_button"), "re-enabled after the last image");

            app.Click("scan_button");
            app.Until(() => app.Text("scan_button") == "Stop", "repeat scanning starts again");
            app.Toggle("repeat_scan_checkBox");
            app.Until(() => app.Text("scan_button") == "Scan" && app.Enabled("snapshot_button") && app.Enabled("control_panel"), "unchecking stops it");
        }

        [Test]
        public void SnapshotFetchesAndShowsTheImage()
        {
            app = new App();
            app.Connect();

            app.Click("snapshot_button");

            app.Until(ImageShown, "the snapshot is shown");
            // ts is answered with an image because the connection sent ie.
            Imager.Expect("ts");
        }

        [Test]
        public void SavesImagesIntoTheFolderChosenWithBrowse()
        {
            app = new App();
            app.Toggle("save_image_checkBox");
            app.Toggle("txcoords_checkBox");
            app.Connect();
            app.Click("scan_button");
            app.Until(ImageShown, "the decoded image is shown");
            Thread.Sleep(300);
            // The working folder is the Personal folder chosen below, so a JPEG here before
            // choosing would mean saving went ahead without a folder.
            Assert.IsEmpty(Directory.GetFiles(".", "*.jpg"), "written with no folder chosen");

            app.Click("browse_button");
            Form dialog = app.Dialog("DialogForm");
            dialog.Invoke((Action)(() =>
            {
                var tree = dialog.Controls.OfType<TreeView>().Single();
                // Picks the Personal node under the tree's first root.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Personal");
            }));
            App.Answer(dialog, "OK");
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            app.Until(() => app.Text("image_saving_path") == folder, "the folder is chosen");

            app.Click("scan_button");
            // With corners requested the decoded image is expected as good_read.jpg; the snapshot,
            // sent with zero corners, under a no_read_ name.
            app.Until(() => File.Exists(Path.Combine(folder, "good_read.jpg")), "the decoded image is saved");
            app.Click("snapshot_button");
            app.Until(() => Directory.GetFiles(folder, "no_read_*.jpg").Length == 1, "the snapshot is saved");
            StringAssert.IsMatch(@"^no_read_\d\d_\d\d_\d\d\.jpg$", Path.GetFileName(Directory.GetFiles(folder, "no_read_*.jpg")[0]));
            using (var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\IdentImage"))
            {
                Assert.AreEqual(1, key.GetValue("Enable"));
                Assert.AreEqual(folder, key.GetValue("Path"));
            }
        }

        [Test]
        public void RoiChangesAreSentOnceSettledAndReadBackByTheNextConnection()
        {
            app = new App();
            app.Connect();
            // Drops the frames of the connection so the ROI frame can be matched alone.
            Thread.Sleep(300);
            Imager.Received();

            // All four values change in one call on the window's thread, yet a single sr frame
            // with the final values is expected.
            app.Do(() =>
            {
                app.Get<NumericUpDown>("ROI_xs_numeric").Value = 10;
                app.Get<NumericUpDown>("ROI_xe_numeric").Value = 90;
                app.Get<NumericUpDown>("ROI_ys_numeric").Value = 20;
                app.Get<NumericUpDown>("ROI_ye_numeric").Value = 80;
            });

            CollectionAssert.AreEqual(new[] { "sr 10 90 20 80" }, Imager.Expect("sr 10 90 20 80"));
            Restart();
            // The next connection's gr reply carries the imager's stored 10 90 20 80.
            CollectionAssert.AreEqual(new[] { 10m, 90m, 20m, 80m }, app.Roi());
        }

        [Test]
        public void RoiStartNotBelowItsEndIsWarnedAndMovedFiveBelow()
        {
            app = new App();
            app.Connect();
            // xe drops to 50 first so that 60 puts the start above the end.
            app.Do(() => app.Get<NumericUpDown>("ROI_xe_numeric").Value = 50);

            // Later, because the warning box is modal and would hold up Do's wait.
            app.Later(() => app.Get<NumericUpDown>("ROI_xs_numeric").Value = 60);

            Form box = app.Dialog();
            Assert.AreEqual("The starting position should be smaller than ending position", App.Message(box));
            App.Answer(box, "OK");
            // 45 is the end, 50, less five.
            app.Until(() => app.Get<NumericUpDown>("ROI_xs_numeric").Value == 45, "the start moves to 45");
            // ys and ye keep the imager's defaults 0 and 100.
            Imager.Expect("sr 45 50 0 100");
        }

        [Test]
        public void FixedExposureSendsOnlyWhatChangedAndIsReadBackByTheNextConnection()
        {
            app = new App();
            app.Connect();
            Imager.Received();

            app.Toggle("autoExp_checkBox");
            app.Until(() => app.Enabled("exp_value_bar"), "the bars enable");
            // The bars are expected at exposure 600 and gain 64.
            Assert.AreEqual(new[] { 600, 64 }, app.On(() => new[] { app.Get<HScrollBar>("exp_value_bar").Value, app.Get<HScrollBar>("gain_value_bar").Value }));
            // 600 is 0x0258, sent low byte first as 88 then 2.
            Imager.Expect("gn 64", "et 88 2");
            app.Do(() => app.Get<HScrollBar>("exp_value_bar").Value = 800);
            // Only the exposure goes: 800 is 0x0320, sent as 32 then 3.
            CollectionAssert.AreEqual(new[] { "et 32 3" }, Imager.Expect("et 32 3"));

            Restart();
            // The imager reports exposure and gain in its gc reply while fixed exposure is on, so
            // the new window shows 800 and 64.
            Assert.IsTrue(app.On(() => app.Get<CheckBox>("autoExp_checkBox").Checked));
            Assert.AreEqual(800, app.On(() => app.Get<HScrollBar>("exp_value_bar").Value));
            Assert.AreEqual(64, app.On(() => app.Get<HScrollBar>("gain_value_bar").Value));

            app.Toggle("autoExp_checkBox");
            // Going back to auto exposure sends ax, and the imager then reports zero exposure and
            // gain.
            Imager.Expect("ax");
            Restart();
            Assert.IsFalse(app.On(() => app.Get<CheckBox>("autoExp_checkBox").Checked));
            Assert.IsFalse(app.Enabled("exp_value_bar"));
        }

        [Test]
        public void IlluminationAndAimingAreSentAndReadBackByTheNextConnection()
        {
            app = new App();
            app.Connect();

            app.Do(() => app.Get<ComboBox>("illumination_comboBox").SelectedIndex = 0);
            app.Do(() => app.Get<ComboBox>("aiming_comboBox").SelectedIndex = 2);

            Imager.Expect("il 0", "am 2");
            Restart();
            Assert.AreEqual(0, app.On(() => app.Get<ComboBox>("illumination_comboBox").SelectedIndex));
            Assert.AreEqual(2, app.On(() => app.Get<ComboBox>("aiming_comboBox").SelectedIndex));
        }

        [Test]
        public void TxCoordsDecidesWhetherTheDecodedImageCarriesItsCorners()
        {
            Remember(Environment.CurrentDirectory);
            app = new App();
            app.Connect();
            app.Click("scan_button");
            // Corners are off by default, so the decoded image has all-zero corners and is
            // expected under a no_read_ name.
            app.Until(() => Directory.GetFiles(".", "no_read_*.jpg").Length == 1, "the image without corners is saved");

            app.Toggle("txcoords_checkBox");

            Imager.Expect("ce");
            app.Click("scan_button");
            // After ce the scan's image carries the box's corners and is expected as
            // good_read.jpg.
            app.Until(() => File.Exists("good_read.jpg"), "the image with corners is saved");
            using (var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\IdentImage"))
                Assert.AreEqual(1, key.GetValue("TxCoords"));
        }

        [Test]
        public void SaveSettingsAsksFirstAndTheImagerKeepsThemAcrossItsRestart()
        {
            app = new App();
            app.Connect();
            app.Do(() => app.Get<ComboBox>("illumination_comboBox").SelectedIndex = 0);
            Imager.Expect("il 0");

            app.Click("save_button");
            App.Answer(app.Dialog(), "No");
            // Gives an ss frame time to arrive before checking that none came.
            Thread.Sleep(700);
            CollectionAssert.DoesNotContain(Imager.Received(), "ss");
            app.Click("save_button");
            App.Answer(app.Dialog(), "Yes");
            // The imager answers ss by writing imager.settings with illumination 0.
            Imager.Expect("ss");

            app.Dispose();
            // Restarting the imager without deleting the file makes it load those settings back.
            Imager.Stop();
            Imager.Start();
            app = new App();
            app.Connect();
            Assert.AreEqual(0, app.On(() => app.Get<ComboBox>("illumination_comboBox").SelectedIndex));
        }

        [Test]
        public void ResizingScalesControlsAndFontsFromTheirSizesAtLoad()
        {
            app = new App();
            Size before = app.On(() => app.Form.Size);
            // The button's Tag holds colon-separated numbers; index 0 is compared with width, 3
            // with top and 4 with font size.
            float[] tag = app.On(() => app.Get<Button>("scan_button").Tag.ToString().Split(':').Select(float.Parse).ToArray());

            app.Do(() => app.Form.Size = new Size(before.Width * 5 / 4, before.Height * 6 / 5));

            // Ratios from the integer sizes: 800 by 600 becomes 1000 by 720, so 1.25 and 1.2.
            float newx = (float)(before.Width * 5 / 4) / before.Width, newy = (float)(before.Height * 6 / 5) / before.Height;
            var button = app.Get<Button>("scan_button");
            Assert.AreEqual((int)(tag[0] * newx), app.On(() => button.Width));
            Assert.AreEqual((int)(tag[3] * newy), app.On(() => button.Top));
            Assert.AreEqual(tag[4] * newy, app.On(() => button.Font.Size), 0.01);
            var list = app.Get<ListView>("RxListView");
            int width = app.On(() => list.Width);
            // Columns take 7, 13, 10 and 70 percent of the list's width, the last less 15: at 1000
            // pixels 70, 130, 100 and 685.
            CollectionAssert.AreEqual(new[] { width * 7 / 100, width * 13 / 100, width * 10 / 100, width * 70 / 100 - 15 },
                app.On(() => list.Columns.Cast<ColumnHeader>().Select(c => c.Width).ToArray()));
        }
    }
}
