// Stand-in for the host application's dialog helpers (torneTec.SystemDesk.GuiFoundation.Helper.Dialogs):
// not part of this project.
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    /// <summary>How the host opens a selection dialog.</summary>
    public partial class SelectionDialogConfiguration
    {
        /// <summary>The element whose content the dialog offers.</summary>
        public IBaseElement RootElement { get; set; }
    }

    /// <summary>The answer of a selection dialog: confirmed or not, and the elements selected.</summary>
    public partial class SelectionDialogResult
    {
        private readonly List<object> selectedElements;

        public SelectionDialogResult(bool confirmed, IEnumerable<object> selectedElements = null)
        {
            Confirmed = confirmed;
            this.selectedElements = selectedElements?.ToList();
        }

        public bool Confirmed { get; }

        public IEnumerable<object> GetSelectedElements()
        {
            return selectedElements;
        }

        public static implicit operator bool(SelectionDialogResult result)
        {
            return result != null && result.Confirmed;
        }
    }
}
