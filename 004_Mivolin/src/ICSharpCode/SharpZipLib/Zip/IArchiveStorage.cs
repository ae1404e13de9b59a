using System.IO;


namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// IArchiveStorage defines the contract required by Zip/Jar/Apk handlers to store
	/// an archive.  By implementing this interface alternative storage such as external
	/// stores or in memory can be used.
	/// </summary>
	public interface IArchiveStorage
	{
		/// <summary>
		/// Get a value representing how updates should be performed
		/// </summary>
		FileUpdateMode UpdateMode { get; }

		/// <summary>
		/// Get the stream to use for the final zip archive
		/// </summary>
		/// <returns>A stream that is used to write the final  zip archive to.</returns>
		/// <remarks>The value here depends on the value returned by <see cref="UpdateMode"></see></remarks>
		Stream GetTemporaryOutput();

		/// <summary>
		/// Converts the temporary <see cref="Stream"/> to its final form.
		/// </summary>
		/// <returns>A <see cref="Stream"/> that can be used to read the final storage for the archive.
		/// </returns>
		Stream ConvertTemporaryToFinal();

		/// <summary>
		/// Get a stream that can be used for temporary data storage.
		/// </summary>
		/// <returns>A temporary <see cref="Stream"> storage.</see></returns>
		Stream MakeTemporaryCopy(Stream stream);

		/// <summary>
		/// Return a stream suitable for performing direct updates on the original archive.
		/// </summary>
		/// <param name="stream">The original archive stream.</param>
		/// <returns>A <see cref="Stream">stream</see> suitable for direct updating.</returns>
		/// <remarks>If this operation fails <see cref="ZipFile"/> will revert to using
		/// a temporary output archive and <see cref="ConvertTemporaryToFinal">convert this</see>
		/// to the original when <see cref="ZipFile.Close">closing</see>.</remarks>
		Stream OpenForDirectUpdate(Stream stream);

		/// <summary>
		/// Dispose of this instance.
		/// </summary>
		void Dispose();
	}
}
