namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Delegate invoked during <see cref="ZipFile.TestArchive">testing</see> if supplied
	/// </summary>
	public delegate void ZipTestResultHandler(TestStatus status, string message);
}
