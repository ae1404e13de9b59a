/*
 * Presents the adapter's settings as text boxes, combo boxes and a checkbox. The presenter reads
 * and writes them through the view properties, and the buttons and focus changes pass on to it.
 * Construction builds a fresh IoC container and only then the controls. OnLoad hands control to
 * the presenter, which fills in the fields. Pair and Verify Key each open a PairingForm modally,
 * and Close notifies the presenter before the window closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mivolin.Common.Utility;
using Mivolin.Common.Utility.CompactFramework.Hacks;
using Mivolin.Integ.Domain.Printing;
using Mivolin.Integ.Domain.Utilities;
using Mivolin.Integ.Presenters;

namespace Mivolin.Integ.UI
{
  /// <summary>
  /// The adapter's configuration window: merchant and terminal, POS name, printer, pairing, the
  /// folder-watcher interface and the log upload. PreferencesPresenter reads some of its values by
  /// name, so those are public properties of exactly the presenter's names.
  /// </summary>
  public class PreferencesForm : PresentedForm<PreferencesPresenter>, IPreferences_View
  {
    private Label _lblMerchantID;
    private TextBox _txtMerchantID;
    private Label _lblTerminalID;
    private TextBox _txtTerminalID;
    private Label _lblPosName;
    private TextBox _txtPosName;
    private Label _lblPrinterType;
    private ComboBox _cboPrinterType;
    private Label _lblPairingMode;
    private ComboBox _cboPairingMode;
    private Label _lblKeyStatus;
    private Button _btnPair;
    private Button _btnVerify;
    private CheckBox _chkFileWatcher;
    private Button _btnUploadLogs;
    private Label _lblMessage;
    private Button _btnClose;

    public PreferencesForm()
    {
      // Like the adapters, the window works from a container built for it.
      IoC.Initialise(new ContainerBuilder().Build());
      // The container is initialised before the controls are built. Every new PreferencesForm
      // calls IoC.Initialise again with a newly built container.
      InitializeComponent();
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // FormLoaded runs after base.OnLoad, once all controls exist, so the presenter can fill them
      // through the properties below.
      Presenter.FormLoaded();
    }

    #region IPreferences_View

    public string KeyStatus
    {
      get { return _lblKeyStatus.Text; }
      set { _lblKeyStatus.Text = value; }
    }

    public void ShowMessage(string message)
    {
      _lblMessage.Text = message;
    }

    public string PairingMode
    {
      // This uses the combo's Text and not its selected item, so a value that is not in the list
      // still shows and reads back unchanged.
      get { return _cboPairingMode.Text; }
      set { _cboPairingMode.Text = value; }
    }

    public string DefaultMerchantID
    {
      get { return _txtMerchantID.Text; }
      set { _txtMerchantID.Text = value; }
    }

    public string DefaultTerminalID
    {
      get { return _txtTerminalID.Text; }
      set { _txtTerminalID.Text = value; }
    }

    public string GetDefaultPosName()
    {
      // The value comes from Env.DefaultPOSName and not from any control, unlike PosName.
      return Env.DefaultPOSName;
    }

    public string PosName
    {
      get { return _txtPosName.Text; }
      set { _txtPosName.Text = value; }
    }

    public string PrinterType
    {
      get { return _cboPrinterType.Text; }
      set { _cboPrinterType.Text = value; }
    }

    public bool FileWatcherInterfaceEnabled
    {
      get { return _chkFileWatcher.Checked; }
      set { _chkFileWatcher.Checked = value; }
    }

    public void StartPairing()
    {
      // ShowDialog blocks this call until the pairing dialog closes, and the using then disposes
      // it.
      using (var pairingForm = new PairingForm(true))
        pairingForm.ShowDialog(this);
    }

    public void VerifyPairing()
    {
      using (var pairingForm = new PairingForm(false))
        pairingForm.ShowDialog(this);
    }

    public bool VerifyButtonEnabled
    {
      set { _btnVerify.Enabled = value; }
    }

    public void DisplayWarningAboutNotBeingAdmin()
    {
      // Only the checkbox is disabled, so its current value still shows and can still be read
      // through FileWatcherInterfaceEnabled.
      _chkFileWatcher.Enabled = false;
      ShowMessage("Only an administrator can turn the folder-watcher interface on or off.");
    }

    public void ShowUploadingLogs()
    {
      // The button stays disabled until UploadingLogsComplete enables it again, so no second
      // upload can be clicked in between.
      _btnUploadLogs.Enabled = false;
      ShowMessage("Uploading the logs ...");
    }

    public void UploadingLogsComplete(string message)
    {
      _btnUploadLogs.Enabled = true;
      ShowMessage(message);
    }

    #endregion

    private void InitializeComponent()
    {
      this._lblMerchantID = new Label();
      this._txtMerchantID = new TextBox();
      this._lblTerminalID = new Label();
      this._txtTerminalID = new TextBox();
      this._lblPosName = new Label();
      this._txtPosName = new TextBox();
      this._lblPrinterType = new Label();
      this._cboPrinterType = new ComboBox();
      this._lblPairingMode = new Label();
      this._cboPairingMode = new ComboBox();
      this._lblKeyStatus = new Label();
      this._btnPair = new Button();
      this._btnVerify = new Button();
      this._chkFileWatcher = new CheckBox();
      this._btnUploadLogs = new Button();
      this._lblMessage = new Label();
      this._btnClose = new Button();
      this.SuspendLayout();
      AddRow(this._lblMerchantID, "Merchant ID:", this._txtMerchantID, 12);
      this._txtMerchantID.Leave += (sender, e) => Presenter.WarnToPairTerminalAgainMID();
      AddRow(this._lblTerminalID, "Terminal ID:", this._txtTerminalID, 40);
      this._txtTerminalID.Leave += (sender, e) => Presenter.WarnToPairTerminalAgainTID();
      AddRow(this._lblPosName, "POS name:", this._txtPosName, 68);
      AddRow(this._lblPrinterType, "Printer:", this._cboPrinterType, 96);
      this._cboPrinterType.Items.AddRange(new object[] { "", TransactionPrinter.LOCAL, TransactionPrinter.TERMINAL });
      AddRow(this._lblPairingMode, "Pairing:", this._cboPairingMode, 124);
      this._cboPairingMode.Items.AddRange(new object[] { XmlConfigProvider.UserBased, XmlConfigProvider.MachineBased });
      // 
      // _lblKeyStatus
      // 
      this._lblKeyStatus.Location = new Point(12, 156);
      this._lblKeyStatus.Name = "_lblKeyStatus";
      this._lblKeyStatus.Size = new Size(150, 23);
      // 
      // _btnPair
      // 
      this._btnPair.Location = new Point(168, 152);
      this._btnPair.Name = "_btnPair";
      this._btnPair.Size = new Size(90, 25);
      this._btnPair.Text = "Pair";
      this._btnPair.Click += (sender, e) => Presenter.StartPairingClicked();
      // 
      // _btnVerify
      // 
      this._btnVerify.Location = new Point(264, 152);
      this._btnVerify.Name = "_btnVerify";
      this._btnVerify.Size = new Size(90, 25);
      this._btnVerify.Text = "Verify Key";
      this._btnVerify.Click += (sender, e) => Presenter.VerifyPairingClicked();
      // 
      // _chkFileWatcher
      // 
      this._chkFileWatcher.Location = new Point(12, 186);
      this._chkFileWatcher.Name = "_chkFileWatcher";
      this._chkFileWatcher.Size = new Size(260, 24);
      this._chkFileWatcher.Text = "Folder-watcher interface";
      // 
      // _btnUploadLogs
      // 
      this._btnUploadLogs.Location = new Point(264, 186);
      this._btnUploadLogs.Name = "_btnUploadLogs";
      this._btnUploadLogs.Size = new Size(90, 25);
      this._btnUploadLogs.Text = "Upload Logs";
      this._btnUploadLogs.Click += (sender, e) => Presenter.UploadLogsClicked();
      // 
      // _lblMessage
      // 
      this._lblMessage.Location = new Point(12, 218);
      this._lblMessage.Name = "_lblMessage";
      this._lblMessage.Size = new Size(342, 80);
      // 
      // _btnClose
      // 
      this._btnClose.Location = new Point(264, 304);
      this._btnClose.Name = "_btnClose";
      this._btnClose.Size = new Size(90, 25);
      this._btnClose.Text = "Close";
      this._btnClose.Click += (sender, e) => { Presenter.CloseClicked(); Close(); };
      // 
      // PreferencesForm
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(366, 341);
      this.Controls.AddRange(new Control[] { this._lblKeyStatus, this._btnPair, this._btnVerify, this._chkFileWatcher, this._btnUploadLogs, this._lblMessage, this._btnClose });
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Name = "PreferencesForm";
      this.Text = "Mivolin Terminal Adapter - Configuration";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// AddRow adds both controls to Controls itself, which is why the AddRange below lists only the
    /// remaining controls. The label sits 3 px lower than its field so the two line up.
    /// </summary>
    private void AddRow(Label label, string text, Control field, int top)
    {
      label.Location = new Point(12, top + 3);
      label.Size = new Size(100, 20);
      label.Text = text;
      field.Location = new Point(118, top);
      // The field's Name comes from the label text. For example, "Merchant ID:" becomes
      // "MerchantID" and then "_MerchantID".
      field.Name = "_" + text.Replace(" ", "").TrimEnd(':');
      field.Size = new Size(236, 20);
      this.Controls.Add(label);
      this.Controls.Add(field);
    }
  }
}
