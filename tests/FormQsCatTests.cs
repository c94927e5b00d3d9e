/*
 * Drives the real form under xUnit, reaching its private controls, timer and OmniRig object by
 * reflection. Each test starts from default settings and may bind the receiver server on the
 * loopback port. It then opens the form, changes a rig through Apply or the server through
 * Operate, and checks the other side. Apply raises the form's OmniRig events synchronously, while
 * polls run only on timer ticks or through Poll.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OmniRig;
using QsCatConnection;
using QsCatConnection.Properties;
using Receiver;
using Xunit;

// The form as Main creates it, with the OmniRig stand-in behind it and, where a test starts it,
// the receiver server stand-in on 127.0.0.1:43072.
public class FormQsCatTests : IDisposable
{
    private FormQsCat form;
    private ReceiverServer server;
    /// <summary>
    /// Closing this socket ends Serve's receive loop and frees the fixed port for the next test.
    /// </summary>
    private UdpClient serverSocket;

    public FormQsCatTests()
    {
        // xUnit builds a new instance per test, so each test starts from default settings rather
        // than ones an earlier test saved.
        Settings.Default.Reset();
    }

    public void Dispose()
    {
        if (form != null)
        {
            // Stopping the timer first keeps a later tick from polling during teardown.
            Field<System.Windows.Forms.Timer>("udp_comms_timer").Stop();
            form.Close();
        }
        if (serverSocket != null)
            serverSocket.Close();
    }

    private void StartServer()
    {
        server = new ReceiverServer();
        // Only one socket can bind this fixed port, so a test starts at most one server.
        serverSocket = new UdpClient(new IPEndPoint(IPAddress.Loopback, ReceiverServer.Port));
        new Thread(() => server.Serve(serverSocket)) { IsBackground = true }.Start();
    }

    private FormQsCat Open()
    {
        form = new FormQsCat();
        form.Show();
        return form;
    }

    private T Field<T>(string name)
    {
        // GetField returns null for an unknown name, so a misspelt field fails here with a
        // NullReferenceException.
        return (T)typeof(FormQsCat).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    private OmniRigXClass OmniRig { get { return (OmniRigXClass)Field<OmniRigX>("omnirig"); } }
    private RigX Rig1 { get { return OmniRig.Rig1; } }
    private RigX Rig2 { get { return OmniRig.Rig2; } }

    // One poll, as a tick of the form's timer runs it.
    private void Poll()
    {
        // The handler is invoked directly, so the poll runs synchronously whatever the timer's
        // state.
        typeof(FormQsCat).GetMethod("udp_comms_timer_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
    }

    private static void PumpUntil(Func<bool> done)
    {
        // Gives up after ten seconds without failing, leaving the following assertion to report
        // it.
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!done() && DateTime.Now < end)
        {
            // Windows Forms timer ticks arrive as messages, which this loop must pump itself.
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    // Turns rig 1 at the radio, as the setup window's Apply does.
    private void TurnRig1(int freqA, RigParamX mode)
    {
        // Keeps type, on-line state, Freq and VFO B, so ParamsChange carries only the VFO A bit
        // and the new mode's bit, each only if that value changed.
        OmniRig.Apply(1, Rig1.RigType, true, Rig1.Freq, freqA, Rig1.FreqB, mode);
    }

    /// <summary>
    /// Rig 2 starts as type NONE, which reads as not configured and is drawn black; Apply then
    /// raises RigTypeChange and StatusChange, which the form must turn into new labels.
    /// </summary>
    [Fact]
    public void Form_shows_OmniRig_rigs_and_follows_its_setup_window()
    {
        Open();
        Assert.Equal(Color.Blue, Field<Label>("labelOmnirigConnected").ForeColor);
        Assert.Equal("Two-VFO rig", Field<Label>("labelRig1").Text);
        Assert.Equal("On-line", Field<Label>("labelRig1Status").Text);
        Assert.Equal("NONE", Field<Label>("labelRig2").Text);
        Assert.Equal(Color.Black, Field<Label>("labelRig2Status").ForeColor);

        Field<Button>("buttonConfigure").PerformClick();
        Assert.True(OmniRig.DialogVisible);
        OmniRig.Apply(2, "One-VFO rig", true, 7000000, 0, 0, RigParamX.PM_CW_U);
        Assert.Equal("One-VFO rig", Field<Label>("labelRig2").Text);
        Assert.Equal("On-line", Field<Label>("labelRig2Status").Text);
        Assert.Equal(Color.Blue, Field<Label>("labelRig2Status").ForeColor);
        OmniRig.DialogVisible = false;
    }

    /// <summary>
    /// Nothing listens when the form opens, so Connect must later show the version reply, disable
    /// itself and start the poll timer.
    /// </summary>
    [Fact]
    public void Connect_finds_a_server_started_after_the_form()
    {
        Open();
        Assert.Contains("not running", Field<Label>("labelServerConnected").Text);
        Assert.True(Field<Button>("buttonConnect").Enabled);

        StartServer();
        Field<Button>("buttonConnect").PerformClick();
        Assert.EndsWith("version 1.0 (stand-in)", Field<Label>("labelServerConnected").Text);
        Assert.False(Field<Button>("buttonConnect").Enabled);
        Assert.True(Field<System.Windows.Forms.Timer>("udp_comms_timer").Enabled);
    }

    /// <summary>
    /// Under the default master role, the first timer polls must bring the server's 3573000 and LSB
    /// into rig 1.
    /// </summary>
    [Fact]
    public void Master_polls_the_server_and_tunes_the_chosen_rig()
    {
        StartServer();
        server.Operate(">fhz 3573000");
        server.Operate(">modestr LSB");
        Open();
        PumpUntil(() => Rig1.FreqA == 3573000);
        Assert.Equal(3573000, Rig1.FreqA);
        Assert.Equal(RigParamX.PM_SSB_L, Rig1.Mode);

        Field<NumericUpDown>("numericUpDownPolling").Value = 1000;
        Assert.Equal(1000, Field<System.Windows.Forms.Timer>("udp_comms_timer").Interval);
    }

    /// <summary>
    /// With the master role off, ticking the slave box pushes rig 1's starting 14074000 Hz and USB;
    /// afterwards each rig 1 change is pushed, while a rig 2 change is not.
    /// </summary>
    [Fact]
    public void Slave_pushes_the_chosen_rig_once_then_each_of_its_changes()
    {
        StartServer();
        Settings.Default.QS1R_is_Master = false;
        Open();
        Field<CheckBox>("checkBoxSlave").Checked = true;
        Assert.Equal(14074000, server.Frequency);
        Assert.Equal("USB", server.Mode);

        TurnRig1(7030000, RigParamX.PM_CW_L);
        Assert.Equal(7030000, server.Frequency);
        Assert.Equal("CW", server.Mode);

        OmniRig.Apply(2, "Two-VFO rig", true, 0, 10100000, 0, RigParamX.PM_AM);
        Assert.Equal(7030000, server.Frequency);
        Assert.Equal("CW", server.Mode);

        // A lost server is shown, both for a rig change and for the role switched on again.
        serverSocket.Close();
        TurnRig1(7040000, RigParamX.PM_CW_L);
        Assert.Equal("SDRMAX V server comms lost!", Field<Label>("labelServerConnected").Text);
        Field<CheckBox>("checkBoxSlave").Checked = false;
        // Clearing the label shows that switching the role on again sets the message anew.
        Field<Label>("labelServerConnected").Text = "";
        Field<CheckBox>("checkBoxSlave").Checked = true;
        Assert.Equal("SDRMAX V server comms lost!", Field<Label>("labelServerConnected").Text);
    }

    /// <summary>
    /// With both roles and a 50 ms poll rate, rig 1 first takes the server's 7074000, then its own
    /// change is pushed, and the server's later 7031000 reaches it while its mode stays CW lower.
    /// </summary>
    [Fact]
    public void Both_roles_poll_and_push_without_writing_the_rig_back()
    {
        StartServer();
        Settings.Default.QS1R_is_Slave = true;
        Settings.Default.MasterPollRate = 50;
        Open();
        PumpUntil(() => Rig1.FreqA == 7074000);
        Assert.Equal(7074000, Rig1.FreqA);

        TurnRig1(7030000, RigParamX.PM_CW_L);
        Assert.Equal(7030000, server.Frequency);
        server.Operate(">offset 700");
        server.Operate(">fhz 7031000");
        PumpUntil(() => Rig1.FreqA == 7031000);
        Assert.Equal(7031000, Rig1.FreqA);
        Assert.Equal(RigParamX.PM_CW_L, Rig1.Mode);
    }

    /// <summary>
    /// Reload discards in-memory values, so the reopened form can show only what was stored.
    /// </summary>
    [Fact]
    public void Options_roles_and_polling_rate_are_kept_across_a_restart()
    {
        StartServer();
        Open();
        Field<ToolStripMenuItem>("useRig2ToolStripMenuItem").PerformClick();
        Field<ToolStripMenuItem>("useVFOBToolStripMenuItem").PerformClick();
        Field<ToolStripMenuItem>("sendQS1ROffsetToolStripMenuItem").PerformClick();
        Field<CheckBox>("checkBoxSlave").Checked = true;
        Field<CheckBox>("checkBoxMaster").Checked = false;
        Field<NumericUpDown>("numericUpDownPolling").Value = 1200;
        form.Close();

        Settings.Default.Reload();
        // Open replaces the form field, so Dispose closes this second form.
        Open();
        Assert.False(Field<ToolStripMenuItem>("useRig1ToolStripMenuItem").Checked);
        Assert.True(Field<ToolStripMenuItem>("useRig2ToolStripMenuItem").Checked);
        Assert.False(Field<ToolStripMenuItem>("useVFOAToolStripMenuItem").Checked);
        Assert.True(Field<ToolStripMenuItem>("useVFOBToolStripMenuItem").Checked);
        Assert.True(Field<ToolStripMenuItem>("sendQS1ROffsetToolStripMenuItem").Checked);
        Assert.False(Field<CheckBox>("checkBoxMaster").Checked);
        Assert.True(Field<CheckBox>("checkBoxSlave").Checked);
        Assert.Equal(1200, Field<NumericUpDown>("numericUpDownPolling").Value);
    }

    /// <summary>
    /// The offset goes from 1500 to 2000 at 7074000 Hz: with the option on, VFO A goes to 7074000 +
    /// 1500 = 7075500, then 7076000, so an offset change alone retunes; with it off, both stay
    /// 7074000.
    /// </summary>
    [Theory]
    [InlineData(false, 7074000, 7074000)]
    [InlineData(true, 7075500, 7076000)]
    public void Offset_option_adds_the_offset_and_retunes_on_an_offset_change(bool sendOffset, int tuned, int retuned)
    {
        StartServer();
        server.Operate(">offset 1500");
        Settings.Default.SendQS1ROffset = sendOffset;
        Open();
        Poll();
        Assert.Equal(tuned, Rig1.FreqA);
        server.Operate(">offset 2000");
        Poll();
        Assert.Equal(retuned, Rig1.FreqA);
    }

    /// <summary>
    /// As a One-VFO rig, the chosen rig 2 exposes only its generic frequency and modes, so the poll
    /// sets Freq to 7074000, leaving VFO B at 0 and rig 1 untouched.
    /// </summary>
    [Fact]
    public void Chosen_rig_without_VFO_access_uses_the_generic_frequency_both_ways()
    {
        StartServer();
        Settings.Default.UseRig2 = true;
        Settings.Default.UseRig1 = false;
        Settings.Default.UseVFOB = true;
        Settings.Default.UseVFOA = false;
        Open();
        OmniRig.Apply(2, "One-VFO rig", true, 10136000, 0, 0, RigParamX.PM_DIG_U);
        Poll();
        Assert.Equal(7074000, Rig2.Freq);
        Assert.Equal(0, Rig2.FreqB);
        Assert.Equal(14074000, Rig1.FreqA);

        OmniRig.Apply(2, "One-VFO rig", true, 18100000, 0, 0, RigParamX.PM_DIG_U);
        Field<CheckBox>("checkBoxSlave").Checked = true;
        Assert.Equal(18100000, server.Frequency);
        Assert.Equal("DIG", server.Mode);
        OmniRig.Apply(2, "One-VFO rig", true, 21074000, 0, 0, RigParamX.PM_DIG_U);
        Assert.Equal(21074000, server.Frequency);
    }

    [Theory]
    [InlineData("SAM", RigParamX.PM_AM)]
    [InlineData("FMW", RigParamX.PM_FM)]
    [InlineData("DIG", RigParamX.PM_DIG_U)]
    [InlineData("RTTY", RigParamX.PM_SSB_U)]
    public void Server_modes_map_to_rig_modes(string serverMode, RigParamX rigMode)
    {
        StartServer();
        server.Operate(">modestr " + serverMode);
        Open();
        // Turning rig 1 to CW lower first makes each mapped mode a change the poll must write.
        TurnRig1(Rig1.FreqA, RigParamX.PM_CW_L);
        Poll();
        Assert.Equal(rigMode, Rig1.Mode);
    }

    [Theory]
    [InlineData(RigParamX.PM_AM, "AM")]
    [InlineData(RigParamX.PM_DIG_L, "DIG")]
    [InlineData(RigParamX.PM_SSB_L, "LSB")]
    [InlineData(RigParamX.PM_FM, "FMN")]
    public void Rig_modes_map_to_server_modes(RigParamX rigMode, string serverMode)
    {
        StartServer();
        Settings.Default.QS1R_is_Slave = true;
        Open();
        // Only the mode changes, so ParamsChange carries just the mode's bit.
        TurnRig1(Rig1.FreqA, rigMode);
        Assert.Equal(serverMode, server.Mode);
    }

    /// <summary>
    /// Master alone pushes no rig change; with no role the timer stops, and even a direct tick
    /// leaves server and rig as they are.
    /// </summary>
    [Fact]
    public void Master_alone_pushes_nothing_and_no_role_stops_polling()
    {
        StartServer();
        Open();
        TurnRig1(7030000, RigParamX.PM_CW_U);
        Assert.Equal(7074000, server.Frequency);

        Field<CheckBox>("checkBoxMaster").Checked = false;
        Assert.False(Field<System.Windows.Forms.Timer>("udp_comms_timer").Enabled);
        TurnRig1(7040000, RigParamX.PM_CW_U);
        Poll();
        Assert.Equal(7074000, server.Frequency);
        Assert.Equal(7040000, Rig1.FreqA);
    }
}
