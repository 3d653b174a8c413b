namespace NavXtender.Forms
{
    partial class ManualCompanySelectForm
    {
        /// <summary>
        /// Used to store components created in the designer code
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Use this method to kill off any resources.
        /// </summary>
        /// <param name="disposing">Indicates whether the process is disposing things that should be cleaned up.</param>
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
        /// Required method for Form window rendering logic
        /// </summary>
        private void InitializeComponent()
        {
            this.UI_lbl_message = new System.Windows.Forms.Label();
            this.UI_combo_company = new System.Windows.Forms.ComboBox();
            this.UI_btn_accept = new System.Windows.Forms.Button();
            this.UI_chkbox_saveCompany = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // UI_lbl_message
            // 
            this.UI_lbl_message.AutoSize = true;
            this.UI_lbl_message.Location = new System.Drawing.Point(13, 13);
            this.UI_lbl_message.Name = "UI_lbl_message";
            this.UI_lbl_message.Size = new System.Drawing.Size(115, 13);
            this.UI_lbl_message.TabIndex = 0;
            this.UI_lbl_message.Text = "please select company";
            // 
            // UI_combo_company
            // 
            this.UI_combo_company.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.UI_combo_company.FormattingEnabled = true;
            this.UI_combo_company.Location = new System.Drawing.Point(12, 67);
            this.UI_combo_company.Name = "UI_combo_company";
            this.UI_combo_company.Size = new System.Drawing.Size(350, 21);
            this.UI_combo_company.TabIndex = 1;
            // 
            // UI_btn_accept
            // 
            this.UI_btn_accept.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.UI_btn_accept.Location = new System.Drawing.Point(287, 94);
            this.UI_btn_accept.Name = "UI_btn_accept";
            this.UI_btn_accept.Size = new System.Drawing.Size(75, 23);
            this.UI_btn_accept.TabIndex = 3;
            this.UI_btn_accept.Text = "Select";
            this.UI_btn_accept.UseVisualStyleBackColor = true;
            this.UI_btn_accept.Click += new System.EventHandler(this.UI_btn_accept_Click);
            // 
            // UI_chkbox_saveCompany
            // 
            this.UI_chkbox_saveCompany.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.UI_chkbox_saveCompany.AutoSize = true;
            this.UI_chkbox_saveCompany.Location = new System.Drawing.Point(12, 98);
            this.UI_chkbox_saveCompany.Name = "UI_chkbox_saveCompany";
            this.UI_chkbox_saveCompany.Size = new System.Drawing.Size(144, 17);
            this.UI_chkbox_saveCompany.TabIndex = 2;
            this.UI_chkbox_saveCompany.Text = "Always use this company";
            this.UI_chkbox_saveCompany.UseVisualStyleBackColor = true;
            // 
            // ManualCompanySelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 129);
            this.Controls.Add(this.UI_chkbox_saveCompany);
            this.Controls.Add(this.UI_btn_accept);
            this.Controls.Add(this.UI_combo_company);
            this.Controls.Add(this.UI_lbl_message);
            this.Name = "ManualCompanySelectForm";
            this.Text = "NavXtender: Select Company";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ManualCompanySelectForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label UI_lbl_message;
        private System.Windows.Forms.ComboBox UI_combo_company;
        private System.Windows.Forms.Button UI_btn_accept;
        private System.Windows.Forms.CheckBox UI_chkbox_saveCompany;
    }
}
