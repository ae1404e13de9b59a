namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// Directory failure handler delegate.
	/// </summary>
	/// <param name="sender">The sender of the delegate (object).</param>
	/// <param name="e">The ScanFailureEventArgs.</param>
	public delegate void DirectoryFailureHandler(object sender, ScanFailureEventArgs e);
}
