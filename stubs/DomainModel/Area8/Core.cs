// Stand-in for the host application's core (messages, references, ECU configurations): not part of this project.
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Core
{
    /// <summary>The answer the user gives to a message.</summary>
    public enum DialogResultCode { None, OK, Cancel, Yes, No }

    public partial class RawMessage
    {
        /// <summary>The text of a message made from a plain text (a failed check).</summary>
        public string Text { get; private set; }

        public static RawMessage FromText(string text)
        {
            RawMessage message = CreateMessage("SoftwareSystems", 0, 0, 0, Severity.Error, DialogFormat.DefaultDialogFormat, null);
            message.Text = text;
            return message;
        }

        /// <summary>Hands the message to the host, which shows it on <c>Display()</c>.</summary>
        public MessageHelper.SubmittedMessageAdapter Submit()
        {
            return new MessageHelper.SubmittedMessageAdapter(this);
        }
    }

    public static partial class MessageHelper
    {
        /// <summary>A message handed to the host. Showing it is the host's: this stand-in answers with the default button.</summary>
        public class SubmittedMessageAdapter
        {
            public SubmittedMessageAdapter(RawMessage message)
            {
                Message = message;
            }

            public RawMessage Message { get; }

            public DialogResultCode DefaultButton { get; private set; }

            /// <summary>The user's answer: the default button.</summary>
            public DialogResultCode DialogResult => DefaultButton;

            public void SetDefaultButton(DialogResultCode button)
            {
                DefaultButton = button;
            }

            public SubmittedMessageAdapter Display()
            {
                return this;
            }
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>
    /// Whether a reference reaches its target. The callers name an unset reference in several ways
    /// (ReferenceIsUnset, NotSpecified, NoReference, ...): here they are one value.
    /// </summary>
    public enum ORTargetAccessErrorKind
    {
        NoError,
        ReferenceIsUnset,
        BrokenReference,
        InvalidType,
        Success = NoError,
        NotSpecified = ReferenceIsUnset,
        NoReference = ReferenceIsUnset,
        NoReferenceValue = ReferenceIsUnset,
        Unset = ReferenceIsUnset,
    }

    public partial interface IBaseElement
    {
        bool CheckIsWriteable();
        bool CheckDelete();
        int GetUsageCount();
    }

    /// <summary>An ECU configuration: the context some dialogs open in.</summary>
    public partial interface IEcuConfiguration : IIdentifiable
    {
        /// <summary>The composition that holds the ECU's flat view.</summary>
        IBaseElement GetEcuFlatViewType();
        bool IsDerivedFromSourceSystem(IBaseElement element);
        bool CanBeAddedToEcuFlatView(IBaseElement element);
    }
}
