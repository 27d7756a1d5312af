/*
 * Seeds settings under the current user's IdentImage registry key, then starts App and checks that
 * the window title carries a three-part version number and that the stored options show up in the
 * form's controls.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

namespace IdentImage.Tests
{
    public class StartTests : WithImager
    {
        [Test]
        public void OpensTitledFromTheAssemblyWithTheRememberedSettings()
        {
            // The values are written and the key closed before App is constructed, so startup
            // finds them.
            using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\IdentImage"))
            {
                key.SetValue("Enable", 1);
                key.SetValue("TxCoords", 1);
                key.SetValue("Repeat", 1);
                key.SetValue("Path", Environment.CurrentDirectory);
            }

            app = new App();

            StringAssert.IsMatch(@"^IdentImage V\d+\.\d+\.\d+$", app.On(() => app.Form.Text));
            Assert.IsTrue(app.On(() => app.Get<CheckBox>("save_image_checkBox").Checked));
            Assert.IsTrue(app.On(() => app.Get<CheckBox>("txcoords_checkBox").Checked));
            Assert.IsTrue(app.On(() => app.Get<CheckBox>("repeat_scan_checkBox").Checked));
            Assert.AreEqual(Environment.CurrentDirectory, app.Text("image_saving_path"));
            // No connection type was stored, so this checks the USB CDC radio button chosen at
            // start.
            Assert.IsTrue(app.On(() => app.Get<RadioButton>("usb_cdc_radio").Checked));
        }
    }
}
