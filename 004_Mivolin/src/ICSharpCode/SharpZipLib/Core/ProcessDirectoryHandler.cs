namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// Process directory delegate.
	/// </summary>
	public delegate void ProcessDirectoryHandler(object sender, DirectoryEventArgs e);
}
