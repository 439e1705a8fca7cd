// Stand-in for the host application's dialog manager (torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs):
// not part of this project.
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs
{
    /// <summary>Opens the host's property and selection dialogs.</summary>
    public partial interface IDialogManager
    {
        void ShowDialog(object element, IBaseViewModel owner, IBaseElement context = null, DialogConfiguration configuration = null);

        SelectionDialogResult ShowSelectionDialog<T>(SelectionDialogConfiguration<T> configuration);
    }

    /// <summary>
    /// The host shows the dialogs; this stand-in has no window behind it: a property dialog is not shown,
    /// a selection dialog gives the default answer (cancelled, nothing selected) and the model has no elements.
    /// </summary>
    public partial class DialogManager : IDialogManager
    {
        public void ShowDialog(object element, IBaseViewModel owner, IBaseElement context = null, DialogConfiguration configuration = null)
        {
        }

        public SelectionDialogResult ShowSelectionDialog<T>(SelectionDialogConfiguration<T> configuration)
        {
            return new SelectionDialogResult(false, null);
        }

        public IEnumerable<T> QueryElements<T>() where T : class
        {
            return Enumerable.Empty<T>();
        }
    }
}
