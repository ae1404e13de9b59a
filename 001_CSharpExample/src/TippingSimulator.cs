/*
 * Sends a tip completion for a reference and a whole-cent amount, using one TerminalAdapterTipping
 * created in the constructor. The click handler checks the amount first and stops with a message
 * if it is invalid. Otherwise it shows either the error or the result of the request.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Mivolin.Integ;
using Mivolin.Integ.Domain;

namespace CSharpExample
{
    public class TippingSimulator : Form
    {
        private TerminalAdapterTipping _ttaTipping;

        private Label label1;
        private TextBox _txtTipCompletionReference;
        private Label label2;
        private TextBox _txtTipAmount;
        private Button _btnCompleteTip;
        private Label label3;
        private IContainer components = null;

        public TippingSimulator()
        {
            InitializeComponent();

            _ttaTipping = new TerminalAdapterTipping();
        }

        private void _btnCompleteTip_Click(object sender, EventArgs e)
        {
            int tipAmount;
            // For example, "200" passes; "0" or "-5" hits the positive check; "2.5", empty text or
            // a value beyond int range throws and is caught below.
            try
            {
                tipAmount = Convert.ToInt32(_txtTipAmount.Text);
                if (tipAmount <= 0)
                {
                    MessageBox.Show("Tip Amount must be more than 0.");
                    return;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Tip Amount is not a whole number.");
                return;
            }

            // Runs only after the amount has passed both checks; the reference is not validated.
            ITipCompletionResult tipResult = _ttaTipping.CompleteTip(_txtTipCompletionReference.Text, tipAmount);

            if(tipResult.ErrorOccurred())
                MessageBox.Show(string.Format("Error Occurred during tip completion. ({0})", tipResult.GetError().GetErrorMessage()));
            else
                MessageBox.Show(string.Format("Tip completion request was successful. Result: {0}", tipResult.GetResult()));

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// label3's long text comes from the form's resources rather than a literal.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TippingSimulator));
            this.label1 = new Label();
            this._txtTipCompletionReference = new TextBox();
            this.label2 = new Label();
            this._txtTipAmount = new TextBox();
            this._btnCompleteTip = new Button();
            this.label3 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Tip Completion Reference";
            // 
            // _txtTipCompletionReference
            // 
            this._txtTipCompletionReference.Location = new System.Drawing.Point(19, 56);
            this._txtTipCompletionReference.Name = "_txtTipCompletionReference";
            this._txtTipCompletionReference.Size = new System.Drawing.Size(129, 20);
            this._txtTipCompletionReference.TabIndex = 1;
            this._txtTipCompletionReference.Text = "1234";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(176, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Tip Amount (In Cents)";
            // 
            // _txtTipAmount
            // 
            this._txtTipAmount.Location = new System.Drawing.Point(179, 56);
            this._txtTipAmount.Name = "_txtTipAmount";
            this._txtTipAmount.Size = new System.Drawing.Size(106, 20);
            this._txtTipAmount.TabIndex = 3;
            this._txtTipAmount.Text = "200";
            // 
            // _btnCompleteTip
            // 
            this._btnCompleteTip.Location = new System.Drawing.Point(303, 50);
            this._btnCompleteTip.Name = "_btnCompleteTip";
            this._btnCompleteTip.Size = new System.Drawing.Size(106, 31);
            this._btnCompleteTip.TabIndex = 4;
            this._btnCompleteTip.Text = "Complete Tip";
            this._btnCompleteTip.UseVisualStyleBackColor = true;
            this._btnCompleteTip.Click += new EventHandler(this._btnCompleteTip_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 90);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(271, 117);
            this.label3.TabIndex = 5;
            this.label3.Text = resources.GetString("label3.Text");
            // 
            // TippingSimulator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(421, 214);
            this.Controls.Add(this._btnCompleteTip);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._txtTipAmount);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._txtTipCompletionReference);
            this.Controls.Add(this.label1);
            this.Name = "TippingSimulator";
            this.Text = "TippingSimulator";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
