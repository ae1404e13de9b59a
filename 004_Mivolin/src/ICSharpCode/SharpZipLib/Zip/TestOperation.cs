namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// The kind of test operations
	/// </summary>
	public enum TestOperation
	{
		/// <summary>
		/// Initialiaising
		/// </summary>
		Initialising,

		/// <summary>
		/// /entry header testing
		/// </summary>
		EntryHeader,

		/// <summary>
		/// Testing entry data
		/// </summary>
		EntryData,

		/// <summary>
		/// Testing entry is complete
		/// </summary>
		EntryComplete,

		/// <summary>
		/// performing miscellaneous test before finishing.
		/// </summary>
		MiscellaneousTests,

		/// <summary>
		/// Test is complete 
		/// </summary>
		Complete
	};
}
