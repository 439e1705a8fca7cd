// Stand-in for the host application's message types (torneTec.SystemDesk.Core): not part of this project.
// Showing a message is the host's: the stand-in answers with the message's default button.
namespace torneTec.SystemDesk.Core
{
    /// <summary>The buttons a message can be answered with.</summary>
    public enum DialogResultCode { OK, Yes, No }

    public partial class RawMessage
    {
        private string text;

        /// <summary>A message made of a plain text, of the given severity (a failed model check's is an error).</summary>
        internal static RawMessage FromText(string text, Severity severity = Severity.NONE)
        {
            return new RawMessage { text = text, Severity = severity };
        }

        public string GetMessageText()
        {
            return text ?? string.Empty;
        }

        /// <summary>Hands the message to the host's message system.</summary>
        public MessageHelper.SubmittedMessageAdapter Submit()
        {
            return new MessageHelper.SubmittedMessageAdapter();
        }
    }

    public static partial class MessageHelper
    {
        /// <summary>A submitted message: the host shows it on Display.</summary>
        public class SubmittedMessageAdapter
        {
            private DialogResultCode defaultButton = DialogResultCode.OK;

            /// <summary>The answer of the last Display.</summary>
            public DialogResultCode DialogResult { get; private set; }

            public void SetDefaultButton(DialogResultCode button)
            {
                defaultButton = button;
            }

            /// <summary>Shows the message; no user answers here, so the answer is the default button.</summary>
            public SubmittedMessageAdapter Display()
            {
                DialogResult = defaultButton;
                return this;
            }
        }
    }
}
