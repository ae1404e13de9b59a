/*
 * Collects an order ID for a refund in a borderless, topmost dialog and reports the outcome
 * through DialogResult. Typed keys and the on-screen keyboard handlers both edit the text box.
 * Each change goes through the text-changed handler, which uppercases the text, keeps only A–Z and
 * 0–9, trims it to 16 characters, and enables Complete Refund once any character remains. The
 * caller reads OrderId after an OK result.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Mivolin.Integ.UI.Controls;

namespace Mivolin.Integ.UI
{
  public class AfterpayRefundForm : Form
  {
    private Panel basePanel;
    private Panel _pnlMivolinLogo;
    private Panel _pnlAfterpayLogo;
    private Label _lblAfterpayTransactionType;
    private Label _lblAfterpayAmount;
    private TextBox _txtOrderId;
    private Button _btnAfterpayCancel;
    private Button _btnCompleteRefund;
    public OnScreenKeyboard _afterpayKeyboard;
    private string _filterRegexPattern = "[^A-Z0-9]";
    /// <summary>
    /// Used as a maximum, not a required length, so IDs of 1 to 16 characters are accepted.
    /// </summary>
    private int _orderIdLength = 16;
    private Label _hintLabel;
    private System.ComponentModel.IContainer components = null;

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

    public AfterpayRefundForm(long transactionAmount)
    {
      
      // Must run before the lines below, which use the controls it creates.
      InitializeComponent();
      _lblAfterpayAmount.Text = Mivolin.Common.Utility.Format.ToDollars(transactionAmount);
      SetScreenPosition();
      _afterpayKeyboard.SetTextClickHandler(KeyboardBtnClick);
      _afterpayKeyboard.SetBackspaceClickHandler(BackSpaceClick);
      _txtOrderId.SelectAll();

      // Make sure this remains topmost
      TopMost = true;
    }
 
    private void SetScreenPosition()
    {
      // With one monitor Windows centers the form. Otherwise the form is centered from the primary
      // working area's size, e.g. 1366×728 and 639×514 give (363, 107).
      if (SystemInformation.MonitorCount == 1)
        StartPosition = FormStartPosition.CenterScreen;
      else
      {
        StartPosition = FormStartPosition.Manual;
        this.Location = new Point((Screen.PrimaryScreen.WorkingArea.Width - this.Width)/2,(Screen.PrimaryScreen.WorkingArea.Height - this.Height)/2);
      }
 
      SetWindowPos(this.Handle, (IntPtr)(-1), this.Left, this.Top, this.Width, this.Height, 0x0060);
    }
 
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Puts the caret in the order ID field when the dialog appears.
      ActiveControl = _txtOrderId;
    }

    private void _btnAfterpayCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    void KeyboardBtnClick(object sender, EventArgs e)
    {
      // Keyboard input stops at 16 characters, matching the trim in the text-changed handler; a
      // key typed over a selection is still taken.
      if (_txtOrderId.Text.Length - _txtOrderId.SelectionLength < _orderIdLength)
      {
        // The key's caption is inserted, so only Button senders work here.
        string keyChar = ((Button) sender).Text;
        var caretPos = _txtOrderId.SelectionStart;

        // Replacing a selection removes it first, and each Text assignment raises the text-changed
        // handler.
        if (_txtOrderId.SelectionLength >= 1)
        {
          _txtOrderId.Text = _txtOrderId.Text.Remove(caretPos, _txtOrderId.SelectionLength);
        }
        _txtOrderId.Text = _txtOrderId.Text.Insert(caretPos, keyChar);
        // Assigning Text moves the caret, so it is restored just after the new character.
        _txtOrderId.SelectionStart = caretPos + 1;
        _txtOrderId.SelectionLength = 0;
        _txtOrderId.Focus();
      }
    }

    void BackSpaceClick(object sender, EventArgs eventArgs)
    {
      // An empty field is ignored. Otherwise the selection, or the one character left of the
      // caret, is removed.
      if (sender is Button && _txtOrderId.Text.Length > 0)
      {
        int caretPos, charCount;
        if (_txtOrderId.SelectionLength >= 1)
        {
          caretPos = _txtOrderId.SelectionStart;
          charCount = _txtOrderId.SelectionLength;
        }
        else
        {
          caretPos = _txtOrderId.SelectionStart - 1;
          charCount = 1;
        }

        // A caret at 0 with no selection gives -1, so nothing is deleted.
        if (caretPos < 0)
          return;

        // For example, "XY99" with "Y9" selected from index 1 leaves "X9" with the caret at 1.
        _txtOrderId.Text = _txtOrderId.Text.Remove(caretPos, charCount);
        _txtOrderId.SelectionStart = caretPos;
        _txtOrderId.SelectionLength = 0;
        _txtOrderId.Focus();
      }
    }

    public string OrderId
    {
      // Returns the filtered ID, which the caller reads after an OK result.
      get { return _txtOrderId.Text; }
    }

    private void _btnCompleteRefund_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    private void _txtOrderId_KeyPress(object sender, KeyPressEventArgs keyPress)
    {
      // Enter submits only when at least one character is present.
      if (keyPress.KeyChar == (char)Keys.Enter && _btnCompleteRefund.Enabled)
      {
        _btnCompleteRefund_Click(sender, keyPress);
      }
    }

    private void _txtOrderId_TextChanged(object sender, EventArgs e)
    {
      var before = _txtOrderId.Text;
      // Uppercases the text, strips characters outside A–Z and 0–9, then trims to 16, e.g. "ab 12"
      // becomes "AB12".
      var after = Regex.Replace(_txtOrderId.Text.ToUpper(), _filterRegexPattern, "");
      if (after.Length > _orderIdLength)
      {
        after = after.Substring(0, _orderIdLength);
      }
      if (before != after)
      {
        // The caret shifts left by the number of characters removed and is clamped at 0, e.g. a
        // caret at 6 with 2 removed moves to 4.
        var offset = _txtOrderId.SelectionStart - (before.Length - after.Length);
        // This assignment re-runs the handler, which finds nothing to change and stops.
        _txtOrderId.Text = after;
        _txtOrderId.SelectionStart = Math.Max(offset, 0);
      }

      // Any non-empty ID enables Complete Refund.
      if (after.Length > 0) // Need to check the length.
      {
        _btnCompleteRefund.Enabled = true;
      }
      else
      {
        _btnCompleteRefund.Enabled = false;
      }

      _hintLabel.Visible = after.Length == 0;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls. The order ID box allows up to 20 typed characters before filtering, and
    /// Complete Refund starts disabled.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(AfterpayRefundForm));
      this.basePanel = new Panel();
      this._hintLabel = new Label();
      this._btnCompleteRefund = new Button();
      this._btnAfterpayCancel = new Button();
      this._txtOrderId = new TextBox();
      this._lblAfterpayAmount = new Label();
      this._lblAfterpayTransactionType = new Label();
      this._pnlAfterpayLogo = new Panel();
      this._pnlMivolinLogo = new Panel();
      this._afterpayKeyboard = new OnScreenKeyboard();
      this.basePanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // basePanel
      // 
      this.basePanel.BorderStyle = BorderStyle.FixedSingle;
      this.basePanel.Controls.Add(this._hintLabel);
      this.basePanel.Controls.Add(this._btnCompleteRefund);
      this.basePanel.Controls.Add(this._btnAfterpayCancel);
      this.basePanel.Controls.Add(this._txtOrderId);
      this.basePanel.Controls.Add(this._afterpayKeyboard);
      this.basePanel.Controls.Add(this._lblAfterpayAmount);
      this.basePanel.Controls.Add(this._lblAfterpayTransactionType);
      this.basePanel.Controls.Add(this._pnlAfterpayLogo);
      this.basePanel.Controls.Add(this._pnlMivolinLogo);
      this.basePanel.Location = new Point(0, 0);
      this.basePanel.Name = "basePanel";
      this.basePanel.Size = new Size(639, 514);
      this.basePanel.TabIndex = 27;
      // 
      // _hintLabel
      // 
      this._hintLabel.AutoSize = true;
      this._hintLabel.BackColor = Color.Transparent;
      this._hintLabel.CausesValidation = false;
      this._hintLabel.Cursor = Cursors.Default;
      this._hintLabel.Enabled = false;
      this._hintLabel.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Italic);
      this._hintLabel.Location = new Point(170, 156);
      this._hintLabel.Name = "_hintLabel";
      this._hintLabel.Size = new Size(190, 31);
      this._hintLabel.TabIndex = 0;
      this._hintLabel.Text = "Enter Order ID";
      // 
      // _btnCompleteRefund
      // 
      this._btnCompleteRefund.Enabled = false;
      this._btnCompleteRefund.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this._btnCompleteRefund.ForeColor = Color.FromArgb(64, 64, 64);
      this._btnCompleteRefund.Location = new Point(482, 432);
      this._btnCompleteRefund.Name = "_btnCompleteRefund";
      this._btnCompleteRefund.Size = new Size(127, 51);
      this._btnCompleteRefund.TabIndex = 34;
      this._btnCompleteRefund.Text = "Complete Refund";
      this._btnCompleteRefund.UseVisualStyleBackColor = true;
      this._btnCompleteRefund.Click += new EventHandler(this._btnCompleteRefund_Click);
      // 
      // _btnAfterpayCancel
      // 
      this._btnAfterpayCancel.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this._btnAfterpayCancel.ForeColor = Color.FromArgb(64, 64, 64);
      this._btnAfterpayCancel.Location = new Point(28, 432);
      this._btnAfterpayCancel.Name = "_btnAfterpayCancel";
      this._btnAfterpayCancel.Size = new Size(127, 51);
      this._btnAfterpayCancel.TabIndex = 33;
      this._btnAfterpayCancel.Text = "Cancel Transaction";
      this._btnAfterpayCancel.UseVisualStyleBackColor = true;
      this._btnAfterpayCancel.Click += new EventHandler(this._btnAfterpayCancel_Click);
      // 
      // _txtOrderId
      // 
      this._txtOrderId.CharacterCasing = CharacterCasing.Upper;
      this._txtOrderId.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this._txtOrderId.Location = new Point(106, 153);
      this._txtOrderId.MaxLength = 20;
      this._txtOrderId.Name = "_txtOrderId";
      this._txtOrderId.Size = new Size(420, 38);
      this._txtOrderId.TabIndex = 32;
      this._txtOrderId.WordWrap = false;
      this._txtOrderId.TextChanged += new EventHandler(this._txtOrderId_TextChanged);
      this._txtOrderId.KeyPress += new KeyPressEventHandler(this._txtOrderId_KeyPress);
      // 
      // _lblAfterpayAmount
      // 
      this._lblAfterpayAmount.AutoSize = true;
      this._lblAfterpayAmount.Font = new Font("Verdana", 20.25F, FontStyle.Bold);
      this._lblAfterpayAmount.Location = new Point(231, 62);
      this._lblAfterpayAmount.MinimumSize = new Size(180, 0);
      this._lblAfterpayAmount.Name = "_lblAfterpayAmount";
      this._lblAfterpayAmount.Size = new Size(180, 32);
      this._lblAfterpayAmount.TabIndex = 30;
      this._lblAfterpayAmount.Text = "$0.00";
      this._lblAfterpayAmount.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // _lblAfterpayTransactionType
      // 
      this._lblAfterpayTransactionType.AutoSize = true;
      this._lblAfterpayTransactionType.Font = new Font("Verdana", 20.25F, FontStyle.Bold);
      this._lblAfterpayTransactionType.Location = new Point(242, 17);
      this._lblAfterpayTransactionType.Name = "_lblAfterpayTransactionType";
      this._lblAfterpayTransactionType.Size = new Size(122, 32);
      this._lblAfterpayTransactionType.TabIndex = 29;
      this._lblAfterpayTransactionType.Text = "Refund";
      // 
      // _pnlAfterpayLogo
      // 
      this._pnlAfterpayLogo.BackgroundImage = (Image)resources.GetObject("_pnlAfterpayLogo.BackgroundImage");
      this._pnlAfterpayLogo.BackgroundImageLayout = ImageLayout.Zoom;
      this._pnlAfterpayLogo.Location = new Point(11, 11);
      this._pnlAfterpayLogo.Name = "_pnlAfterpayLogo";
      this._pnlAfterpayLogo.Size = new Size(161, 40);
      this._pnlAfterpayLogo.TabIndex = 28;
      // 
      // _pnlMivolinLogo
      // 
      this._pnlMivolinLogo.BackgroundImage = Mivolin.Integ.UI.Properties.Resources.mivolin_logo_80_113;
      this._pnlMivolinLogo.BackgroundImageLayout = ImageLayout.None;
      this._pnlMivolinLogo.ImeMode = ImeMode.NoControl;
      this._pnlMivolinLogo.Location = new Point(529, 11);
      this._pnlMivolinLogo.Name = "_pnlMivolinLogo";
      this._pnlMivolinLogo.Size = new Size(80, 113);
      this._pnlMivolinLogo.TabIndex = 27;
      // 
      // _afterpayKeyboard
      // 
      this._afterpayKeyboard.Location = new Point(28, 199);
      this._afterpayKeyboard.Name = "_afterpayKeyboard";
      this._afterpayKeyboard.NumPad = false;
      this._afterpayKeyboard.Size = new Size(581, 219);
      this._afterpayKeyboard.TabIndex = 31;
      // 
      // AfterpayRefundForm
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = SystemColors.Window;
      this.ClientSize = new Size(639, 514);
      this.ControlBox = false;
      this.Controls.Add(this.basePanel);
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = "AfterpayRefundForm";
      this.basePanel.ResumeLayout(false);
      this.basePanel.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
