using System;

namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// Delegate invoked when a file has been completely processed.
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">The <see cref="ScanEventArgs"/> instance containing event data.</param>
	public delegate void CompletedFileHandler(object sender, ScanEventArgs e);
}
