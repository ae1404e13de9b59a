/*
 * A form for choosing a date and one of four reconciliation report kinds, then fetching that
 * report when Generate is clicked. The constructor creates one TerminalAdapterReports instance,
 * and every click reuses it. The click handler turns the picked date into a compact date string
 * and calls the report method that matches the checked radio button. It then shows either the
 * report text or its error message in the large label.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Mivolin.Integ;
using Mivolin.Integ.Domain;

namespace CSharpExample
{
    public class ReportSimulator : Form 
    {
        private readonly TerminalAdapterReports _ttaReports;

        private GroupBox groupBox1;
        private Button _btnGenerate;
        private DateTimePicker _dtpReportDate;
        private RadioButton _rbReconDetailed;
        private RadioButton _rbReconSummary;
        private Label _lblReportText;
        private RadioButton _rbReconHealthpointPayments;
        private RadioButton _rbReconHealthpointClaims;
        private IContainer components = null;

        public ReportSimulator()
        {
            InitializeComponent();
            _ttaReports = new TerminalAdapterReports();
        }

       private void _btnGenerate_Click(object sender, EventArgs e)
        {
            _lblReportText.Text = "Loading report ...";
            // Repaints now so the loading text shows, because the report call below runs on the UI
            // thread and would block the paint until it returns.
            Refresh();

            // Year, month and day are zero-padded with no separators, so the result is always
            // eight digits.
            var reportDate = _dtpReportDate.Value.ToString("yyyyMMdd");

             IReport report = null;

            // The four radio buttons share groupBox1, so at most one is checked; if none is,
            // report stays null and the final branch asks for a choice.
            if (_rbReconDetailed.Checked)
            {
                report = _ttaReports.ReconciliationReportDetailed(reportDate);
            }
            else if (_rbReconSummary.Checked)
            {
                report = _ttaReports.ReconciliationReportSummary(reportDate);
            }
            else if (_rbReconHealthpointClaims.Checked)
            {
                report = _ttaReports.HealthpointClaimsReconciliationReport(reportDate);
            }
            else if (_rbReconHealthpointPayments.Checked)
            {
                report = _ttaReports.HealthpointPaymentsReconciliationReport(reportDate);
            }

            // The null test comes first so ErrorOccurred is never called on a missing report.
            if (report != null && report.ErrorOccurred())
            {
                _lblReportText.Text = "Error: " + report.GetError().ErrorMessage;
                MessageBox.Show(string.Format("Error occurred during report generation. ({0})", report.GetError().ErrorMessage));
            }
            else if (report != null)
            {
                _lblReportText.Text = report.GetText();
            }
            else
            {
                _lblReportText.Text = "Please select a report type.";
            }
          
        }

        /// <summary>
        /// Disposes the container only on an explicit Dispose, not during finalization, and then
        /// lets the base form release its controls.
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
            this.groupBox1 = new GroupBox();
            this._rbReconHealthpointPayments = new RadioButton();
            this._rbReconHealthpointClaims = new RadioButton();
            this._btnGenerate = new Button();
            this._dtpReportDate = new DateTimePicker();
            this._rbReconDetailed = new RadioButton();
            this._rbReconSummary = new RadioButton();
            this._lblReportText = new Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._rbReconHealthpointPayments);
            this.groupBox1.Controls.Add(this._rbReconHealthpointClaims);
            this.groupBox1.Controls.Add(this._btnGenerate);
            this.groupBox1.Controls.Add(this._dtpReportDate);
            this.groupBox1.Controls.Add(this._rbReconDetailed);
            this.groupBox1.Controls.Add(this._rbReconSummary);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(212, 194);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Report Options";
            // 
            // _rbReconHealthpointPayments
            // 
            this._rbReconHealthpointPayments.AutoSize = true;
            this._rbReconHealthpointPayments.Location = new System.Drawing.Point(6, 122);
            this._rbReconHealthpointPayments.Name = "_rbReconHealthpointPayments";
            this._rbReconHealthpointPayments.Size = new System.Drawing.Size(163, 17);
            this._rbReconHealthpointPayments.TabIndex = 11;
            this._rbReconHealthpointPayments.TabStop = true;
            this._rbReconHealthpointPayments.Text = "Healthpoint Payments Report";
            this._rbReconHealthpointPayments.UseVisualStyleBackColor = true;
            // 
            // _rbReconHealthpointClaims
            // 
            this._rbReconHealthpointClaims.AutoSize = true;
            this._rbReconHealthpointClaims.Location = new System.Drawing.Point(6, 99);
            this._rbReconHealthpointClaims.Name = "_rbReconHealthpointClaims";
            this._rbReconHealthpointClaims.Size = new System.Drawing.Size(147, 17);
            this._rbReconHealthpointClaims.TabIndex = 10;
            this._rbReconHealthpointClaims.TabStop = true;
            this._rbReconHealthpointClaims.Text = "Healthpoint Claims Report";
            this._rbReconHealthpointClaims.UseVisualStyleBackColor = true;
            // 
            // _btnGenerate
            // 
            this._btnGenerate.Location = new System.Drawing.Point(45, 145);
            this._btnGenerate.Name = "_btnGenerate";
            this._btnGenerate.Size = new System.Drawing.Size(108, 37);
            this._btnGenerate.TabIndex = 3;
            this._btnGenerate.Text = "Generate";
            this._btnGenerate.UseVisualStyleBackColor = true;
            this._btnGenerate.Click += new EventHandler(this._btnGenerate_Click);
            // 
            // _dtpReportDate
            // 
            this._dtpReportDate.Location = new System.Drawing.Point(6, 27);
            this._dtpReportDate.Name = "_dtpReportDate";
            this._dtpReportDate.Size = new System.Drawing.Size(200, 20);
            this._dtpReportDate.TabIndex = 2;
            // 
            // _rbReconDetailed
            // 
            this._rbReconDetailed.AutoSize = true;
            this._rbReconDetailed.Location = new System.Drawing.Point(6, 76);
            this._rbReconDetailed.Name = "_rbReconDetailed";
            this._rbReconDetailed.Size = new System.Drawing.Size(169, 17);
            this._rbReconDetailed.TabIndex = 1;
            this._rbReconDetailed.TabStop = true;
            this._rbReconDetailed.Text = "Reconciliation Report Detailed";
            this._rbReconDetailed.UseVisualStyleBackColor = true;
            // 
            // _rbReconSummary
            // 
            this._rbReconSummary.AutoSize = true;
            this._rbReconSummary.Location = new System.Drawing.Point(6, 53);
            this._rbReconSummary.Name = "_rbReconSummary";
            this._rbReconSummary.Size = new System.Drawing.Size(173, 17);
            this._rbReconSummary.TabIndex = 0;
            this._rbReconSummary.TabStop = true;
            this._rbReconSummary.Text = "Reconciliation Report Summary";
            this._rbReconSummary.UseVisualStyleBackColor = true;
            // 
            // _lblReportText
            // 
            this._lblReportText.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._lblReportText.BorderStyle = BorderStyle.Fixed3D;
            this._lblReportText.Location = new System.Drawing.Point(230, 12);
            this._lblReportText.Name = "_lblReportText";
            this._lblReportText.Size = new System.Drawing.Size(711, 563);
            this._lblReportText.TabIndex = 1;
            // 
            // ReportSimulator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(957, 597);
            this.Controls.Add(this._lblReportText);
            this.Controls.Add(this.groupBox1);
            this.Name = "ReportSimulator";
            this.Text = "ReportSimulator";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
 }
}
