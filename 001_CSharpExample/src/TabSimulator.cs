/*
 * A form with three panels for opening, closing and voiding a tab. Opening goes through the
 * event-driven ITerminalAdapter, and OpenTab returns nothing. Its outcome arrives later through
 * the error, receipt and transaction-completed handlers subscribed in the constructor. Closing and
 * voiding go through TerminalAdapterTabCompletion, which returns a result object that is checked
 * at once. The completed-transaction handler copies the completion reference into both the close
 * and the void reference boxes. So the usual order is to open a tab first, then close it or void
 * it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Mivolin.Integ;
using Mivolin.Integ.Domain;

namespace CSharpExample
{
    public class TabSimulator : Form
    {
        private readonly ITerminalAdapter _terminalAdapter;
        private readonly ITerminalAdapterTabCompletion _ttaTabCompletion;

        private TextBox _txtTabLimit;
        private Label label1;
        private GroupBox groupBox1;
        private Button _btnOpenTab;
        private GroupBox groupBox2;
        private Label label3;
        private TextBox _txtCloseTabRef;
        private Button _btnCloseTab;
        private Label label2;
        private TextBox _txtTabAmount;
        private GroupBox groupBox3;
        private Label label4;
        private TextBox _txtVoidTabRef;
        private Button _btnVoidTab;
        private IContainer components = null;


        public TabSimulator()
        {
            InitializeComponent();

            var posInformation = new POSInformation("ACME", "ACME POS", "1.2.3", "123 Happy Lane");
            _terminalAdapter = new TerminalAdapter(posInformation);
            // Subscribing here, before any button can be clicked, ensures that every OpenTab
            // outcome reaches a handler.
            _terminalAdapter.ErrorOccured += ErrorOccurredOpenTab;
            _terminalAdapter.ReceiptReturned += ReceiptReturnedOpenTab;
            _terminalAdapter.TransactionCompleted += TransactionCompleteOpenTab;

            _ttaTabCompletion = new TerminalAdapterTabCompletion();
        }

        /// <summary>
        /// Writes the reference into both boxes so close or void can follow without retyping it.
        /// </summary>
        private void TransactionCompleteOpenTab(Transaction transaction)
        {
            MessageBox.Show(@"Tab Open Complete. Tab Completion Reference: " + transaction.CompletionReference);
            _txtCloseTabRef.Text = transaction.CompletionReference;
            _txtVoidTabRef.Text = transaction.CompletionReference;
        }

        private void ReceiptReturnedOpenTab(Receipt receipt)
        {
            MessageBox.Show(receipt.Text);
        }

        private void ErrorOccurredOpenTab(Error error)
        {
            MessageBox.Show(error.ErrorMessage);
        }

        private void _btnOpenTab_Click(object sender, EventArgs e)
        {
            // There is no parse guard here: non-numeric, empty or out-of-range text makes
            // Convert.ToInt32 throw before OpenTab is called.
            _terminalAdapter.OpenTab(Convert.ToInt32(_txtTabLimit.Text));
        }

        private void _btnCloseTab_Click(object sender, EventArgs e)
        {
            // The reference is sent exactly as typed, and the amount box is parsed the same
            // unguarded way as the tab limit.
            ITabCompletionResult result =
                _ttaTabCompletion.CloseTab(_txtCloseTabRef.Text, Convert.ToInt32(_txtTabAmount.Text));
            if (result.ErrorOccurred())
                MessageBox.Show(string.Format("Error Occurred while trying to close the tab. ({0})",
                    result.GetError().GetErrorMessage()));
            else
                MessageBox.Show(string.Format("Close tab request completed successfully. Result: {0}",
                    result.GetResult()));
        }

        private void _btnVoidTab_Click(object sender, EventArgs e)
        {
            // Voiding needs only the reference, so no amount is parsed here.
            var result = _ttaTabCompletion.VoidTab(_txtVoidTabRef.Text);
            if (result.ErrorOccurred())
                MessageBox.Show(string.Format("Error Occurred while trying to void the tab. ({0})",
                    result.GetError().GetErrorMessage()));
            else
                MessageBox.Show(string.Format("Void tab request completed successfully. Result: {0}",
                    result.GetResult()));
        }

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
            this._txtTabLimit = new TextBox();
            this.label1 = new Label();
            this.groupBox1 = new GroupBox();
            this._btnOpenTab = new Button();
            this.groupBox2 = new GroupBox();
            this.label3 = new Label();
            this._txtCloseTabRef = new TextBox();
            this._btnCloseTab = new Button();
            this.label2 = new Label();
            this._txtTabAmount = new TextBox();
            this.groupBox3 = new GroupBox();
            this.label4 = new Label();
            this._txtVoidTabRef = new TextBox();
            this._btnVoidTab = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _txtTabLimit
            // 
            this._txtTabLimit.Location = new System.Drawing.Point(79, 29);
            this._txtTabLimit.Name = "_txtTabLimit";
            this._txtTabLimit.Size = new System.Drawing.Size(65, 20);
            this._txtTabLimit.TabIndex = 0;
            this._txtTabLimit.Text = "10208";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Tab Limit:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._btnOpenTab);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this._txtTabLimit);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(267, 70);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Open Tab";
            // 
            // _btnOpenTab
            // 
            this._btnOpenTab.Location = new System.Drawing.Point(150, 23);
            this._btnOpenTab.Name = "_btnOpenTab";
            this._btnOpenTab.Size = new System.Drawing.Size(98, 30);
            this._btnOpenTab.TabIndex = 2;
            this._btnOpenTab.Text = "Open Tab";
            this._btnOpenTab.UseVisualStyleBackColor = true;
            this._btnOpenTab.Click += new EventHandler(this._btnOpenTab_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this._txtCloseTabRef);
            this.groupBox2.Controls.Add(this._btnCloseTab);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this._txtTabAmount);
            this.groupBox2.Location = new System.Drawing.Point(12, 103);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(267, 101);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Close Tab";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Tab Ref:";
            // 
            // _txtCloseTabRef
            // 
            this._txtCloseTabRef.Location = new System.Drawing.Point(79, 27);
            this._txtCloseTabRef.Name = "_txtCloseTabRef";
            this._txtCloseTabRef.Size = new System.Drawing.Size(65, 20);
            this._txtCloseTabRef.TabIndex = 6;
            // 
            // _btnCloseTab
            // 
            this._btnCloseTab.Location = new System.Drawing.Point(150, 40);
            this._btnCloseTab.Name = "_btnCloseTab";
            this._btnCloseTab.Size = new System.Drawing.Size(98, 33);
            this._btnCloseTab.TabIndex = 5;
            this._btnCloseTab.Text = "Close Tab";
            this._btnCloseTab.UseVisualStyleBackColor = true;
            this._btnCloseTab.Click += new EventHandler(this._btnCloseTab_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Tab Amount:";
            // 
            // _txtTabAmount
            // 
            this._txtTabAmount.Location = new System.Drawing.Point(79, 53);
            this._txtTabAmount.Name = "_txtTabAmount";
            this._txtTabAmount.Size = new System.Drawing.Size(65, 20);
            this._txtTabAmount.TabIndex = 3;
            this._txtTabAmount.Text = "10208";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this._txtVoidTabRef);
            this.groupBox3.Controls.Add(this._btnVoidTab);
            this.groupBox3.Location = new System.Drawing.Point(12, 223);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(267, 69);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Void Tab";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Tab Ref:";
            // 
            // _txtVoidTabRef
            // 
            this._txtVoidTabRef.Location = new System.Drawing.Point(79, 19);
            this._txtVoidTabRef.Name = "_txtVoidTabRef";
            this._txtVoidTabRef.Size = new System.Drawing.Size(65, 20);
            this._txtVoidTabRef.TabIndex = 6;
            // 
            // _btnVoidTab
            // 
            this._btnVoidTab.Location = new System.Drawing.Point(150, 12);
            this._btnVoidTab.Name = "_btnVoidTab";
            this._btnVoidTab.Size = new System.Drawing.Size(98, 33);
            this._btnVoidTab.TabIndex = 5;
            this._btnVoidTab.Text = "Void Tab";
            this._btnVoidTab.UseVisualStyleBackColor = true;
            this._btnVoidTab.Click += new EventHandler(this._btnVoidTab_Click);
            // 
            // TabSimulator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(303, 302);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "TabSimulator";
            this.Text = "TabCompletionSimultaor";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
