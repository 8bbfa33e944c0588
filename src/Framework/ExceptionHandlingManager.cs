/*
 * Maps an error code to a message template and a user hint, and writes both onto an Error the
 * caller created, together with the code.
 */
namespace GARRETEC.API.Framework
{
    /// <summary>
    /// Fills an error from its code. The message is a format template: {0} takes the field or the
    /// value that the caller formats in.
    /// </summary>
    public class ExceptionHandlingManager
    {
        public static void InitError(Error error, ErrorCodes code)
        {
            error.Code = code;
            // UnhandledException has no case of its own. Like any unlisted code, it gets the
            // default texts.
            switch (code)
            {
                case ErrorCodes.RequiredField:
                    // Callers format in the field name: "FileID" gives "Field FileID is required."
                    error.Message = "Field {0} is required.";
                    error.UserHint = "Fill in the field and send the request again.";
                    break;
                case ErrorCodes.WrongLanguageId:
                    error.Message = "{0} is not a supported language id.";
                    error.UserHint = "Take a language id from GetLanguages.";
                    break;
                // This template has no {0}, so a caller's string.Format leaves it unchanged.
                case ErrorCodes.WrongAPICustomerID:
                    error.Message = "The API customer id is unknown.";
                    error.UserHint = "Use the API customer id you were given.";
                    break;
                case ErrorCodes.WrongSessionIdentifier:
                    error.Message = "Session {0} is unknown or has expired.";
                    error.UserHint = "Start a new session.";
                    break;
                case ErrorCodes.WrongAssignmentId:
                    error.Message = "Assignment {0} does not exist.";
                    error.UserHint = "Check the assignment id.";
                    break;
                default:
                    error.Message = "Unhandled exception: {0}";
                    error.UserHint = "Try again later.";
                    break;
            }
        }
    }
}
