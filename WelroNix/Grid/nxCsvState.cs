namespace WelroNix
{
    /// <summary>
    /// The states of the CSV readers of nxGridRow and nxGridData while they walk a record one
    /// character at a time.
    /// </summary>
    public enum nxCsvState
    {
        /// <summary>Reading a plain, unquoted value.</summary>
        rValue,
        /// <summary>Inside a quoted value.</summary>
        qValue,
        /// <summary>A quote was read; the next character tells whether it is doubled.</summary>
        sPeekQuote,
        /// <summary>A doubled quote was read into the value.</summary>
        sDblQuote,
        /// <summary>A delimiter ended the value.</summary>
        sDelimiter,
        /// <summary>A carriage return ended the record.</summary>
        sEOF
    }
}
