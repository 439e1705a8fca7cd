// Stand-in for the host application's dialog manager (torneTec.SystemDesk.GuiFoundation.Helper.Dialogs):
// not part of this project. Showing dialogs is the host's: the stand-in answers as if the user had cancelled.
namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    public partial class DialogManager
    {
        /// <summary>Lets the user choose elements in the given selection dialog; the answer is "cancelled", nothing chosen.</summary>
        public SelectionDialogResult ShowSelectionDialog<T>(object selectionViewModel, SelectionDialogConfiguration<T> configuration)
        {
            return new SelectionDialogResult(false, null);
        }
    }
}
