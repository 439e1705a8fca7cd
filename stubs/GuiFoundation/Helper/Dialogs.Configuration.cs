// Stand-in for the host application's dialog helpers (torneTec.SystemDesk.GuiFoundation.Helper.Dialogs): not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    /// <summary>Options of a property dialog opened from another dialog.</summary>
    public partial class DialogConfiguration
    {
    }

    /// <summary>What a selection dialog shows (below which element) and preselects.</summary>
    public partial class SelectionDialogConfiguration
    {
        public IEnumerable<IBaseElement> PreSelectedElements { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public bool IsExpanded { get; set; }
        public string HeaderInfoText { get; set; }
    }
}
