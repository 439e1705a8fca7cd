// Stand-in for the host application's dialog helpers (torneTec.SystemDesk.GuiFoundation.Helper.Dialogs):
// not part of this project. Showing dialogs is the host's: the stand-in answers as if the user had cancelled.
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    /// <summary>How the host opens a selection dialog the plug-in builds itself.</summary>
    public partial class SelectionDialogConfiguration
    {
        /// <summary>The element whose content the dialog offers.</summary>
        public IBaseElement RootElement { get; set; }
    }

    public partial class DialogManager
    {
        /// <summary>Shows a selection dialog the plug-in built (a custom selection view model); the answer is "cancelled".</summary>
        public SelectionDialogResult ShowSelectionDialog(object selectionViewModel, SelectionDialogConfiguration configuration = null)
        {
            return new SelectionDialogResult(false, null);
        }
    }
}
