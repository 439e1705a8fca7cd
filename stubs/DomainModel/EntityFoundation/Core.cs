// Stand-in for the host application's entity foundation (torneTec.SystemDesk.DomainModel.EntityFoundation.Core):
// not part of this project.
using System;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>Every element of the model.</summary>
    public partial interface IBaseElement
    {
        Guid SdId { get; }
        IBaseElement Owner { get; set; }
        void Delete();
    }

    /// <summary>The answer of a model check or change: success, or a message and the exception behind it.</summary>
    public partial class ElementCheckResult
    {
        public static readonly ElementCheckResult Empty = new ElementCheckResult((string)null, (Exception)null);

        private ElementCheckResult(string messageText, Exception exception)
        {
            MessageText = messageText;
            Exception = exception;
        }

        public string MessageText { get; }
        /// <summary>The message of a failed check, of error severity (null on success).</summary>
        public torneTec.SystemDesk.Core.RawMessage Message => Success ? null : torneTec.SystemDesk.Core.RawMessage.FromText(MessageText, torneTec.SystemDesk.Core.Severity.Error);
        public Exception Exception { get; }
        internal bool Success => MessageText == null && Exception == null;

        public static ElementCheckResult Fail(string messageText, Exception exception = null)
        {
            return new ElementCheckResult(messageText ?? exception?.Message ?? string.Empty, exception);
        }

        public static implicit operator bool(ElementCheckResult result)
        {
            return result != null && result.Success;
        }
    }
}
