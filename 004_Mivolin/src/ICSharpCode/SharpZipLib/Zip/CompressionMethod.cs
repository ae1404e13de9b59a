namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// The kind of compression used for an entry in an archive.
	/// </summary>
	public enum CompressionMethod
	{
		/// <summary>
		/// The stored
		/// </summary>
		Stored = 0,	
		/// <summary>
		/// The deflated
		/// </summary>
		Deflated = 8,
		/// <summary>
		/// Deflate 64 bit
		/// </summary>
		Deflate64 = 9,
		/// <summary>
		/// BZip 2
		/// </summary>
		BZip2 = 11,
		/// <summary>
		/// WinZip special for AES encryption, Now obsolete
		/// </summary>
		WinZipAES = 99,		
	}
}
