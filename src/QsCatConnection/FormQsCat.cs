/*
 * Links the radios that OmniRig controls with a UDP command server on the loopback address,
 * keeping mode and frequency in step in one or both directions as the Master and Slave checkboxes
 * choose. In the Master direction, a Windows Forms timer sends "?status" and ParseUdpResponse
 * writes any difference to the selected rig and VFO. In the Slave direction, OmniRig's
 * ParamsChange events and updateQS1RSlave send ">fhz" and ">modestr" commands, and each command
 * waits for one reply. Both directions share the per-rig m_rig fields, which hold the last known
 * state so that only changed values are written. The constructor needs OmniRig before it probes
 * the server, and the menu handlers keep the rig and VFO choices in the application settings.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using OmniRig;
using System.Threading;
using System.Net;
using System.Net.Sockets;


namespace QsCatConnection
{
    public partial class FormQsCat : Form
    {
        /// <summary>
        /// Version string shown only in the About box.
        /// </summary>
        private const string m_version = "1.0.0.5";

        private const int SERV_PORT = 43072;         // UDP port where SDRMAX V is listening for connections
        /// <summary>
        /// Port of the endpoint passed by reference to every Receive. Receive replaces ep with the
        /// address that sent the datagram, so after the first reply ep holds the server's endpoint
        /// rather than this one.
        /// </summary>
        private const int EP_PORT = 43085;              
        /// <summary>
        /// The OmniRig COM object. Its two rig objects are read once in InitializeOmnirig and kept
        /// in rig1 and rig2 for the life of the form.
        /// </summary>
        OmniRigX omnirig;
        RigX rig1;
        RigX rig2;
        /// <summary>
        /// Last mode, frequency in Hz and offset known for rig 1. They are written when commands go
        /// to the server and when a status reply arrives. ParseUdpResponse compares each reply with
        /// them, so unchanged values are not written to the rig again. Every outgoing frequency
        /// update sets the offset to 0.
        /// </summary>
        private string m_rig1_mode = "";
        private double m_rig1_freq = 0;
        private double m_rig1_offset = 0;
        /// <summary>
        /// Same record for rig 2. After each valid reply, ParseUdpResponse sets both records to the
        /// same values.
        /// </summary>
        private string m_rig2_mode = "";
        private double m_rig2_freq = 0;
        private double m_rig2_offset = 0;
        /// <summary>
        /// One UDP client serves the version probe, the status poll and the outgoing commands. Each
        /// exchange is one Send followed by one blocking Receive, so replies are matched to
        /// requests only by their order.
        /// </summary>
        private System.Net.Sockets.UdpClient udp;
        private IPEndPoint ep = new IPEndPoint(IPAddress.Loopback, EP_PORT);
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so each poll, including a Receive
        /// that can wait up to 500 ms, runs there.
        /// </summary>
        private System.Windows.Forms.Timer udp_comms_timer = new System.Windows.Forms.Timer();

        public FormQsCat()
        {
            // Must run first, because the steps below write to the labels and read
            // numericUpDownPolling.
            InitializeComponent();
            // No message loop runs yet, so Application.Exit would not stop the start: without
            // OmniRig the process ends here.
            if( !InitializeOmnirig() )
            {
                Thread.Sleep(500);
                Environment.Exit(1);
            }
            // A failed probe does not stop startup. InitializeServerComms leaves Connect enabled
            // so the user can retry later.
            InitializeServerComms();
        }

        /// <summary>
        /// Creates the OmniRig object, takes its two rigs and attaches the form's handlers to its
        /// events. Returns false when OmniRig cannot be created.
        /// </summary>
        private bool InitializeOmnirig()
        {
            try
            {
                // Creating OmniRigX throws when the OmniRig COM server cannot be created, and the
                // catch turns that into a false return.
                omnirig = new OmniRigX();
                rig1 = omnirig.Rig1;
                rig2 = omnirig.Rig2;
                // The handlers are attached only after both rig references are set, because every
                // handler reads rig1 or rig2.
                omnirig.ParamsChange += new IOmniRigXEvents_ParamsChangeEventHandler(omnirig_ParamsChange);
                omnirig.StatusChange += new IOmniRigXEvents_StatusChangeEventHandler(omnirig_StatusChange);
                omnirig.RigTypeChange += new IOmniRigXEvents_RigTypeChangeEventHandler(omnirig_RigTypeChange);
            }
            catch (Exception)
            {
                return false;
            }
            labelOmnirigConnected.Text = "OmniRig is running.";
            labelOmnirigConnected.ForeColor = Color.Blue;
            // The labels are filled once here, because the events only report later changes.
            updateRigTypes();
            updateRigStatus();
            return true;
        }

        /// <summary>
        /// Probes the server with "?version" and shows its reply. Returns false with the Connect
        /// button enabled when no reply arrives within the timeout. On success it disables the
        /// button and starts polling at the interval from the polling control, which allows 50 to
        /// 5000 ms. Each call closes the previous UdpClient and creates a new one.
        /// </summary>
        private bool InitializeServerComms()
        {
            // The labels are set to the failure state first, so any exception below leaves them
            // showing it.
            labelServerConnected.Text = "SDRMAX V not running.";
            labelServerConnected.ForeColor = Color.Red;

            try
            {
                // Closing the previous client before making a new one releases its socket when
                // Connect or a checkbox change calls this method again.
                if (udp != null) udp.Close();
                // This constructor connects the client to the loopback server port, so each later
                // Send without an endpoint goes there.
                udp = new System.Net.Sockets.UdpClient("127.0.0.1", SERV_PORT);
                udp.DontFragment = true;
                // Every later Receive on this client throws after 500 ms without a datagram. The
                // callers' catch blocks rely on that to notice a lost server.
                udp.Client.ReceiveTimeout = 500;
                // Each request is ASCII text that ends in a newline. The queries used here start
                // with '?' and the set commands with '>'.
                byte[] data = System.Text.Encoding.ASCII.GetBytes("?version\n");
                udp.Send(data, data.Length);
                byte[] rsp = udp.Receive(ref ep);

                // The reply bytes are shown as received, appended to the label.
                labelServerConnected.Text = "SDRMAX V is running,  " + System.Text.Encoding.ASCII.GetString(rsp);
                labelServerConnected.ForeColor = Color.Blue;
            }
            catch (Exception)
            {
                buttonConnect.Enabled = true;
                return false;
            }
            buttonConnect.Enabled = false;

            // Removing the handler before adding it keeps exactly one subscription when this
            // method runs more than once. Removing a handler that was never added does nothing.
            udp_comms_timer.Tick -= new EventHandler(udp_comms_timer_Tick);
            udp_comms_timer.Tick +=new EventHandler(udp_comms_timer_Tick);
            // Value is a decimal that the control limits to 50–5000, so the conversion always fits
            // an int.
            udp_comms_timer.Interval = Convert.ToInt32(numericUpDownPolling.Value);
            udp_comms_timer.Start();

            return true;
        }

        /// <summary>
        /// Pushes the selected rig's current frequency and mode to the server once, so the server
        /// matches the rig without waiting for the next rig change. Rig 1 is used when UseRig1 is
        /// set, otherwise rig 2 when UseRig2 is set, otherwise nothing happens. If the chosen VFO's
        /// frequency cannot be read or reads 0 Hz, the method returns and sends nothing. Example:
        /// rig 1 on VFOA at 7074000 Hz in PM_SSB_L builds "&gt;fhz 7074000,&gt;modestr LSB,".
        /// </summary>
        private void updateQS1RSlave()
        {
            string data = "";
            // This initial value is always replaced by the rig's mode in whichever branch
            // continues past the rig check.
            RigParamX mode = RigParamX.PM_AM;
            int freq1 = 0;
            int freq2 = 0;

            if (Properties.Settings.Default.UseRig1)
            {
                if (Properties.Settings.Default.UseVFOA)        // Use VFOA
                {
                    // Falls back to the generic Freq when the rig cannot report VFOA on its own.
                    // If neither can be read, the method returns.
                    if (rig1.IsParamReadable(RigParamX.PM_FREQA))
                        freq1 = rig1.FreqA;
                    else if (rig1.IsParamReadable(RigParamX.PM_FREQ))
                        freq1 = rig1.Freq;
                    else
                        return;

                    m_rig1_freq = freq1;
                    if (m_rig1_freq == 0) return;                                   // Do not update if 0 Hz frequency

                    m_rig1_offset = 0;
                    // The frequency goes out as a whole number of Hz, and the trailing comma
                    // separates it from the mode command added below.
                    data = ">fhz " + freq1.ToString() + ",";
                }
                else if (Properties.Settings.Default.UseVFOB)                       // Use VFOB
                {
                    if (rig1.IsParamReadable(RigParamX.PM_FREQB))
                        freq2 = rig1.FreqB;
                    else if (rig1.IsParamReadable(RigParamX.PM_FREQ))
                        freq2 = rig1.Freq;
                    else
                        return;

                    m_rig1_freq = freq2;
                    if (m_rig1_freq == 0) return;                                   // Do not update if 0 Hz frequency

                    m_rig1_offset = 0;
                    data = ">fhz " + freq2.ToString() + ",";
                }
                // The mode is read even when neither VFO setting is on, and then data holds only
                // the mode command.
                mode = rig1.Mode;
                m_rig1_mode = modeParamToModeString(mode);
            }
            else if (Properties.Settings.Default.UseRig2)
            {
                if (Properties.Settings.Default.UseVFOA)        // Use VFOA
                {
                    if (rig2.IsParamReadable(RigParamX.PM_FREQA))
                        freq1 = rig2.FreqA;
                    else if (rig2.IsParamReadable(RigParamX.PM_FREQ))
                        freq1 = rig2.Freq;
                    else
                        return;

                    m_rig2_freq = freq1;
                    if (m_rig2_freq == 0) return;

                    m_rig2_offset = 0;
                    data = ">fhz " + freq1.ToString() + ",";
                }
                else if (Properties.Settings.Default.UseVFOB)
                {
                    if (rig2.IsParamReadable(RigParamX.PM_FREQB))
                        freq2 = rig2.FreqB;
                    else if (rig2.IsParamReadable(RigParamX.PM_FREQ))
                        freq2 = rig2.Freq;
                    else
                        return;

                    m_rig2_freq = freq2;
                    if (m_rig2_freq == 0) return;

                    m_rig2_offset = 0;
                    data = ">fhz " + freq2.ToString() + ",";
                }
                mode = rig2.Mode;
                m_rig2_mode = modeParamToModeString(mode);
            }
            else
                return;
            
            // Lower and upper sideband variants of CW and DIG share one name. A mode outside these
            // cases adds no command, and if data is then still empty nothing is sent.
            switch (mode)
            {
                case RigParamX.PM_AM:
                    data += ">modestr AM,";
                    break;
                case RigParamX.PM_CW_L:
                case RigParamX.PM_CW_U:
                    data += ">modestr CW,";
                    break;
                case RigParamX.PM_DIG_L:
                case RigParamX.PM_DIG_U:
                    data += ">modestr DIG,";
                    break;
                case RigParamX.PM_SSB_L:
                    data += ">modestr LSB,";
                    break;
                case RigParamX.PM_SSB_U:
                    data += ">modestr USB,";
                    break;
                case RigParamX.PM_FM:
                    data += ">modestr FMN,";
                    break;
            }

            // data is a list of commands, each ending in a comma, so the split yields a trailing
            // empty entry that is skipped. Each command goes out as one newline-terminated ASCII
            // datagram and waits for one reply. No reply within 500 ms makes Receive throw; the
            // remaining commands are then dropped and the label tells that the server was lost.
            if (data != "")
            {
                string[] cmds = data.Split(',');
                try
                {
                    foreach (string cmd in cmds)
                    {
                        if (cmd != "")
                        {
                            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(cmd + "\n");
                            udp.Send(bytes, bytes.Length);
                            // The reply's content is discarded, and only its arrival within the
                            // timeout matters.
                            udp.Receive(ref ep);
                        }
                    }
                }
                catch (Exception)
                {
                    // The label changes but the client is kept, so the next send tries again on
                    // the same socket.
                    labelServerConnected.Text = "SDRMAX V server comms lost!";
                }
            }
        }

        /// <summary>
        /// Called by OmniRig with the rig number and a bit mask of the parameters that changed. It
        /// forwards changes only when Slave is checked, alone or together with Master. It acts only
        /// for the rig chosen in the settings, and only while that rig is online. Mode flags are
        /// tested before frequency flags, so a combined change sends the mode command before
        /// "&gt;fhz".
        /// </summary>
        private void omnirig_ParamsChange(int RigNumber, int Params)
        {
            if (checkBoxMaster.Checked && !checkBoxSlave.Checked )
                return;                                                 // We do nothing if this radio is the Master

            if (!checkBoxMaster.Checked && !checkBoxSlave.Checked )
                return;                                                 // Same here - nothing to do if we're not the Master or Slave

            string data = "";
            int freq1 = 0;
            int freq2 = 0;

            if (RigNumber == 1 && Properties.Settings.Default.UseRig1)       // Operate QS1R at RX1 radio change
            {
                if (rig1.Status == RigStatusX.ST_ONLINE)
                {

                    // The mode flags are tested in turn. Every test after AM replaces data instead
                    // of appending to it, so when several mode bits are set, the last match
                    // decides the single mode command.
                    if ((Params & (int)RigParamX.PM_AM) == (int)RigParamX.PM_AM)    // SAM
                    {
                        m_rig1_mode = "AM";
                        data += ">modestr AM,";
                    }
                    if ((Params & (int)RigParamX.PM_CW_L) == (int)RigParamX.PM_CW_L)    //CW-L
                    {
                        m_rig1_mode = "CW";
                        data = ">modestr CW,";
                    }
                    if ((Params & (int)RigParamX.PM_CW_U) == (int)RigParamX.PM_CW_U)  //CW-U
                    {
                        m_rig1_mode = "CW";
                        data = ">modestr CW,";
                    }
                    if ((Params & (int)RigParamX.PM_DIG_L) == (int)RigParamX.PM_DIG_L)  // DIG-L
                    {
                        m_rig1_mode = "DIG";
                        data = ">modestr DIG,";
                    }
                    if ((Params & (int)RigParamX.PM_DIG_U) == (int)RigParamX.PM_DIG_U)  // DIG-U
                    {
                        m_rig1_mode = "DIG";
                        data = ">modestr DIG,";
                    }
                    if ((Params & (int)RigParamX.PM_SSB_L) == (int)RigParamX.PM_SSB_L)   // LSB
                    {
                        m_rig1_mode = "LSB";
                        data = ">modestr LSB,";
                    }
                    if ((Params & (int)RigParamX.PM_SSB_U) == (int)RigParamX.PM_SSB_U)    // USB
                    {
                        m_rig1_mode = "USB";
                        data = ">modestr USB,";
                    }
                    if ((Params & (int)RigParamX.PM_FM) == (int)RigParamX.PM_FM)    // FM
                    {
                        m_rig1_mode = "FMN";
                        data = ">modestr FMN,";
                    }
                    // PM_FREQ is tested before the per-VFO flags in an else-if chain, so at most
                    // one frequency command is added. With PM_FREQ set, the generic Freq is sent
                    // for either VFO setting.
                    if ((Params & (int)RigParamX.PM_FREQ) == (int)RigParamX.PM_FREQ)
                    {
                        // Generic frequency in RX1, sent for either VFO
                        if (Properties.Settings.Default.UseVFOA || Properties.Settings.Default.UseVFOB)
                        {
                            if (rig1.IsParamReadable(RigParamX.PM_FREQ))
                                freq1 = rig1.Freq;
                            else
                                return;

                            m_rig1_freq = freq1;
                            // A zero frequency returns before anything is sent. An unreadable
                            // frequency also returns. Either way, any mode command already built
                            // for this event is dropped too.
                            if (m_rig1_freq == 0) return;                            // Do not update if 0 Hz frequency

                            m_rig1_offset = 0;
                            data += ">fhz " + freq1.ToString() + ",";
                        }
                    }
                    else if ((Params & (int)RigParamX.PM_FREQA) == (int)RigParamX.PM_FREQA)
                    {
                        // Frequency in RX1 VFOA
                        if (Properties.Settings.Default.UseVFOA)
                        {
                            if (rig1.IsParamReadable(RigParamX.PM_FREQA))
                                freq1 = rig1.FreqA;
                            else if (rig1.IsParamReadable(RigParamX.PM_FREQ))
                                freq1 = rig1.Freq;
                            else
                                return;

                            m_rig1_freq = freq1;
                            if (m_rig1_freq == 0) return;

                            m_rig1_offset = 0;
                            data += ">fhz " + freq1.ToString() + ",";
                        }
                    }
                    else if ((Params & (int)RigParamX.PM_FREQB) == (int)RigParamX.PM_FREQB)
                    {
                        // Frequency in RX1 VFOB
                        if (Properties.Settings.Default.UseVFOB)
                        { 
                            if (rig1.IsParamReadable(RigParamX.PM_FREQB))
                                freq2 = rig1.FreqB;
                            else if (rig1.IsParamReadable(RigParamX.PM_FREQ))
                                freq2 = rig1.Freq;
                            else
                                return;

                            m_rig1_freq = freq2;
                            if (m_rig1_freq == 0) return;

                            m_rig1_offset = 0;
                            data += ">fhz " + freq2.ToString() + ",";
                        }
                    }
                    // Example: PM_SSB_U together with PM_FREQA, with UseVFOA on and FreqA at
                    // 14074000, gives ">modestr USB,>fhz 14074000,". It is sent as two datagrams
                    // in that order, and each one waits for its reply.
                    if (data != "")
                    {
                        string[] cmds = data.Split(',');
                        try
                        {
                            foreach (string cmd in cmds)
                            {
                                if (cmd != "")
                                {
                                    byte[] bytes = System.Text.Encoding.ASCII.GetBytes(cmd + "\n");
                                    udp.Send(bytes, bytes.Length);
                                    // The reply is read only to keep requests and replies paired,
                                    // and its text is ignored.
                                    udp.Receive(ref ep);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            labelServerConnected.Text = "SDRMAX V server comms lost!";
                        }
                    }
                }
            }
            else if (RigNumber == 2 && Properties.Settings.Default.UseRig2)                                 // Operate QS1R from RX2
            {
                // Same steps as the rig 1 branch, using rig2 and the m_rig2 record.
                if (rig2.Status == RigStatusX.ST_ONLINE)
                {

                    if ((Params & (int)RigParamX.PM_AM) == (int)RigParamX.PM_AM)    // SAM
                    {
                        m_rig2_mode = "AM";
                        data += ">modestr AM,";
                    }
                    if ((Params & (int)RigParamX.PM_CW_L) == (int)RigParamX.PM_CW_L)    //CW-L
                    {
                        m_rig2_mode = "CW";
                        data = ">modestr CW,";
                    }
                    if ((Params & (int)RigParamX.PM_CW_U) == (int)RigParamX.PM_CW_U)  //CW-U
                    {
                        m_rig2_mode = "CW";
                        data = ">modestr CW,";
                    }
                    if ((Params & (int)RigParamX.PM_DIG_L) == (int)RigParamX.PM_DIG_L)  // DIG-L
                    {
                        m_rig2_mode = "DIG";
                        data = ">modestr DIG,";
                    }
                    if ((Params & (int)RigParamX.PM_DIG_U) == (int)RigParamX.PM_DIG_U)  // DIG-U
                    {
                        m_rig2_mode = "DIG";
                        data = ">modestr DIG,";
                    }
                    if ((Params & (int)RigParamX.PM_SSB_L) == (int)RigParamX.PM_SSB_L)   // LSB
                    {
                        m_rig2_mode = "LSB";
                        data = ">modestr LSB,";
                    }
                    if ((Params & (int)RigParamX.PM_SSB_U) == (int)RigParamX.PM_SSB_U)    // USB
                    {
                        m_rig2_mode = "USB";
                        data = ">modestr USB,";
                    }
                    if ((Params & (int)RigParamX.PM_FM) == (int)RigParamX.PM_FM)    // FM
                    {
                        m_rig2_mode = "FMN";
                        data = ">modestr FMN,";
                    }
                    if ((Params & (int)RigParamX.PM_FREQ) == (int)RigParamX.PM_FREQ)
                    {
                        // Generic frequency in RX2, sent for either VFO
                        if (Properties.Settings.Default.UseVFOA || Properties.Settings.Default.UseVFOB)
                        {
                            if (rig2.IsParamReadable(RigParamX.PM_FREQ))
                                freq1 = rig2.Freq;
                            else
                                return;

                            m_rig2_freq = freq1;
                            if (m_rig2_freq == 0) return;                            // Do not update if 0 Hz frequency

                            m_rig2_offset = 0;
                            data += ">fhz " + freq1.ToString() + ",";
                        }
                    }
                    else if ((Params & (int)RigParamX.PM_FREQA) == (int)RigParamX.PM_FREQA)
                    {
                        // Frequency in RX2 VFOA
                        if (Properties.Settings.Default.UseVFOA)
                        {
                            if (rig2.IsParamReadable(RigParamX.PM_FREQA))
                                freq1 = rig2.FreqA;
                            else if (rig2.IsParamReadable(RigParamX.PM_FREQ))
                                freq1 = rig2.Freq;
                            else
                                return;

                            m_rig2_freq = freq1;
                            if (m_rig2_freq == 0) return;

                            m_rig2_offset = 0;
                            data += ">fhz " + freq1.ToString() + ",";
                        }
                    }
                    else if ((Params & (int)RigParamX.PM_FREQB) == (int)RigParamX.PM_FREQB)
                    {
                        // Frequency in RX2 VFOB
                        if (Properties.Settings.Default.UseVFOB)
                        {
                            if (rig2.IsParamReadable(RigParamX.PM_FREQB))
                                freq2 = rig2.FreqB;
                            else if (rig2.IsParamReadable(RigParamX.PM_FREQ))
                                freq2 = rig2.Freq;
                            else
                                return;

                            m_rig2_freq = freq2;
                            if (m_rig2_freq == 0) return;

                            m_rig2_offset = 0;
                            data += ">fhz " + freq2.ToString() + ",";
                        }
                    }
                    if (data != "")
                    {
                        string[] cmds = data.Split(',');
                        try
                        {
                            foreach (string cmd in cmds)
                            {
                                if (cmd != "")
                                {
                                    byte[] bytes = System.Text.Encoding.ASCII.GetBytes(cmd + "\n");
                                    udp.Send(bytes, bytes.Length);
                                    udp.Receive(ref ep);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            labelServerConnected.Text = "SDRMAX V server comms lost!";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both status labels are refreshed whichever rig reported, so RigNumber is not used.
        /// </summary>
        private void omnirig_StatusChange(int RigNumber)
        {
            updateRigStatus();
        }

        private void omnirig_RigTypeChange(int RigNumber)
        {
            updateRigTypes();
        }

        /// <summary>
        /// Each label is checked on its own. When called off the control's thread, Invoke runs the
        /// update on the thread that owns the control and waits until it finishes.
        /// </summary>
        private void updateRigTypes()
        {
            if (labelRig1.InvokeRequired)
                labelRig1.Invoke((MethodInvoker)delegate { updateRig1Type(); });
            else
                updateRig1Type();

            if (labelRig2.InvokeRequired)
                labelRig2.Invoke((MethodInvoker)delegate { updateRig2Type(); });
            else
                updateRig2Type();
        }

        private void updateRig1Type()
        {
            // Replaces the "NONE" text set in the designer with the type that OmniRig reports.
            labelRig1.Text = rig1.RigType;
        }

        private void updateRig2Type()
        {
            labelRig2.Text = rig2.RigType;
        }

        /// <summary>
        /// Uses the same thread check as updateRigTypes, one label at a time.
        /// </summary>
        private void updateRigStatus()
        {
            if (labelRig1Status.InvokeRequired)
                labelRig1Status.Invoke((MethodInvoker)delegate { updateRig1Status(); });
            else
                updateRig1Status();

            if (labelRig2Status.InvokeRequired)
                labelRig2Status.Invoke((MethodInvoker)delegate { updateRig2Status(); });
            else
                updateRig2Status();
        }

        private void updateRig1Status()
        {
            labelRig1Status.Text = rig1.StatusStr;
            // The label turns blue only when the status text contains "on-line" in any letter
            // case. Any other text shows in black.
            if (rig1.StatusStr.ToLower().Contains("on-line"))
                labelRig1Status.ForeColor = Color.Blue;
            else
                labelRig1Status.ForeColor = Color.Black;
        }

        private void updateRig2Status()
        {
            labelRig2Status.Text = rig2.StatusStr;
            if (rig2.StatusStr.ToLower().Contains("on-line"))
                labelRig2Status.ForeColor = Color.Blue;
            else
                labelRig2Status.ForeColor = Color.Black;
        }

        private void FormQsCat_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Also stores the checkbox and polling values, because their data bindings copy each
            // change into the settings.
            Properties.Settings.Default.Save();

            omnirig = null;                 // Release omnirig interface on close
            System.GC.Collect();            // Force a garbage collection in case OmniRig doesn't go away properly
        }

        private void buttonConfigure_Click(object sender, EventArgs e)
        {
            // Setting DialogVisible asks OmniRig to show its own rig setup dialog.
            omnirig.DialogVisible = true;

        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            // A retry. On success the Connect button is disabled again and polling starts.
            InitializeServerComms();
        }

        /// <summary>
        /// Polls the server once with "?status" when Master is checked. The timer is stopped first
        /// so ticks cannot pile up while Receive waits, and it is restarted only after a reply has
        /// been parsed. With Slave alone, or with neither box checked, it returns and the timer
        /// stays stopped. On any failure, including a parse error, it shows the exception, marks
        /// the server lost and stays stopped until Connect or a checkbox change starts it again.
        /// </summary>
        private void udp_comms_timer_Tick(object sender, EventArgs e)
        {
            udp_comms_timer.Stop();

            if (!checkBoxMaster.Checked && checkBoxSlave.Checked)
                return;                                                 // We do nothing if we are the Slave

            if (!checkBoxMaster.Checked && !checkBoxSlave.Checked)
                return;                                                 // Same here - nothing to do if we're not the Master or Slave

            try
            {
                byte[] data = System.Text.Encoding.ASCII.GetBytes("?status\n");
                udp.Send(data, data.Length);
                byte[] rsp = udp.Receive(ref ep);
                // Parsing runs inside the try, so a number that cannot be converted ends polling
                // through the catch below.
                ParseUdpResponse(System.Text.Encoding.ASCII.GetString(rsp));
            }
            catch (Exception err)
            {
                MessageBox.Show("An exception occured: " + err.Message);
                labelServerConnected.Text = "SDRMAX V server comms lost!";
                return;
            }

            udp_comms_timer.Start();
        }

        /// <summary>
        /// Applies a server status reply to the selected rig. Surrounding whitespace and letter
        /// case are ignored. The reply must start with "status=", end in ";" and hold exactly three
        /// comma-separated parts: mode, frequency and offset. Any other reply is ignored, and both
        /// records stay as they were.
        /// </summary>
        private void ParseUdpResponse(string response)
        {
            response = response.Trim().ToLower();
            if (response.StartsWith("status=") && response.EndsWith(";"))
            {
                // Replace removes every occurrence of the prefix and of the semicolon, not only
                // the outer ones.
                string contents = response.Replace("status=", "").Replace(";", "");

                string[] parts = contents.Split(',');
                string mode = "";
                double freq = 0;
                double offset = 0;

                // Example: " STATUS=usb,14074000,1500; " becomes mode "USB", freq 14074000 and
                // offset 1500.
                if( parts.Length == 3)
                {
                    mode = parts[0].ToUpper();
                    freq = Convert.ToDouble(parts[1]);
                    offset = Convert.ToDouble(parts[2]);

                    // The rig is touched only when something differs from its record, when it is
                    // online and when it is the rig chosen in the settings.
                    if ( !mode.Equals( m_rig1_mode) || freq != m_rig1_freq || offset != m_rig1_offset)
                    {
                        if (rig1.Status == RigStatusX.ST_ONLINE && Properties.Settings.Default.UseRig1)
                        {
                            if (!mode.Equals(m_rig1_mode))
                            {
                                // The name was uppercased when the reply was split. SAM and FMW
                                // map to AM and FM, CW and DIG set the upper-sideband variants,
                                // and unknown names fall back to USB.
                                switch (mode)
                                {
                                    case "AM":
                                    case "SAM":
                                        rig1.Mode = RigParamX.PM_AM;
                                        break;
                                    case "FMN":
                                    case "FMW":
                                        rig1.Mode = RigParamX.PM_FM;
                                        break;
                                    case "USB":
                                        rig1.Mode = RigParamX.PM_SSB_U;
                                        break;
                                    case "LSB":
                                        rig1.Mode = RigParamX.PM_SSB_L;
                                        break;
                                    case "CW":
                                        rig1.Mode = RigParamX.PM_CW_U;
                                        break;
                                    case "DIG":
                                        rig1.Mode = RigParamX.PM_DIG_U;
                                        break;
                                    default:
                                        rig1.Mode = RigParamX.PM_SSB_U;
                                        break;
                                }
                            }
                            // With SendQS1ROffset on, the VFO is set to freq plus offset, cast to
                            // int, so 14074000 and 1500 give 14075500, and a change in either
                            // value causes a write. With it off, only a change of freq writes, and
                            // an offset-only change does nothing. The chosen VFO is written if it
                            // is writeable, otherwise the generic Freq. If neither is writeable,
                            // the rig is left unchanged.
                            if (freq != m_rig1_freq || offset != m_rig1_offset)
                            {
                                if (Properties.Settings.Default.SendQS1ROffset)
                                {
                                    if( Properties.Settings.Default.UseVFOA )
                                    {
                                        if (rig1.IsParamWriteable(RigParamX.PM_FREQA))
                                            rig1.FreqA = (int)(freq + offset);
                                        else if (rig1.IsParamWriteable(RigParamX.PM_FREQ))
                                            rig1.Freq = (int)(freq + offset);
                                    }
                                    else if (Properties.Settings.Default.UseVFOB)
                                    {
                                        if (rig1.IsParamWriteable(RigParamX.PM_FREQB))
                                            rig1.FreqB = (int)(freq + offset);
                                        else if (rig1.IsParamWriteable(RigParamX.PM_FREQ))
                                            rig1.Freq = (int)(freq + offset);
                                    }
                                }
                                else if( freq != m_rig1_freq )
                                {
                                    if (Properties.Settings.Default.UseVFOA)
                                    {
                                        if (rig1.IsParamWriteable(RigParamX.PM_FREQA))
                                            rig1.FreqA = (int)freq;
                                        else if (rig1.IsParamWriteable(RigParamX.PM_FREQ))
                                            rig1.Freq = (int)freq;
                                    }
                                    else if (Properties.Settings.Default.UseVFOB)
                                    {
                                        if (rig1.IsParamWriteable(RigParamX.PM_FREQB))
                                            rig1.FreqB = (int)freq;
                                        else if (rig1.IsParamWriteable(RigParamX.PM_FREQ))
                                            rig1.Freq = (int)freq;
                                    }
                                }
                            }
                        }
                    }
                    // The same steps for rig 2, compared against its own record.
                    if (!mode.Equals(m_rig2_mode) || freq != m_rig2_freq || offset != m_rig2_offset)
                    {
                        if (rig2.Status == RigStatusX.ST_ONLINE && Properties.Settings.Default.UseRig2)
                        {
                            if (!mode.Equals(m_rig2_mode))
                            {
                                switch (mode)
                                {
                                    case "AM":
                                    case "SAM":
                                        rig2.Mode = RigParamX.PM_AM;
                                        break;
                                    case "FMN":
                                    case "FMW":
                                        rig2.Mode = RigParamX.PM_FM;
                                        break;
                                    case "USB":
                                        rig2.Mode = RigParamX.PM_SSB_U;
                                        break;
                                    case "LSB":
                                        rig2.Mode = RigParamX.PM_SSB_L;
                                        break;
                                    case "CW":
                                        rig2.Mode = RigParamX.PM_CW_U;
                                        break;
                                    case "DIG":
                                        rig2.Mode = RigParamX.PM_DIG_U;
                                        break;
                                    default:
                                        rig2.Mode = RigParamX.PM_SSB_U;
                                        break;
                                }
                            }
                            if (freq != m_rig2_freq || offset != m_rig2_offset)
                            {
                                if (Properties.Settings.Default.SendQS1ROffset)
                                {
                                    if (Properties.Settings.Default.UseVFOA)
                                    {
                                        if (rig2.IsParamWriteable(RigParamX.PM_FREQA))
                                            rig2.FreqA = (int)(freq + offset);
                                        else if (rig2.IsParamWriteable(RigParamX.PM_FREQ))
                                            rig2.Freq = (int)(freq + offset);
                                    }
                                    else if (Properties.Settings.Default.UseVFOB)
                                    {
                                        if (rig2.IsParamWriteable(RigParamX.PM_FREQB))
                                            rig2.FreqB = (int)(freq + offset);
                                        else if (rig2.IsParamWriteable(RigParamX.PM_FREQ))
                                            rig2.Freq = (int)(freq + offset);
                                    }
                                }
                                else if (freq != m_rig2_freq)
                                {
                                    if (Properties.Settings.Default.UseVFOA)
                                    {
                                        if (rig2.IsParamWriteable(RigParamX.PM_FREQA))
                                            rig2.FreqA = (int)freq;
                                        else if (rig2.IsParamWriteable(RigParamX.PM_FREQ))
                                            rig2.Freq = (int)freq;
                                    }
                                    else if (Properties.Settings.Default.UseVFOB)
                                    {
                                        if (rig2.IsParamWriteable(RigParamX.PM_FREQB))
                                            rig2.FreqB = (int)freq;
                                        else if (rig2.IsParamWriteable(RigParamX.PM_FREQ))
                                            rig2.Freq = (int)freq;
                                    }
                                }
                            }
                        }
                    }

                    // Both records take the reply's values whether or not a rig was written, so
                    // the next poll acts only on further changes.
                    m_rig1_mode = mode;
                    m_rig1_freq = freq;
                    m_rig1_offset = offset;
                    m_rig2_mode = mode;
                    m_rig2_freq = freq;
                    m_rig2_offset = offset;
                }
            }
        }

        /// <summary>
        /// Takes effect only while the QS1R_is_Master setting is true. checkBoxMaster is bound to
        /// that setting with OnPropertyChanged, so it follows the checkbox. Otherwise the new value
        /// is applied the next time InitializeServerComms runs.
        /// </summary>
        private void numericUpDownPolling_ValueChanged(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.QS1R_is_Master)
            {
                udp_comms_timer.Interval = Convert.ToInt32(numericUpDownPolling.Value);
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the version constant in a message box.
            MessageBox.Show("SDRMAX V CAT Connection Applicaton\nVersion " + m_version + "\nCopyright (C) 2012, Northwind Devices LLC\nhttp://www.northwind-devices.example/\n\nUsing the OmniRig Server from Afreet Software, Inc.\nhttp://www.dxatlas.com/\n", "About SDRMAX V CAT COnnection");
        }

        private void sendQS1ROffsetToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The setting is written to disk when the form closes.
            Properties.Settings.Default.SendQS1ROffset = sendQS1ROffsetToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Keeps Rig 1 and Rig 2 exclusive, with at least one of them selected. Setting the other
        /// item's Checked raises that item's own CheckedChanged, which runs nested before the two
        /// settings lines here. Example: checking Rig 2 unchecks Rig 1, and the nested Rig 1
        /// handler sees Rig 2 checked and only writes the settings.
        /// </summary>
        private void useRig1ToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (useRig1ToolStripMenuItem.Checked)
                useRig2ToolStripMenuItem.Checked = false;
            else
            {
                // Unchecking Rig 1 while Rig 2 is unchecked checks it again.
                if (!useRig1ToolStripMenuItem.Checked && !useRig2ToolStripMenuItem.Checked)
                    useRig1ToolStripMenuItem.Checked = true;
            }
            Properties.Settings.Default.UseRig1 = useRig1ToolStripMenuItem.Checked;
            Properties.Settings.Default.UseRig2 = useRig2ToolStripMenuItem.Checked;
        }

        private void useRig2ToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (useRig2ToolStripMenuItem.Checked)
                useRig1ToolStripMenuItem.Checked = false;
            else
            {
                // Rig 1 is the fallback here too, so unchecking Rig 2 when Rig 1 is off switches
                // the selection to Rig 1.
                if (!useRig1ToolStripMenuItem.Checked && !useRig2ToolStripMenuItem.Checked)
                    useRig1ToolStripMenuItem.Checked = true;
            }
            Properties.Settings.Default.UseRig1 = useRig1ToolStripMenuItem.Checked;
            Properties.Settings.Default.UseRig2 = useRig2ToolStripMenuItem.Checked;
        }

        /// <summary>
        /// The same exclusive pattern for VFOA and VFOB, with VFOA as the fallback whenever both
        /// would end up unchecked.
        /// </summary>
        private void useVFOAToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (useVFOAToolStripMenuItem.Checked)
                useVFOBToolStripMenuItem.Checked = false;
            else
            {
                if (!useVFOAToolStripMenuItem.Checked && !useVFOBToolStripMenuItem.Checked)
                    useVFOAToolStripMenuItem.Checked = true;
            }
            Properties.Settings.Default.UseVFOA = useVFOAToolStripMenuItem.Checked;
            Properties.Settings.Default.UseVFOB = useVFOBToolStripMenuItem.Checked;
        }

        private void useVFOBToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (useVFOBToolStripMenuItem.Checked)
                useVFOAToolStripMenuItem.Checked = false;
            else
            {
                if (!useVFOAToolStripMenuItem.Checked && !useVFOBToolStripMenuItem.Checked)
                    useVFOAToolStripMenuItem.Checked = true;
            }
            Properties.Settings.Default.UseVFOA = useVFOAToolStripMenuItem.Checked;
            Properties.Settings.Default.UseVFOB = useVFOBToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Produces the same names that ParseUdpResponse gets after upper-casing a reply, so its
        /// equality test can tell whether the server's mode differs from the rig's. Any unlisted
        /// mode gives "AM".
        /// </summary>
        private string modeParamToModeString(RigParamX param)
        {
            switch (param)
            {
                case RigParamX.PM_AM:
                    return "AM";
                case RigParamX.PM_CW_L:
                case RigParamX.PM_CW_U:
                    return "CW";
                case RigParamX.PM_DIG_L:
                case RigParamX.PM_DIG_U:
                    return "DIG";
                case RigParamX.PM_FM:
                    return "FMN";
                case RigParamX.PM_SSB_L:
                    return "LSB";
                case RigParamX.PM_SSB_U:
                    return "USB";
                default:
                    return "AM";
            }
        }

        private void checkBoxMasterSlave_CheckedChanged(object sender, EventArgs e)
        {
            // Four Possible Combos Here:
            //
            //      Master      Slave      Action
            //      ------      -----      -------------------------------------
            //          Y         N        Use the Polling Rate to control UDP commands and Stop QS1R Polling
            //          N         Y        Stop Polling and Plan on Receiving Messages to Manage QS1R frequency
            //          Y         Y        Polling, Receiveing and Operational
            //          N         N        Not Very Useful - Will Stop Polling

            if( checkBoxMaster.Checked && !checkBoxSlave.Checked )
            {
                // InitializeServerComms rebuilds the UDP client and starts the timer on success.
                // The Start that follows runs even when the probe fails.
                numericUpDownPolling.Enabled = true;
                InitializeServerComms();
                udp_comms_timer.Start();
            }
            else if( !checkBoxMaster.Checked && checkBoxSlave.Checked )
            {
                numericUpDownPolling.Enabled = false;
                udp_comms_timer.Stop();
                // Pushes the rig's current state once, because ParamsChange only reports later
                // changes.
                updateQS1RSlave();
            }
            else if( checkBoxMaster.Checked && checkBoxSlave.Checked )
            {
                numericUpDownPolling.Enabled = true;
                InitializeServerComms();
                udp_comms_timer.Start();
                // With both boxes checked, polling resumes and the rig's state is also pushed to
                // the server.
                updateQS1RSlave();
            }
            else if (!checkBoxMaster.Checked && !checkBoxSlave.Checked)
            {
                // Only the timer is stopped. The polling control keeps whatever enabled state it
                // had before.
                udp_comms_timer.Stop();
            }
        }
    }
}
