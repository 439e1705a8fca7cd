/*
 * Builds the RawMessage objects that this module's dialogs show as warnings, questions, errors and
 * info notes. Every message comes from RawMessage.CreateMessage with the "SoftwareSystems"
 * category, the numbers 101 and 710, an id of its own, a severity and a dialog format. Messages
 * without parameters are returned directly by their internal method. Messages with parameters take
 * an extra step: a private Create method builds the bare message, and the public wrapper then
 * appends the caller's values as parameters in argument order. Each call returns a new message
 * object, so adding parameters to one result leaves later calls unaffected.
 */
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Messages
{
    /// <summary>
    /// Generated class for internal messages.
    /// </summary>
    internal class SoftwareSystemsMessages
    {
        #region Message: SoftwareSystemsRawMessage
        
        /// <summary>
        /// Builds the bare id 1000 warning with no parameters; DeleteSendPointWarningMessage is the
        /// only caller and adds the parameters.
        /// </summary>
        private static RawMessage CreateDeleteSendPointWarningMessage()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1000, Severity.Warning, DialogFormat.MessageBox, (MessageHelper.ParameterLinkItem[])null);
        }

        /// <summary>
        /// Adds variableAccess as the first parameter and events as the second, both as plain text
        /// with LinkType.None; passing the two arguments the other way round swaps their positions
        /// in the message.
        /// </summary>
        internal static RawMessage DeleteSendPointWarningMessage(string variableAccess, string events)
        {
            RawMessage message = CreateDeleteSendPointWarningMessage();
            message.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, variableAccess, null));
            message.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, events, null));
            return message;
        }
        
        #endregion
        
        #region Message: SoftwareSystemsRawMessage
        
        /// <summary>
        /// Same layout as the send point warning but with id 1001.
        /// </summary>
        private static RawMessage CreateDeleteWriteDataWarningMessage()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1001, Severity.Warning, DialogFormat.MessageBox, (MessageHelper.ParameterLinkItem[])null);
        }

        /// <summary>
        /// Uses the same parameter order as DeleteSendPointWarningMessage: variableAccess first,
        /// then events.
        /// </summary>
        internal static RawMessage DeleteWriteDataWarningMessage(string variableAccess, string events)
        {
            RawMessage message = CreateDeleteWriteDataWarningMessage();
            message.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, variableAccess, null));
            message.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, events, null));
            return message;
        }
        
        #endregion
        
        #region Message: SoftwareSystemsRawMessage
        
        /// <summary>
        /// A parameterless question shown as a message box; the caller reads the user's answer from
        /// the dialog result.
        /// </summary>
        internal static RawMessage AskUpdateInitValueMessage()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1010, Severity.Question, DialogFormat.MessageBox, (MessageHelper.ParameterLinkItem[])null);
        }
        
        #endregion
        
        #region Message: SoftwareSystemsRawMessage
        
        /// <summary>
        /// Unlike the warnings above, this error uses the default dialog format rather than a
        /// message box.
        /// </summary>
        private static RawMessage CreateGenericErrorMessage()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1012, Severity.Error, DialogFormat.DefaultDialogFormat, (MessageHelper.ParameterLinkItem[])null);
        }

        /// <summary>
        /// Wraps the caller's text as the only parameter, so any error description can be reported
        /// through the single id 1012 entry.
        /// </summary>
        internal static RawMessage GenericErrorMessage(string message)
        {
            RawMessage theMessage = CreateGenericErrorMessage();
            theMessage.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, message, null));
            return theMessage;
        }
        
        #endregion
        
        #region Message: SoftwareSystemsRawMessage
        
        /// <summary>
        /// Parameterless question, id 1013.
        /// </summary>
        internal static RawMessage AskDeleteAllExistingRolesMessage()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1013, Severity.Question, DialogFormat.MessageBox, (MessageHelper.ParameterLinkItem[])null);
        }
        
        #endregion
        
        #region Message: SoftwareSystemsRawMessage
        
        /// <summary>
        /// Parameterless question, id 1014.
        /// </summary>
        internal static RawMessage CancelDataTypeMappingSetUpdateMessage()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1014, Severity.Question, DialogFormat.MessageBox, (MessageHelper.ParameterLinkItem[])null);
        }
        
        #endregion
        
        #region Message: SoftwareSystemsRawMessage
        
        /// <summary>
        /// Parameterless question, id 1015.
        /// </summary>
        internal static RawMessage EcuMUseAR32InterfaceQuestionMessage()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1015, Severity.Question, DialogFormat.MessageBox, (MessageHelper.ParameterLinkItem[])null);
        }
        
        #endregion
        
        #region Message: SoftwareSystemsRawMessage
        
        /// <summary>
        /// Parameterless question, id 1016.
        /// </summary>
        internal static RawMessage DeletePortPrototypeQuestionMessage()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1016, Severity.Question, DialogFormat.MessageBox, (MessageHelper.ParameterLinkItem[])null);
        }
        
        #endregion
        
        #region Message: SoftwareSystemsRawMessage
        
        /// <summary>
        /// An info note in the default dialog format; it has no parameters, so the text is fixed.
        /// </summary>
        internal static RawMessage TexttablePhysicalConstrMessage()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1017, Severity.Info, DialogFormat.DefaultDialogFormat, (MessageHelper.ParameterLinkItem[])null);
        }
        
        #endregion
        
        #region Message: SoftwareSystemsRawMessage
        
        /// <summary>
        /// A second fixed info note, id 1018, also in the default dialog format.
        /// </summary>
        internal static RawMessage PhysicalConstraintsAreDisplayeNowMessage()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1018, Severity.Info, DialogFormat.DefaultDialogFormat, (MessageHelper.ParameterLinkItem[])null);
        }
        
        #endregion
        
        #region Message SoftwareSystemsRawMessage
        
        /// <summary>
        /// Parameterless question, id 1019, shown as a message box.
        /// </summary>
        internal static RawMessage ImportAutosarBluePrintInterfaceMessage()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1019, Severity.Question, DialogFormat.MessageBox, (MessageHelper.ParameterLinkItem[])null);
        }
        #endregion

        #region Message: SoftwareSystemsRawMessage
        /// <summary>
        /// The only info note shown as a message box without an icon.
        /// </summary>
        internal static RawMessage CannotShowPropertiesNoValueComSpecsMessage()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1020, Severity.Info, DialogFormat.MessageBoxWithoutIcon, (MessageHelper.ParameterLinkItem[])null);
        }

        #endregion

        #region Message SoftwareSystemsRawMessage
        private static RawMessage CreateDeleteDataConstrQuestion()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1022, Severity.Question, DialogFormat.MessageBox, (MessageHelper.ParameterLinkItem[])null);
        }

        /// <summary>
        /// The only message whose parameter is an entity link instead of plain text.
        /// </summary>
        internal static RawMessage DeleteDataConstrQuestion(IBaseElement dataConstr)
        {
            RawMessage theMessage = CreateDeleteDataConstrQuestion();
            string dataConstrName;
            string dataConstrLocation;
            // The helper fills the name through an out parameter, and that name becomes the
            // display text of the link.
            ElementNameHelper.GetMessageInfos(dataConstr, out dataConstrName, out dataConstrLocation);
            // LinkType.Entity carries the element object together with its name, so the parameter
            // refers to the element itself and not only to its text.
            theMessage.AddParameter(LinkType.Entity, (object)dataConstr, dataConstrName);
            return theMessage;
        }
        #endregion

        #region Message SoftwareSystemsRawMessage
        private static RawMessage CreateDataConstrError()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1023, Severity.Error, DialogFormat.DefaultDialogFormat, (MessageHelper.ParameterLinkItem[])null);
        }

        /// <summary>
        /// Reports a data constraint as plain text, unlike the entity link used by
        /// DeleteDataConstrQuestion.
        /// </summary>
        internal static RawMessage DataConstrError(string dataConstr)
        {
            RawMessage theMessage = CreateDataConstrError();
            theMessage.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, dataConstr, null));
            return theMessage;
        }
        #endregion

        #region Message: SoftwareSystemsRawMessage
        private static RawMessage CreateParseValueTableColumnCountError()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1024, Severity.Error, DialogFormat.MessageBoxWithoutIcon, (MessageHelper.ParameterLinkItem[])null);
        }

        /// <summary>
        /// All three parameters are integers added in order row, rowValues, expectedValues; for a
        /// row 3 holding 4 values where 5 are expected, the parameters are 3, 4 and 5.
        /// </summary>
        internal static RawMessage ParseValueTableColumnCountError(int row, int rowValues, int expectedValues)
        {
            RawMessage message = CreateParseValueTableColumnCountError();
            message.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, row, null));
            message.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, rowValues, null));
            message.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, expectedValues, null));
            return message;
        }

        #endregion
        
        #region Message: SoftwareSystemsRawMessage
        private static RawMessage CreateParseValueTableValueError()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1025, Severity.Error, DialogFormat.MessageBoxWithoutIcon, (MessageHelper.ParameterLinkItem[])null);
        }

        /// <summary>
        /// Parameters are added in order row, column, then the error text; a bad cell in row 2,
        /// column 4 gives 2, 4 and the text.
        /// </summary>
        internal static RawMessage ParseValueTableValueError(int row, int column, string error)
        {
            RawMessage message = CreateParseValueTableValueError();
            message.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, row, null));
            message.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, column, null));
            message.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, error, null));
            return message;
        }
        #endregion
        
        #region Message: SoftwareSystemsRawMessage
        
        /// <summary>
        /// Parameterless error for a value table that has no values; like the other value table
        /// errors, it uses a message box without an icon.
        /// </summary>
        internal static RawMessage ParseValueTableNoValuesError()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1026, Severity.Error, DialogFormat.MessageBoxWithoutIcon, (MessageHelper.ParameterLinkItem[])null);
        }
        
        #endregion
        
        #region Message: SoftwareSystemsRawMessage
        
        private static RawMessage CreateApplyValueTableDifferentDimensionsWarning()
        {
            return RawMessage.CreateMessage("SoftwareSystems", 101, 710, 1027, Severity.Warning, DialogFormat.MessageBoxWithoutIcon, (MessageHelper.ParameterLinkItem[])null);
        }

        /// <summary>
        /// newDim is added before oldDim, so the new dimension is the first parameter and the
        /// existing one the second.
        /// </summary>
        internal static RawMessage ApplyValueTableDifferentDimensionsWarning(string newDim, string oldDim)
        {
            RawMessage message = CreateApplyValueTableDifferentDimensionsWarning();
            message.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, newDim, null));
            message.AddParameter(MessageHelper.ParameterLinkItem.Create(LinkType.None, oldDim, null));
            return message;
        }
        
        #endregion
    }
}
