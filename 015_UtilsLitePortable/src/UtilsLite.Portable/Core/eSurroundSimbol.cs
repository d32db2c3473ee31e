namespace UtilsLite
{
    /// <summary>What <c>string.SurroundWith(...)</c> puts around the text.</summary>
    public enum eSurroundSimbol
    {
        /// <summary>
        /// Implicit values: DoubleQuote is 0 and RoundBrackets 1; inserting a member before them
        /// shifts stored numbers.
        /// </summary>
        DoubleQuote,
        RoundBrackets
    }
}
