// Stand-in for the host application's dialog manager (torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs):
// not part of this project.
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs
{
    /// <summary>Opens the property dialog of an element.</summary>
    public partial interface IDialogManagerPropertyDialogs
    {
        void ShowDialog(object element, IBaseViewModel owner, object context = null);
    }

    /// <summary>Opens property and selection dialogs; the host hands it to each dialog's view model.</summary>
    public partial interface IDialogManagerDialogs : IDialogManagerPropertyDialogs
    {
        SelectionDialogResult ShowSelectionDialog(object selectionViewModel, SelectionDialogConfiguration configuration = null);
    }
}
