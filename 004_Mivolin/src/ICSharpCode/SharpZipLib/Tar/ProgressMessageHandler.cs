using System;

namespace ICSharpCode.SharpZipLib.Tar {
	
	/// <summary>
	/// Delegate used to report progress messages for an archive entry.
	/// </summary>
	/// <param name="archive">The archive.</param>
	/// <param name="entry">The entry.</param>
	/// <param name="message">The message.</param>
	public delegate void ProgressMessageHandler(TarArchive archive, TarEntry entry, string message);
}
