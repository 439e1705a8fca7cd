// Stand-in for the host application's messages (torneTec.SystemDesk.Core) and check results: not part of this project.
// Showing a message is the host's: this stand-in gives the default answer.
using System;
using System.Linq;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Core
{
    public enum DialogResultCode { None, OK, Cancel, Yes, No }

    public partial class RawMessage
    {
        /// <summary>A message that carries only a text (the answer of a failed model check).</summary>
        internal static RawMessage CreateTextMessage(string text, Severity severity)
        {
            var message = CreateMessage(string.Empty, 0, 0, 0, severity, DialogFormat.DefaultDialogFormat, null);
            message.AddParameter(LinkType.None, null, text);
            return message;
        }

        /// <summary>The message's text: its parameters' texts, or its module and number when it has none.</summary>
        public string GetMessageText()
        {
            return Parameters.Count > 0
                ? string.Join(" ", Parameters.Select(parameter => Convert.ToString(parameter.Text)))
                : $"{ModuleName} {MainModuleNumber}-{SubModuleNumber}-{MessageNumber}";
        }

        /// <summary>Hands the message to the host's message list.</summary>
        public SubmittedMessageAdapter Submit()
        {
            return new SubmittedMessageAdapter(this);
        }
    }

    /// <summary>A message handed to the host.</summary>
    public partial class SubmittedMessageAdapter
    {
        public SubmittedMessageAdapter(RawMessage message)
        {
            Message = message;
        }

        public RawMessage Message { get; }

        /// <summary>Shows the message; the stand-in shows nothing and gives the default answer.</summary>
        public DisplayedMessage Display()
        {
            return new DisplayedMessage();
        }
    }

    /// <summary>The user's answer to a shown message.</summary>
    public partial class DisplayedMessage
    {
        public DialogResultCode DialogResult { get; set; }
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>The severity levels a check message is weighed against.</summary>
    public partial interface ISeverityChecker
    {
        public static class Severity
        {
            public const global::torneTec.SystemDesk.Core.Severity Error = global::torneTec.SystemDesk.Core.Severity.Error;
        }
    }
}
