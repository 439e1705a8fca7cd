// Stand-in for the host application's dialog manager (torneTec.SystemDesk.GuiFoundation):
// not part of this project.
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs
{
    /// <summary>The part of the dialog manager that opens the dialog of an element.</summary>
    public partial interface IDialogManagerDialogs
    {
        bool? ShowDialog(object element, IBaseViewModel owner, object context = null, object options = null);
    }

    /// <summary>The part of the dialog manager that opens selection dialogs.</summary>
    public partial interface IDialogManagerPropertyDialogs
    {
        SelectionDialogResult ShowSelectionDialog(object selectionViewModel, SelectionDialogConfiguration configuration = null);
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    public partial class DialogManager : torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs.IDialogManagerDialogs,
        torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs.IDialogManagerPropertyDialogs
    {
    }
}

