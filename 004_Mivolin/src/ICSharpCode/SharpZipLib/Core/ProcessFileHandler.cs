namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// Process file delegate.
	/// </summary>
	public delegate void ProcessFileHandler(object sender, ScanEventArgs e);
}
