namespace CSharpExample {
    partial class HealthpointSimulator {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this._btnProcessClaim = new System.Windows.Forms.Button();
            this._txtPayload = new System.Windows.Forms.TextBox();
            this._lblAmount = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._txtServiceDate = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this._txtPatientID = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this._txtServiceRef = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._txtItemCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._txtAmount = new System.Windows.Forms.TextBox();
            this._btnClear = new System.Windows.Forms.Button();
            this._btnAddItem = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._chkCancel = new System.Windows.Forms.CheckBox();
            this._txtRefTag = new System.Windows.Forms.TextBox();
            this._lblRefTag = new System.Windows.Forms.Label();
            this._txtItemCount = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this._txtTotalAmount = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this._txtServiceType = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this._txtProviderID = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this._txtUri = new System.Windows.Forms.TextBox();
            this._tabControl = new System.Windows.Forms.TabControl();
            this.tabRequest = new System.Windows.Forms.TabPage();
            this.tabResponse = new System.Windows.Forms.TabPage();
            this._txtResponse = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this._tabControl.SuspendLayout();
            this.tabRequest.SuspendLayout();
            this.tabResponse.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnProcessClaim
            // 
            this._btnProcessClaim.Location = new System.Drawing.Point(456, 372);
            this._btnProcessClaim.Name = "_btnProcessClaim";
            this._btnProcessClaim.Size = new System.Drawing.Size(200, 23);
            this._btnProcessClaim.TabIndex = 0;
            this._btnProcessClaim.Text = "Process Claim";
            this._btnProcessClaim.UseVisualStyleBackColor = true;
            this._btnProcessClaim.Click += new System.EventHandler(this._btnProcessClaim_Click);
            // 
            // _txtPayload
            // 
            this._txtPayload.AcceptsReturn = true;
            this._txtPayload.Location = new System.Drawing.Point(0, 101);
            this._txtPayload.Multiline = true;
            this._txtPayload.Name = "_txtPayload";
            this._txtPayload.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._txtPayload.Size = new System.Drawing.Size(464, 227);
            this._txtPayload.TabIndex = 1;
            this._txtPayload.Text = "\t";
            this._txtPayload.TextChanged += new System.EventHandler(this.RefreshUriBox);
            // 
            // _lblAmount
            // 
            this._lblAmount.AutoSize = true;
            this._lblAmount.Location = new System.Drawing.Point(6, 22);
            this._lblAmount.Name = "_lblAmount";
            this._lblAmount.Size = new System.Drawing.Size(46, 13);
            this._lblAmount.TabIndex = 1;
            this._lblAmount.Text = "Amount:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._txtServiceDate);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this._txtPatientID);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this._txtServiceRef);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._txtItemCode);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this._txtAmount);
            this.groupBox1.Controls.Add(this._lblAmount);
            this.groupBox1.Controls.Add(this._btnClear);
            this.groupBox1.Controls.Add(this._btnAddItem);
            this.groupBox1.Location = new System.Drawing.Point(3, 187);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(152, 179);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Add claim item";
            // 
            // _txtServiceDate
            // 
            this._txtServiceDate.Location = new System.Drawing.Point(77, 123);
            this._txtServiceDate.Name = "_txtServiceDate";
            this._txtServiceDate.Size = new System.Drawing.Size(69, 20);
            this._txtServiceDate.TabIndex = 6;
            this._txtServiceDate.Text = "20131017";
            this._txtServiceDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 126);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Service date:";
            // 
            // _txtPatientID
            // 
            this._txtPatientID.Location = new System.Drawing.Point(77, 97);
            this._txtPatientID.Name = "_txtPatientID";
            this._txtPatientID.Size = new System.Drawing.Size(69, 20);
            this._txtPatientID.TabIndex = 6;
            this._txtPatientID.Text = "21";
            this._txtPatientID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Patient ID:";
            // 
            // _txtServiceRef
            // 
            this._txtServiceRef.Location = new System.Drawing.Point(77, 71);
            this._txtServiceRef.Name = "_txtServiceRef";
            this._txtServiceRef.Size = new System.Drawing.Size(69, 20);
            this._txtServiceRef.TabIndex = 6;
            this._txtServiceRef.Text = "01";
            this._txtServiceRef.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Service ref:";
            // 
            // _txtItemCode
            // 
            this._txtItemCode.Location = new System.Drawing.Point(77, 45);
            this._txtItemCode.Name = "_txtItemCode";
            this._txtItemCode.Size = new System.Drawing.Size(69, 20);
            this._txtItemCode.TabIndex = 6;
            this._txtItemCode.Text = "00001";
            this._txtItemCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Item code:";
            // 
            // _txtAmount
            // 
            this._txtAmount.Location = new System.Drawing.Point(77, 19);
            this._txtAmount.Name = "_txtAmount";
            this._txtAmount.Size = new System.Drawing.Size(69, 20);
            this._txtAmount.TabIndex = 6;
            this._txtAmount.Text = "10008";
            this._txtAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _btnClear
            // 
            this._btnClear.Location = new System.Drawing.Point(84, 149);
            this._btnClear.Name = "_btnClear";
            this._btnClear.Size = new System.Drawing.Size(62, 23);
            this._btnClear.TabIndex = 3;
            this._btnClear.Text = "Clear";
            this._btnClear.UseVisualStyleBackColor = true;
            this._btnClear.Click += new System.EventHandler(this._btnClear_Click);
            // 
            // _btnAddItem
            // 
            this._btnAddItem.Location = new System.Drawing.Point(9, 149);
            this._btnAddItem.Name = "_btnAddItem";
            this._btnAddItem.Size = new System.Drawing.Size(69, 23);
            this._btnAddItem.TabIndex = 3;
            this._btnAddItem.Text = "Add Item";
            this._btnAddItem.UseVisualStyleBackColor = true;
            this._btnAddItem.Click += new System.EventHandler(this._btnAddItem_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._chkCancel);
            this.groupBox2.Controls.Add(this._txtRefTag);
            this.groupBox2.Controls.Add(this._lblRefTag);
            this.groupBox2.Controls.Add(this._txtItemCount);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this._txtTotalAmount);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this._txtServiceType);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this._txtProviderID);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Location = new System.Drawing.Point(3, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(152, 169);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Claim data";
            // 
            // _chkCancel
            // 
            this._chkCancel.AutoSize = true;
            this._chkCancel.Location = new System.Drawing.Point(9, 123);
            this._chkCancel.Name = "_chkCancel";
            this._chkCancel.Size = new System.Drawing.Size(97, 17);
            this._chkCancel.TabIndex = 7;
            this._chkCancel.Text = "Cancel request";
            this._chkCancel.UseVisualStyleBackColor = true;
            this._chkCancel.CheckedChanged += new System.EventHandler(this._chkCancel_CheckedChanged);
            // 
            // _txtRefTag
            // 
            this._txtRefTag.Location = new System.Drawing.Point(77, 143);
            this._txtRefTag.Name = "_txtRefTag";
            this._txtRefTag.Size = new System.Drawing.Size(69, 20);
            this._txtRefTag.TabIndex = 6;
            this._txtRefTag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._txtRefTag.Visible = false;
            this._txtRefTag.TextChanged += new System.EventHandler(this.RefreshUriBox);
            // 
            // _lblRefTag
            // 
            this._lblRefTag.AutoSize = true;
            this._lblRefTag.Location = new System.Drawing.Point(6, 146);
            this._lblRefTag.Name = "_lblRefTag";
            this._lblRefTag.Size = new System.Drawing.Size(45, 13);
            this._lblRefTag.TabIndex = 1;
            this._lblRefTag.Text = "Ref tag:";
            this._lblRefTag.Visible = false;
            // 
            // _txtItemCount
            // 
            this._txtItemCount.Location = new System.Drawing.Point(77, 97);
            this._txtItemCount.Name = "_txtItemCount";
            this._txtItemCount.Size = new System.Drawing.Size(69, 20);
            this._txtItemCount.TabIndex = 6;
            this._txtItemCount.Text = "1";
            this._txtItemCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._txtItemCount.TextChanged += new System.EventHandler(this.RefreshUriBox);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 100);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Items count:";
            // 
            // _txtTotalAmount
            // 
            this._txtTotalAmount.Location = new System.Drawing.Point(77, 71);
            this._txtTotalAmount.Name = "_txtTotalAmount";
            this._txtTotalAmount.Size = new System.Drawing.Size(69, 20);
            this._txtTotalAmount.TabIndex = 6;
            this._txtTotalAmount.Text = "10008";
            this._txtTotalAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._txtTotalAmount.TextChanged += new System.EventHandler(this.RefreshUriBox);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 74);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(72, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "Total amount:";
            // 
            // _txtServiceType
            // 
            this._txtServiceType.Location = new System.Drawing.Point(77, 45);
            this._txtServiceType.Name = "_txtServiceType";
            this._txtServiceType.Size = new System.Drawing.Size(69, 20);
            this._txtServiceType.TabIndex = 6;
            this._txtServiceType.Text = "D";
            this._txtServiceType.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._txtServiceType.TextChanged += new System.EventHandler(this.RefreshUriBox);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(66, 13);
            this.label8.TabIndex = 1;
            this.label8.Text = "Service type";
            // 
            // _txtProviderID
            // 
            this._txtProviderID.Location = new System.Drawing.Point(77, 19);
            this._txtProviderID.Name = "_txtProviderID";
            this._txtProviderID.Size = new System.Drawing.Size(69, 20);
            this._txtProviderID.TabIndex = 6;
            this._txtProviderID.Text = "2147661H";
            this._txtProviderID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._txtProviderID.TextChanged += new System.EventHandler(this.RefreshUriBox);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(63, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "Provider ID:";
            // 
            // _txtUri
            // 
            this._txtUri.Location = new System.Drawing.Point(0, 0);
            this._txtUri.Multiline = true;
            this._txtUri.Name = "_txtUri";
            this._txtUri.ReadOnly = true;
            this._txtUri.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._txtUri.Size = new System.Drawing.Size(464, 101);
            this._txtUri.TabIndex = 7;
            // 
            // _tabControl
            // 
            this._tabControl.Controls.Add(this.tabRequest);
            this._tabControl.Controls.Add(this.tabResponse);
            this._tabControl.Location = new System.Drawing.Point(184, 12);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(472, 354);
            this._tabControl.TabIndex = 8;
            // 
            // tabRequest
            // 
            this.tabRequest.Controls.Add(this._txtPayload);
            this.tabRequest.Controls.Add(this._txtUri);
            this.tabRequest.Location = new System.Drawing.Point(4, 22);
            this.tabRequest.Name = "tabRequest";
            this.tabRequest.Padding = new System.Windows.Forms.Padding(3);
            this.tabRequest.Size = new System.Drawing.Size(464, 328);
            this.tabRequest.TabIndex = 0;
            this.tabRequest.Text = "Request";
            this.tabRequest.UseVisualStyleBackColor = true;
            // 
            // tabResponse
            // 
            this.tabResponse.Controls.Add(this._txtResponse);
            this.tabResponse.Location = new System.Drawing.Point(4, 22);
            this.tabResponse.Name = "tabResponse";
            this.tabResponse.Padding = new System.Windows.Forms.Padding(3);
            this.tabResponse.Size = new System.Drawing.Size(464, 328);
            this.tabResponse.TabIndex = 1;
            this.tabResponse.Text = "Response";
            this.tabResponse.UseVisualStyleBackColor = true;
            // 
            // _txtResponse
            // 
            this._txtResponse.AcceptsReturn = true;
            this._txtResponse.Location = new System.Drawing.Point(0, 0);
            this._txtResponse.Multiline = true;
            this._txtResponse.Name = "_txtResponse";
            this._txtResponse.ReadOnly = true;
            this._txtResponse.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._txtResponse.Size = new System.Drawing.Size(464, 328);
            this._txtResponse.TabIndex = 9;
            // 
            // HealthpointSimulator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(668, 407);
            this.Controls.Add(this._tabControl);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._btnProcessClaim);
            this.Name = "HealthpointSimulator";
            this.Text = "Healthpoint Simulator";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this._tabControl.ResumeLayout(false);
            this.tabRequest.ResumeLayout(false);
            this.tabRequest.PerformLayout();
            this.tabResponse.ResumeLayout(false);
            this.tabResponse.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button _btnProcessClaim;
        private System.Windows.Forms.TextBox _txtPayload;
        private System.Windows.Forms.Label _lblAmount;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox _txtAmount;
        private System.Windows.Forms.Button _btnAddItem;
        private System.Windows.Forms.TextBox _txtServiceDate;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox _txtPatientID;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox _txtServiceRef;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox _txtItemCode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox _txtItemCount;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox _txtTotalAmount;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox _txtServiceType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox _txtProviderID;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox _chkCancel;
        private System.Windows.Forms.TextBox _txtUri;
        private System.Windows.Forms.Button _btnClear;
        private System.Windows.Forms.TabControl _tabControl;
        private System.Windows.Forms.TabPage tabRequest;
        private System.Windows.Forms.TabPage tabResponse;
        private System.Windows.Forms.TextBox _txtResponse;
        private System.Windows.Forms.TextBox _txtRefTag;
        private System.Windows.Forms.Label _lblRefTag;
    }
}
