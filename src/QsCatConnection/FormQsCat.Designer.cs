namespace QsCatConnection
{
    partial class FormQsCat
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelOmnirigConnected = new System.Windows.Forms.Label();
            this.labelRig1Label = new System.Windows.Forms.Label();
            this.labelRig2Label = new System.Windows.Forms.Label();
            this.labelRig1 = new System.Windows.Forms.Label();
            this.labelRig2 = new System.Windows.Forms.Label();
            this.buttonConfigure = new System.Windows.Forms.Button();
            this.labelRig1Status = new System.Windows.Forms.Label();
            this.labelRig2Status = new System.Windows.Forms.Label();
            this.labelServerConnected = new System.Windows.Forms.Label();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.labelPollRate = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendQS1ROffsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.useRig1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.useRig2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.useVFOAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.useVFOBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.numericUpDownPolling = new System.Windows.Forms.NumericUpDown();
            this.checkBoxMaster = new System.Windows.Forms.CheckBox();
            this.checkBoxSlave = new System.Windows.Forms.CheckBox();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPolling)).BeginInit();
            this.SuspendLayout();
            // 
            // labelOmnirigConnected
            // 
            this.labelOmnirigConnected.AutoSize = true;
            this.labelOmnirigConnected.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOmnirigConnected.Location = new System.Drawing.Point(12, 37);
            this.labelOmnirigConnected.Name = "labelOmnirigConnected";
            this.labelOmnirigConnected.Size = new System.Drawing.Size(130, 15);
            this.labelOmnirigConnected.TabIndex = 0;
            this.labelOmnirigConnected.Text = "OmniRig not running...";
            // 
            // labelRig1Label
            // 
            this.labelRig1Label.AutoSize = true;
            this.labelRig1Label.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRig1Label.Location = new System.Drawing.Point(12, 91);
            this.labelRig1Label.Name = "labelRig1Label";
            this.labelRig1Label.Size = new System.Drawing.Size(36, 15);
            this.labelRig1Label.TabIndex = 2;
            this.labelRig1Label.Text = "Rig1:";
            // 
            // labelRig2Label
            // 
            this.labelRig2Label.AutoSize = true;
            this.labelRig2Label.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRig2Label.Location = new System.Drawing.Point(12, 118);
            this.labelRig2Label.Name = "labelRig2Label";
            this.labelRig2Label.Size = new System.Drawing.Size(36, 15);
            this.labelRig2Label.TabIndex = 3;
            this.labelRig2Label.Text = "Rig2:";
            // 
            // labelRig1
            // 
            this.labelRig1.AutoSize = true;
            this.labelRig1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRig1.Location = new System.Drawing.Point(56, 91);
            this.labelRig1.Name = "labelRig1";
            this.labelRig1.Size = new System.Drawing.Size(42, 15);
            this.labelRig1.TabIndex = 4;
            this.labelRig1.Text = "NONE";
            // 
            // labelRig2
            // 
            this.labelRig2.AutoSize = true;
            this.labelRig2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRig2.Location = new System.Drawing.Point(56, 118);
            this.labelRig2.Name = "labelRig2";
            this.labelRig2.Size = new System.Drawing.Size(42, 15);
            this.labelRig2.TabIndex = 5;
            this.labelRig2.Text = "NONE";
            // 
            // buttonConfigure
            // 
            this.buttonConfigure.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonConfigure.Location = new System.Drawing.Point(12, 145);
            this.buttonConfigure.Name = "buttonConfigure";
            this.buttonConfigure.Size = new System.Drawing.Size(75, 23);
            this.buttonConfigure.TabIndex = 6;
            this.buttonConfigure.Text = "Setup";
            this.buttonConfigure.UseVisualStyleBackColor = true;
            this.buttonConfigure.Click += new System.EventHandler(this.buttonConfigure_Click);
            // 
            // labelRig1Status
            // 
            this.labelRig1Status.AutoSize = true;
            this.labelRig1Status.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRig1Status.Location = new System.Drawing.Point(167, 91);
            this.labelRig1Status.Name = "labelRig1Status";
            this.labelRig1Status.Size = new System.Drawing.Size(37, 15);
            this.labelRig1Status.TabIndex = 7;
            this.labelRig1Status.Text = "..........";
            // 
            // labelRig2Status
            // 
            this.labelRig2Status.AutoSize = true;
            this.labelRig2Status.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRig2Status.Location = new System.Drawing.Point(167, 118);
            this.labelRig2Status.Name = "labelRig2Status";
            this.labelRig2Status.Size = new System.Drawing.Size(37, 15);
            this.labelRig2Status.TabIndex = 8;
            this.labelRig2Status.Text = "..........";
            // 
            // labelServerConnected
            // 
            this.labelServerConnected.AutoSize = true;
            this.labelServerConnected.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelServerConnected.Location = new System.Drawing.Point(12, 64);
            this.labelServerConnected.Name = "labelServerConnected";
            this.labelServerConnected.Size = new System.Drawing.Size(149, 15);
            this.labelServerConnected.TabIndex = 9;
            this.labelServerConnected.Text = "SDRMAX V not connected.";
            // 
            // buttonConnect
            // 
            this.buttonConnect.Enabled = false;
            this.buttonConnect.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonConnect.Location = new System.Drawing.Point(93, 145);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(75, 23);
            this.buttonConnect.TabIndex = 10;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // labelPollRate
            // 
            this.labelPollRate.AutoSize = true;
            this.labelPollRate.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPollRate.Location = new System.Drawing.Point(145, 188);
            this.labelPollRate.Name = "labelPollRate";
            this.labelPollRate.Size = new System.Drawing.Size(106, 15);
            this.labelPollRate.TabIndex = 14;
            this.labelPollRate.Text = "Polling Rate (ms):";
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.optionsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(261, 24);
            this.menuStrip1.TabIndex = 15;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sendQS1ROffsetToolStripMenuItem,
            this.useRig1ToolStripMenuItem,
            this.useRig2ToolStripMenuItem,
            this.useVFOAToolStripMenuItem,
            this.useVFOBToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "&Options";
            // 
            // sendQS1ROffsetToolStripMenuItem
            // 
            this.sendQS1ROffsetToolStripMenuItem.Checked = global::QsCatConnection.Properties.Settings.Default.SendQS1ROffset;
            this.sendQS1ROffsetToolStripMenuItem.CheckOnClick = true;
            this.sendQS1ROffsetToolStripMenuItem.Name = "sendQS1ROffsetToolStripMenuItem";
            this.sendQS1ROffsetToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.sendQS1ROffsetToolStripMenuItem.Text = "Send QS1R Offset";
            this.sendQS1ROffsetToolStripMenuItem.CheckedChanged += new System.EventHandler(this.sendQS1ROffsetToolStripMenuItem_CheckedChanged);
            // 
            // useRig1ToolStripMenuItem
            // 
            this.useRig1ToolStripMenuItem.Checked = global::QsCatConnection.Properties.Settings.Default.UseRig1;
            this.useRig1ToolStripMenuItem.CheckOnClick = true;
            this.useRig1ToolStripMenuItem.Name = "useRig1ToolStripMenuItem";
            this.useRig1ToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.useRig1ToolStripMenuItem.Text = "Use Rig 1";
            this.useRig1ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.useRig1ToolStripMenuItem_CheckedChanged);
            // 
            // useRig2ToolStripMenuItem
            // 
            this.useRig2ToolStripMenuItem.Checked = global::QsCatConnection.Properties.Settings.Default.UseRig2;
            this.useRig2ToolStripMenuItem.CheckOnClick = true;
            this.useRig2ToolStripMenuItem.Name = "useRig2ToolStripMenuItem";
            this.useRig2ToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.useRig2ToolStripMenuItem.Text = "Use Rig 2";
            this.useRig2ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.useRig2ToolStripMenuItem_CheckedChanged);
            // 
            // useVFOAToolStripMenuItem
            // 
            this.useVFOAToolStripMenuItem.Checked = global::QsCatConnection.Properties.Settings.Default.UseVFOA;
            this.useVFOAToolStripMenuItem.CheckOnClick = true;
            this.useVFOAToolStripMenuItem.Name = "useVFOAToolStripMenuItem";
            this.useVFOAToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.useVFOAToolStripMenuItem.Text = "Use VFOA";
            this.useVFOAToolStripMenuItem.CheckedChanged += new System.EventHandler(this.useVFOAToolStripMenuItem_CheckedChanged);
            // 
            // useVFOBToolStripMenuItem
            // 
            this.useVFOBToolStripMenuItem.Checked = global::QsCatConnection.Properties.Settings.Default.UseVFOB;
            this.useVFOBToolStripMenuItem.CheckOnClick = true;
            this.useVFOBToolStripMenuItem.Name = "useVFOBToolStripMenuItem";
            this.useVFOBToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.useVFOBToolStripMenuItem.Text = "Use VFOB";
            this.useVFOBToolStripMenuItem.CheckedChanged += new System.EventHandler(this.useVFOBToolStripMenuItem_CheckedChanged);
            // 
            // numericUpDownPolling
            // 
            this.numericUpDownPolling.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::QsCatConnection.Properties.Settings.Default, "MasterPollRate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericUpDownPolling.Location = new System.Drawing.Point(148, 212);
            this.numericUpDownPolling.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numericUpDownPolling.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownPolling.Name = "numericUpDownPolling";
            this.numericUpDownPolling.Size = new System.Drawing.Size(75, 20);
            this.numericUpDownPolling.TabIndex = 13;
            this.numericUpDownPolling.Value = global::QsCatConnection.Properties.Settings.Default.MasterPollRate;
            this.numericUpDownPolling.ValueChanged += new System.EventHandler(this.numericUpDownPolling_ValueChanged);
            // 
            // checkBoxMaster
            // 
            this.checkBoxMaster.AutoSize = true;
            this.checkBoxMaster.Checked = global::QsCatConnection.Properties.Settings.Default.QS1R_is_Master;
            this.checkBoxMaster.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMaster.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::QsCatConnection.Properties.Settings.Default, "QS1R_is_Master", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxMaster.Location = new System.Drawing.Point(12, 212);
            this.checkBoxMaster.Name = "checkBoxMaster";
            this.checkBoxMaster.Size = new System.Drawing.Size(100, 17);
            this.checkBoxMaster.TabIndex = 17;
            this.checkBoxMaster.Text = "QS1R is Master";
            this.checkBoxMaster.UseVisualStyleBackColor = true;
            this.checkBoxMaster.CheckedChanged += new System.EventHandler(this.checkBoxMasterSlave_CheckedChanged);
            // 
            // checkBoxSlave
            // 
            this.checkBoxSlave.AutoSize = true;
            this.checkBoxSlave.Checked = global::QsCatConnection.Properties.Settings.Default.QS1R_is_Slave;
            this.checkBoxSlave.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::QsCatConnection.Properties.Settings.Default, "QS1R_is_Slave", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxSlave.Location = new System.Drawing.Point(12, 186);
            this.checkBoxSlave.Name = "checkBoxSlave";
            this.checkBoxSlave.Size = new System.Drawing.Size(95, 17);
            this.checkBoxSlave.TabIndex = 18;
            this.checkBoxSlave.Text = "QS1R is Slave";
            this.checkBoxSlave.UseVisualStyleBackColor = true;
            this.checkBoxSlave.CheckedChanged += new System.EventHandler(this.checkBoxMasterSlave_CheckedChanged);
            // 
            // FormQsCat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(261, 243);
            this.Controls.Add(this.checkBoxSlave);
            this.Controls.Add(this.checkBoxMaster);
            this.Controls.Add(this.labelPollRate);
            this.Controls.Add(this.numericUpDownPolling);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.labelServerConnected);
            this.Controls.Add(this.labelRig2Status);
            this.Controls.Add(this.labelRig1Status);
            this.Controls.Add(this.buttonConfigure);
            this.Controls.Add(this.labelRig2);
            this.Controls.Add(this.labelRig1);
            this.Controls.Add(this.labelRig2Label);
            this.Controls.Add(this.labelRig1Label);
            this.Controls.Add(this.labelOmnirigConnected);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "FormQsCat";
            this.Text = "SDRMAX V CAT Connection";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormQsCat_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPolling)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelOmnirigConnected;
        private System.Windows.Forms.Label labelRig1Label;
        private System.Windows.Forms.Label labelRig2Label;
        private System.Windows.Forms.Label labelRig1;
        private System.Windows.Forms.Label labelRig2;
        private System.Windows.Forms.Button buttonConfigure;
        private System.Windows.Forms.Label labelRig1Status;
        private System.Windows.Forms.Label labelRig2Status;
        private System.Windows.Forms.Label labelServerConnected;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.NumericUpDown numericUpDownPolling;
        private System.Windows.Forms.Label labelPollRate;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendQS1ROffsetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem useRig1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem useRig2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem useVFOAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem useVFOBToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxMaster;
        private System.Windows.Forms.CheckBox checkBoxSlave;
    }
}
