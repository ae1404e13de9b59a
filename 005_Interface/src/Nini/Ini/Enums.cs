namespace Nini.Ini
{
    /// <summary>
    /// The type of INI file to read or write.
    /// </summary>
    public enum IniFileType
    {
        /// <summary>
        /// Standard windows INI file.
        /// </summary>
        Standard = 0,
        /// <summary>
        /// Python style INI file.
        /// </summary>
        PythonStyle = 1,
        /// <summary>
        ///  Samba's smb.conf or similar.
        /// </summary>
        SambaStyle = 2,
        /// <summary>
        /// MySQL's my.cnf.  Keys declared before a section name are
        /// added to the section "Mysqld".  Comments can be indented single
        /// tabs or multiple spaces.
        /// </summary>
        MysqlStyle = 3,
        /// <summary>
        /// Nearly identical to Standard except all lines are read.  It does
        /// not return error messages for empty lines or comments on empty lines,
        /// but stores all empty lines as an empty key-value pair.
        /// </summary>
        WindowsStyle = 4
    }

    /// <summary>
    /// The current read state of the stream being
    /// read by IniDocument.
    /// </summary>
    public enum IniReadState
    {
        /// <summary>
        /// The reader is closed.
        /// </summary>
        Closed = 0,
        /// <summary>
        /// End of the input has been reached.
        /// </summary>
        EndOfFile = 1,
        /// <summary>
        /// An error occurred while reading.
        /// </summary>
        Error = 2,
        /// <summary>
        /// The reader has not queried for any input yet.
        /// </summary>
        Initial = 3,
        /// <summary>
        /// The reader is currently reading input.
        /// </summary>
        Interactive = 4
    }

    /// <summary>
    /// Represents the IniWriter's write state.
    /// </summary>
    public enum IniWriteState
    {
        /// <summary>
        /// The Start method has not been called yet.
        /// </summary>
        Start = 0,
        /// <summary>
        /// No section has been written yet.
        /// </summary>
        BeforeFirstSection = 1,
        /// <summary>
        /// Currently writing a section.
        /// </summary>
        Section = 2,
        /// <summary>
        /// Currently closed.
        /// </summary>
        Closed = 3
    }

    /// <summary>
    /// The type of line read.
    /// </summary>
    public enum IniType
    {
        /// <summary>
        /// A section declaration.  [MySection]
        /// </summary>
        Section = 0,
        /// <summary>
        /// A key-value pair.  Key=Value
        /// </summary>
        Key = 1,
        /// <summary>
        /// A blank line with no comment.
        /// </summary>
        Empty = 2
    }
}
