/*
 * Checks how the program finds, connects to and lets go of the imager process over a pty pair.
 * Tests drive an App from the test thread, read controls through On and read the frames the imager
 * printed through Received or Expect; WithImager gives each test a fresh imager.
 */
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace IdentImage.Tests
{
    public class ConnectionTests : WithImager
    {
        /// <summary>Restarts the stand-in with these saved settings and connects to it.</summary>
        void ConnectToImagerSaved(string settings)
        {
            // The imager reads imager.settings only when it starts, so it is stopped before the
            // file is written and started again after.
            Imager.Stop();
            File.WriteAllText("imager.settings", settings);
            Imager.Start();
            app = new App();
            app.Connect();
        }

        [Test]
        public void UsbCdcListsTheImagerWhilePluggedIn()
        {
            app = new App();
            // The imager registers itself as USB CDC port COM1 while running; the window is
            // expected to show it within 1.5 seconds.
            app.Until(() => app.Get<ComboBox>("port_comboBox").Text == "COM1" && app.Enabled("connect_button"), "COM1 is listed", 1500);

            // Stopping it sends SIGTERM, whose handler removes those registry entries, so the list
            // is expected to empty and Connect to disable.
            Imager.Stop();
            app.Until(() => app.Get<ComboBox>("port_comboBox").Items.Count == 0 && !app.Enabled("connect_button"), "COM1 leaves the list", 1500);
        }

        [Test]
        public void PullingTheImagerOutWhileConnectedDisconnectsAndItReconnectsOncePluggedBackIn()
        {
            app = new App();
            app.Connect();

            Imager.Stop();
            app.Until(() => app.Text("connect_button") == "Connect" && !app.Enabled("connect_button") && !app.Enabled("scan_panel"), "the program sees it go");

            // Start relinks the pty pair and registers COM1 again, and Connect waits for the
            // button to enable before clicking.
            Imager.Start();
            app.Connect();
        }

        [Test]
        public void ConnectingOverUsbCdcShowsTheImagersVersionAndSettings()
        {
            // Fields in order: xs xe ys ye, fixed exposure flag, exposure, gain, illumination,
            // aiming; the assertions below read each back.
            ConnectToImagerSaved("10 90 20 80 1 700 100 3 2");

            // The first six frames of the connection, in the order they must arrive.
            CollectionAssert.AreEqual(new[] { "ao", "ie", "fv", "cd", "gc", "gr" }, Imager.Received().GetRange(0, 6));
            Assert.AreEqual("FW Version : Stand-in 1.00", app.Text("fw_version_label"));
            Assert.AreEqual(3, app.On(() => app.Get<ComboBox>("illumination_comboBox").SelectedIndex));
            Assert.AreEqual(2, app.On(() => app.Get<ComboBox>("aiming_comboBox").SelectedIndex));
            // Checked follows the saved fixed exposure flag 1, and the bars carry its exposure 700
            // and gain 100.
            Assert.IsTrue(app.On(() => app.Get<CheckBox>("autoExp_checkBox").Checked));
            Assert.AreEqual(700, app.On(() => app.Get<HScrollBar>("exp_value_bar").Value));
            Assert.AreEqual(100, app.On(() => app.Get<HScrollBar>("gain_value_bar").Value));
            Assert.IsTrue(app.Enabled("exp_value_bar"));
            CollectionAssert.AreEqual(new[] { 10m, 90m, 20m, 80m }, app.Roi());
            Assert.IsTrue(app.Enabled("control_panel"));
        }

        [Test]
        public void AnRoiReplyOutsideZeroToHundredLeavesTheBoxesAsTheyWere()
        {
            // xe 120 is out of range, so the boxes are expected to keep their defaults 0 100 0
            // 100.
            ConnectToImagerSaved("10 120 20 80 0 0 0 2 1");

            CollectionAssert.AreEqual(new[] { 0m, 100m, 0m, 100m }, app.Roi());
        }

        [Test]
        public void ConnectsOverUart()
        {
            app = new App();
            app.Do(() => app.Get<RadioButton>("uart_radio").Checked = true);
            app.Do(() => app.Get<ComboBox>("bps_comboBox").SelectedIndex = 2);

            app.Connect();

            Assert.AreEqual("FW Version : Stand-in 1.00", app.Text("fw_version_label"));
            Assert.IsFalse(app.Enabled("uart_panel"));
        }

        [Test]
        public void DisconnectTellsTheImagerAndClosesThePort()
        {
            app = new App();
            app.Connect();

            app.Click("connect_button");

            app.Until(() => app.Text("connect_button") == "Connect" && !app.Enabled("scan_panel") && !app.Enabled("control_panel"), "the panels disable");
            // Disconnecting is expected to send id, DisableImageTx.
            Imager.Expect("id");
            Assert.AreEqual(PictureBoxSizeMode.CenterImage, app.On(() => app.Get<PictureBox>("image_view_wnd").SizeMode));
            Assert.AreEqual(240, app.On(() => app.Get<PictureBox>("image_view_wnd").Image.Width));
        }

        [Test]
        public void ClosingTheWindowWhileConnectedDisconnects()
        {
            app = new App();
            app.Connect();

            app.Dispose();

            Imager.Expect("id");
            app = new App();
            app.Connect();
        }

        [Test]
        public void OpeningAPortWithNothingBehindItSaysSoAndKeepsThePanelUsable()
        {
            app = new App();
            app.Do(() => app.Get<RadioButton>("uart_radio").Checked = true);
            app.Do(() => app.Get<ComboBox>("port_comboBox").SelectedIndex = 1);

            app.Click("connect_button");

            // Waits for the message box, whose text is read by reflection.
            Form box = app.Dialog();
            Assert.AreEqual("Open COM 2 Failed", App.Message(box));
            App.Answer(box, "OK");
            app.Until(() => app.Enabled("connect_button") && app.Enabled("uart_panel") && app.Text("connect_button") == "Connect", "the panel is usable");
            Assert.IsFalse(app.Enabled("scan_panel"));
        }
    }
}
