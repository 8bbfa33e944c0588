namespace GARRETEC.API
{
    /// <summary>
    /// Codes of the errors a reply can carry.
    /// </summary>
    public enum ErrorCodes
    {
        RequiredField,
        WrongLanguageId,
        WrongAPICustomerID,
        UnhandledException,
        WrongSessionIdentifier,
        WrongAssignmentId
    }
}
