using System;

namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// Delegate invoked during processing giving percentage complete.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e"><see cref="ProgressEventArgs">Event arguments</see> for this event.</param>
	public delegate void ProgressHandler(object sender, ProgressEventArgs e);
}
