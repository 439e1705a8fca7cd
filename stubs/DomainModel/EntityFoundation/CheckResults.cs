// Stand-in for the host application's entity foundation: not part of this project.
using System;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    public partial class ElementCheckResult
    {
        public ElementCheckResult(Func<string> messageText, Func<Exception> exception)
            : this(messageText?.Invoke(), exception?.Invoke())
        {
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    /// <summary>The answer of a change made through a descriptor.</summary>
    public partial class ErrorHandlingResult
    {
        internal ErrorHandlingResult(string messageText)
        {
            MessageText = messageText;
        }

        public string MessageText { get; }

        public static implicit operator ErrorHandlingResult(torneTec.SystemDesk.DomainModel.EntityFoundation.Core.ElementCheckResult result)
        {
            return new ErrorHandlingResult(result?.MessageText);
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.InterfaceLayer.Exceptions
{
    /// <summary>Thrown when a constant value cannot be made or changed.</summary>
    public partial class ConstantValueHelperException : Exception
    {
        public ConstantValueHelperException(string message)
            : base(message)
        {
        }
    }
}
