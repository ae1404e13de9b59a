namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Identifies the originating archive host system.
	/// </summary>
	public enum HostSystemID
	{
		/// <summary>
		/// Microsoft Disk Operating System
		/// </summary>
		Msdos = 0,
		/// <summary>
		/// Amiga
		/// </summary>
		Amiga = 1,
		/// <summary>
		/// Open VMS
		/// </summary>
		OpenVms = 2,
		/// <summary>
		/// Unix
		/// </summary>
		Unix = 3,
		/// <summary>
		/// VM/CMS
		/// </summary>
		VMCms = 4,
		/// <summary>
		/// Atari ST
		/// </summary>
		AtariST = 5,
		/// <summary>
		/// OS2 HPFS
		/// </summary>
		OS2 = 6,
		/// <summary>
		/// Macintosh
		/// </summary>
		Macintosh = 7,
		/// <summary>
		/// Z System
		/// </summary>
		ZSystem = 8,
		/// <summary>
		/// CP/M
		/// </summary>
		Cpm = 9,
		/// <summary>
		/// Windows NTFS
		/// </summary>
		WindowsNT = 10,
		/// <summary>
		/// MVS (OS/390 - Z/OS)
		/// </summary>
		MVS = 11,
		/// <summary>
		/// VSE
		/// </summary>
		Vse = 12,
		/// <summary>
		/// Acorn Risc
		/// </summary>
		AcornRisc = 13,
		/// <summary>
		/// VFAT
		/// </summary>
		Vfat = 14,
		/// <summary>
		/// Alternate MVS
		/// </summary>
		AlternateMvs = 15,
		/// <summary>
		/// BeOS
		/// </summary>
		BeOS = 16,
		/// <summary>
		/// Tandem
		/// </summary>
		Tandem = 17,
		/// <summary>
		/// OS/400
		/// </summary>
		OS400 = 18,
		/// <summary>
		/// OS/X (Darwin)
		/// </summary>
		OSX = 19,
		/// <summary>
		/// WinZip special for AES entries.
		/// </summary>
		WinZipAES = 99,
	}
}
