/*
 * A Windows Forms test screen that drives a headless terminal adapter. Buttons start a purchase, a
 * refund or a cancel, and the adapter answers through events that the constructor subscribes to. A
 * question from the adapter is shown on up to three answer buttons. Clicking one sends that
 * button's text back as the answer and hides the buttons. Completion, errors and receipts appear
 * in message boxes, and on completion the transaction's extra-data XML is formatted into the side
 * panel.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mivolin.Integ;
using Mivolin.Integ.Domain;

namespace CSharpExample
{
    public class HeadlessSimulator : Form
    {
        /// <summary>
        /// The three answer buttons in display order, so QuestionAsked and RemoveQuestion can
        /// address them by answer index.
        /// </summary>
        List<Button> answerButtons;
        readonly ITerminalAdapterHeadless _terminalAdapterHeadless;
        POSInformation _posInfo;

        private System.Windows.Forms.Button _startPurchase;
        private System.Windows.Forms.TextBox _txtAmount;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _lblMessages;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button _btnAnswer3;
        private System.Windows.Forms.Button _btnAnswer2;
        private System.Windows.Forms.Button _btnAnswer1;
        private System.Windows.Forms.Label _lblQuestion;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label _lblCashout;
        private System.Windows.Forms.TextBox _txtCashout;
        private Button _btnRefund;
        private GroupBox groupBox3;
        private RadioButton _enableSurchargeNo;
        private RadioButton _enableSurchargeYes;
        private Label surchargeLabel;
        private System.Windows.Forms.Label extraDataTextBox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        public HeadlessSimulator()
        {
            InitializeComponent();
            answerButtons = new List<Button>();
            answerButtons.Add(this._btnAnswer1);
            answerButtons.Add(this._btnAnswer2);
            answerButtons.Add(this._btnAnswer3);

            _posInfo = new POSInformation("ACME", "ACME POS", "1.2.3", "123 Happy Lane");
            _terminalAdapterHeadless = new TerminalAdapterHeadless(_posInfo);
            // The adapter reports back only through these events, so the handlers are attached
            // here, before any button can start a transaction.
            _terminalAdapterHeadless.NewMessage += new NewMessageEventHandler(NewMessage);
            _terminalAdapterHeadless.ErrorOccured += new ErrorOccuredEventHandler(ErrorOccurred);
            _terminalAdapterHeadless.TransactionCompleted += new TransactionCompletedEventHandler(TransactionComplete);
            _terminalAdapterHeadless.ReceiptReturned += new ReceiptReturnedEventHandler(ReceiptReturned);
            _terminalAdapterHeadless.QuestionAsked += new QuestionAskedEventHandler(QuestionAsked);
        }

        void QuestionAsked(Question question)
        {
            // Clears the status line so that the question label is the only prompt on screen.
            NewMessage(string.Empty);
            this._lblQuestion.Text = question.Text;
            for (int i = 0; i < question.Answers.Count; i++)
            {
                this.answerButtons[i].Text = question.Answers[i];
                this.answerButtons[i].Visible = true;
                this.answerButtons[i].Click += new EventHandler(AnswerClick);
            }
        }

        void AnswerClick(object sender, EventArgs e)
        {
            // Hides and unhooks the buttons before replying, so a second click cannot send another
            // answer.
            RemoveQuestion();
            // The answer sent is the button's visible text, which QuestionAsked copied from the
            // question's answer list.
            _terminalAdapterHeadless.AnswerQuestion(((Button)sender).Text);
        }

        void RemoveQuestion()
        {
            NewMessage("Sending Answer");
            this._lblQuestion.Text = string.Empty;
            for (int i = 0; i < this.answerButtons.Count; i++)
            {
                this.answerButtons[i].Visible = false;
                // A new delegate for the same method and the same form compares equal, so this
                // removes the handler that QuestionAsked added. Without this, a button reused for
                // the next question would fire AnswerClick once per earlier subscription.
                this.answerButtons[i].Click -= new EventHandler(AnswerClick);
            }
        }

        void ReceiptReturned(Receipt receipt)
        {
            System.Windows.Forms.MessageBox.Show(receipt.Text);
        }

        void TransactionComplete(Transaction transaction)
        {
            RemoveQuestion();
            // This overwrites the "Sending Answer" text that RemoveQuestion has just set.
            NewMessage(String.Format("Transaction Complete : {0}", transaction.Result));
            System.Windows.Forms.MessageBox.Show(String.Format("Transaction Complete : {0}", transaction.Result));
            // GetExtraData returns XML fragments, which are flattened into "name : value" lines
            // for display.
            extraDataTextBox.Text = AdditionalDataUtility.AdditionalDataXmlToFormattedString(transaction.GetExtraData());
        }

        void ErrorOccurred(Error error)
        {
            RemoveQuestion();
            System.Windows.Forms.MessageBox.Show(error.ErrorMessage);
        }

        void startPurchase_Click(object sender, EventArgs e)
        {
            double amountValue, cashOutValue;
            // Both fields must parse before anything is sent. If either fails, one message is
            // shown and nothing is sent.
            if (!Double.TryParse(this._txtAmount.Text, out amountValue) || !Double.TryParse(this._txtCashout.Text, out cashOutValue))
            {
                System.Windows.Forms.MessageBox.Show("Amount and cashout must be numbers");
                return;
            }
            // Convert.ToInt32 rounds to the nearest integer, with ties going to the even number:
            // 12.5 becomes 12 and 13.5 becomes 14. A value outside the int range throws
            // OverflowException.
            int amount = Convert.ToInt32(amountValue);
            int cashOut = Convert.ToInt32(cashOutValue);

            // With neither radio button checked, the plain Purchase call is used. Checking Yes or
            // No switches to the additional-data call and sends the choice explicitly.
            bool flowControlSurcharge = _enableSurchargeYes.Checked || _enableSurchargeNo.Checked;
            if (!flowControlSurcharge)
            {
                _terminalAdapterHeadless.Purchase(amount, cashOut);
            }
            else
            {
                AdditionalData additionalData = new AdditionalData();
                additionalData.enableSurcharge = _enableSurchargeYes.Checked;

                // Ignoring nulls leaves the unset cardToken out of the JSON. With Yes checked, the
                // payload is {"enableSurcharge":true,"requestCardToken":false}.
                JsonSerializerSettings options = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                };
                
                _terminalAdapterHeadless.PurchaseAdditionalData(amount, cashOut, JsonConvert.SerializeObject(additionalData, Formatting.None, options));
            }
        }

        private void startRefund_Click(object sender, EventArgs e)
        {
            double amount;
            if (!Double.TryParse(this._txtAmount.Text, out amount))
            {
                System.Windows.Forms.MessageBox.Show("Amount must be a number");
                return;
            }
            // Only the amount is used for a refund, rounded the same way as in a purchase; the
            // cashout field is ignored.
            _terminalAdapterHeadless.Refund(Convert.ToInt32(amount));
        }

        private void attemptCancel_Click(object sender, EventArgs e)
        {
            // Clears any shown question before asking the adapter to cancel, so a stale prompt
            // cannot be answered afterwards.
            RemoveQuestion();
            _terminalAdapterHeadless.AttemptCancel();
        }

        void NewMessage(string message)
        {
            this._lblMessages.Text = message;
        }

        /// <summary>
        /// Clean up any resources being used.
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
            this._startPurchase = new System.Windows.Forms.Button();
            this._txtAmount = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._enableSurchargeNo = new System.Windows.Forms.RadioButton();
            this._enableSurchargeYes = new System.Windows.Forms.RadioButton();
            this._btnRefund = new System.Windows.Forms.Button();
            this._lblCashout = new System.Windows.Forms.Label();
            this._txtCashout = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._lblMessages = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._btnAnswer3 = new System.Windows.Forms.Button();
            this._btnAnswer2 = new System.Windows.Forms.Button();
            this._btnAnswer1 = new System.Windows.Forms.Button();
            this._lblQuestion = new System.Windows.Forms.Label();
            this._btnCancel = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.surchargeLabel = new System.Windows.Forms.Label();
            this.extraDataTextBox = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _startPurchase
            // 
            this._startPurchase.Location = new System.Drawing.Point(78, 79);
            this._startPurchase.Name = "_startPurchase";
            this._startPurchase.Size = new System.Drawing.Size(66, 23);
            this._startPurchase.TabIndex = 0;
            this._startPurchase.Text = "Purchase";
            this._startPurchase.UseVisualStyleBackColor = true;
            this._startPurchase.Click += new System.EventHandler(this.startPurchase_Click);
            // 
            // _txtAmount
            // 
            this._txtAmount.Location = new System.Drawing.Point(78, 27);
            this._txtAmount.Name = "_txtAmount";
            this._txtAmount.Size = new System.Drawing.Size(48, 20);
            this._txtAmount.TabIndex = 1;
            this._txtAmount.Text = "10008";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.surchargeLabel);
            this.groupBox1.Controls.Add(this._enableSurchargeNo);
            this.groupBox1.Controls.Add(this._enableSurchargeYes);
            this.groupBox1.Controls.Add(this._btnRefund);
            this.groupBox1.Controls.Add(this._lblCashout);
            this.groupBox1.Controls.Add(this._txtCashout);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this._txtAmount);
            this.groupBox1.Controls.Add(this._startPurchase);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(256, 108);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Start Transaction";
            // 
            // _enableSurchargeNo
            // 
            this._enableSurchargeNo.AutoSize = true;
            this._enableSurchargeNo.Location = new System.Drawing.Point(165, 76);
            this._enableSurchargeNo.Name = "_enableSurchargeNo";
            this._enableSurchargeNo.Size = new System.Drawing.Size(39, 17);
            this._enableSurchargeNo.TabIndex = 8;
            this._enableSurchargeNo.TabStop = true;
            this._enableSurchargeNo.Text = "No";
            this._enableSurchargeNo.UseVisualStyleBackColor = true;
            // 
            // _enableSurchargeYes
            // 
            this._enableSurchargeYes.AutoSize = true;
            this._enableSurchargeYes.Location = new System.Drawing.Point(165, 54);
            this._enableSurchargeYes.Name = "_enableSurchargeYes";
            this._enableSurchargeYes.Size = new System.Drawing.Size(43, 17);
            this._enableSurchargeYes.TabIndex = 7;
            this._enableSurchargeYes.TabStop = true;
            this._enableSurchargeYes.Text = "Yes";
            this._enableSurchargeYes.UseVisualStyleBackColor = true;
            // 
            // _btnRefund
            // 
            this._btnRefund.Location = new System.Drawing.Point(6, 79);
            this._btnRefund.Name = "_btnRefund";
            this._btnRefund.Size = new System.Drawing.Size(66, 23);
            this._btnRefund.TabIndex = 5;
            this._btnRefund.Text = "Refund";
            this._btnRefund.UseVisualStyleBackColor = true;
            this._btnRefund.Click += new System.EventHandler(this.startRefund_Click);
            // 
            // _lblCashout
            // 
            this._lblCashout.AutoSize = true;
            this._lblCashout.Location = new System.Drawing.Point(26, 56);
            this._lblCashout.Name = "_lblCashout";
            this._lblCashout.Size = new System.Drawing.Size(49, 13);
            this._lblCashout.TabIndex = 4;
            this._lblCashout.Text = "Cashout:";
            this._lblCashout.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _txtCashout
            // 
            this._txtCashout.Location = new System.Drawing.Point(78, 53);
            this._txtCashout.Name = "_txtCashout";
            this._txtCashout.Size = new System.Drawing.Size(48, 20);
            this._txtCashout.TabIndex = 3;
            this._txtCashout.Text = "0";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Amount:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblMessages
            // 
            this._lblMessages.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblMessages.Location = new System.Drawing.Point(13, 134);
            this._lblMessages.Name = "_lblMessages";
            this._lblMessages.Size = new System.Drawing.Size(656, 100);
            this._lblMessages.TabIndex = 3;
            this._lblMessages.Text = "Messages";
            this._lblMessages.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._btnAnswer3);
            this.groupBox2.Controls.Add(this._btnAnswer2);
            this.groupBox2.Controls.Add(this._btnAnswer1);
            this.groupBox2.Controls.Add(this._lblQuestion);
            this.groupBox2.Location = new System.Drawing.Point(12, 256);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(657, 150);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Question Box";
            // 
            // _btnAnswer3
            // 
            this._btnAnswer3.Location = new System.Drawing.Point(271, 105);
            this._btnAnswer3.Name = "_btnAnswer3";
            this._btnAnswer3.Size = new System.Drawing.Size(98, 28);
            this._btnAnswer3.TabIndex = 3;
            this._btnAnswer3.UseVisualStyleBackColor = true;
            this._btnAnswer3.Visible = false;
            // 
            // _btnAnswer2
            // 
            this._btnAnswer2.Location = new System.Drawing.Point(147, 105);
            this._btnAnswer2.Name = "_btnAnswer2";
            this._btnAnswer2.Size = new System.Drawing.Size(98, 28);
            this._btnAnswer2.TabIndex = 2;
            this._btnAnswer2.UseVisualStyleBackColor = true;
            this._btnAnswer2.Visible = false;
            // 
            // _btnAnswer1
            // 
            this._btnAnswer1.Location = new System.Drawing.Point(19, 105);
            this._btnAnswer1.Name = "_btnAnswer1";
            this._btnAnswer1.Size = new System.Drawing.Size(98, 28);
            this._btnAnswer1.TabIndex = 1;
            this._btnAnswer1.UseVisualStyleBackColor = true;
            this._btnAnswer1.Visible = false;
            // 
            // _lblQuestion
            // 
            this._lblQuestion.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblQuestion.Location = new System.Drawing.Point(6, 16);
            this._lblQuestion.Name = "_lblQuestion";
            this._lblQuestion.Size = new System.Drawing.Size(645, 76);
            this._lblQuestion.TabIndex = 0;
            this._lblQuestion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(570, 422);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(99, 40);
            this._btnCancel.TabIndex = 5;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this.attemptCancel_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.extraDataTextBox);
            this.groupBox3.Location = new System.Drawing.Point(675, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(323, 450);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Extra Data Box";
            // 
            // surchargeLabel
            // 
            this.surchargeLabel.AutoSize = true;
            this.surchargeLabel.Location = new System.Drawing.Point(153, 34);
            this.surchargeLabel.Name = "surchargeLabel";
            this.surchargeLabel.Size = new System.Drawing.Size(92, 13);
            this.surchargeLabel.TabIndex = 9;
            this.surchargeLabel.Text = "Enable Surcharge";
            // 
            // extraDataTextBox
            // 
            this.extraDataTextBox.AutoSize = true;
            this.extraDataTextBox.Location = new System.Drawing.Point(23, 27);
            this.extraDataTextBox.Name = "extraDataTextBox";
            this.extraDataTextBox.Size = new System.Drawing.Size(55, 13);
            this.extraDataTextBox.TabIndex = 0;
            this.extraDataTextBox.Text = "Extra data";
            // 
            // HeadlessSimulator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1004, 470);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this._lblMessages);
            this.Controls.Add(this.groupBox1);
            this.Name = "HeadlessSimulator";
            this.Text = "HeadlessSimulator";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
