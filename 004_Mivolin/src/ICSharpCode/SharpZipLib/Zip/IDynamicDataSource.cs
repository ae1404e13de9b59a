using System.IO;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Represents a source of data that can return a <see cref="Stream"/> of data.
	/// </summary>
	public interface IDynamicDataSource
	{
		/// <summary>
		/// Returns a <see cref="Stream"/> for the use of a <see cref="ZipEntry"/>.
		/// </summary>
		/// <param name="entry">The <see cref="ZipEntry"/> to create a source for.</param>
		/// <param name="name">The file name.</param>
		/// <returns>Returns a <see cref="Stream"/> to use for <paramref name="entry"/>.</returns>
		Stream GetSource(ZipEntry entry, string name);
	}
}
