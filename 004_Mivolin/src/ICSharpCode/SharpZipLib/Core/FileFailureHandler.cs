namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// File failure handler delegate.
	/// </summary>
	public delegate void FileFailureHandler(object sender, ScanFailureEventArgs e);
}
