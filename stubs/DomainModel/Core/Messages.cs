// Stand-in for the host application's message types (torneTec.SystemDesk.Core): not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Core
{
    public enum Severity { NONE, Info, Question, Warning, Error, Critical }

    /// <summary>A message of the host: its severity and child messages; the message's number, format and parameters are the host's to show.</summary>
    public partial class RawMessage
    {
        public Severity Severity { get; private set; }
        public List<RawMessage> ChildMessages { get; } = new List<RawMessage>();

        public static RawMessage CreateMessage(string moduleName, int mainModuleNumber, int subModuleNumber, int messageNumber,
            Severity severity, DialogFormat dialogFormat, MessageHelper.ParameterLinkItem[] parameters)
        {
            return new RawMessage { Severity = severity };
        }

        public void AddParameter(MessageHelper.ParameterLinkItem parameter)
        {
        }

        public void AddParameter(LinkType linkType, object link, string text)
        {
        }
    }

    public static partial class MessageHelper
    {
        /// <summary>A parameter of a message (a text or a link to an element), which the host shows in the message.</summary>
        public class ParameterLinkItem
        {
            public static ParameterLinkItem Create(LinkType linkType, object text, object link)
            {
                return new ParameterLinkItem();
            }
        }
    }
}

namespace torneTec.SystemDesk.Core.Enumerations
{
    public enum DialogFormat { DefaultDialogFormat, MessageBox, MessageBoxWithoutIcon }

    public enum LinkType { None, Entity }
}
