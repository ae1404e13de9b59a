using System;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	///  Defines the General Purpose Bit Flags field in the local and central headers for a Zip entry.
	/// </summary>
	/// <remarks>
	/// This defines several bit mask constants which are used in testing and setting bits in the
	/// GeneralPurposeBit flags field.  Among other things this field indicates whether a Zip entry
	/// is encypted, if certain compression options (maximum, fast, and super fast) were enabled, and
	/// whether limited 'data descriptors' are present following the deflated data stream.
	/// Refer to the appropriate section of the Zip File Specification for details of the use of the value
	/// returned by <see cref="ZipEntry.Flags"/>.
	/// </remarks>
	[Flags]
	public enum GeneralBitFlags
	{
		/// <summary>
		/// Bit 0: If set, indicates the file is encrypted.
		/// </summary>
		Encrypted = (1 << 0),

		/// <summary>
		/// Bits 1 and 2 - Two bits defining the compression method (only for Method 6 Imploding and 8,9 Deflating):
		/// 0 (as bit pattern):Normal - A normal compression was used.
		/// 1 (as bit pattern):Maximum - An extra compression bit was used.
		/// 2 (as bit pattern):Fast - The compression method was fast.
		/// 3 (as bit pattern):SuperFast - The compression method was super fast.
		/// </summary>
		Method = (1 << 1) | (1 << 2),

		/// <summary>
		/// Bit 3: If set, the fields crc-32, compressed size
		/// and uncompressed size are were not able to be written during zip file creation
		/// and the correct values were written in a data descriptor following the compressed data.
		/// </summary>
		Descriptor = (1 << 3),

		/// <summary>
		/// Bit 4: Reserved by PKware for enhanced compression.
		/// </summary>
		ReservedPKware4 = (1 << 4),

		/// <summary>
		/// Bit 5: If set indicates the file contains Pkzip compressed patched data.
		/// Requires version 2.7 or greater.
		/// </summary>
		Patched = (1 << 5),

		/// <summary>
		/// Bit 6:  If set indicates strong encryption has been used for this entry.
		/// </summary>
		StrongEncryption = (1 << 6),

		/// <summary>
		/// Bit 7:  Currently unused.
		/// </summary>
		Unused7 = (1 << 7),

		/// <summary>
		/// Bit 8:  Currently unused.
		/// </summary>
		Unused8 = (1 << 8),

		/// <summary>
		/// Bit 9:  Currently unused.
		/// </summary>
		Unused9 = (1 << 9),
		
		/// <summary>
		/// Bit 10: Currently unused.
		/// </summary>
		Unused10 = (1 << 10),
		
		/// <summary>
		/// Bit 11: If set the name and comments for this entry are in unicode.
		/// </summary>
		UnicodeText = (1 << 11),

		/// <summary>
		/// Bit 12: Reserved by PKware for enhanced compression.
		/// </summary>
		EnhancedCompress = (1 << 12),

		/// <summary>
		/// Bit 13: Used when encrypting the central directory to indicate selected data values in the local header are masked to hide their actual values.
		/// </summary>
		HeaderMasked = (1 << 13),

		/// <summary>
		/// Bit 14: Reserved by PkWare
		/// </summary>
		ReservedPkware14 = (1 << 14),

		/// <summary>
		/// Bit 15: Reserved by PkWare
		/// </summary>
		ReservedPkware15 = (1 << 15),
	}
}
