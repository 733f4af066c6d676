namespace PRIRETIA.ACE.MOM.CCCStub
{
    partial class frmCCCStub
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        
        #region Windows Form Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPID = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtIsCCC0 = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.rdbAttach3 = new System.Windows.Forms.RadioButton();
            this.rdbAttach2 = new System.Windows.Forms.RadioButton();
            this.rdbAttach1 = new System.Windows.Forms.RadioButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.rdbExit3 = new System.Windows.Forms.RadioButton();
            this.rdbExit2 = new System.Windows.Forms.RadioButton();
            this.rdbExit1 = new System.Windows.Forms.RadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.rdbQuiesce3 = new System.Windows.Forms.RadioButton();
            this.rdbQuiesce2 = new System.Windows.Forms.RadioButton();
            this.rdbQuiesce1 = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rdbStopComponent3 = new System.Windows.Forms.RadioButton();
            this.rdbStopComponent2 = new System.Windows.Forms.RadioButton();
            this.rdbStopComponent1 = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rdbStartComponent3 = new System.Windows.Forms.RadioButton();
            this.rdbStartComponent2 = new System.Windows.Forms.RadioButton();
            this.rdbStartComponent1 = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdbStartRuntime3 = new System.Windows.Forms.RadioButton();
            this.rdbStartRuntime2 = new System.Windows.Forms.RadioButton();
            this.rdbStartRunTime1 = new System.Windows.Forms.RadioButton();
            this.txtTag = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(430, 274);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Exit";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(12, 41);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(268, 225);
            this.listBox1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "PID:";
            // 
            // txtPID
            // 
            this.txtPID.Location = new System.Drawing.Point(38, 15);
            this.txtPID.Name = "txtPID";
            this.txtPID.Size = new System.Drawing.Size(66, 20);
            this.txtPID.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(176, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Is CCC0?";
            // 
            // txtIsCCC0
            // 
            this.txtIsCCC0.Location = new System.Drawing.Point(228, 15);
            this.txtIsCCC0.Name = "txtIsCCC0";
            this.txtIsCCC0.Size = new System.Drawing.Size(52, 20);
            this.txtIsCCC0.TabIndex = 5;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox7);
            this.groupBox1.Controls.Add(this.groupBox6);
            this.groupBox1.Controls.Add(this.groupBox5);
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Location = new System.Drawing.Point(286, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(219, 257);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Debug Configuration";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.rdbAttach3);
            this.groupBox7.Controls.Add(this.rdbAttach2);
            this.groupBox7.Controls.Add(this.rdbAttach1);
            this.groupBox7.ForeColor = System.Drawing.Color.Black;
            this.groupBox7.Location = new System.Drawing.Point(6, 16);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(205, 35);
            this.groupBox7.TabIndex = 5;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Attach to MOM";
            // 
            // rdbAttach3
            // 
            this.rdbAttach3.AutoSize = true;
            this.rdbAttach3.Location = new System.Drawing.Point(124, 12);
            this.rdbAttach3.Name = "rdbAttach3";
            this.rdbAttach3.Size = new System.Drawing.Size(72, 17);
            this.rdbAttach3.TabIndex = 2;
            this.rdbAttach3.Text = "Exception";
            this.rdbAttach3.UseVisualStyleBackColor = true;
            this.rdbAttach3.CheckedChanged += new System.EventHandler(this.rdbAttach3_CheckedChanged);
            // 
            // rdbAttach2
            // 
            this.rdbAttach2.AutoSize = true;
            this.rdbAttach2.Location = new System.Drawing.Point(74, 12);
            this.rdbAttach2.Name = "rdbAttach2";
            this.rdbAttach2.Size = new System.Drawing.Size(44, 17);
            this.rdbAttach2.TabIndex = 1;
            this.rdbAttach2.Text = "Halt";
            this.rdbAttach2.UseVisualStyleBackColor = true;
            this.rdbAttach2.CheckedChanged += new System.EventHandler(this.rdbAttach2_CheckedChanged);
            // 
            // rdbAttach1
            // 
            this.rdbAttach1.AutoSize = true;
            this.rdbAttach1.Checked = true;
            this.rdbAttach1.Location = new System.Drawing.Point(7, 12);
            this.rdbAttach1.Name = "rdbAttach1";
            this.rdbAttach1.Size = new System.Drawing.Size(61, 17);
            this.rdbAttach1.TabIndex = 0;
            this.rdbAttach1.TabStop = true;
            this.rdbAttach1.Text = "Healthy";
            this.rdbAttach1.UseVisualStyleBackColor = true;
            this.rdbAttach1.CheckedChanged += new System.EventHandler(this.rdbAttach1_CheckedChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.rdbExit3);
            this.groupBox6.Controls.Add(this.rdbExit2);
            this.groupBox6.Controls.Add(this.rdbExit1);
            this.groupBox6.ForeColor = System.Drawing.Color.Black;
            this.groupBox6.Location = new System.Drawing.Point(8, 216);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(205, 35);
            this.groupBox6.TabIndex = 4;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Exit";
            // 
            // rdbExit3
            // 
            this.rdbExit3.AutoSize = true;
            this.rdbExit3.Location = new System.Drawing.Point(124, 12);
            this.rdbExit3.Name = "rdbExit3";
            this.rdbExit3.Size = new System.Drawing.Size(72, 17);
            this.rdbExit3.TabIndex = 2;
            this.rdbExit3.Text = "Exception";
            this.rdbExit3.UseVisualStyleBackColor = true;
            this.rdbExit3.CheckedChanged += new System.EventHandler(this.rdbExit3_CheckedChanged);
            // 
            // rdbExit2
            // 
            this.rdbExit2.AutoSize = true;
            this.rdbExit2.Location = new System.Drawing.Point(74, 12);
            this.rdbExit2.Name = "rdbExit2";
            this.rdbExit2.Size = new System.Drawing.Size(44, 17);
            this.rdbExit2.TabIndex = 1;
            this.rdbExit2.Text = "Halt";
            this.rdbExit2.UseVisualStyleBackColor = true;
            this.rdbExit2.CheckedChanged += new System.EventHandler(this.rdbExit2_CheckedChanged);
            // 
            // rdbExit1
            // 
            this.rdbExit1.AutoSize = true;
            this.rdbExit1.Checked = true;
            this.rdbExit1.Location = new System.Drawing.Point(7, 12);
            this.rdbExit1.Name = "rdbExit1";
            this.rdbExit1.Size = new System.Drawing.Size(61, 17);
            this.rdbExit1.TabIndex = 0;
            this.rdbExit1.TabStop = true;
            this.rdbExit1.Text = "Healthy";
            this.rdbExit1.UseVisualStyleBackColor = true;
            this.rdbExit1.CheckedChanged += new System.EventHandler(this.rdbExit1_CheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.rdbQuiesce3);
            this.groupBox5.Controls.Add(this.rdbQuiesce2);
            this.groupBox5.Controls.Add(this.rdbQuiesce1);
            this.groupBox5.ForeColor = System.Drawing.Color.Black;
            this.groupBox5.Location = new System.Drawing.Point(6, 177);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(205, 35);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Quiesce ";
            // 
            // rdbQuiesce3
            // 
            this.rdbQuiesce3.AutoSize = true;
            this.rdbQuiesce3.Location = new System.Drawing.Point(124, 12);
            this.rdbQuiesce3.Name = "rdbQuiesce3";
            this.rdbQuiesce3.Size = new System.Drawing.Size(72, 17);
            this.rdbQuiesce3.TabIndex = 2;
            this.rdbQuiesce3.Text = "Exception";
            this.rdbQuiesce3.UseVisualStyleBackColor = true;
            this.rdbQuiesce3.CheckedChanged += new System.EventHandler(this.rdbQuiesce3_CheckedChanged);
            // 
            // rdbQuiesce2
            // 
            this.rdbQuiesce2.AutoSize = true;
            this.rdbQuiesce2.Location = new System.Drawing.Point(74, 12);
            this.rdbQuiesce2.Name = "rdbQuiesce2";
            this.rdbQuiesce2.Size = new System.Drawing.Size(44, 17);
            this.rdbQuiesce2.TabIndex = 1;
            this.rdbQuiesce2.Text = "Halt";
            this.rdbQuiesce2.UseVisualStyleBackColor = true;
            this.rdbQuiesce2.CheckedChanged += new System.EventHandler(this.rdbQuiesce2_CheckedChanged);
            // 
            // rdbQuiesce1
            // 
            this.rdbQuiesce1.AutoSize = true;
            this.rdbQuiesce1.Checked = true;
            this.rdbQuiesce1.Location = new System.Drawing.Point(7, 12);
            this.rdbQuiesce1.Name = "rdbQuiesce1";
            this.rdbQuiesce1.Size = new System.Drawing.Size(61, 17);
            this.rdbQuiesce1.TabIndex = 0;
            this.rdbQuiesce1.TabStop = true;
            this.rdbQuiesce1.Text = "Healthy";
            this.rdbQuiesce1.UseVisualStyleBackColor = true;
            this.rdbQuiesce1.CheckedChanged += new System.EventHandler(this.rdbQuiesce1_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rdbStopComponent3);
            this.groupBox4.Controls.Add(this.rdbStopComponent2);
            this.groupBox4.Controls.Add(this.rdbStopComponent1);
            this.groupBox4.ForeColor = System.Drawing.Color.Black;
            this.groupBox4.Location = new System.Drawing.Point(6, 136);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(205, 35);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Stop Component";
            // 
            // rdbStopComponent3
            // 
            this.rdbStopComponent3.AutoSize = true;
            this.rdbStopComponent3.Location = new System.Drawing.Point(124, 12);
            this.rdbStopComponent3.Name = "rdbStopComponent3";
            this.rdbStopComponent3.Size = new System.Drawing.Size(72, 17);
            this.rdbStopComponent3.TabIndex = 2;
            this.rdbStopComponent3.Text = "Exception";
            this.rdbStopComponent3.UseVisualStyleBackColor = true;
            this.rdbStopComponent3.CheckedChanged += new System.EventHandler(this.rdbStopComponent3_CheckedChanged);
            // 
            // rdbStopComponent2
            // 
            this.rdbStopComponent2.AutoSize = true;
            this.rdbStopComponent2.Location = new System.Drawing.Point(74, 12);
            this.rdbStopComponent2.Name = "rdbStopComponent2";
            this.rdbStopComponent2.Size = new System.Drawing.Size(44, 17);
            this.rdbStopComponent2.TabIndex = 1;
            this.rdbStopComponent2.Text = "Halt";
            this.rdbStopComponent2.UseVisualStyleBackColor = true;
            this.rdbStopComponent2.CheckedChanged += new System.EventHandler(this.rdbStopComponent2_CheckedChanged);
            // 
            // rdbStopComponent1
            // 
            this.rdbStopComponent1.AutoSize = true;
            this.rdbStopComponent1.Checked = true;
            this.rdbStopComponent1.Location = new System.Drawing.Point(7, 12);
            this.rdbStopComponent1.Name = "rdbStopComponent1";
            this.rdbStopComponent1.Size = new System.Drawing.Size(61, 17);
            this.rdbStopComponent1.TabIndex = 0;
            this.rdbStopComponent1.TabStop = true;
            this.rdbStopComponent1.Text = "Healthy";
            this.rdbStopComponent1.UseVisualStyleBackColor = true;
            this.rdbStopComponent1.CheckedChanged += new System.EventHandler(this.rdbStopComponent1_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rdbStartComponent3);
            this.groupBox3.Controls.Add(this.rdbStartComponent2);
            this.groupBox3.Controls.Add(this.rdbStartComponent1);
            this.groupBox3.ForeColor = System.Drawing.Color.Black;
            this.groupBox3.Location = new System.Drawing.Point(6, 95);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(205, 35);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Start Component";
            // 
            // rdbStartComponent3
            // 
            this.rdbStartComponent3.AutoSize = true;
            this.rdbStartComponent3.Location = new System.Drawing.Point(124, 12);
            this.rdbStartComponent3.Name = "rdbStartComponent3";
            this.rdbStartComponent3.Size = new System.Drawing.Size(72, 17);
            this.rdbStartComponent3.TabIndex = 2;
            this.rdbStartComponent3.Text = "Exception";
            this.rdbStartComponent3.UseVisualStyleBackColor = true;
            this.rdbStartComponent3.CheckedChanged += new System.EventHandler(this.rdbStartComponent3_CheckedChanged);
            // 
            // rdbStartComponent2
            // 
            this.rdbStartComponent2.AutoSize = true;
            this.rdbStartComponent2.Location = new System.Drawing.Point(74, 12);
            this.rdbStartComponent2.Name = "rdbStartComponent2";
            this.rdbStartComponent2.Size = new System.Drawing.Size(44, 17);
            this.rdbStartComponent2.TabIndex = 1;
            this.rdbStartComponent2.Text = "Halt";
            this.rdbStartComponent2.UseVisualStyleBackColor = true;
            this.rdbStartComponent2.CheckedChanged += new System.EventHandler(this.rdbStartComponent2_CheckedChanged);
            // 
            // rdbStartComponent1
            // 
            this.rdbStartComponent1.AutoSize = true;
            this.rdbStartComponent1.Checked = true;
            this.rdbStartComponent1.Location = new System.Drawing.Point(7, 12);
            this.rdbStartComponent1.Name = "rdbStartComponent1";
            this.rdbStartComponent1.Size = new System.Drawing.Size(61, 17);
            this.rdbStartComponent1.TabIndex = 0;
            this.rdbStartComponent1.TabStop = true;
            this.rdbStartComponent1.Text = "Healthy";
            this.rdbStartComponent1.UseVisualStyleBackColor = true;
            this.rdbStartComponent1.CheckedChanged += new System.EventHandler(this.rdbStartComponent1_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdbStartRuntime3);
            this.groupBox2.Controls.Add(this.rdbStartRuntime2);
            this.groupBox2.Controls.Add(this.rdbStartRunTime1);
            this.groupBox2.ForeColor = System.Drawing.Color.Black;
            this.groupBox2.Location = new System.Drawing.Point(6, 54);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(205, 35);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Start Run Time";
            // 
            // rdbStartRuntime3
            // 
            this.rdbStartRuntime3.AutoSize = true;
            this.rdbStartRuntime3.Location = new System.Drawing.Point(124, 12);
            this.rdbStartRuntime3.Name = "rdbStartRuntime3";
            this.rdbStartRuntime3.Size = new System.Drawing.Size(72, 17);
            this.rdbStartRuntime3.TabIndex = 2;
            this.rdbStartRuntime3.Text = "Exception";
            this.rdbStartRuntime3.UseVisualStyleBackColor = true;
            this.rdbStartRuntime3.CheckedChanged += new System.EventHandler(this.rdbStartRuntime3_CheckedChanged);
            // 
            // rdbStartRuntime2
            // 
            this.rdbStartRuntime2.AutoSize = true;
            this.rdbStartRuntime2.Location = new System.Drawing.Point(74, 12);
            this.rdbStartRuntime2.Name = "rdbStartRuntime2";
            this.rdbStartRuntime2.Size = new System.Drawing.Size(44, 17);
            this.rdbStartRuntime2.TabIndex = 1;
            this.rdbStartRuntime2.Text = "Halt";
            this.rdbStartRuntime2.UseVisualStyleBackColor = true;
            this.rdbStartRuntime2.CheckedChanged += new System.EventHandler(this.rdbStartRuntime2_CheckedChanged);
            // 
            // rdbStartRunTime1
            // 
            this.rdbStartRunTime1.AutoSize = true;
            this.rdbStartRunTime1.Checked = true;
            this.rdbStartRunTime1.Location = new System.Drawing.Point(7, 12);
            this.rdbStartRunTime1.Name = "rdbStartRunTime1";
            this.rdbStartRunTime1.Size = new System.Drawing.Size(61, 17);
            this.rdbStartRunTime1.TabIndex = 0;
            this.rdbStartRunTime1.TabStop = true;
            this.rdbStartRunTime1.Text = "Healthy";
            this.rdbStartRunTime1.UseVisualStyleBackColor = true;
            this.rdbStartRunTime1.CheckedChanged += new System.EventHandler(this.rdbStartRunTime1_CheckedChanged);
            // 
            // txtTag
            // 
            this.txtTag.Location = new System.Drawing.Point(139, 15);
            this.txtTag.Name = "txtTag";
            this.txtTag.Size = new System.Drawing.Size(35, 20);
            this.txtTag.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(108, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Tag:";
            // 
            // frmCCCStub
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 304);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtTag);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtIsCCC0);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPID);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button1);
            this.Name = "frmCCCStub";
            this.Text = "CCC Stub";
            this.Load += new System.EventHandler(this.frmCCCStub_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        #endregion
        
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtIsCCC0;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.RadioButton rdbQuiesce3;
        private System.Windows.Forms.RadioButton rdbQuiesce2;
        private System.Windows.Forms.RadioButton rdbQuiesce1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton rdbStopComponent3;
        private System.Windows.Forms.RadioButton rdbStopComponent2;
        private System.Windows.Forms.RadioButton rdbStopComponent1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rdbStartComponent3;
        private System.Windows.Forms.RadioButton rdbStartComponent2;
        private System.Windows.Forms.RadioButton rdbStartComponent1;
        private System.Windows.Forms.RadioButton rdbStartRuntime3;
        private System.Windows.Forms.RadioButton rdbStartRuntime2;
        private System.Windows.Forms.RadioButton rdbStartRunTime1;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.RadioButton rdbExit3;
        private System.Windows.Forms.RadioButton rdbExit2;
        private System.Windows.Forms.RadioButton rdbExit1;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.RadioButton rdbAttach3;
        private System.Windows.Forms.RadioButton rdbAttach2;
        private System.Windows.Forms.RadioButton rdbAttach1;
        private System.Windows.Forms.TextBox txtTag;
        private System.Windows.Forms.Label label3;
    }
}
