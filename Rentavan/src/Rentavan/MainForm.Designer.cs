namespace Rentavan
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageKeyer = new System.Windows.Forms.TabPage();
            this.checkBoxEnable = new System.Windows.Forms.CheckBox();
            this.labelWPM = new System.Windows.Forms.Label();
            this.numericUpDownWPM = new System.Windows.Forms.NumericUpDown();
            this.labelIambic = new System.Windows.Forms.Label();
            this.comboBoxIambic = new System.Windows.Forms.ComboBox();
            this.labelKeyDelay = new System.Windows.Forms.Label();
            this.numericUpDownKeyDelay = new System.Windows.Forms.NumericUpDown();
            this.labelWeight = new System.Windows.Forms.Label();
            this.numericUpDownWeight = new System.Windows.Forms.NumericUpDown();
            this.labelLfDelay = new System.Windows.Forms.Label();
            this.numericUpDownLfDelay = new System.Windows.Forms.NumericUpDown();
            this.checkBoxPaddleReverse = new System.Windows.Forms.CheckBox();
            this.labelSideToneDb = new System.Windows.Forms.Label();
            this.numericUpDownSideToneDb = new System.Windows.Forms.NumericUpDown();
            this.labelSideToneHz = new System.Windows.Forms.Label();
            this.numericUpDownSideToneHz = new System.Windows.Forms.NumericUpDown();
            this.buttonToggleTone = new System.Windows.Forms.Button();
            this.checkBoxConnect = new System.Windows.Forms.CheckBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.tabControl.SuspendLayout();
            this.tabPageKeyer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWPM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownKeyDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLfDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSideToneDb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSideToneHz)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageKeyer);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(360, 300);
            // 
            // tabPageKeyer
            // 
            this.tabPageKeyer.Controls.Add(this.checkBoxEnable);
            this.tabPageKeyer.Controls.Add(this.labelWPM);
            this.tabPageKeyer.Controls.Add(this.numericUpDownWPM);
            this.tabPageKeyer.Controls.Add(this.labelIambic);
            this.tabPageKeyer.Controls.Add(this.comboBoxIambic);
            this.tabPageKeyer.Controls.Add(this.labelKeyDelay);
            this.tabPageKeyer.Controls.Add(this.numericUpDownKeyDelay);
            this.tabPageKeyer.Controls.Add(this.labelWeight);
            this.tabPageKeyer.Controls.Add(this.numericUpDownWeight);
            this.tabPageKeyer.Controls.Add(this.labelLfDelay);
            this.tabPageKeyer.Controls.Add(this.numericUpDownLfDelay);
            this.tabPageKeyer.Controls.Add(this.checkBoxPaddleReverse);
            this.tabPageKeyer.Controls.Add(this.labelSideToneDb);
            this.tabPageKeyer.Controls.Add(this.numericUpDownSideToneDb);
            this.tabPageKeyer.Controls.Add(this.labelSideToneHz);
            this.tabPageKeyer.Controls.Add(this.numericUpDownSideToneHz);
            this.tabPageKeyer.Controls.Add(this.buttonToggleTone);
            this.tabPageKeyer.Name = "tabPageKeyer";
            this.tabPageKeyer.Text = "Keyer";
            // 
            // checkBoxEnable
            // 
            this.checkBoxEnable.Location = new System.Drawing.Point(10, 10);
            this.checkBoxEnable.Name = "checkBoxEnable";
            this.checkBoxEnable.Size = new System.Drawing.Size(150, 22);
            this.checkBoxEnable.Text = "Enable keyer";
            // 
            // labelWPM
            // 
            this.labelWPM.Location = new System.Drawing.Point(10, 40);
            this.labelWPM.Name = "labelWPM";
            this.labelWPM.Size = new System.Drawing.Size(150, 20);
            this.labelWPM.Text = "Speed (WPM)";
            // 
            // numericUpDownWPM
            // 
            this.numericUpDownWPM.Location = new System.Drawing.Point(170, 40);
            this.numericUpDownWPM.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.numericUpDownWPM.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericUpDownWPM.Name = "numericUpDownWPM";
            this.numericUpDownWPM.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownWPM.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // labelIambic
            // 
            this.labelIambic.Location = new System.Drawing.Point(10, 70);
            this.labelIambic.Name = "labelIambic";
            this.labelIambic.Size = new System.Drawing.Size(150, 20);
            this.labelIambic.Text = "Iambic mode";
            // 
            // comboBoxIambic
            // 
            this.comboBoxIambic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIambic.Items.AddRange(new object[] { "Iambic A", "Iambic B" });
            this.comboBoxIambic.Location = new System.Drawing.Point(170, 70);
            this.comboBoxIambic.Name = "comboBoxIambic";
            this.comboBoxIambic.Size = new System.Drawing.Size(120, 21);
            // 
            // labelKeyDelay
            // 
            this.labelKeyDelay.Location = new System.Drawing.Point(10, 100);
            this.labelKeyDelay.Name = "labelKeyDelay";
            this.labelKeyDelay.Size = new System.Drawing.Size(150, 20);
            this.labelKeyDelay.Text = "Key delay (ms)";
            // 
            // numericUpDownKeyDelay
            // 
            this.numericUpDownKeyDelay.Location = new System.Drawing.Point(170, 100);
            this.numericUpDownKeyDelay.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericUpDownKeyDelay.Name = "numericUpDownKeyDelay";
            this.numericUpDownKeyDelay.Size = new System.Drawing.Size(80, 20);
            // 
            // labelWeight
            // 
            this.labelWeight.Location = new System.Drawing.Point(10, 130);
            this.labelWeight.Name = "labelWeight";
            this.labelWeight.Size = new System.Drawing.Size(150, 20);
            this.labelWeight.Text = "Weight (%)";
            // 
            // numericUpDownWeight
            // 
            this.numericUpDownWeight.Location = new System.Drawing.Point(170, 130);
            this.numericUpDownWeight.Maximum = new decimal(new int[] { 75, 0, 0, 0 });
            this.numericUpDownWeight.Minimum = new decimal(new int[] { 25, 0, 0, 0 });
            this.numericUpDownWeight.Name = "numericUpDownWeight";
            this.numericUpDownWeight.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownWeight.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // labelLfDelay
            // 
            this.labelLfDelay.Location = new System.Drawing.Point(10, 160);
            this.labelLfDelay.Name = "labelLfDelay";
            this.labelLfDelay.Size = new System.Drawing.Size(150, 20);
            this.labelLfDelay.Text = "Letter delay (ms)";
            // 
            // numericUpDownLfDelay
            // 
            this.numericUpDownLfDelay.Location = new System.Drawing.Point(170, 160);
            this.numericUpDownLfDelay.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericUpDownLfDelay.Name = "numericUpDownLfDelay";
            this.numericUpDownLfDelay.Size = new System.Drawing.Size(80, 20);
            // 
            // checkBoxPaddleReverse
            // 
            this.checkBoxPaddleReverse.Location = new System.Drawing.Point(10, 190);
            this.checkBoxPaddleReverse.Name = "checkBoxPaddleReverse";
            this.checkBoxPaddleReverse.Size = new System.Drawing.Size(150, 22);
            this.checkBoxPaddleReverse.Text = "Reverse paddles";
            // 
            // labelSideToneDb
            // 
            this.labelSideToneDb.Location = new System.Drawing.Point(10, 220);
            this.labelSideToneDb.Name = "labelSideToneDb";
            this.labelSideToneDb.Size = new System.Drawing.Size(150, 20);
            this.labelSideToneDb.Text = "Sidetone level (dB)";
            // 
            // numericUpDownSideToneDb
            // 
            this.numericUpDownSideToneDb.Location = new System.Drawing.Point(170, 220);
            this.numericUpDownSideToneDb.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.numericUpDownSideToneDb.Name = "numericUpDownSideToneDb";
            this.numericUpDownSideToneDb.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownSideToneDb.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // labelSideToneHz
            // 
            this.labelSideToneHz.Location = new System.Drawing.Point(10, 250);
            this.labelSideToneHz.Name = "labelSideToneHz";
            this.labelSideToneHz.Size = new System.Drawing.Size(150, 20);
            this.labelSideToneHz.Text = "Sidetone pitch (Hz)";
            // 
            // numericUpDownSideToneHz
            // 
            this.numericUpDownSideToneHz.Location = new System.Drawing.Point(170, 250);
            this.numericUpDownSideToneHz.Maximum = new decimal(new int[] { 1200, 0, 0, 0 });
            this.numericUpDownSideToneHz.Minimum = new decimal(new int[] { 300, 0, 0, 0 });
            this.numericUpDownSideToneHz.Name = "numericUpDownSideToneHz";
            this.numericUpDownSideToneHz.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownSideToneHz.Value = new decimal(new int[] { 600, 0, 0, 0 });
            // 
            // buttonToggleTone
            // 
            this.buttonToggleTone.Location = new System.Drawing.Point(260, 250);
            this.buttonToggleTone.Name = "buttonToggleTone";
            this.buttonToggleTone.Size = new System.Drawing.Size(80, 23);
            this.buttonToggleTone.Text = "Test tone";
            this.buttonToggleTone.UseVisualStyleBackColor = false;
            // 
            // checkBoxConnect
            // 
            this.checkBoxConnect.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxConnect.Location = new System.Drawing.Point(380, 34);
            this.checkBoxConnect.Name = "checkBoxConnect";
            this.checkBoxConnect.Size = new System.Drawing.Size(90, 30);
            this.checkBoxConnect.Text = "Connect";
            this.checkBoxConnect.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxConnect.CheckedChanged += new System.EventHandler(this.checkBoxConnect_CheckedChanged);
            // 
            // labelStatus
            // 
            this.labelStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(484, 22);
            this.labelStatus.Text = "Not connected";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(484, 346);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.checkBoxConnect);
            this.Controls.Add(this.labelStatus);
            this.Name = "MainForm";
            this.Text = "Rentavan";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.tabControl.ResumeLayout(false);
            this.tabPageKeyer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWPM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownKeyDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLfDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSideToneDb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSideToneHz)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageKeyer;
        private System.Windows.Forms.CheckBox checkBoxEnable;
        private System.Windows.Forms.Label labelWPM;
        private System.Windows.Forms.NumericUpDown numericUpDownWPM;
        private System.Windows.Forms.Label labelIambic;
        private System.Windows.Forms.ComboBox comboBoxIambic;
        private System.Windows.Forms.Label labelKeyDelay;
        private System.Windows.Forms.NumericUpDown numericUpDownKeyDelay;
        private System.Windows.Forms.Label labelWeight;
        private System.Windows.Forms.NumericUpDown numericUpDownWeight;
        private System.Windows.Forms.Label labelLfDelay;
        private System.Windows.Forms.NumericUpDown numericUpDownLfDelay;
        private System.Windows.Forms.CheckBox checkBoxPaddleReverse;
        private System.Windows.Forms.Label labelSideToneDb;
        private System.Windows.Forms.NumericUpDown numericUpDownSideToneDb;
        private System.Windows.Forms.Label labelSideToneHz;
        private System.Windows.Forms.NumericUpDown numericUpDownSideToneHz;
        private System.Windows.Forms.Button buttonToggleTone;
        private System.Windows.Forms.CheckBox checkBoxConnect;
        private System.Windows.Forms.Label labelStatus;
    }
}
