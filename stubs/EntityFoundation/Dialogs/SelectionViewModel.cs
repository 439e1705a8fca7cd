// Stand-in for the host application's selection dialog view models
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog): not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog
{
    /// <summary>A selection dialog: a tree to pick from and the elements picked.</summary>
    public abstract partial class SelectionViewModel
    {
        public abstract FilteredTreeViewModel FilteredTreeViewModel { get; }

        public abstract IEnumerable<IBaseElement> GetSelectedElements();
    }

    public partial class CustomSelectionViewModel : SelectionViewModel
    {
    }
}
