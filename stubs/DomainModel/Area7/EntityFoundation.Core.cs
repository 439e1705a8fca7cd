// Stand-in for the host application's entity foundation: not part of this project.
namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    public partial interface IBaseElement
    {
        /// <summary>Success when the element may be changed.</summary>
        ElementCheckResult CheckIsWriteable();

        /// <summary>Opens the element for editing in a dialog; the edits are kept if CommitDialog is set when it is disposed.</summary>
        AUTOSAR.CommonStructure.Constants.IValueDialogContainer OpenDialog();
    }
}
