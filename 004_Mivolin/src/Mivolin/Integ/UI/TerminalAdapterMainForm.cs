/*
 * Runs one transaction on screen as the presenter's view. OnShown installs a synchronization
 * context bound to this window and reports the start to the request's BackgroundWorker. It then
 * either shows the error carried by the request or asks the presenter to start. After that the
 * presenter drives the window: status text, questions answered by buttons or the on-screen
 * keyboard, receipts, completion or error. Every event goes out through Report and every ending
 * through Finish, which closes the dialog by setting its result. The Afterpay button replaces the
 * card payment: it cancels that payment and sends a gateway request on its own worker, whose
 * result ends the transaction in the same way.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Mivolin.Integ.Domain.Utilities;
using Mivolin.Integ.Presenters;
using Mivolin.Integ.UI.Controls;

namespace Mivolin.Integ.UI
{
  /// <summary>
  /// The transaction window: MainPresenter's view for one transaction. It shows the status, the
  /// earlier messages and each question, and reports every receipt, the completion or the error to
  /// the request's worker before it closes.
  /// </summary>
  public class TerminalAdapterMainForm : TerminalAdapterMainFormBaseClassToMakeDesignerWork, ITerminalAdapterView
  {
    /// <summary>
    /// How long a signature question waits before the presenter answers YES itself.
    /// </summary>
    private const int AUTOMATIC_YES_WAIT = 60000;

    /// <summary>
    /// The caller must set this before the form is shown, because OnShown reads it without a null
    /// check.
    /// </summary>
    private TransactionRequest _transactionRequest;
    private Transaction _transaction;

    private Label _lblStatus;
    private TextBox _txtPreviousMessages;
    private FlowLayoutPanel _pnlAnswers;
    private Panel _pnlInput;
    private HiddenCaretTextBox _txtInput;
    private Button _btnSendInput;
    private OnScreenKeyboard _keyboard;
    private Button _btnCancel;
    private Button _btnAfterpay;
    private System.Windows.Forms.Timer _tmrAutomaticYes;

    public TerminalAdapterMainForm()
    {
      InitializeComponent();
      // The keyboard's text buttons append their Text to the read-only input, and its backspace
      // removes the last character.
      _keyboard.SetTextClickHandler(KeyboardBtnClick);
      _keyboard.SetBackspaceClickHandler(BackspaceClick);
    }

    public TransactionRequest TransactionRequest
    {
      get { return _transactionRequest; }
      set { _transactionRequest = value; }
    }

    /// <summary>
    /// The finished transaction, with its Error set when it ended in one; null until then.
    /// </summary>
    public Transaction Transaction
    {
      get { return _transaction; }
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      // The presenter's workers report back on the thread that started them, this window's.
      SynchronizationContext.SetSynchronizationContext(new WindowSynchronizationContext(this));
      Report(MivolinEvent.TransactionStarted, this);
      // The button is visible only when Afterpay is enabled in the configuration and the request
      // is a purchase or a refund.
      _btnAfterpay.Visible = IoC.Resolve<IMivolinConfigurationProvider>().AfterpayEnabled && AfterpayRequest != null;
      // ContinueLastTransaction sets this when there is nothing it can continue.
      if (_transactionRequest.LastTransactionError != null)
        ErrorOccurred(_transactionRequest.LastTransactionError);
      else
        Presenter.StartTransactionOperation(_transactionRequest);
    }

    #region ITerminalAdapterView

    public string PreviousMessages
    {
      set { _txtPreviousMessages.Text = value; }
    }

    public void ErrorOccurred(Error error)
    {
      // The error is stored on the presenter's own transaction object, so Transaction is non-null
      // after an error as well.
      _transaction = Presenter.Transaction;
      _transaction.Error = error;
      Report(MivolinEvent.ErrorOccurred, error);
      Finish();
    }

    public void DisplayQuestion(IQuestion question)
    {
      // The answers are read first. RemoveQuestion then clears the old buttons and stops the
      // automatic-YES timer. An empty array means free text: the cleared input panel is shown and
      // no buttons are added.
      var answers = question.GetAnswers();
      RemoveQuestion();
      _lblStatus.Text = question.GetText();
      if (answers.Length == 0)
      {
        _txtInput.Text = string.Empty;
        _pnlInput.Visible = true;
      }
      foreach (var answer in answers)
      {
        // The button's Text is the answer itself, because AnswerClick sends it back unchanged.
        var button = new Button { Text = answer, AutoSize = true, MinimumSize = new Size(120, 50), Font = _btnCancel.Font };
        button.Click += AnswerClick;
        _pnlAnswers.Controls.Add(button);
      }
      // The presenter answers a signature check by itself when nobody does.
      var newestReceipt = Presenter.Transaction.NewestReceipt;
      // The answer must be exactly "YES". For example, with answers {"YES","NO"} and a newest
      // receipt that requires a signature, the tick fires after 60000 ms. If there is no receipt,
      // no timer starts.
      if (Array.IndexOf(answers, "YES") >= 0 && newestReceipt != null && newestReceipt.SignatureRequired)
        _tmrAutomaticYes.Start();
    }

    public void NewReceiptReady(Receipt receipt)
    {
      Report(MivolinEvent.ReceiptReturned, receipt);
    }

    public void RemoveQuestion()
    {
      // Every answer path and every new question passes through here, so an automatic YES pending
      // from one question can never answer the next.
      _tmrAutomaticYes.Stop();
      _pnlAnswers.Controls.Clear();
      _pnlInput.Visible = false;
    }

    public void TransactionComplete(Transaction transaction)
    {
      _transaction = transaction;
      Report(MivolinEvent.TransactionComplete, transaction);
      Finish();
    }

    public void DisplayStatus(string statusMessage)
    {
      _lblStatus.Text = statusMessage;
    }

    public void CancelFinished()
    {
      _btnCancel.Enabled = true;
    }

    public void CancelButtonEnabled()
    {
      _btnCancel.Enabled = true;
    }

    #endregion

    /// <summary>
    /// The synchronous adapters hand in a worker that does not report progress; they read
    /// Transaction instead.
    /// </summary>
    private void Report(MivolinEvent mivolinEvent, object payload)
    {
      var worker = _transactionRequest.BackgroundWorkerToReportEventsTo;
      // A null worker or one without progress reporting gets nothing. Otherwise the event's int
      // value travels as the progress percentage and the payload as UserState.
      if (worker != null && worker.WorkerReportsProgress)
        worker.ReportProgress((int)mivolinEvent, payload);
    }

    /// <summary>
    /// Ends the dialog through its result: Mono ignores Close() while a form the POS shows in its
    /// handlers is the active modal one.
    /// </summary>
    private void Finish()
    {
      RemoveQuestion();
      // On a modal form, setting DialogResult closes the dialog. RemoveQuestion runs first, so the
      // timer is stopped.
      DialogResult = DialogResult.OK;
    }

    private void AnswerClick(object sender, EventArgs e)
    {
      RemoveQuestion();
      Presenter.AnswerQuestion(((Button)sender).Text);
    }

    private void _btnSendInput_Click(object sender, EventArgs e)
    {
      var input = _txtInput.Text;
      RemoveQuestion();
      // Pressing OK with nothing typed sends an empty string as the answer.
      Presenter.AnswerQuestion(input);
    }

    private void _btnCancel_Click(object sender, EventArgs e)
    {
      // Cancel stays disabled until the presenter calls CancelFinished or CancelButtonEnabled.
      _btnCancel.Enabled = false;
      Presenter.AttemptCancel();
    }

    /// <summary>
    /// A purchase or a refund may be paid with Afterpay instead of a card.
    /// </summary>
    private StandardTransactionRequest AfterpayRequest
    {
      get
      {
        var request = _transactionRequest as StandardTransactionRequest;
        // Any other request type, or any other transaction type, gives null. The Afterpay click
        // handler relies on a non-null result, because the button is only shown then.
        return request != null && (request.TransactionType == StartRequestType.Purchase || request.TransactionType == StartRequestType.Refund) ? request : null;
      }
    }

    /// <summary>
    /// The card transaction waits while the Afterpay form is open, and gives way once the customer's
    /// code has been read; the gateway's answer ends the transaction.
    /// </summary>
    private void _btnAfterpay_Click(object sender, EventArgs e)
    {
      var request = AfterpayRequest;
      var purchase = request.TransactionType == StartRequestType.Purchase;
      string code;
      // Updates are paused while the Afterpay dialog is open, and resume only if that dialog ends
      // without OK.
      Presenter.StopUpdates();
      using (var form = purchase ? (Form)new AfterpayPurchaseForm(request.TransactionAmount) : new AfterpayRefundForm(request.TransactionAmount))
      {
        if (form.ShowDialog(this) != DialogResult.OK)
        {
          Presenter.StartUpdates();
          return;
        }
        // The code is read inside the using block, before the form is disposed. It is the Afterpay
        // code for a purchase and the order ID for a refund.
        code = purchase ? ((AfterpayPurchaseForm)form).AfterpayCode : ((AfterpayRefundForm)form).OrderId;
      }
      _btnAfterpay.Enabled = false;
      // The card transaction is cancelled with an empty callback, so its cancel result is ignored
      // here. The Afterpay worker's result ends the window instead.
      Presenter.AttemptCancel((cancelSender, cancelled) => { });
      _btnCancel.Enabled = false;
      DisplayStatus("Sending Afterpay " + (purchase ? "Purchase" : "Refund") + " ...");

      var config = IoC.Resolve<IMivolinConfigurationProvider>();
      var requestId = IoC.Resolve<ITransactionIdProvider>().GenerateTransactionId();
      // A new worker runs the request manager's InitiateRequest with the request as its argument.
      // AfterpayCompleted receives its result or its exception.
      var worker = new BackgroundWorker();
      worker.RunWorkerCompleted += AfterpayCompleted;
      if (purchase)
      {
        worker.DoWork += IoC.Resolve<IAfterpayPurchaseRequestManager>().InitiateRequest;
        worker.RunWorkerAsync(new AfterpayPurchaseRequest(config.MerchantID, config.TerminalID, requestId, request.Transaction.ID, code, request.TransactionAmount));
      }
      else
      {
        worker.DoWork += IoC.Resolve<IAfterpayRefundRequestManager>().InitiateRequest;
        worker.RunWorkerAsync(new AfterpayRefundRequest(config.MerchantID, config.TerminalID, requestId, request.Transaction.ID, code, request.TransactionAmount));
      }
    }

    private void AfterpayCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (e.Error != null)
      {
        // When DoWork threw, reading e.Result would throw as well, so the method returns before
        // it.
        ErrorOccurred(new Error(e.Error.Message));
        return;
      }
      var response = (Response)e.Result;
      if (response.ErrorOccurred)
      {
        ErrorOccurred(response.Error);
        return;
      }
      var purchaseResponse = response as AfterpayPurchaseResponse;
      var refundResponse = response as AfterpayRefundResponse;
      // The purchase fields are used when the result is an AfterpayPurchaseResponse, and the
      // refund fields otherwise.
      var receipt = new Receipt(purchaseResponse != null ? purchaseResponse.Receipt : refundResponse.Receipt);
      // A new transaction is built here with the request's transaction ID and marked complete and
      // approved as AFTERPAY. The presenter's transaction is not used.
      var transaction = new Transaction
      {
        ID = _transactionRequest.Transaction.ID,
        Status = Transaction.COMPLETE,
        Result = Transaction.APPROVED,
        CardType = "AFTERPAY",
        ReferenceNumber = purchaseResponse != null ? purchaseResponse.ReferenceNumber : refundResponse.ReferenceNumber,
        ExtraData = purchaseResponse != null ? purchaseResponse.ExtraData : refundResponse.ExtraData
      };
      transaction.Receipts.Add(receipt);
      // The receipt is reported before completion, in the same order as a card payment:
      // ReceiptReturned, then TransactionComplete, whose Finish closes the dialog.
      NewReceiptReady(receipt);
      TransactionComplete(transaction);
    }

    private void _tmrAutomaticYes_Tick(object sender, EventArgs e)
    {
      // RemoveQuestion stops the timer, so it answers only once and does not keep ticking every 60
      // seconds.
      RemoveQuestion();
      Presenter.AutomaticallyAnswerYes();
    }

    private void KeyboardBtnClick(object sender, EventArgs e)
    {
      _txtInput.Text += ((Button)sender).Text;
    }

    private void BackspaceClick(object sender, EventArgs e)
    {
      // Without this check, an empty input would make Substring(0, -1) throw.
      if (_txtInput.Text.Length > 0)
        _txtInput.Text = _txtInput.Text.Substring(0, _txtInput.Text.Length - 1);
    }

    /// <summary>
    /// Hands posted callbacks to the window's own thread. Mono's WindowsFormsSynchronizationContext
    /// hands them all to the thread of the first window of the process instead. Once the window has
    /// closed, late callbacks are dropped.
    /// </summary>
    private class WindowSynchronizationContext : SynchronizationContext
    {
      private readonly Control _window;

      public WindowSynchronizationContext(Control window)
      {
        _window = window;
      }

      public override void Post(SendOrPostCallback callback, object state)
      {
        // A callback posted before the handle exists or after disposal is dropped without running.
        // BeginInvoke queues it without waiting.
        if (_window.IsHandleCreated && !_window.IsDisposed)
          _window.BeginInvoke(callback, state);
      }

      public override void Send(SendOrPostCallback callback, object state)
      {
        // Send waits until the callback has run on the window's thread, and it has no handle or
        // disposal check.
        _window.Invoke(callback, state);
      }

      public override SynchronizationContext CreateCopy()
      {
        // The same instance serves as its own copy, which works because it holds nothing but the
        // window.
        return this;
      }
    }

    private void InitializeComponent()
    {
      this._lblStatus = new Label();
      this._txtPreviousMessages = new TextBox();
      this._pnlAnswers = new FlowLayoutPanel();
      this._pnlInput = new Panel();
      this._txtInput = new HiddenCaretTextBox();
      this._btnSendInput = new Button();
      this._keyboard = new OnScreenKeyboard();
      this._btnCancel = new Button();
      this._btnAfterpay = new Button();
      this._tmrAutomaticYes = new System.Windows.Forms.Timer();
      this._pnlInput.SuspendLayout();
      this.SuspendLayout();
      // 
      // _lblStatus
      // 
      this._lblStatus.Font = new Font("Verdana", 14.25F, FontStyle.Bold);
      this._lblStatus.Location = new Point(12, 9);
      this._lblStatus.Name = "_lblStatus";
      this._lblStatus.Size = new Size(615, 80);
      this._lblStatus.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // _txtPreviousMessages
      // 
      this._txtPreviousMessages.Location = new Point(12, 92);
      this._txtPreviousMessages.Multiline = true;
      this._txtPreviousMessages.Name = "_txtPreviousMessages";
      this._txtPreviousMessages.ReadOnly = true;
      this._txtPreviousMessages.ScrollBars = ScrollBars.Vertical;
      this._txtPreviousMessages.Size = new Size(615, 90);
      // 
      // _pnlAnswers
      // 
      this._pnlAnswers.Location = new Point(12, 188);
      this._pnlAnswers.Name = "_pnlAnswers";
      this._pnlAnswers.Size = new Size(615, 60);
      // 
      // _pnlInput
      // 
      this._pnlInput.Controls.Add(this._txtInput);
      this._pnlInput.Controls.Add(this._btnSendInput);
      this._pnlInput.Controls.Add(this._keyboard);
      this._pnlInput.Location = new Point(12, 188);
      this._pnlInput.Name = "_pnlInput";
      this._pnlInput.Size = new Size(615, 290);
      this._pnlInput.Visible = false;
      // 
      // _txtInput
      // 
      this._txtInput.Font = new Font("Microsoft Sans Serif", 20.25F);
      this._txtInput.Location = new Point(17, 3);
      this._txtInput.Name = "_txtInput";
      this._txtInput.ReadOnly = true;
      this._txtInput.Size = new Size(448, 38);
      // 
      // _btnSendInput
      // 
      this._btnSendInput.Font = new Font("Verdana", 9.75F, FontStyle.Bold);
      this._btnSendInput.Location = new Point(471, 3);
      this._btnSendInput.Name = "_btnSendInput";
      this._btnSendInput.Size = new Size(127, 38);
      this._btnSendInput.Text = "OK";
      this._btnSendInput.Click += new EventHandler(this._btnSendInput_Click);
      // 
      // _keyboard
      // 
      this._keyboard.Location = new Point(17, 50);
      this._keyboard.Name = "_keyboard";
      this._keyboard.Size = new Size(581, 235);
      // 
      // _btnCancel
      // 
      this._btnCancel.Enabled = false;
      this._btnCancel.Font = new Font("Verdana", 9.75F, FontStyle.Bold);
      this._btnCancel.Location = new Point(500, 488);
      this._btnCancel.Name = "_btnCancel";
      this._btnCancel.Size = new Size(127, 51);
      this._btnCancel.Text = "Cancel";
      this._btnCancel.Click += new EventHandler(this._btnCancel_Click);
      // 
      // _btnAfterpay
      // 
      this._btnAfterpay.Font = new Font("Verdana", 9.75F, FontStyle.Bold);
      this._btnAfterpay.Location = new Point(12, 488);
      this._btnAfterpay.Name = "_btnAfterpay";
      this._btnAfterpay.Size = new Size(127, 51);
      this._btnAfterpay.Text = "Afterpay";
      this._btnAfterpay.Visible = false;
      this._btnAfterpay.Click += new EventHandler(this._btnAfterpay_Click);
      // 
      // _tmrAutomaticYes
      // 
      this._tmrAutomaticYes.Interval = AUTOMATIC_YES_WAIT;
      this._tmrAutomaticYes.Tick += new EventHandler(this._tmrAutomaticYes_Tick);
      // 
      // TerminalAdapterMainForm
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(639, 551);
      this.ControlBox = false;
      this.Controls.Add(this._lblStatus);
      this.Controls.Add(this._txtPreviousMessages);
      this.Controls.Add(this._pnlInput);
      this.Controls.Add(this._pnlAnswers);
      this.Controls.Add(this._btnCancel);
      this.Controls.Add(this._btnAfterpay);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Name = "TerminalAdapterMainForm";
      this.Text = "Mivolin Terminal Adapter";
      this._pnlInput.ResumeLayout(false);
      this._pnlInput.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
