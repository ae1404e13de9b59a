namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Defines file update strategies.
	/// </summary>
	/// <remarks>
	/// These flags define the first strategy used by <see cref="ZipFile"/> when any
	/// update method is used after an Archive has been opened.
	/// By default when an update operation is started a new archive file is
	/// created.  This file will contain existing entries plus any added ones.  When
	/// the updates are complete for the <see cref="ZipFile">Archive</see> the
	/// new file will be renamed to the original file name by deleting the original.
	/// This works but carries a risk of loss if there are any problems.
	/// An alternative mode is to update the original archive directly.
	/// This has the disadvantage that if there are problems you may
	/// end up with no correct archive at all, both the old one, and the
	/// new one may be unusable.
	/// </remarks>
	public enum FileUpdateMode
	{
		/// <summary>
		/// Use a temporary file during updates.
		/// </summary>
		Safe,
		
		/// <summary>
		/// Update the archive directly, which is faster but less safe.
		/// </summary>
		Direct,
	}
}
