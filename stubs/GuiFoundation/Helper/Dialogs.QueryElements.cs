// Stand-in for the host application's dialog manager (torneTec.SystemDesk.GuiFoundation): not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs
{
    /// <summary>The host's dialog manager: here only its access to the elements of the model.</summary>
    public partial interface IDialogManager
    {
        /// <summary>All elements of type <typeparamref name="T"/> in the model.</summary>
        IEnumerable<T> QueryElements<T>() where T : class;
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    public partial class DialogManager : IDialogManager
    {
        /// <summary>The elements of type <typeparamref name="T"/> the model holds (made and not deleted).</summary>
        public IEnumerable<T> QueryElements<T>() where T : class
        {
            return ModelElements.Query<T>();
        }
    }
}
