// Stand-in for the host application's dialog foundation and dialog helpers (torneTec.SystemDesk.GuiFoundation):
// not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs
{
    public partial interface IBaseViewModel
    {
        /// <summary>Opens the host's dialogs.</summary>
        DialogManager DialogManager { get; }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    public partial class SelectionDialogConfiguration
    {
        /// <summary>Whether the dialog shows the properties of the focused element beside the tree.</summary>
        public bool ShowPropertyView { get; set; } = true;

        public double DialogMinWidth { get; set; }

        public double DialogWidth { get; set; }
    }
}
