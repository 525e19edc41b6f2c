namespace TorleTro
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ConnectButton = new System.Windows.Forms.Button();
            this.PortStatusLabel = new System.Windows.Forms.Label();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.fwVer = new System.Windows.Forms.Label();
            this.PortsComboBox = new System.Windows.Forms.ComboBox();
            this.VideoModeLabel = new System.Windows.Forms.Label();
            this.BrightnessLabel = new System.Windows.Forms.Label();
            this.ControllerModeLabel = new System.Windows.Forms.Label();
            this.BrightnessComboBox = new System.Windows.Forms.ComboBox();
            this.VerticalFilterLabel = new System.Windows.Forms.Label();
            this.VerticalFilterComboBox = new System.Windows.Forms.ComboBox();
            this.JoysticksComboBox = new System.Windows.Forms.ComboBox();
            this.StartAndCreditLabel = new System.Windows.Forms.Label();
            this.StartAndCreditComboBox = new System.Windows.Forms.ComboBox();
            this.SaveConfigButton = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.AudioComboBox = new System.Windows.Forms.ComboBox();
            this.AudioTextLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ConnectButton
            // 
            this.ConnectButton.Location = new System.Drawing.Point(104, 12);
            this.ConnectButton.Name = "ConnectButton";
            this.ConnectButton.Size = new System.Drawing.Size(75, 23);
            this.ConnectButton.TabIndex = 0;
            this.ConnectButton.Text = "Connect";
            this.ConnectButton.UseVisualStyleBackColor = true;
            this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);
            // 
            // PortStatusLabel
            // 
            this.PortStatusLabel.AutoSize = true;
            this.PortStatusLabel.Location = new System.Drawing.Point(194, 17);
            this.PortStatusLabel.Name = "PortStatusLabel";
            this.PortStatusLabel.Size = new System.Drawing.Size(79, 13);
            this.PortStatusLabel.TabIndex = 1;
            this.PortStatusLabel.Text = "Not Connected";
            // 
            // serialPort1
            // 
            this.serialPort1.BaudRate = 19200;
            // 
            // fwVer
            // 
            this.fwVer.AutoSize = true;
            this.fwVer.Location = new System.Drawing.Point(407, 17);
            this.fwVer.Name = "fwVer";
            this.fwVer.Size = new System.Drawing.Size(0, 13);
            this.fwVer.TabIndex = 2;
            // 
            // PortsComboBox
            // 
            this.PortsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PortsComboBox.FormattingEnabled = true;
            this.PortsComboBox.Location = new System.Drawing.Point(12, 12);
            this.PortsComboBox.Name = "PortsComboBox";
            this.PortsComboBox.Size = new System.Drawing.Size(86, 21);
            this.PortsComboBox.TabIndex = 4;
            // 
            // VideoModeLabel
            // 
            this.VideoModeLabel.AutoSize = true;
            this.VideoModeLabel.Location = new System.Drawing.Point(12, 160);
            this.VideoModeLabel.Name = "VideoModeLabel";
            this.VideoModeLabel.Size = new System.Drawing.Size(70, 13);
            this.VideoModeLabel.TabIndex = 5;
            this.VideoModeLabel.Text = "Video Mode: ";
            // 
            // BrightnessLabel
            // 
            this.BrightnessLabel.AutoSize = true;
            this.BrightnessLabel.Location = new System.Drawing.Point(12, 63);
            this.BrightnessLabel.Name = "BrightnessLabel";
            this.BrightnessLabel.Size = new System.Drawing.Size(56, 13);
            this.BrightnessLabel.TabIndex = 6;
            this.BrightnessLabel.Text = "Brightness";
            // 
            // ControllerModeLabel
            // 
            this.ControllerModeLabel.AutoSize = true;
            this.ControllerModeLabel.Location = new System.Drawing.Point(293, 63);
            this.ControllerModeLabel.Name = "ControllerModeLabel";
            this.ControllerModeLabel.Size = new System.Drawing.Size(70, 13);
            this.ControllerModeLabel.TabIndex = 8;
            this.ControllerModeLabel.Text = "Cabinet Type";
            // 
            // BrightnessComboBox
            // 
            this.BrightnessComboBox.DropDownWidth = 30;
            this.BrightnessComboBox.FormattingEnabled = true;
            this.BrightnessComboBox.Location = new System.Drawing.Point(74, 60);
            this.BrightnessComboBox.Name = "BrightnessComboBox";
            this.BrightnessComboBox.Size = new System.Drawing.Size(34, 21);
            this.BrightnessComboBox.TabIndex = 11;
            this.BrightnessComboBox.SelectedIndexChanged += new System.EventHandler(this.BrightnessComboBox_SelectedIndexChanged);
            // 
            // VerticalFilterLabel
            // 
            this.VerticalFilterLabel.AutoSize = true;
            this.VerticalFilterLabel.Location = new System.Drawing.Point(148, 63);
            this.VerticalFilterLabel.Name = "VerticalFilterLabel";
            this.VerticalFilterLabel.Size = new System.Drawing.Size(67, 13);
            this.VerticalFilterLabel.TabIndex = 12;
            this.VerticalFilterLabel.Text = "Vertical Filter";
            // 
            // VerticalFilterComboBox
            // 
            this.VerticalFilterComboBox.FormattingEnabled = true;
            this.VerticalFilterComboBox.Location = new System.Drawing.Point(221, 60);
            this.VerticalFilterComboBox.Name = "VerticalFilterComboBox";
            this.VerticalFilterComboBox.Size = new System.Drawing.Size(30, 21);
            this.VerticalFilterComboBox.TabIndex = 13;
            this.VerticalFilterComboBox.SelectedIndexChanged += new System.EventHandler(this.VerticalFilterComboBox_SelectedIndexChanged);
            // 
            // JoysticksComboBox
            // 
            this.JoysticksComboBox.FormattingEnabled = true;
            this.JoysticksComboBox.Location = new System.Drawing.Point(369, 60);
            this.JoysticksComboBox.Name = "JoysticksComboBox";
            this.JoysticksComboBox.Size = new System.Drawing.Size(108, 21);
            this.JoysticksComboBox.TabIndex = 14;
            this.JoysticksComboBox.SelectedIndexChanged += new System.EventHandler(this.JoysticksComboBox_SelectedIndexChanged);
            // 
            // StartAndCreditLabel
            // 
            this.StartAndCreditLabel.AutoSize = true;
            this.StartAndCreditLabel.Location = new System.Drawing.Point(248, 112);
            this.StartAndCreditLabel.Name = "StartAndCreditLabel";
            this.StartAndCreditLabel.Size = new System.Drawing.Size(115, 13);
            this.StartAndCreditLabel.TabIndex = 15;
            this.StartAndCreditLabel.Text = "Start and Credit Output";
            // 
            // StartAndCreditComboBox
            // 
            this.StartAndCreditComboBox.FormattingEnabled = true;
            this.StartAndCreditComboBox.Location = new System.Drawing.Point(369, 109);
            this.StartAndCreditComboBox.Name = "StartAndCreditComboBox";
            this.StartAndCreditComboBox.Size = new System.Drawing.Size(78, 21);
            this.StartAndCreditComboBox.TabIndex = 16;
            this.StartAndCreditComboBox.SelectedIndexChanged += new System.EventHandler(this.StartAndCreditComboBox_SelectedIndexChanged);
            // 
            // SaveConfigButton
            // 
            this.SaveConfigButton.Location = new System.Drawing.Point(369, 155);
            this.SaveConfigButton.Name = "SaveConfigButton";
            this.SaveConfigButton.Size = new System.Drawing.Size(119, 23);
            this.SaveConfigButton.TabIndex = 17;
            this.SaveConfigButton.Text = "Save Configuration";
            this.SaveConfigButton.UseVisualStyleBackColor = true;
            this.SaveConfigButton.Click += new System.EventHandler(this.SaveConfigButton_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // AudioComboBox
            // 
            this.AudioComboBox.FormattingEnabled = true;
            this.AudioComboBox.Location = new System.Drawing.Point(79, 109);
            this.AudioComboBox.Name = "AudioComboBox";
            this.AudioComboBox.Size = new System.Drawing.Size(91, 21);
            this.AudioComboBox.TabIndex = 18;
            this.AudioComboBox.SelectedIndexChanged += new System.EventHandler(this.AudioComboBox_SelectedIndexChanged);
            // 
            // AudioTextLabel
            // 
            this.AudioTextLabel.AutoSize = true;
            this.AudioTextLabel.Location = new System.Drawing.Point(12, 112);
            this.AudioTextLabel.Name = "AudioTextLabel";
            this.AudioTextLabel.Size = new System.Drawing.Size(61, 13);
            this.AudioTextLabel.TabIndex = 19;
            this.AudioTextLabel.Text = "Audio Input";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 195);
            this.Controls.Add(this.AudioTextLabel);
            this.Controls.Add(this.AudioComboBox);
            this.Controls.Add(this.SaveConfigButton);
            this.Controls.Add(this.StartAndCreditComboBox);
            this.Controls.Add(this.StartAndCreditLabel);
            this.Controls.Add(this.JoysticksComboBox);
            this.Controls.Add(this.VerticalFilterComboBox);
            this.Controls.Add(this.VerticalFilterLabel);
            this.Controls.Add(this.BrightnessComboBox);
            this.Controls.Add(this.ControllerModeLabel);
            this.Controls.Add(this.BrightnessLabel);
            this.Controls.Add(this.VideoModeLabel);
            this.Controls.Add(this.PortsComboBox);
            this.Controls.Add(this.fwVer);
            this.Controls.Add(this.PortStatusLabel);
            this.Controls.Add(this.ConnectButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PC-JAMMA Configuration Tool Rev 1.1";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button ConnectButton;
        private System.Windows.Forms.Label PortStatusLabel;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.Label fwVer;
        private System.Windows.Forms.ComboBox PortsComboBox;
        private System.Windows.Forms.Label VideoModeLabel;
        private System.Windows.Forms.Label BrightnessLabel;
        private System.Windows.Forms.Label ControllerModeLabel;
        private System.Windows.Forms.ComboBox BrightnessComboBox;
        private System.Windows.Forms.Label VerticalFilterLabel;
        private System.Windows.Forms.ComboBox VerticalFilterComboBox;
        private System.Windows.Forms.ComboBox JoysticksComboBox;
        private System.Windows.Forms.Label StartAndCreditLabel;
        private System.Windows.Forms.ComboBox StartAndCreditComboBox;
        private System.Windows.Forms.Button SaveConfigButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ComboBox AudioComboBox;
        private System.Windows.Forms.Label AudioTextLabel;
    }
}
