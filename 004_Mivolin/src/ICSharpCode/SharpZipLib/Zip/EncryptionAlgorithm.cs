/*
 * Enumerates encryption algorithm identifiers, from None and PkzipClassic up to the larger codes
 * for stronger ciphers. Every member has an explicit value, so the integer a member converts to
 * does not depend on its declaration order. Changing one of these numbers changes what a cast from
 * a stored number yields.
 */
namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// This enum defines values specific to Zip Aes encryption including
	/// encryption method, pkware constants and extra field processing constants.
	/// 
	/// For details refer to http://www.winzip.com/aes_info.htm.
	///
	/// These values are not used in SharpZipLibrary at the current time.
	/// </summary>
	/// <remarks>Refer to the ZipConstants.cs file for AES constants used by SharpZipLibrary.</remarks>
	public enum EncryptionAlgorithm
	{
		/// <summary>
		///	No encryption
		/// </summary>
		None = 0,

		/// <summary>
		/// The standard pkware algorithm
		/// </summary>
		PkzipClassic = 0x0001,

		/// <summary>
		/// Triple Des algorithm
		/// </summary>
		Des = 26113,

		/// <summary>
		/// RC2 algorithm
		/// </summary>
		RC2 = 26114,

		/// <summary>
		/// Triple Des algorithm using 168 bit key
		/// </summary>
		TripleDes168 = 26115,

		/// <summary>
		/// Triple DES algorithm using 112 but key
		/// </summary>
		TripleDes112 = 26121,

		/// <summary>
		/// AES 128 encryption.
		/// </summary>
		Aes128 = 26126,

		/// <summary>
		/// AES 192 encryption.
		/// </summary>
		Aes192 = 26127,

		/// <summary>
		/// AES 256 encryption.
		/// </summary>
		Aes256 = 26128,

		/// <summary>
		/// RC2 corrected
		/// </summary>
		RC2Corrected = 26370,

		/// <summary>
		/// Blowfish
		/// </summary>
		Blowfish = 26400,

		/// <summary>
		/// Twofish
		/// </summary>
		Twofish = 26401,

		/// <summary>
		/// RC4
		/// </summary>
		RC4 = 26625,

		/// <summary>
		/// 65535 is the largest value an unsigned 16-bit field can hold, and it lies above every
		/// other member here, so it cannot collide with them.
		/// </summary>
		Unknown = 65535		
	}
}
