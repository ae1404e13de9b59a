/*
 * A Windows Forms screen for trying Easyclaim requests: the user picks bulk bill, part paid or
 * fully paid, edits the matching XML request in a text box, and presses a button. The button sends
 * the text through one TerminalAdapterEasyclaim created with the form, and the result is shown in
 * message boxes. Changing the claim type swaps in that type's sample XML. The Rights Assigned
 * choice is shown and used only for bulk bill.
 */
using System;
using System.Windows.Forms;
using Mivolin.Integ;
using Mivolin.Integ.Domain;

namespace CSharpExample
{
    public class MedicareEasyclaimSimulator : Form
    {
        /// <summary>
        /// Built once in the constructor and reused for every claim this form sends.
        /// </summary>
        private readonly TerminalAdapterEasyclaim _easyclaimAdapter;
        private POSInformation _posInfo;
        private Button _btnProcessClaim;
        private TextBox _txtPayload;
        private GroupBox groupBox1;
        private RadioButton _radPartPaid;
        private RadioButton _radBulkBill;
        private RadioButton _radFullyPaid;
        /// <summary>
        /// The sample requests are formatted once, when the form is created, so dateOfService stays
        /// fixed at that moment. The zzz format appends the local UTC offset, such as +10:00.
        /// </summary>
        private String payloadBulkbill = String.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?>
<ns1:bulkBilleClaimingRequest xmlns:ns1=""http://medicareaustralia.gov.au/eclaiming/version-2"">
<claim cevRequestInd=""N"">
<voucher voucherId=""01"" serviceTypeCde=""O"">
<service mbsItemNum=""23"" dateOfService=""{0:yyyy-MM-ddzzz}"" serviceId=""0001""/>
</voucher>
<patient memberNum=""3950120841"" memberRefNum=""1""/>
<servicingProvider providerNum=""2147661H""/>
</claim>
</ns1:bulkBilleClaimingRequest>", DateTime.Now);

        private String payloadPartPaid = String.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?>
<ns1:patienteClaimingRequest xmlns:ns1=""http://medicareaustralia.gov.au/eclaiming/version-2"">
<claim accountReferenceNum=""123456789"" accountPaidInd=""N"">
<voucher voucherId=""01"" serviceTypeCde=""O"">
<service lspnNum=""1"" dateOfService=""{0:yyyy-MM-ddzzz}"" itemOverrideCde=""AP"" mbsItemNum=""23"" chargeAmount=""10000"" serviceId=""0001""/>
</voucher>
<patient memberNum=""5950086671"" memberRefNum=""1""/>
<servicingProvider providerNum=""2147661H""/>
</claim>
</ns1:patienteClaimingRequest>", DateTime.Now);

        private String payloadFullyPaid = String.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?>
<ns1:patienteClaimingRequest xmlns:ns1=""http://medicareaustralia.gov.au/eclaiming/version-2"">
<claim accountReferenceNum=""123456789"" accountPaidInd=""Y"">
<voucher voucherId=""01"" serviceTypeCde=""O"">
<service lspnNum=""1"" dateOfService=""{0:yyyy-MM-ddzzz}"" itemOverrideCde=""AP"" mbsItemNum=""23"" chargeAmount=""10000"" serviceId=""0001""/>
</voucher>
<patient memberNum=""5950086671"" memberRefNum=""1""/>
<servicingProvider providerNum=""2147661H""/>
</claim>
</ns1:patienteClaimingRequest>", DateTime.Now);

        /// <summary>
        /// Designer controls must exist before the text box and radio buttons are set here.
        /// </summary>
        public MedicareEasyclaimSimulator()
        {
            InitializeComponent();

            _posInfo = new POSInformation("ACME", "ACME POS", "1.2.3", "123 Happy Lane");
            _easyclaimAdapter = new TerminalAdapterEasyclaim(_posInfo);

            _txtPayload.Text = payloadBulkbill;
            // Checking this button raises ClaimType_CheckedChanged, which loads the bulk bill XML
            // again and shows the Rights Assigned group.
            _radBulkBill.Checked = true;
        }

        private void _btnProcessClaim_Click(object sender, EventArgs e)
        {
            ITransactionResult transactionResult;
            // The text is sent exactly as typed, including any edits.
            var payload = _txtPayload.Text;

            // Only bulk bill claims take the Rights Assigned choice. Any state other than bulk
            // bill or part paid falls through to a fully paid claim.
            if (_radBulkBill.Checked)
                transactionResult = _easyclaimAdapter.BulkBillClaim(payload, _radRightsAssignedTrue.Checked);
            else if (_radPartPaid.Checked)
                transactionResult = _easyclaimAdapter.PartPaidClaim(payload);
            else
                transactionResult = _easyclaimAdapter.FullyPaidClaim(payload);

            // Shows either the error message or the transaction status, then always shows a second
            // box with the Easyclaim status code.
            if (transactionResult.ErrorOccurred())
                MessageBox.Show(transactionResult.GetError().GetErrorMessage());
            else
                MessageBox.Show(transactionResult.GetTransaction().GetStatus());

            MessageBox.Show("Status code: " + transactionResult.GetTransaction().GetEasyclaimStatusCode());
        }

        /// <summary>
        /// All three claim-type buttons share this handler. It reads which button is checked, not
        /// the sender, and replacing the text discards any edits the user made.
        /// </summary>
        private void ClaimType_CheckedChanged(object sender, EventArgs e)
        {
            if (_radBulkBill.Checked)
            {
                _txtPayload.Text = payloadBulkbill;
                _grbRightsAssigned.Visible = true;
            }
            else if (_radPartPaid.Checked)
            {
                _txtPayload.Text = payloadPartPaid;
                _grbRightsAssigned.Visible = false;
            }
            else
            {
                _txtPayload.Text = payloadFullyPaid;
                _grbRightsAssigned.Visible = false;
            }
        }
        /// <summary>
        /// Disposes the designer container if one was created, then the form itself.
        /// </summary>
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
            _btnProcessClaim = new System.Windows.Forms.Button();
            _txtPayload = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._radFullyPaid = new System.Windows.Forms.RadioButton();
            this._radPartPaid = new System.Windows.Forms.RadioButton();
            this._radBulkBill = new System.Windows.Forms.RadioButton();
            this._grbRightsAssigned = new System.Windows.Forms.GroupBox();
            this._radRightsAssignedTrue = new System.Windows.Forms.RadioButton();
            this._radRightsAssignedFalse = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this._grbRightsAssigned.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnProcessClaim
            // 
            this._btnProcessClaim.Location = new System.Drawing.Point(456, 298);
            this._btnProcessClaim.Name = "_btnProcessClaim";
            this._btnProcessClaim.Size = new System.Drawing.Size(200, 23);
            this._btnProcessClaim.TabIndex = 0;
            this._btnProcessClaim.Text = "Process Claim";
            this._btnProcessClaim.UseVisualStyleBackColor = true;
            this._btnProcessClaim.Click += new System.EventHandler(this._btnProcessClaim_Click);
            // 
            // _txtPayload
            // 
            this._txtPayload.Location = new System.Drawing.Point(161, 13);
            this._txtPayload.Multiline = true;
            this._txtPayload.Name = "_txtPayload";
            this._txtPayload.Size = new System.Drawing.Size(495, 267);
            this._txtPayload.TabIndex = 1;
            this._txtPayload.Text = "\t";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._radFullyPaid);
            this.groupBox1.Controls.Add(this._radPartPaid);
            this.groupBox1.Controls.Add(this._radBulkBill);
            this.groupBox1.Location = new System.Drawing.Point(22, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(118, 99);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Claim Types";
            // 
            // _radFullyPaid
            // 
            this._radFullyPaid.AutoSize = true;
            this._radFullyPaid.Location = new System.Drawing.Point(19, 67);
            this._radFullyPaid.Name = "_radFullyPaid";
            this._radFullyPaid.Size = new System.Drawing.Size(70, 17);
            this._radFullyPaid.TabIndex = 2;
            this._radFullyPaid.TabStop = true;
            this._radFullyPaid.Text = "Fully Paid";
            this._radFullyPaid.UseVisualStyleBackColor = true;
            this._radFullyPaid.CheckedChanged += new System.EventHandler(this.ClaimType_CheckedChanged);
            // 
            // _radPartPaid
            // 
            this._radPartPaid.AutoSize = true;
            this._radPartPaid.Location = new System.Drawing.Point(19, 44);
            this._radPartPaid.Name = "_radPartPaid";
            this._radPartPaid.Size = new System.Drawing.Size(68, 17);
            this._radPartPaid.TabIndex = 1;
            this._radPartPaid.TabStop = true;
            this._radPartPaid.Text = "Part Paid";
            this._radPartPaid.UseVisualStyleBackColor = true;
            this._radPartPaid.CheckedChanged += new System.EventHandler(this.ClaimType_CheckedChanged);
            // 
            // _radBulkBill
            // 
            this._radBulkBill.AutoSize = true;
            this._radBulkBill.Location = new System.Drawing.Point(19, 21);
            this._radBulkBill.Name = "_radBulkBill";
            this._radBulkBill.Size = new System.Drawing.Size(62, 17);
            this._radBulkBill.TabIndex = 0;
            this._radBulkBill.TabStop = true;
            this._radBulkBill.Text = "Bulk Bill";
            this._radBulkBill.UseVisualStyleBackColor = true;
            this._radBulkBill.CheckedChanged += new System.EventHandler(this.ClaimType_CheckedChanged);
            // 
            // _grbRightsAssigned
            // 
            this._grbRightsAssigned.Controls.Add(this._radRightsAssignedFalse);
            this._grbRightsAssigned.Controls.Add(this._radRightsAssignedTrue);
            this._grbRightsAssigned.Location = new System.Drawing.Point(22, 127);
            this._grbRightsAssigned.Name = "_grbRightsAssigned";
            this._grbRightsAssigned.Size = new System.Drawing.Size(118, 76);
            this._grbRightsAssigned.TabIndex = 3;
            this._grbRightsAssigned.TabStop = false;
            this._grbRightsAssigned.Text = "Rights Assigned";
            // 
            // _radRightsAssignedTrue
            // 
            this._radRightsAssignedTrue.AutoSize = true;
            this._radRightsAssignedTrue.Checked = true;
            this._radRightsAssignedTrue.Location = new System.Drawing.Point(18, 19);
            this._radRightsAssignedTrue.Name = "_radRightsAssignedTrue";
            this._radRightsAssignedTrue.Size = new System.Drawing.Size(47, 17);
            this._radRightsAssignedTrue.TabIndex = 0;
            this._radRightsAssignedTrue.TabStop = true;
            this._radRightsAssignedTrue.Text = "True";
            this._radRightsAssignedTrue.UseVisualStyleBackColor = true;
            // 
            // _radRightsAssignedFalse
            // 
            this._radRightsAssignedFalse.AutoSize = true;
            this._radRightsAssignedFalse.Location = new System.Drawing.Point(18, 42);
            this._radRightsAssignedFalse.Name = "_radRightsAssignedFalse";
            this._radRightsAssignedFalse.Size = new System.Drawing.Size(50, 17);
            this._radRightsAssignedFalse.TabIndex = 1;
            this._radRightsAssignedFalse.Text = "False";
            this._radRightsAssignedFalse.UseVisualStyleBackColor = true;
            // 
            // MedicareEasyclaimSimulator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(668, 333);
            this.Controls.Add(this._grbRightsAssigned);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._txtPayload);
            this.Controls.Add(this._btnProcessClaim);
            this.Name = "MedicareEasyclaimSimulator";
            this.Text = "Medicare Easyclaim Simulator";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this._grbRightsAssigned.ResumeLayout(false);
            this._grbRightsAssigned.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private RadioButton _radRightsAssignedFalse;
        private RadioButton _radRightsAssignedTrue;
        private GroupBox _grbRightsAssigned;
    }
}
