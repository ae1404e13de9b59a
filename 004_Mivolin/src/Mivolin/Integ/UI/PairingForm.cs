/*
 * Shows a small dialog that either pairs with the terminal or verifies its stored key, as chosen
 * by the constructor flag, and starts the presenter once the window is on screen. The presenter
 * then drives it through the view methods: they set the status text and start or stop a one-second
 * timer whose ticks rewrite the status with the number of seconds waited.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mivolin.Integ.Presenters;

namespace Mivolin.Integ.UI
{
  /// <summary>
  /// Pairs with the terminal, or verifies the stored key, as PairingPresenter drives it. While the
  /// terminal is asked for its key, the timer counts the seconds waited.
  /// </summary>
  public class PairingForm : PresentedForm<PairingPresenter>, IPairing_View
  {
    private readonly bool _pairing;
    /// <summary>
    /// StartTimer resets this to zero and each tick adds one, so with the 1000 ms interval it
    /// counts whole seconds. For example, after three ticks the status ends in "(3 s)".
    /// </summary>
    private int _secondsWaited;
    private Label _lblStatus;
    private Button _btnClose;
    private Timer _tmrWaiting;

    /// <param name="pairing">True to pair, false to verify the stored key.</param>
    public PairingForm(bool pairing)
    {
      _pairing = pairing;
      InitializeComponent();
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      // The process starts in OnShown rather than in the constructor, so the dialog is already
      // visible when the presenter first sets its status.
      if (_pairing)
        Presenter.StartPairingProcess();
      else
        Presenter.StartVerificationProcess();
    }

    #region IPairing_View

    public void StartTimer()
    {
      _secondsWaited = 0;
      _tmrWaiting.Start();
    }

    public void CloseForm()
    {
      // The timer is stopped before Close so that no later tick rewrites the label. The Close
      // button also comes through here.
      StopTimer();
      Close();
    }

    public void StopTimer()
    {
      _tmrWaiting.Stop();
    }

    public void ShowPairingError(string errorMessage)
    {
      _lblStatus.Text = "Pairing failed: " + errorMessage;
    }

    public void ShowVerifyScreen()
    {
      _lblStatus.Text = "Verifying the terminal key ...";
    }

    public void ShowVerifyError(string errorMessage)
    {
      _lblStatus.Text = "The key could not be verified: " + errorMessage;
    }

    public void ShowPairingScreen()
    {
      _lblStatus.Text = "Pairing: confirm on the terminal to send its key.";
    }

    public void TerminalKeyVerified(string terminalName, string merchantID, string terminalID)
    {
      _lblStatus.Text = string.Format("The key is valid for {0} (MID {1}, TID {2}).", terminalName, merchantID, terminalID);
    }

    #endregion

    private void _tmrWaiting_Tick(object sender, EventArgs e)
    {
      _secondsWaited++;
      // Each tick replaces the whole status text. While the timer runs, any status the presenter
      // sets stays only until the next tick.
      _lblStatus.Text = string.Format("Pairing: confirm on the terminal to send its key. ({0} s)", _secondsWaited);
    }

    private void InitializeComponent()
    {
      this._lblStatus = new Label();
      this._btnClose = new Button();
      this._tmrWaiting = new Timer();
      this.SuspendLayout();
      // 
      // _lblStatus
      // 
      this._lblStatus.Location = new Point(12, 12);
      this._lblStatus.Name = "_lblStatus";
      this._lblStatus.Size = new Size(342, 60);
      // 
      // _btnClose
      // 
      this._btnClose.Location = new Point(264, 78);
      this._btnClose.Name = "_btnClose";
      this._btnClose.Size = new Size(90, 25);
      this._btnClose.Text = "Close";
      this._btnClose.Click += (sender, e) => CloseForm();
      // 
      // _tmrWaiting
      // 
      this._tmrWaiting.Interval = 1000;
      this._tmrWaiting.Tick += new EventHandler(this._tmrWaiting_Tick);
      // 
      // PairingForm
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(366, 115);
      this.Controls.Add(this._lblStatus);
      this.Controls.Add(this._btnClose);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Name = "PairingForm";
      this.Text = "Pairing";
      this.ResumeLayout(false);
    }
  }
}
