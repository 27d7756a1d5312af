/*
 * A connection panel that lets the user open a serial port to a scanner, either over USB CDC or
 * over a plain UART. In USB CDC mode a half-second timer polls the registry for devices whose
 * usbser entry contains a fixed ID string, and it rebuilds the port list whenever the count
 * changes. In UART mode the list is a fixed set of COM 1 to COM 32, and the user picks one of six
 * baud rates. Connect configures and opens the shared port and raises connect_to_scanner.
 * Disconnect raises disconnect_to_scanner first, then closes the port, and in CDC mode starts the
 * polling again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using Microsoft.Win32;

namespace IdentImage
{
    public partial class EmuConnection : Form
    {
        /// <summary>
        /// Serial port that this form configures, opens and closes; the form never creates it, only
        /// uses it.
        /// </summary>
        public SerialPort port;
        public delegate void apply();
        /// <summary>
        /// Raised right after the port opens and its buffers are discarded; disconnect_to_scanner
        /// is raised while the port is still open, before it closes.
        /// </summary>
        public event apply connect_to_scanner;
        public event apply disconnect_to_scanner;
        /// <summary>
        /// The order must match bps_comboBox, because connect reads the rate by the combo's
        /// selected index, so index 3 gives 57600.
        /// </summary>
        int [] supported_bps = new int[6] { 9600, 19200, 38400, 57600, 115200, 230400 };
        /// <summary>
        /// Polls for USB CDC devices while CDC mode is selected and no port is open.
        /// </summary>
        static Timer check_cdc_timer;

        public EmuConnection()
        {
            byte loop;

            InitializeComponent();

            for (loop = 0; loop < supported_bps.Length; loop++)
            {
               bps_comboBox.Items.Add(supported_bps[loop].ToString());
            }
            // Selects the first entry, so a baud-rate index always exists when connect runs.
            bps_comboBox.SelectedIndex = 0;

            CDC_pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            CDC_pictureBox.Image = IdentImage.Properties.Resources.Vcom;

            check_cdc_timer = new Timer();
            check_cdc_timer.Tick += new EventHandler(this.On_CDC_Check);
            check_cdc_timer.Interval = 500;                               /* set timer as 0.5 sec */
            check_cdc_timer.Enabled = false;

            // Setting Checked from its default false raises CheckedChanged, which runs
            // usb_cdc_selected and starts the polling.
            usb_cdc_radio.Checked = true;
        }

        /// <summary>
        /// Counts the values under the usbser Enum key whose text contains the ID string. It
        /// returns 0 when the key is missing.
        /// </summary>
        byte find_cdc()
        {
            byte port_count = 0;
            Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey hklmE;
            string name_of_reg = "SYSTEM\\CurrentControlSet\\Services\\usbser\\Enum";
            string value_of_reg = "VID_24EA&PID_0187";

            hklmE = hklm.OpenSubKey(name_of_reg);
            if (hklmE != null)
            {
                foreach (var term in hklmE.GetValueNames())
                {
                    if (hklmE.GetValue(term).ToString().IndexOf(value_of_reg) >= 0)
                    {
                        port_count ++;
                    }
                }
                hklmE.Close();
            }

            hklm.Close();
            return port_count;
        }

        /// <summary>
        /// Takes a device instance path from usbser's Enum, opens its Device Parameters key and
        /// appends the PortName found there, such as COM5, to the port list.
        /// </summary>
        void enum_portname(String usbser_key)
        {
            Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
            String PortString ="";

            PortString = "SYSTEM\\CurrentControlSet\\Enum\\"+usbser_key+"\\Device Parameters";
            Microsoft.Win32.RegistryKey hklme = hklm.OpenSubKey(PortString);
            if (hklme != null)
            {
                String Port_name = hklme.GetValue("PortName", "").ToString();

                // An empty or missing PortName adds nothing, so the list can end up shorter than
                // the count from find_cdc.
                if (Port_name.Length > 0)
                {
                    port_comboBox.Items.Add(Port_name);
                }
                hklme.Close();
            }

            hklm.Close();
        }

        /// <summary>
        /// Does the same scan as find_cdc, but for each match it calls enum_portname to append that
        /// device's port name, so the list follows registry value order.
        /// </summary>
        void get_cdc_port_name()
        {
            Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey hklmE;
            string name_of_reg = "SYSTEM\\CurrentControlSet\\Services\\usbser\\Enum";
            string value_of_reg = "VID_24EA&PID_0187";
            String PortString ="";
            hklmE = hklm.OpenSubKey(name_of_reg);
            if (hklmE != null)
            {
                foreach (var term in hklmE.GetValueNames())
                {
                    PortString = hklmE.GetValue(term).ToString();
                    if (PortString.IndexOf(value_of_reg) >= 0)
                    {
                        enum_portname (PortString);
                    }
                }
                hklmE.Close();
            }

            hklm.Close();
        }

        /// <summary>
        /// Runs every tick. The combo's item count stands in for the number of devices last seen.
        /// No devices while items are listed: clear and disable. Devices present with a different
        /// count: rebuild. Zero and zero: nothing happens.
        /// </summary>
        public void On_CDC_Check(Object myObject, EventArgs myEventArgs)
        {
            byte cur_cdc_count; //Number of CDC on record
            byte cdc_count;     //Number of CDC found via registry

            cur_cdc_count = (byte)port_comboBox.Items.Count;

            cdc_count = find_cdc();

            /* check if no CDC is connected */
            if ((cdc_count == 0) && (cur_cdc_count > 0))
            {
                /* there is no connected CDC */
                connect_button.Enabled = false;
                port_comboBox.Items.Clear();
                port_comboBox.Enabled = false;
                cur_cdc_count = cdc_count;
            }
            else
            {
                // Example: the list has 1 entry and the registry reports 2, so the list is cleared
                // and refilled. If fewer names resolve than devices were counted, the counts stay
                // unequal and the list is rebuilt on every tick.
                if ((cdc_count > 0) && (cdc_count != cur_cdc_count))
                {
                    port_comboBox.Enabled = true;
                    port_comboBox.Items.Clear();
                    get_cdc_port_name();
                    if(port_comboBox.Items.Count > 0)
                    {
                        port_comboBox.SelectedIndex = 0;
                    }                            
                    cur_cdc_count = cdc_count;
                    connect_button.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Closes the port and ignores any exception, then restores the UI. Unlike the Disconnect
        /// click, it raises no disconnect event.
        /// </summary>
        public void ClosePort()
        {
            try
            {
                port.Close();
            }
            catch (Exception)
            {
            }

            /* recover UI */
            uart_panel.Enabled = true;

            connect_button.Text = "Connect";
            // In USB CDC mode the button stays off until the restarted timer detects a scanner
            // again.
            connect_button.Enabled = (usb_cdc_radio.Checked == true) ? false : true;
            // Clears the list and restarts polling, so the next tick finds an empty list and
            // rebuilds it from the registry.
            if (usb_cdc_radio.Checked == true) usb_cdc_selected(this, EventArgs.Empty);
        }

        private void connect_button_Click(object sender, EventArgs e)
        {
            // Does nothing when no port is selected, for example in CDC mode before any device
            // appears.
            if (port_comboBox.SelectedIndex < 0) return;
            connect_button.Enabled = false;

            /* stop check CDC timer */
            if (check_cdc_timer.Enabled == true)
            {
                // Stops polling so the list is not cleared or refilled while the port is being
                // used.
                check_cdc_timer.Stop();
                check_cdc_timer.Enabled = false;
            }

            if (port.IsOpen == false)
            {
                /* config serial port */
                if (usb_cdc_radio.Checked == true)
                {
                    port.PortName = port_comboBox.Text;
                    port.BaudRate = 115200;
                    port.ReadTimeout = 5;
                    port.WriteTimeout = 1;
                }
                else
                {
                    // The list entries are "COM 1" and so on, with a space, so the name comes from
                    // the index instead: index 2 gives COM3.
                    port.PortName = "COM" + (port_comboBox.SelectedIndex + 1).ToString();
                    port.BaudRate = supported_bps[bps_comboBox.SelectedIndex];
                    // A slower baud rate gets a longer read timeout: up to 19200 gives 200 ms, up
                    // to 38400 gives 125 ms, and above that 50 ms, so 57600 gets 50.
                    if (port.BaudRate <= 19200)
                    {
                        port.ReadTimeout = 200;
                    }
                    else
                    {
                        if (port.BaudRate <= 38400)
                        {
                            port.ReadTimeout = 125;
                        }
                        else
                        {
                            port.ReadTimeout = 50;
                        }
                    }
                    port.WriteTimeout = 25;
                }

                port.Parity = Parity.None;
                port.StopBits = StopBits.One;
                port.DataBits = 8;
                port.Handshake = Handshake.None;
                port.RtsEnable = false;

                /* open port for sending command */
                try
                {
                    port.Open();
                }
                catch (Exception)
                {
                    if (usb_cdc_radio.Checked == true)
                    {
                        MessageBox.Show("Open " + port_comboBox.Text + " Failed", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    else
                    {
                        MessageBox.Show("Open COM " + (port_comboBox.SelectedIndex + 1).ToString() + " Failed", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }

                // If Open threw, the port is still closed, so the UI stays unchanged and no event
                // is raised.
                if (port.IsOpen)
                {
                    /* disable Uart configuration area */
                    uart_panel.Enabled = false;

                    port.DiscardInBuffer();
                    port.DiscardOutBuffer();

                    connect_to_scanner();

                    connect_button.Text = "Disconnect";
                }
            }
            else
            {
                /* notify disconnection from scanner */
                disconnect_to_scanner();

                /* close port for sending command */
                try
                {
                    port.Close();
                }
                catch (Exception)
                {
                }

                /* recover UI */
                uart_panel.Enabled = true;

                connect_button.Text = "Connect";
                connect_button.Enabled = (usb_cdc_radio.Checked == true) ? false : true;
            }

            /* restart check CDC timer */
            if ((port.IsOpen == false) && (usb_cdc_radio.Checked == true))
            {
                connect_button.Enabled = false;                
                // Empties the list so the first tick after restart sees a count change and
                // rebuilds it.
                port_comboBox.Items.Clear();
                if (check_cdc_timer.Enabled == false)
                {
                    check_cdc_timer.Enabled = true;
                    check_cdc_timer.Start();
                }
            }
            // This sets the final state and overrides the earlier assignments. Open port: enabled.
            // Closed in UART mode: enabled. Closed in CDC mode: disabled until polling finds a
            // device.
            connect_button.Enabled = port.IsOpen || usb_cdc_radio.Checked == false;
        }

        /// <summary>
        /// Shows the barcode hint and starts polling. The list stays empty and disabled until a
        /// tick fills it.
        /// </summary>
        private void usb_cdc_selected(object sender, EventArgs e)
        {
            cdc_bcr_panel.Show();
            if (check_cdc_timer.Enabled == false)
            {
                check_cdc_timer.Enabled = true;
                connect_button.Enabled = false;
                check_cdc_timer.Start();
            }
            port_comboBox.Items.Clear();
            port_comboBox.Enabled = false;
            bps_comboBox.Enabled = false;
        }

        private void uart_selected(object sender, EventArgs e)
        {
            cdc_bcr_panel.Hide();
            if (check_cdc_timer.Enabled == true)
            {
                check_cdc_timer.Stop();
                check_cdc_timer.Enabled = false;
            }
            port_comboBox.Items.Clear();
            // UART ports are not detected, so a fixed list of 32 entries is offered, and connect
            // maps the index back to a port number.
            for (byte loop = 1; loop <= 32; loop++)
            {
                port_comboBox.Items.Add("COM " + loop.ToString());
            }
            port_comboBox.SelectedIndex = 0;
            port_comboBox.Enabled = true;
            bps_comboBox.Enabled = true;
            connect_button.Enabled = true;
        }
    }
}
