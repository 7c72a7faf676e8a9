namespace DMTool.Tools
{
    partial class UcCheckDb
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnShowDetail = new System.Windows.Forms.Button();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.btnCheckDb = new System.Windows.Forms.Button();
            this.txtLogViewer = new System.Windows.Forms.TextBox();
            this.txtDbLocalTestTimeout = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtServiceTimeout = new System.Windows.Forms.TextBox();
            this.lblServiceTimeout = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.btnShowDetail);
            this.groupBox1.Controls.Add(this.panelProgress);
            this.groupBox1.Controls.Add(this.btnCheckDb);
            this.groupBox1.Controls.Add(this.txtLogViewer);
            this.groupBox1.Controls.Add(this.txtDbLocalTestTimeout);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtServiceTimeout);
            this.groupBox1.Controls.Add(this.lblServiceTimeout);
            this.groupBox1.Location = new System.Drawing.Point(0, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(698, 335);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Check Database";
            // 
            // btnShowDetail
            // 
            this.btnShowDetail.Location = new System.Drawing.Point(7, 138);
            this.btnShowDetail.Name = "btnShowDetail";
            this.btnShowDetail.Size = new System.Drawing.Size(100, 20);
            this.btnShowDetail.TabIndex = 17;
            this.btnShowDetail.Text = "자세히 보기";
            this.btnShowDetail.UseVisualStyleBackColor = true;
            this.btnShowDetail.Click += new System.EventHandler(this.btnShowDetail_Click);
            // 
            // panelProgress
            // 
            this.panelProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelProgress.Location = new System.Drawing.Point(7, 121);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(684, 15);
            this.panelProgress.TabIndex = 18;
            // 
            // btnCheckDb
            // 
            this.btnCheckDb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCheckDb.Location = new System.Drawing.Point(615, 93);
            this.btnCheckDb.Name = "btnCheckDb";
            this.btnCheckDb.Size = new System.Drawing.Size(75, 23);
            this.btnCheckDb.TabIndex = 15;
            this.btnCheckDb.Text = "실행";
            this.btnCheckDb.UseVisualStyleBackColor = true;
            this.btnCheckDb.Click += new System.EventHandler(this.btnCheckDb_Click);
            // 
            // txtLogViewer
            // 
            this.txtLogViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogViewer.Location = new System.Drawing.Point(7, 164);
            this.txtLogViewer.Multiline = true;
            this.txtLogViewer.Name = "txtLogViewer";
            this.txtLogViewer.Size = new System.Drawing.Size(683, 165);
            this.txtLogViewer.TabIndex = 12;
            this.txtLogViewer.Visible = false;
            // 
            // txtDbLocalTestTimeout
            // 
            this.txtDbLocalTestTimeout.Location = new System.Drawing.Point(288, 50);
            this.txtDbLocalTestTimeout.Name = "txtDbLocalTestTimeout";
            this.txtDbLocalTestTimeout.Size = new System.Drawing.Size(48, 21);
            this.txtDbLocalTestTimeout.TabIndex = 8;
            this.txtDbLocalTestTimeout.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDbLocalTestTimeout_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(21, 53);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(229, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "Database Connection Timeout (Local) :";
            // 
            // txtServiceTimeout
            // 
            this.txtServiceTimeout.Location = new System.Drawing.Point(288, 23);
            this.txtServiceTimeout.Name = "txtServiceTimeout";
            this.txtServiceTimeout.Size = new System.Drawing.Size(48, 21);
            this.txtServiceTimeout.TabIndex = 1;
            this.txtServiceTimeout.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtServiceTimeout_KeyPress);
            // 
            // lblServiceTimeout
            // 
            this.lblServiceTimeout.AutoSize = true;
            this.lblServiceTimeout.Location = new System.Drawing.Point(116, 26);
            this.lblServiceTimeout.Name = "lblServiceTimeout";
            this.lblServiceTimeout.Size = new System.Drawing.Size(134, 12);
            this.lblServiceTimeout.TabIndex = 0;
            this.lblServiceTimeout.Text = "Service Start Timeout :";
            // 
            // UcCheckDb
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "UcCheckDb";
            this.Size = new System.Drawing.Size(698, 341);
            this.Load += new System.EventHandler(this.UcCheckDb_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtServiceTimeout;
        private System.Windows.Forms.Label lblServiceTimeout;
        private System.Windows.Forms.TextBox txtDbLocalTestTimeout;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtLogViewer;
        private System.Windows.Forms.Button btnCheckDb;
        private System.Windows.Forms.Button btnShowDetail;
        private System.Windows.Forms.Panel panelProgress;
    }
}
