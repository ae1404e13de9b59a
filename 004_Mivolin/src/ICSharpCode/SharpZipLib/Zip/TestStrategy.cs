using System;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Range of values <see cref="TestStrategy">test strategies</see> perform.
	/// </summary>
	public enum TestStrategy
	{
		/// <summary>
		/// Find the first error only.
		/// </summary>
		FindFirstError,

		/// <summary>
		/// Find all possible errors.
		/// </summary>
		FindAllErrors,
	};
}
