/*
 * A Windows Forms test screen that assembles a claim item by item and sends it, or a cancellation
 * of it, through the Healthpoint terminal adapter. The item fields feed a ClaimItems collection,
 * which renders itself as the XML payload and supplies the item count and total for the claim
 * fields. Each edit to the claim fields, the payload or the cancel checkbox rebuilds a read-only
 * preview of the request parameters with the claim or cancel builder. Processing a claim appends
 * the outcome to the response tab, and a successful result stores the returned Healthpoint
 * transaction ID as the ref tag that a later cancel sends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Mivolin.Integ;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;

namespace CSharpExample {
    public partial class HealthpointSimulator : Form {
        /// <summary>
        /// Built once in the constructor from _posInfo, and used for every Claim and Cancel call.
        /// </summary>
        private readonly TerminalAdapterHealthpoint _healthpointAdapter;
        private POSInformation _posInfo;
        /// <summary>
        /// Replaced by a new, empty instance on Clear rather than emptied in place.
        /// </summary>
        private ClaimItems _claimItems = new ClaimItems();

        /// <summary>
        /// Holds the items in insertion order and renders them, in that order, as the payload XML.
        /// </summary>
        private class ClaimItems {
            private List<ClaimItem> _claimItems = new List<ClaimItem>();

            public void Add(ClaimItem claimItem) {
                _claimItems.Add(claimItem);
            }

            /// <summary>
            /// Adds the amounts as whole numbers, e.g. items of "10008" and "500" give "10508".
            /// Only whole amounts are added to the claim, but the sum can overflow int.
            /// </summary>
            public string Sum() {
                var sum = 0;
                foreach (var claimItem in _claimItems) {
                    sum += Convert.ToInt32(claimItem.Amount);
                }
                return sum.ToString();
            }

            public string Count() {
                return _claimItems.Count.ToString();
            }

            /// <summary>
            /// With no items this yields only the XML declaration and an empty
            /// healthpoint-claim-items element. Each item adds its own leading line break, so
            /// elements land on separate lines.
            /// </summary>
            public override string ToString() {
                var xmlDec = "<?xml version='1.0' encoding='utf-8'?>";
                var openClaimItems = "\r\n<healthpoint-claim-items>";
                
                var payload = xmlDec + openClaimItems;

                foreach (var claimItem in _claimItems) {
                    payload += claimItem;
                }

                var closingClaimItems = "\r\n</healthpoint-claim-items>";
                payload += closingClaimItems;

                return payload;
            }
        }

        private class ClaimItem {
            /// <summary>
            /// The constructor overwrites each of these values, so an item's fields are exactly the
            /// strings passed in.
            /// </summary>
            private string _amount = "0";
            private string _itemCode = "00001";
            private string _serviceRef = "01";
            private string _patientID = "21";
            private string _serviceDate = "20131017";

            public ClaimItem(string amount, string itemCode, string serviceRef, string patientId, string serviceDate) {
                this._amount = amount;
                this._itemCode = itemCode;
                this._serviceRef = serviceRef;
                this._patientID = patientId;
                this._serviceDate = serviceDate;
            }

            public string Amount {
                get { return _amount; }
            }

            /// <summary>
            /// The values are inserted as given, without escaping, and the description is fixed
            /// text.
            /// </summary>
            public override string ToString() {
                return string.Format("\r\n" +
                    "    <claim-item>\r\n" +
                    "      <claim-amount>{0}</claim-amount>\r\n" +
                    "      <service-code>{1}</service-code>\r\n" +
                    "      <service-reference>{2}</service-reference>\r\n" +
                    "      <patient-id>{3}</patient-id>\r\n" +
                    "      <service-date>{4}</service-date>\r\n" +
                    "      <description>test item</description>\r\n" +
                    "    </claim-item>",
                    _amount, _itemCode, _serviceRef, _patientID, _serviceDate);
            }
        }


        public HealthpointSimulator() {
            InitializeComponent();
            // Done after InitializeComponent so the designer's fixed date is replaced by today's
            // date, e.g. 20131017 style yyyyMMdd.
            _txtServiceDate.Text = DateTime.Now.ToString("yyyyMMdd");
            _posInfo = new POSInformation("ACME", "ACME POS", "1.2.3", "123 Happy Lane");
            _healthpointAdapter = new TerminalAdapterHealthpoint(_posInfo);

            // Seeds one item from the designer defaults, so the payload starts with an item of
            // amount 10008 and count 1 and total 10008 agree with it.
            _btnAddItem_Click(this, new EventArgs());
        }

        /// <summary>
        /// The count and total are read as int with Parse, so both fields must hold whole numbers
        /// that fit in an int when this runs.
        /// </summary>
        private void _btnProcessClaim_Click(object sender, EventArgs e) {
            ITransactionResult result;
            if (_chkCancel.Checked) {
                result = _healthpointAdapter.Cancel(_txtProviderID.Text, _txtServiceType.Text, Int32.Parse(_txtItemCount.Text), Int32.Parse(_txtTotalAmount.Text), _txtRefTag.Text, _txtPayload.Text);
            }
            else {
                result = _healthpointAdapter.Claim(_txtProviderID.Text, _txtServiceType.Text, Int32.Parse(_txtItemCount.Text), Int32.Parse(_txtTotalAmount.Text), _txtPayload.Text);
            }

            // The response tab is shown before the result is written so the new lines are visible.
            _tabControl.SelectTab("tabResponse");

            var transaction = (Transaction)result.GetTransaction();

            if (result.ErrorOccurred()) {
                var error = (Error)result.GetError();
                // Output is appended rather than replaced, so earlier results stay above, each run
                // closed by the dashed line.
                _txtResponse.Text += "Error occurred!\r\n";
                _txtResponse.Text += String.Format("Error Message: {0}\r\n", error.ErrorMessage);
                _txtResponse.Text += String.Format("Status Code: {0}\r\n", error.StatusCode);
            }
            else {
                _txtResponse.Text += String.Format("Final Status: {0}\r\n", transaction.Status);
                _txtResponse.Text += String.Format("Mivolin Transaction ID: {0}\r\n", transaction.ID);
                _txtResponse.Text += String.Format("Healthpoint Transaction ID: {0}\r\n", transaction.HealthpointTransactionID);
                _txtResponse.Text += String.Format("Healthpoint Error Code: {0}\r\n", transaction.HealthpointErrorCode);
                _txtResponse.Text += String.Format("Healthpoint Error Description: {0}\r\n", transaction.HealthpointErrorDescription);
                _txtResponse.Text += "Status messages:\r\n";
                foreach (var message in transaction.Messages) {
                    _txtResponse.Text += String.Format("    {0}\r\n", message.Text);
                }

                _txtResponse.Text += (transaction.HealthpointMessages.Count > 0 ? "Healthpoint messages:\r\n" : "");
                foreach (var message in transaction.HealthpointMessages)
                {
                    _txtResponse.Text += String.Format("    {0}\r\n", message);
                }

                // Setting the ref tag also fires RefreshUriBox, so with Cancel request ticked the
                // preview picks up this ID at once.
                _txtRefTag.Text = transaction.HealthpointTransactionID;
            }
            _txtResponse.Text += "--------------------------------------------\r\n";

            if (result.ErrorOccurred())
                MessageBox.Show(result.GetError().GetErrorMessage());
            else
                MessageBox.Show(result.GetTransaction().GetStatus());
        }

        /// <summary>
        /// Only the amount is checked; the other item fields are stored as typed. The parsed number
        /// is dropped and the original text is kept, which Sum later converts again.
        /// </summary>
        private void _btnAddItem_Click(object sender, EventArgs e) {
            int amount;
            if (!Int32.TryParse(_txtAmount.Text, out amount)) {
                MessageBox.Show("Amount must be a whole number");
                return;
            }
            _claimItems.Add(new ClaimItem(_txtAmount.Text, _txtItemCode.Text, _txtServiceRef.Text,
                _txtPatientID.Text, _txtServiceDate.Text));
            // Count and total follow the collection, so after a second item of 500 added to 10008
            // they become 2 and 10508.
            RefreshBoxes();
        }

        private void _btnClear_Click(object sender, EventArgs e) {
            _claimItems = new ClaimItems();
            // After clearing, the payload is the empty root element and count and total are both
            // 0.
            RefreshBoxes();
        }

        /// <summary>
        /// Setting the payload, count and total each fire RefreshUriBox through TextChanged. The
        /// final explicit call covers the case where no text actually changed.
        /// </summary>
        private void RefreshBoxes() {
            _txtPayload.Text = _claimItems.ToString();
            _txtItemCount.Text = _claimItems.Count();
            _txtTotalAmount.Text = _claimItems.Sum();

            RefreshUriBox(this, new EventArgs());
        }

        /// <summary>
        /// Rebuilds the request preview from the current field values on every edit. While the
        /// item count or total is empty or non-numeric, e.g. mid-edit, the preview stays as it was.
        /// </summary>
        private void RefreshUriBox(object sender, EventArgs e) {
            int itemCount;
            long totalAmount;
            // The total is read as long here, so a value too large for int still gives a preview.
            if (!Int32.TryParse(_txtItemCount.Text, out itemCount) || !Int64.TryParse(_txtTotalAmount.Text, out totalAmount))
                return;
            TransactionRequest requestManager;
            // The cancel builder adds the ref tag, the claim builder does not, so the checkbox
            // decides which request is previewed.
            if (_chkCancel.Checked) {
                requestManager = new HealthpointTransactionRequest.CancelBuilder()
                    .SetServiceProviderInformation(new ServiceProviderInformation(_txtServiceType.Text, _txtProviderID.Text))
                    .SetClaimDetails(new ClaimDetails(itemCount, totalAmount))
                    .SetRefTag(_txtRefTag.Text)
                    .SetPayload(_txtPayload.Text).Build();
            }
            else {
                requestManager = new HealthpointTransactionRequest.ClaimBuilder()
                    .SetServiceProviderInformation(new ServiceProviderInformation(_txtServiceType.Text, _txtProviderID.Text))
                    .SetClaimDetails(new ClaimDetails(itemCount, totalAmount))
                    .SetPayload(_txtPayload.Text).Build();
            }

            _txtUri.Text = requestManager.RequestParameters;
        }

        /// <summary>
        /// The ref tag label and box appear only for cancels, and the preview is rebuilt because
        /// the builder choice depends on the checkbox.
        /// </summary>
        private void _chkCancel_CheckedChanged(object sender, EventArgs e) {
            var enable = _chkCancel.Checked;
            _lblRefTag.Visible = enable;
            _txtRefTag.Visible = enable;
            RefreshUriBox(this, new EventArgs());
        }
    }
}
