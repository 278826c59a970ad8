namespace NorveTor.FTP
{
    /// <summary>
    /// Values 1 to 5 match the first digit of an FTP reply code, so a 226 reply maps to
    /// PositiveCompletion, while None is zero.
    /// </summary>
    public enum FtpResponseType
    {
        None = 0,
        PositivePreliminary = 1,
        PositiveCompletion = 2,
        PositiveIntermediate = 3,
        TransientNegativeCompletion = 4,
        PermanentNegativeCompletion = 5
    }
}
