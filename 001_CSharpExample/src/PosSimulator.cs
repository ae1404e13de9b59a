/*
 * Runs a Windows Forms point-of-sale test screen. Purchase, refund and continue-last-transaction
 * requests go through one lazily created TerminalAdapter, and the adapter's completion, error and
 * receipt events are written into two read-only text boxes. The combo box choice decides which
 * adapter purchase call the Purchase button makes, and which option fields are enabled for input.
 * Text fields are parsed only when a button is clicked. The remaining buttons open other simulator
 * forms as modal dialogs, or run a manual settlement.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using Mivolin.Integ;
using Mivolin.Integ.Domain;

namespace CSharpExample
{
    public class PosSimulator : Form
    {
        /// <summary>
        /// Stays null until the adapter property is first read; all adapter calls go through that
        /// property rather than this field.
        /// </summary>
        private TerminalAdapter _adapter;
        /// <summary>
        /// POS identity handed to the adapter when it is created, so it must be assigned before the
        /// adapter property is first read.
        /// </summary>
        private POSInformation _posInfo;

        public PosSimulator()
        {
            InitializeComponent();

            // Built after InitializeComponent and before any button can be clicked, so it is ready
            // when the adapter is first created.
            _posInfo = new POSInformation(
                "ACME",
                "ACME POS",
                "1.2.3",
                "123 Happy Lane"
            );
        }

        /// <summary>
        /// Creates the adapter on first access and subscribes the three result handlers in the same
        /// step. The null check keeps a single adapter for the form's lifetime, so each handler is
        /// attached once. Even read-only calls such as the version query create the adapter.
        /// </summary>
        private TerminalAdapter adapter
        {
            get
            {
                if (_adapter == null)
                {
                    _adapter = new TerminalAdapter(_posInfo);
                    _adapter.ReceiptReturned += ReceiptReturned;
                    _adapter.ErrorOccured += ErrorOccured;
                    _adapter.TransactionCompleted += TransactionCompleted;
                }
                return _adapter;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Adds the enum values in declaration order, so each item's index equals its enum
            // value. The SelectedIndexChanged handler depends on this when it casts the index back
            // to the enum.
            foreach(PurchaseApiSelection selection in Enum.GetValues(typeof(PurchaseApiSelection)))
            {
                _purchaseApiSelectionComboBox.Items.Add(selection);
            }
            // Setting the index from -1 to 0 raises SelectedIndexChanged, which applies the
            // Purchase mode field states (all optional inputs disabled) before the user sees the
            // form.
            _purchaseApiSelectionComboBox.SelectedIndex = 0;
            resultTextBox.ReadOnly = true;
            receiptTextBox.ReadOnly = true;
            // A fixed-width font keeps the text lines laid out as the adapter returns them.
            resultTextBox.Font = new Font(FontFamily.GenericMonospace, resultTextBox.Font.Size);
            receiptTextBox.Font = new Font(FontFamily.GenericMonospace, receiptTextBox.Font.Size);
        }

        private void _btnPurchase_Click(object sender, System.EventArgs e)
        {
            resultTextBox.ResetText();
            receiptTextBox.ResetText();

            // Amounts are entered in cents. Text is parsed as a double and then rounded to int by
            // Convert.ToInt32, which rounds halves to even: "6001" gives 6001, "12.5" gives 12,
            // "13.5" gives 14. Non-numeric or empty text throws here before any request is sent.
            int amount = Convert.ToInt32(double.Parse(_txtAmount.Text));
            int cashOut = Convert.ToInt32(double.Parse(_txtCashOut.Text));

            // SelectedItem holds the boxed enum added in OnLoad, so the cast recovers the chosen
            // mode directly.
            switch((PurchaseApiSelection)_purchaseApiSelectionComboBox.SelectedItem)
            {
                case PurchaseApiSelection.Purchase:
                    adapter.Purchase(amount, cashOut);
                    break;
                case PurchaseApiSelection.PurchaseWithAdditionalData:
                    // The option flags are copied from the check boxes whatever their state, and
                    // then sent as JSON instead of as separate arguments.
                    AdditionalData additionalDataModel = new AdditionalData();
                    additionalDataModel.enableSurcharge = _enableSurchargeCheckBox.Checked;
                    additionalDataModel.requestCardToken = _requestCardTokenCheckBox.Checked;
                    // The typed token is copied only when Request Card Token is unchecked and the
                    // box is not empty. Asking for a new token and supplying an existing one are
                    // treated as exclusive, matching the box being disabled while the check box is
                    // checked.
                    if (!(_requestCardTokenCheckBox.Checked || string.IsNullOrEmpty(_txtCardToken.Text)))
                    {
                        additionalDataModel.cardToken = _txtCardToken.Text;
                    }

                    var settings = new JsonSerializerSettings();
                    // Properties whose value is null are left out of the JSON, so a token that was
                    // not copied does not appear in the string at all.
                    settings.NullValueHandling = NullValueHandling.Ignore;
                    string adjustmentsJson = JsonConvert.SerializeObject(additionalDataModel, Formatting.None, settings);
                    adapter.PurchaseAdditionalData(amount, cashOut, adjustmentsJson);
                    break;
                case PurchaseApiSelection.PurchaseWithMidAndTid:
                    // Both MID and TID are needed. The other branches only report which of them is
                    // missing, and nothing is sent to the adapter.
                    if (!string.IsNullOrEmpty(_txtMerchantId.Text) && !string.IsNullOrEmpty(_txtTerminalId.Text)) 
                        {
                            adapter.PurchaseMidTid(_txtMerchantId.Text, _txtTerminalId.Text, amount, cashOut);
                        }
                        else if (!string.IsNullOrEmpty(_txtMerchantId.Text))
                        {
                            MessageBox.Show("Terminal ID (TID) must be entered if doing PurchaseWithMidAndTid");
                        }
                        else if (!string.IsNullOrEmpty(_txtTerminalId.Text))
                        {
                            MessageBox.Show("Merchant ID (MID) must be entered if doing PurchaseWithMidAndTid");
                        }
                        else
                        {
                            MessageBox.Show("Merchant ID (MID) and Terminal ID (TID) must be entered if doing PurchaseWithMidAndTid");
                        }
                    break;
                case PurchaseApiSelection.PurchaseWithTransactionId:
                    if (!string.IsNullOrEmpty(_txtTransactionId.Text)) {
                        // The ID goes through the same double-to-int rounding as the amounts and
                        // is then passed as a string. For example, "42.0" is sent as "42".
                        int transactionId = Convert.ToInt32(double.Parse(_txtTransactionId.Text));
                        adapter.Purchase(amount, cashOut, transactionId.ToString());
                    }
                    else {
                        MessageBox.Show("Transaction ID must be entered if doing purchase with Transaction Id");
                    }
                    break;
            }

        }

        private void _btnRefund_Click(object sender, System.EventArgs e)
        {
            resultTextBox.ResetText();
            receiptTextBox.ResetText();

            // Refunds use only the amount; the cash-out field is not read.
            int amount = Convert.ToInt32(double.Parse(_txtAmount.Text));

            // The Txn ID box is read even when the purchase mode has disabled it, so leftover text
            // there turns this into a refund against that transaction ID.
            if (!string.IsNullOrEmpty(_txtTransactionId.Text)) {
                int transactionId = Convert.ToInt32(double.Parse(_txtTransactionId.Text));
                adapter.Refund(amount, transactionId.ToString());
            }
            else {
                adapter.Refund(amount);
            }
        }


        /// <summary>
        /// Handles the adapter's completion event. Format argument {1} is a double line break
        /// reused between every field. The extra data, which the utility's name says is XML, is
        /// converted to readable text before display.
        /// </summary>
        private void TransactionCompleted(Transaction transaction)
        {
            resultTextBox.Text = string.Format("Status: {0} {1}Result: {2} {1}Authorisation Code: {3} {1}Transaction Reference: {4} {1}Card Type: {5} {1}Generated TransactionID: {6} {1}Tip Amount: {7} {1}Tip Completion Reference: {8} {1}Card Token: {9} {1}Card Token Expiry Date: {10} {1}Card Token Status Code: {11} {1}Card Token Error Message: {12} {1}Extra Data: {13} \n",
                transaction.GetStatus(),
                Environment.NewLine + Environment.NewLine,
                transaction.GetResult(),
                transaction.GetAuthorisationCode(),
                transaction.GetTransactionReference(),
                transaction.GetCardType(),
                transaction.GetID(),
                transaction.GetTipAmount(),
                transaction.GetTipCompletionReference(),
                transaction.GetCardToken(),
                transaction.GetCardTokenExpiryDate(),
                transaction.GetCardTokenStatusCode(),
                transaction.GetCardTokenErrorMessage(),
                AdditionalDataUtility.AdditionalDataXmlToFormattedString(transaction.GetExtraData()));
        }

        /// <summary>
        /// Handles the adapter's error event by replacing the result text. It also shows whether
        /// the terminal had already started the transaction when the error occurred.
        /// </summary>
        private void ErrorOccured(Error error)
        {
            resultTextBox.Text = string.Format("ERROR: {0}{1}Transaction Started: {2}",
                    error.GetErrorMessage(), Environment.NewLine + Environment.NewLine, error.IsTransactionStarted());
        }


        /// <summary>
        /// Each returned receipt replaces the receipt box contents rather than being appended.
        /// </summary>
        private void ReceiptReturned(Receipt receipt)
        {
            receiptTextBox.Text = receipt.GetText();
        }

        private void VersionNumber_Click(object sender, EventArgs e)
        {
            // Reads the three version parts from the adapter and joins them as major.minor.patch.
            // For example, 1, 4 and 2 show as "1.4.2".
            MessageBox.Show("Version Number: " +
                             adapter.VersionNumberMajor() + "." +
                             adapter.VersionNumberMinor() + "." +
                             adapter.VersionNumberPatch());
        }

        /// <summary>
        /// Clears this form's output first. ShowDialog blocks until the headless form is closed.
        /// </summary>
        private void _btnHeadless_Click(object sender, EventArgs e)
        {
            resultTextBox.ResetText();
            receiptTextBox.ResetText();
            HeadlessSimulator headless = new HeadlessSimulator();
            headless.ShowDialog();
        }

        private void _btnReportGenerator_Click(object sender, EventArgs e)
        {
            ReportSimulator reportSimulator = new ReportSimulator();
            reportSimulator.ShowDialog();
        }

        /// <summary>
        /// Runs settlement directly, without opening a dialog from this form.
        /// </summary>
        private void _btnManuallySettle_Click(object sender, EventArgs e)
        {
            SettlementSimulator settlementSimulator = new SettlementSimulator();
            settlementSimulator.RunManualSettlement();
        }

        private void _btnTipCompletion_Click(object sender, EventArgs e)
        {
            resultTextBox.ResetText();
            receiptTextBox.ResetText();
            TippingSimulator tipForm = new TippingSimulator();
            tipForm.ShowDialog();
        }

        private void _btnEasyCare_Click(object sender, EventArgs e)
        {
            MedicareEasyclaimSimulator ecForm = new MedicareEasyclaimSimulator();
            ecForm.ShowDialog();
        }

        private void _btnTabSimulator_Click(object sender, EventArgs e)
        {
            TabSimulator tabForm = new TabSimulator();
            tabForm.ShowDialog();
        }

        private void _btnAlliedHealthSimulator_Click(object sender, EventArgs e)
        {
            var form = new HealthpointSimulator();
            form.ShowDialog();
        }

        /// <summary>
        /// Only starts the request. Any result, error or receipt arrives later through the adapter
        /// events subscribed in the adapter property.
        /// </summary>
        private void _btnLastTransaction_Click(object sender, EventArgs e)
        {
            resultTextBox.ResetText();
            receiptTextBox.ResetText();

            adapter.ContinueLastTransaction();
        }

        /// <summary>
        /// Casts the index straight to the enum, relying on the item order set in OnLoad. Each case
        /// enables only that mode's inputs. An index of -1 matches no case and leaves the field
        /// states unchanged.
        /// </summary>
        private void _purchaseApiSelectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox senderComboBox = (ComboBox)sender;
            switch((PurchaseApiSelection)senderComboBox.SelectedIndex) 
            {
                case PurchaseApiSelection.Purchase:
                    _txtTransactionId.Enabled = false;
                    _txtMerchantId.Enabled = false;
                    _txtTerminalId.Enabled = false;
                    _enableSurchargeCheckBox.Enabled = false;
                    _requestCardTokenCheckBox.Enabled = false;
                    _txtCardToken.Enabled = false;
                    break;
                case PurchaseApiSelection.PurchaseWithAdditionalData:
                    _txtTransactionId.Enabled = false;
                    _txtMerchantId.Enabled = false;
                    _txtTerminalId.Enabled = false;
                    _enableSurchargeCheckBox.Enabled = true;
                    _requestCardTokenCheckBox.Enabled = true;
                    _txtCardToken.Enabled = true;
                    break;
                case PurchaseApiSelection.PurchaseWithMidAndTid:
                    _txtTransactionId.Enabled = false;
                    _txtMerchantId.Enabled = true;
                    _txtTerminalId.Enabled = true;
                    _enableSurchargeCheckBox.Enabled = false;
                    _requestCardTokenCheckBox.Enabled = false;
                    _txtCardToken.Enabled = false;
                    break;
                case PurchaseApiSelection.PurchaseWithTransactionId:
                    _txtTransactionId.Enabled = true;
                    _txtMerchantId.Enabled = false;
                    _txtTerminalId.Enabled = false;
                    _enableSurchargeCheckBox.Enabled = false;
                    _requestCardTokenCheckBox.Enabled = false;
                    _txtCardToken.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// While a new token is requested, the manual token box is disabled, because the purchase
        /// handler ignores its text in that case.
        /// </summary>
        private void _requestCardTokenCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox senderCheckBox = (CheckBox)sender;
            _txtCardToken.Enabled = !senderCheckBox.Checked;
        }

        /// <summary>
        /// Declaration order sets both the combo box order and the index-to-value mapping. That
        /// mapping holds only while the members keep their default sequential values starting at
        /// zero.
        /// </summary>
        private enum PurchaseApiSelection
        {
            Purchase,
            PurchaseWithMidAndTid,
            PurchaseWithAdditionalData,
            PurchaseWithTransactionId
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-managed components only on an explicit Dispose call, not during
            // finalization. The base call then disposes the form's controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._btnVersionNumber = new System.Windows.Forms.Button();
            this._btnPurchase = new System.Windows.Forms.Button();
            this._btnRefund = new System.Windows.Forms.Button();
            this._lblAmount = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._txtCashOut = new System.Windows.Forms.TextBox();
            this._txtAmount = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._txtCardToken = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this._requestCardTokenCheckBox = new System.Windows.Forms.CheckBox();
            this._btnLastTransaction = new System.Windows.Forms.Button();
            this._purchaseApiSelectionComboBox = new System.Windows.Forms.ComboBox();
            this._enableSurchargeCheckBox = new System.Windows.Forms.CheckBox();
            this._txtTerminalId = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this._txtMerchantId = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._txtTransactionId = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this._btnHeadless = new System.Windows.Forms.Button();
            this._btnReportGenerator = new System.Windows.Forms.Button();
            this._btnManuallySettle = new System.Windows.Forms.Button();
            this._btnTipCompletion = new System.Windows.Forms.Button();
            this._btnEasyClaim = new System.Windows.Forms.Button();
            this._btnTabSimulator = new System.Windows.Forms.Button();
            this._btnAlliedHealthSimulator = new System.Windows.Forms.Button();
            this.resultTextBox = new System.Windows.Forms.RichTextBox();
            this.receiptTextBox = new System.Windows.Forms.RichTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnVersionNumber
            // 
            this._btnVersionNumber.Location = new System.Drawing.Point(227, 406);
            this._btnVersionNumber.Name = "_btnVersionNumber";
            this._btnVersionNumber.Size = new System.Drawing.Size(100, 22);
            this._btnVersionNumber.TabIndex = 9;
            this._btnVersionNumber.Text = "Version Number";
            this._btnVersionNumber.UseVisualStyleBackColor = true;
            this._btnVersionNumber.Click += new System.EventHandler(this.VersionNumber_Click);
            // 
            // _btnPurchase
            // 
            this._btnPurchase.Location = new System.Drawing.Point(137, 302);
            this._btnPurchase.Name = "_btnPurchase";
            this._btnPurchase.Size = new System.Drawing.Size(107, 23);
            this._btnPurchase.TabIndex = 2;
            this._btnPurchase.Text = "Purchase";
            this._btnPurchase.UseVisualStyleBackColor = true;
            this._btnPurchase.Click += new System.EventHandler(this._btnPurchase_Click);
            // 
            // _btnRefund
            // 
            this._btnRefund.Location = new System.Drawing.Point(15, 302);
            this._btnRefund.Name = "_btnRefund";
            this._btnRefund.Size = new System.Drawing.Size(108, 23);
            this._btnRefund.TabIndex = 3;
            this._btnRefund.Text = "Refund";
            this._btnRefund.UseVisualStyleBackColor = true;
            this._btnRefund.Click += new System.EventHandler(this._btnRefund_Click);
            // 
            // _lblAmount
            // 
            this._lblAmount.AutoSize = true;
            this._lblAmount.Location = new System.Drawing.Point(40, 21);
            this._lblAmount.Name = "_lblAmount";
            this._lblAmount.Size = new System.Drawing.Size(46, 13);
            this._lblAmount.TabIndex = 1;
            this._lblAmount.Text = "Amount:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Cash Out:";
            // 
            // _txtCashOut
            // 
            this._txtCashOut.Location = new System.Drawing.Point(92, 50);
            this._txtCashOut.Name = "_txtCashOut";
            this._txtCashOut.Size = new System.Drawing.Size(152, 20);
            this._txtCashOut.TabIndex = 4;
            this._txtCashOut.Text = "0";
            this._txtCashOut.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _txtAmount
            // 
            this._txtAmount.Location = new System.Drawing.Point(92, 19);
            this._txtAmount.Name = "_txtAmount";
            this._txtAmount.Size = new System.Drawing.Size(152, 20);
            this._txtAmount.TabIndex = 6;
            this._txtAmount.Text = "6001";
            this._txtAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._txtCardToken);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this._requestCardTokenCheckBox);
            this.groupBox1.Controls.Add(this._btnLastTransaction);
            this.groupBox1.Controls.Add(this._purchaseApiSelectionComboBox);
            this.groupBox1.Controls.Add(this._enableSurchargeCheckBox);
            this.groupBox1.Controls.Add(this._txtTerminalId);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this._txtMerchantId);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._txtAmount);
            this.groupBox1.Controls.Add(this._txtTransactionId);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this._txtCashOut);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this._lblAmount);
            this.groupBox1.Controls.Add(this._btnRefund);
            this.groupBox1.Controls.Add(this._btnPurchase);
            this.groupBox1.Location = new System.Drawing.Point(14, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(263, 379);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // _txtCardToken
            // 
            this._txtCardToken.Location = new System.Drawing.Point(92, 193);
            this._txtCardToken.Name = "_txtCardToken";
            this._txtCardToken.Size = new System.Drawing.Size(152, 20);
            this._txtCardToken.TabIndex = 63;
            this._txtCardToken.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 196);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 64;
            this.label4.Text = "Card Token: ";
            // 
            // _requestCardTokenCheckBox
            // 
            this._requestCardTokenCheckBox.AutoSize = true;
            this._requestCardTokenCheckBox.Location = new System.Drawing.Point(76, 243);
            this._requestCardTokenCheckBox.Name = "_requestCardTokenCheckBox";
            this._requestCardTokenCheckBox.Size = new System.Drawing.Size(125, 17);
            this._requestCardTokenCheckBox.TabIndex = 62;
            this._requestCardTokenCheckBox.Text = "Request Card Token";
            this._requestCardTokenCheckBox.UseVisualStyleBackColor = true;
            this._requestCardTokenCheckBox.CheckedChanged += new System.EventHandler(this._requestCardTokenCheckBox_CheckedChanged);
            // 
            // _btnLastTransaction
            // 
            this._btnLastTransaction.Location = new System.Drawing.Point(15, 331);
            this._btnLastTransaction.Name = "_btnLastTransaction";
            this._btnLastTransaction.Size = new System.Drawing.Size(229, 23);
            this._btnLastTransaction.TabIndex = 54;
            this._btnLastTransaction.Text = "Continue Last Transaction";
            this._btnLastTransaction.UseVisualStyleBackColor = true;
            this._btnLastTransaction.Click += new System.EventHandler(this._btnLastTransaction_Click);
            // 
            // _purchaseApiSelectionComboBox
            // 
            this._purchaseApiSelectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._purchaseApiSelectionComboBox.FormattingEnabled = true;
            this._purchaseApiSelectionComboBox.Location = new System.Drawing.Point(15, 267);
            this._purchaseApiSelectionComboBox.Name = "_purchaseApiSelectionComboBox";
            this._purchaseApiSelectionComboBox.Size = new System.Drawing.Size(229, 21);
            this._purchaseApiSelectionComboBox.TabIndex = 61;
            this._purchaseApiSelectionComboBox.SelectedIndexChanged += new System.EventHandler(this._purchaseApiSelectionComboBox_SelectedIndexChanged);
            // 
            // _enableSurchargeCheckBox
            // 
            this._enableSurchargeCheckBox.AutoSize = true;
            this._enableSurchargeCheckBox.Location = new System.Drawing.Point(76, 219);
            this._enableSurchargeCheckBox.Name = "_enableSurchargeCheckBox";
            this._enableSurchargeCheckBox.Size = new System.Drawing.Size(111, 17);
            this._enableSurchargeCheckBox.TabIndex = 60;
            this._enableSurchargeCheckBox.Text = "Enable Surcharge";
            this._enableSurchargeCheckBox.UseVisualStyleBackColor = true;
            // 
            // _txtTerminalId
            // 
            this._txtTerminalId.Location = new System.Drawing.Point(92, 157);
            this._txtTerminalId.Name = "_txtTerminalId";
            this._txtTerminalId.Size = new System.Drawing.Size(152, 20);
            this._txtTerminalId.TabIndex = 57;
            this._txtTerminalId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(55, 160);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(31, 13);
            this.label8.TabIndex = 58;
            this.label8.Text = "TID: ";
            // 
            // _txtMerchantId
            // 
            this._txtMerchantId.Location = new System.Drawing.Point(92, 122);
            this._txtMerchantId.Name = "_txtMerchantId";
            this._txtMerchantId.Size = new System.Drawing.Size(152, 20);
            this._txtMerchantId.TabIndex = 54;
            this._txtMerchantId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(53, 125);
            this.label6.Name = "label6";
            this.label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label6.Size = new System.Drawing.Size(33, 13);
            this.label6.TabIndex = 55;
            this.label6.Text = "MID: ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(151, 73);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 9);
            this.label2.TabIndex = 50;
            this.label2.Text = "(Amounts in cents)";
            // 
            // _txtTransactionId
            // 
            this._txtTransactionId.Location = new System.Drawing.Point(92, 87);
            this._txtTransactionId.Name = "_txtTransactionId";
            this._txtTransactionId.Size = new System.Drawing.Size(152, 20);
            this._txtTransactionId.TabIndex = 4;
            this._txtTransactionId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(41, 90);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Txn ID: ";
            // 
            // _btnHeadless
            // 
            this._btnHeadless.Location = new System.Drawing.Point(228, 434);
            this._btnHeadless.Name = "_btnHeadless";
            this._btnHeadless.Size = new System.Drawing.Size(100, 22);
            this._btnHeadless.TabIndex = 10;
            this._btnHeadless.Text = "Headless Sim";
            this._btnHeadless.UseVisualStyleBackColor = true;
            this._btnHeadless.Click += new System.EventHandler(this._btnHeadless_Click);
            // 
            // _btnReportGenerator
            // 
            this._btnReportGenerator.Location = new System.Drawing.Point(333, 406);
            this._btnReportGenerator.Name = "_btnReportGenerator";
            this._btnReportGenerator.Size = new System.Drawing.Size(98, 22);
            this._btnReportGenerator.TabIndex = 11;
            this._btnReportGenerator.Text = "Report Generator";
            this._btnReportGenerator.UseVisualStyleBackColor = true;
            this._btnReportGenerator.Click += new System.EventHandler(this._btnReportGenerator_Click);
            // 
            // _btnManuallySettle
            // 
            this._btnManuallySettle.Location = new System.Drawing.Point(334, 434);
            this._btnManuallySettle.Name = "_btnManuallySettle";
            this._btnManuallySettle.Size = new System.Drawing.Size(98, 22);
            this._btnManuallySettle.TabIndex = 12;
            this._btnManuallySettle.Text = "Manually Settle";
            this._btnManuallySettle.UseVisualStyleBackColor = true;
            this._btnManuallySettle.Click += new System.EventHandler(this._btnManuallySettle_Click);
            // 
            // _btnTipCompletion
            // 
            this._btnTipCompletion.Location = new System.Drawing.Point(13, 405);
            this._btnTipCompletion.Name = "_btnTipCompletion";
            this._btnTipCompletion.Size = new System.Drawing.Size(100, 22);
            this._btnTipCompletion.TabIndex = 13;
            this._btnTipCompletion.Text = "Tip Completion";
            this._btnTipCompletion.UseVisualStyleBackColor = true;
            this._btnTipCompletion.Click += new System.EventHandler(this._btnTipCompletion_Click);
            // 
            // _btnEasyClaim
            // 
            this._btnEasyClaim.Location = new System.Drawing.Point(123, 405);
            this._btnEasyClaim.Name = "_btnEasyClaim";
            this._btnEasyClaim.Size = new System.Drawing.Size(98, 23);
            this._btnEasyClaim.TabIndex = 14;
            this._btnEasyClaim.Text = "EasyClaim";
            this._btnEasyClaim.UseVisualStyleBackColor = true;
            this._btnEasyClaim.Click += new System.EventHandler(this._btnEasyCare_Click);
            // 
            // _btnTabSimulator
            // 
            this._btnTabSimulator.Location = new System.Drawing.Point(14, 435);
            this._btnTabSimulator.Name = "_btnTabSimulator";
            this._btnTabSimulator.Size = new System.Drawing.Size(100, 22);
            this._btnTabSimulator.TabIndex = 15;
            this._btnTabSimulator.Text = "Bar Tabs";
            this._btnTabSimulator.UseVisualStyleBackColor = true;
            this._btnTabSimulator.Click += new System.EventHandler(this._btnTabSimulator_Click);
            // 
            // _btnAlliedHealthSimulator
            // 
            this._btnAlliedHealthSimulator.Location = new System.Drawing.Point(124, 434);
            this._btnAlliedHealthSimulator.Name = "_btnAlliedHealthSimulator";
            this._btnAlliedHealthSimulator.Size = new System.Drawing.Size(98, 23);
            this._btnAlliedHealthSimulator.TabIndex = 16;
            this._btnAlliedHealthSimulator.Text = "Healthpoint";
            this._btnAlliedHealthSimulator.UseVisualStyleBackColor = true;
            this._btnAlliedHealthSimulator.Click += new System.EventHandler(this._btnAlliedHealthSimulator_Click);
            // 
            // resultTextBox
            // 
            this.resultTextBox.Location = new System.Drawing.Point(299, 45);
            this.resultTextBox.Name = "resultTextBox";
            this.resultTextBox.Size = new System.Drawing.Size(326, 354);
            this.resultTextBox.TabIndex = 56;
            this.resultTextBox.Text = "";
            // 
            // receiptTextBox
            // 
            this.receiptTextBox.Location = new System.Drawing.Point(631, 45);
            this.receiptTextBox.Name = "receiptTextBox";
            this.receiptTextBox.Size = new System.Drawing.Size(209, 354);
            this.receiptTextBox.TabIndex = 55;
            this.receiptTextBox.Text = "";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(296, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 13);
            this.label5.TabIndex = 65;
            this.label5.Text = "Result:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(628, 29);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 13);
            this.label7.TabIndex = 66;
            this.label7.Text = "Receipt:";
            // 
            // PosSimulator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(852, 472);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.resultTextBox);
            this.Controls.Add(this.receiptTextBox);
            this.Controls.Add(this._btnAlliedHealthSimulator);
            this.Controls.Add(this._btnTabSimulator);
            this.Controls.Add(this._btnEasyClaim);
            this.Controls.Add(this._btnTipCompletion);
            this.Controls.Add(this._btnManuallySettle);
            this.Controls.Add(this._btnReportGenerator);
            this.Controls.Add(this._btnHeadless);
            this.Controls.Add(this._btnVersionNumber);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.Name = "PosSimulator";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "POS Simulator";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Control fields created and laid out in InitializeComponent. The event handlers above
        /// read and write them directly.
        /// </summary>
        private System.Windows.Forms.Button _btnVersionNumber;
        private System.Windows.Forms.Button _btnPurchase;
        private System.Windows.Forms.Button _btnRefund;
        private System.Windows.Forms.Label _lblAmount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _txtCashOut;
        private System.Windows.Forms.TextBox _txtAmount;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button _btnHeadless;
        private System.Windows.Forms.Button _btnReportGenerator;
        private System.Windows.Forms.Button _btnManuallySettle;
        private System.Windows.Forms.Button _btnTipCompletion;
        private System.Windows.Forms.Button _btnEasyClaim;
        private System.Windows.Forms.Button _btnTabSimulator;
        private System.Windows.Forms.TextBox _txtTransactionId;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button _btnAlliedHealthSimulator;
        private System.Windows.Forms.Button _btnLastTransaction;
        private System.Windows.Forms.TextBox _txtTerminalId;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox _txtMerchantId;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox _purchaseApiSelectionComboBox;
        private System.Windows.Forms.CheckBox _enableSurchargeCheckBox;
        private System.Windows.Forms.CheckBox _requestCardTokenCheckBox;
        private System.Windows.Forms.RichTextBox resultTextBox;
        private System.Windows.Forms.RichTextBox receiptTextBox;
        private System.Windows.Forms.TextBox _txtCardToken;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
    }
}
