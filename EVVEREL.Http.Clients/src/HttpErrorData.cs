/*
 * Holds the error fields that a web API can return as JSON when a request fails.
 */
namespace EVVEREL.Http.Clients
{
    public class HttpErrorData
    {
        public string ExceptionMessage { get; set; }
        public string ExceptionType { get; set; }
        public string Message { get; set; }
        public string MessageDetail { get; set; }
        public string StackTrace { get; set; }

        /// <summary>
        /// Only the three message fields count, so a body with just an exception type or a stack
        /// trace is still empty.
        /// </summary>
        public bool IsEmpty => string.IsNullOrWhiteSpace(ExceptionMessage)
            && string.IsNullOrWhiteSpace(MessageDetail)
            && string.IsNullOrWhiteSpace(Message);
    }
}
