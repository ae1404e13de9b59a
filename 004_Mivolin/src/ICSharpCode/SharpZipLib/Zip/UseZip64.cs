namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Defines how to determine whether to use ZIP64 extensions.
	/// </summary>
	public enum UseZip64
	{
		/// <summary>
		/// Zip64 will not be forced on entries during processing.
		/// </summary>
		/// <remarks>An entry can have this overridden if required <see cref="ZipEntry.ForceZip64"/></remarks>
		Off,
		
		/// <summary>
		/// Zip64 should always be used.
		/// </summary>
		On,
		
		/// <summary>
		/// #Zip will use Zip64 extensions if the entry's size is unknown (for example streamed from another source) or exceeds the normal maximum value.
		/// </summary>
		Dynamic,
	}
}
