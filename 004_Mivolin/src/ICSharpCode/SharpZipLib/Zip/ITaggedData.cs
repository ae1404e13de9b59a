namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// A tagged value held in the <see cref="ZipExtraData">extra data</see> of a <see cref="ZipEntry"/>.
	/// </summary>
	public interface ITaggedData
	{
		/// <summary>
		/// Get the ID for this tagged data value.
		/// </summary>
		/// <remarks>The Id should be unique within the scope of a <see cref="ZipEntry"/>.</remarks>
		short TagID { get; }

		/// <summary>
		/// Set the contents of this instance from the data passed.
		/// </summary>
		/// <param name="data">The data to extract contents from.</param>
		/// <param name="offset">The index to begin extracting values from.</param>
		/// <param name="count">The number of bytes to extract.</param>
		void SetData(byte[] data, int offset, int count);

		/// <summary>
		/// Get the data representing this instance.
		/// </summary>
		/// <returns>Returns the raw binary data representing this instance.</returns>
		byte[] GetData();
	}
}
