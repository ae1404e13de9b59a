/*
 * Collects a 16-character code for a purchase in a borderless, topmost dialog and reports the
 * outcome through DialogResult. Typed keys and the on-screen keyboard's key and backspace handlers
 * both edit the text box directly. Every edit raises the text-changed handler, which uppercases
 * the text, strips anything outside A–Z and 0–9, trims it to 16 characters and enables Complete
 * Purchase only at exactly 16. The caller reads AfterpayCode after an OK result.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Mivolin.Integ.UI.Controls;

namespace Mivolin.Integ.UI
{
  public class AfterpayPurchaseForm : Form
  {
    private Panel basePanel;
    private Panel _pnlMivolinLogo;
    private Panel _pnlAfterpayLogo;
    private Label _lblAfterpayTransactionType;
    private Label _lblAfterpayAmount;
    private TextBox _txtAfterpayCode;
    private Button _btnAfterpayCancel;
    private Button _btnCompletePurchase;
    public OnScreenKeyboard _afterpayKeyboard;
    /// <summary>
    /// Characters matching this pattern are removed after uppercasing, so lowercase letters survive
    /// as capitals.
    /// </summary>
    private string _filterRegexPattern = "[^A-Z0-9]";
    /// <summary>
    /// Serves both as the cap on on-screen keyboard input and as the exact length that enables
    /// Complete Purchase.
    /// </summary>
    private int _barCodeMaxLength = 16;
    private Label _hintLabel;
    private Panel _pnlBarcodeImage;
    private System.ComponentModel.IContainer components = null;

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

    public AfterpayPurchaseForm(long transactionAmount)
    {
      
      // Must run first, because the fields used below are null until it creates the controls.
      InitializeComponent();
      _lblAfterpayAmount.Text = Mivolin.Common.Utility.Format.ToDollars(transactionAmount);
      // Reading Handle inside SetScreenPosition creates the window handle during construction.
      SetScreenPosition();
      _afterpayKeyboard.SetTextClickHandler(KeyboardBtnClick);
      _afterpayKeyboard.SetBackspaceClickHandler(BackSpaceClick);
      _txtAfterpayCode.SelectAll();

      // Make sure this remains topmost
      TopMost = true;
    }
 
    private void SetScreenPosition()
    {
      // With one monitor Windows centers the form. Otherwise the form is placed by hand from the
      // primary working area's size, e.g. a 1920×1040 area and the 639×514 form give (640, 263).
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
      // Focuses the code field so typed input lands there without a click.
      ActiveControl = _txtAfterpayCode;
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
      if (_txtAfterpayCode.Text.Length - _txtAfterpayCode.SelectionLength < _barCodeMaxLength)
      {
        // The key's caption is the text inserted, so the sender must be a Button.
        string keyChar = ((Button) sender).Text;
        var caretPos = _txtAfterpayCode.SelectionStart;

        // Replacing a selection takes two Text assignments, and each one raises the text-changed
        // handler before the caret is restored.
        if (_txtAfterpayCode.SelectionLength >= 1)
        {
          _txtAfterpayCode.Text = _txtAfterpayCode.Text.Remove(caretPos, _txtAfterpayCode.SelectionLength);
        }
        _txtAfterpayCode.Text = _txtAfterpayCode.Text.Insert(caretPos, keyChar);
        // Assigning Text moves the caret, so it is put back just after the inserted key.
        _txtAfterpayCode.SelectionStart = caretPos + 1;
        _txtAfterpayCode.SelectionLength = 0;
        _txtAfterpayCode.Focus();
      }
    }

    void BackSpaceClick(object sender, EventArgs eventArgs)
    {
      // Does nothing when the field is empty or its text is exactly "BARCODE".
      if (sender is Button && _txtAfterpayCode.Text.Length > 0 &&
          !_txtAfterpayCode.Text.Equals("BARCODE"))
      {
        int caretPos, charCount;
        if (_txtAfterpayCode.SelectionLength >= 1)
        {
          caretPos = _txtAfterpayCode.SelectionStart;
          charCount = _txtAfterpayCode.SelectionLength;
        }
        else
        {
          // With no selection, the character left of the caret is removed, e.g. "AB12" with the
          // caret at 3 becomes "AB2" with the caret at 2. A caret at 0 gives -1, and the method
          // returns.
          caretPos = _txtAfterpayCode.SelectionStart - 1;
          charCount = 1;
        }

        if (caretPos < 0)
          return;

        _txtAfterpayCode.Text = _txtAfterpayCode.Text.Remove(caretPos, charCount);
        _txtAfterpayCode.SelectionStart = caretPos;
        _txtAfterpayCode.SelectionLength = 0;
        _txtAfterpayCode.Focus();
      }
    }
    private void _txtAfterpayCode_TextChanged(object sender, EventArgs e)
    {
      var before = _txtAfterpayCode.Text;
      // Applies the filter, then the length cap below, e.g. "ab-12" becomes "AB12".
      var after = Regex.Replace(_txtAfterpayCode.Text.ToUpper(), _filterRegexPattern, "");
      if (after.Length > _barCodeMaxLength)
      {
        after = after.Substring(0, _barCodeMaxLength);
      }
      if (before != after)
      {
        // The caret moves back by the number of characters dropped. E.g. with the caret at 5 and 2
        // removed, it goes to 3. It is kept at zero or more, as the dropped characters may have been
        // after the caret.
        var offset = _txtAfterpayCode.SelectionStart - (before.Length - after.Length);
        // This assignment re-enters the handler; that pass finds nothing to change, so it does not
        // loop, and it sets the button and hint the same way.
        _txtAfterpayCode.Text = after;
        _txtAfterpayCode.SelectionStart = Math.Max(offset, 0);
      }

      // The code must be exactly 16 characters; at 15 Complete Purchase stays disabled.
      if (after.Length == _barCodeMaxLength) // Need to check the length.
      {
        _btnCompletePurchase.Enabled = true;
      }
      else
      {
        _btnCompletePurchase.Enabled = false;
      }

      // The hint sits over the text box and shows only while the field is empty.
      _hintLabel.Visible = after.Length == 0;
    }

    public string AfterpayCode
    {
      // Returns the filtered text; meaningful once the dialog has closed with OK.
      get { return _txtAfterpayCode.Text; }
    }

    private void _txtAfterpayCode_KeyPress(object sender, KeyPressEventArgs keyPress)
    {
      // Enter submits only while the button is enabled, that is, at 16 characters.
      if (keyPress.KeyChar == (char)Keys.Enter && _btnCompletePurchase.Enabled)
      {
        _btnCompletePurchase_Click(sender, keyPress);
      }
    }

    private void _btnCompletePurchase_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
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
    /// Builds and lays out the controls. The code box accepts up to 20 typed characters, which the
    /// text-changed handler trims to 16, and Complete Purchase starts disabled.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(AfterpayPurchaseForm));
      this.basePanel = new Panel();
      this._hintLabel = new Label();
      this._pnlBarcodeImage = new Panel();
      this._btnCompletePurchase = new Button();
      this._btnAfterpayCancel = new Button();
      this._txtAfterpayCode = new TextBox();
      this._afterpayKeyboard = new OnScreenKeyboard();
      this._lblAfterpayAmount = new Label();
      this._lblAfterpayTransactionType = new Label();
      this._pnlAfterpayLogo = new Panel();
      this._pnlMivolinLogo = new Panel();
      this.basePanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // basePanel
      // 
      this.basePanel.BorderStyle = BorderStyle.FixedSingle;
      this.basePanel.Controls.Add(this._hintLabel);
      this.basePanel.Controls.Add(this._pnlBarcodeImage);
      this.basePanel.Controls.Add(this._btnCompletePurchase);
      this.basePanel.Controls.Add(this._btnAfterpayCancel);
      this.basePanel.Controls.Add(this._txtAfterpayCode);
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
      this._hintLabel.Size = new Size(293, 31);
      this._hintLabel.TabIndex = 0;
      this._hintLabel.Text = "Scan Afterpay Barcode";
      // 
      // _pnlBarcodeImage
      // 
      this._pnlBarcodeImage.BackgroundImage = (Image)resources.GetObject("_pnlBarcodeImage.BackgroundImage");
      this._pnlBarcodeImage.BackgroundImageLayout = ImageLayout.Center;
      this._pnlBarcodeImage.ImeMode = ImeMode.NoControl;
      this._pnlBarcodeImage.Location = new Point(532, 153);
      this._pnlBarcodeImage.Name = "_pnlBarcodeImage";
      this._pnlBarcodeImage.Size = new Size(49, 38);
      this._pnlBarcodeImage.TabIndex = 36;
      // 
      // _btnCompletePurchase
      // 
      this._btnCompletePurchase.Enabled = false;
      this._btnCompletePurchase.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this._btnCompletePurchase.ForeColor = Color.FromArgb(64, 64, 64);
      this._btnCompletePurchase.Location = new Point(482, 432);
      this._btnCompletePurchase.Name = "_btnCompletePurchase";
      this._btnCompletePurchase.Size = new Size(127, 51);
      this._btnCompletePurchase.TabIndex = 34;
      this._btnCompletePurchase.Text = "Complete Purchase";
      this._btnCompletePurchase.UseVisualStyleBackColor = true;
      this._btnCompletePurchase.Click += new EventHandler(this._btnCompletePurchase_Click);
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
      // _txtAfterpayCode
      // 
      this._txtAfterpayCode.CharacterCasing = CharacterCasing.Upper;
      this._txtAfterpayCode.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this._txtAfterpayCode.Location = new Point(106, 153);
      this._txtAfterpayCode.MaxLength = 20;
      this._txtAfterpayCode.Name = "_txtAfterpayCode";
      this._txtAfterpayCode.Size = new Size(420, 38);
      this._txtAfterpayCode.TabIndex = 32;
      this._txtAfterpayCode.WordWrap = false;
      this._txtAfterpayCode.TextChanged += new EventHandler(this._txtAfterpayCode_TextChanged);
      this._txtAfterpayCode.KeyPress += new KeyPressEventHandler(this._txtAfterpayCode_KeyPress);
      // 
      // _afterpayKeyboard
      // 
      this._afterpayKeyboard.Location = new Point(28, 199);
      this._afterpayKeyboard.Name = "_afterpayKeyboard";
      this._afterpayKeyboard.NumPad = false;
      this._afterpayKeyboard.Size = new Size(581, 219);
      this._afterpayKeyboard.TabIndex = 31;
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
      this._lblAfterpayTransactionType.Size = new Size(154, 32);
      this._lblAfterpayTransactionType.TabIndex = 29;
      this._lblAfterpayTransactionType.Text = "Purchase";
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
      // AfterpayPurchaseForm
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = SystemColors.Window;
      this.ClientSize = new Size(639, 514);
      this.ControlBox = false;
      this.Controls.Add(this.basePanel);
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = "AfterpayPurchaseForm";
      this.basePanel.ResumeLayout(false);
      this.basePanel.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
