// Stand-in for the host application's message types (torneTec.SystemDesk.Core): not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Core
{
    public enum Severity { NONE, Info, Question, Warning, Error, Critical }

    /// <summary>A message of the host: it keeps what it is given; showing it is the host's.</summary>
    public partial class RawMessage
    {
        public string ModuleName { get; private set; }
        public int MainModuleNumber { get; private set; }
        public int SubModuleNumber { get; private set; }
        public int MessageNumber { get; private set; }
        public Severity Severity { get; private set; }
        public DialogFormat DialogFormat { get; private set; }
        public List<MessageHelper.ParameterLinkItem> Parameters { get; } = new List<MessageHelper.ParameterLinkItem>();
        public List<RawMessage> ChildMessages { get; } = new List<RawMessage>();

        public static RawMessage CreateMessage(string moduleName, int mainModuleNumber, int subModuleNumber, int messageNumber,
            Severity severity, DialogFormat dialogFormat, MessageHelper.ParameterLinkItem[] parameters)
        {
            var message = new RawMessage
            {
                ModuleName = moduleName, MainModuleNumber = mainModuleNumber, SubModuleNumber = subModuleNumber,
                MessageNumber = messageNumber, Severity = severity, DialogFormat = dialogFormat
            };
            if (parameters != null)
            {
                message.Parameters.AddRange(parameters);
            }

            return message;
        }

        public void AddParameter(MessageHelper.ParameterLinkItem parameter)
        {
            Parameters.Add(parameter);
        }

        public void AddParameter(LinkType linkType, object link, string text)
        {
            Parameters.Add(MessageHelper.ParameterLinkItem.Create(linkType, text, link));
        }
    }

    public static partial class MessageHelper
    {
        public class ParameterLinkItem
        {
            public LinkType LinkType { get; private set; }
            public object Text { get; private set; }
            public object Link { get; private set; }

            public static ParameterLinkItem Create(LinkType linkType, object text, object link)
            {
                return new ParameterLinkItem { LinkType = linkType, Text = text, Link = link };
            }
        }
    }
}

namespace torneTec.SystemDesk.Core.Enumerations
{
    public enum DialogFormat { DefaultDialogFormat, MessageBox, MessageBoxWithoutIcon }

    public enum LinkType { None, Entity }
}
