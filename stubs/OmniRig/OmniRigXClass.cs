// Stand-in for the OmniRig COM server, which drives radios over serial ports on Windows. There is
// no COM and no radio here, so this is the class that OmniRigX's CoClass names. It keeps two
// simulated rigs: each takes what the program sets and prints it as the radio's display would, and
// a plain setup window lets the operator pick each rig's type and state and turn its VFOs and mode;
// OK applies that and closes the window, which shows the rigs as they are when it opens.
using System;
using System.Linq;
using System.Windows.Forms;

namespace OmniRig
{
    public class OmniRigXClass : OmniRigX
    {
        private readonly StandInRig[] rigs = { new StandInRig(1, 1, true), new StandInRig(2, 0, false) };
        private Form dialog;

        public RigX Rig1 { get { return rigs[0]; } }
        public RigX Rig2 { get { return rigs[1]; } }

        public event IOmniRigXEvents_ParamsChangeEventHandler ParamsChange;
        public event IOmniRigXEvents_StatusChangeEventHandler StatusChange;
        public event IOmniRigXEvents_RigTypeChangeEventHandler RigTypeChange;

        public bool DialogVisible
        {
            get { return dialog != null && dialog.Visible; }
            set
            {
                if (value && !DialogVisible)
                    ShowSetupWindow();
                else if (!value && dialog != null)
                    dialog.Close();
            }
        }

        /// <summary>
        /// Sets one rig as the operator does at the radio and in the setup window, and raises the
        /// events OmniRig raises for what changed. ParamsChange carries only the parameters that
        /// the rig type lets OmniRig read, and only while the rig is on line.
        /// </summary>
        public void Apply(int rigNumber, string rigType, bool online, int freq, int freqA, int freqB, RigParamX mode)
        {
            StandInRig rig = rigs[rigNumber - 1];
            string oldType = rig.RigType;
            RigStatusX oldStatus = rig.Status;
            int changed = (rig.freq != freq ? (int)RigParamX.PM_FREQ : 0)
                | (rig.freqA != freqA ? (int)RigParamX.PM_FREQA : 0)
                | (rig.freqB != freqB ? (int)RigParamX.PM_FREQB : 0)
                | (rig.mode != mode ? (int)mode : 0);
            rig.type = Array.IndexOf(StandInRig.Types, rigType);
            rig.online = online;
            rig.freq = freq;
            rig.freqA = freqA;
            rig.freqB = freqB;
            rig.mode = mode;

            if (rig.RigType != oldType && RigTypeChange != null)
                RigTypeChange(rigNumber);
            if (rig.Status != oldStatus && StatusChange != null)
                StatusChange(rigNumber);
            changed &= StandInRig.Readable[rig.type];
            if (changed != 0 && rig.Status == RigStatusX.ST_ONLINE && ParamsChange != null)
                ParamsChange(rigNumber, changed);
        }

        private void ShowSetupWindow()
        {
            dialog = new Form { Text = "OmniRig setup", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            var table = new TableLayoutPanel { ColumnCount = 3, AutoSize = true };
            string[] captions = { "", "Rig type", "On line", "Frequency", "VFO A", "VFO B", "Mode" };
            for (int row = 0; row < captions.Length; row++)
                table.Controls.Add(new Label { Text = captions[row], AutoSize = true }, 0, row);

            var applies = new Action[rigs.Length];
            foreach (StandInRig rig in rigs)
            {
                var type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                type.Items.AddRange(StandInRig.Types);
                type.SelectedIndex = rig.type;
                var online = new CheckBox { Checked = rig.online };
                NumericUpDown freq = Hertz(rig.freq), freqA = Hertz(rig.freqA), freqB = Hertz(rig.freqB);
                var mode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                mode.Items.AddRange(Enum.GetValues(typeof(RigParamX)).Cast<object>().Where(m => (int)m >= (int)RigParamX.PM_CW_U).ToArray());
                mode.SelectedItem = rig.mode;
                Control[] column = { new Label { Text = "Rig " + rig.number }, type, online, freq, freqA, freqB, mode };
                for (int row = 0; row < column.Length; row++)
                    table.Controls.Add(column[row], rig.number, row);
                int number = rig.number;
                applies[number - 1] = () => Apply(number, (string)type.SelectedItem, online.Checked,
                    (int)freq.Value, (int)freqA.Value, (int)freqB.Value, (RigParamX)mode.SelectedItem);
            }

            var apply = new Button { Text = "OK" };
            apply.Click += delegate { foreach (Action a in applies) a(); dialog.Close(); };
            table.Controls.Add(apply, 2, captions.Length);
            dialog.Controls.Add(table);
            dialog.Show();
        }

        private static NumericUpDown Hertz(int value)
        {
            return new NumericUpDown { Maximum = 2000000000, Increment = 1000, Width = 100, Value = value };
        }
    }

    /// <summary>
    /// One simulated rig. Its type decides which parameters OmniRig can read and write.
    /// </summary>
    public class StandInRig : RigX
    {
        public static readonly string[] Types = { "NONE", "Two-VFO rig", "One-VFO rig" };
        private const int Modes = 0x7F800000;
        public static readonly int[] Readable = { 0, (int)(RigParamX.PM_FREQA | RigParamX.PM_FREQB) | Modes, (int)RigParamX.PM_FREQ | Modes };
        private static readonly string[] StatusText = { "Rig is not configured", "Rig is disabled", "Port is not available", "Rig is not responding", "On-line" };

        internal readonly int number;
        internal int type;
        internal bool online;
        internal int freq = 14074000, freqA = 14074000, freqB = 7074000;
        internal RigParamX mode = RigParamX.PM_SSB_U;

        internal StandInRig(int number, int type, bool online)
        {
            this.number = number;
            this.type = type;
            this.online = online;
        }

        public string RigType { get { return Types[type]; } }
        public RigStatusX Status { get { return type == 0 ? RigStatusX.ST_NOTCONFIGURED : online ? RigStatusX.ST_ONLINE : RigStatusX.ST_NOTRESPONDING; } }
        public string StatusStr { get { return StatusText[(int)Status]; } }

        public int Freq { get { return freq; } set { freq = value; Display("frequency " + value + " Hz"); } }
        public int FreqA { get { return freqA; } set { freqA = value; Display("VFO A " + value + " Hz"); } }
        public int FreqB { get { return freqB; } set { freqB = value; Display("VFO B " + value + " Hz"); } }
        public RigParamX Mode { get { return mode; } set { mode = value; Display("mode " + value); } }

        public bool IsParamReadable(RigParamX param) { return (Readable[type] & (int)param) == (int)param; }
        public bool IsParamWriteable(RigParamX param) { return IsParamReadable(param); }

        private void Display(string what)
        {
            Console.WriteLine("Rig " + number + " (" + RigType + "): " + what);
        }
    }
}
