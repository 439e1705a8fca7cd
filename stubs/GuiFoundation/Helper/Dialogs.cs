// Stand-in for the host application's dialog helpers (torneTec.SystemDesk.GuiFoundation.Helper.Dialogs): not part of this
// project. Showing dialogs is the host's: the stand-in answers as if the user had cancelled.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    /// <summary>What a selection dialog offers: elements of type <typeparamref name="T"/>.</summary>
    public partial class SelectionDialogConfiguration<T> : SelectionDialogConfiguration
    {
        public Predicate<T> ElementFilter { get; set; }
    }

    /// <summary>The answer of a selection dialog: true when confirmed.</summary>
    public partial class SelectionDialogResult
    {
        private readonly List<IBaseElement> selectedElements;

        internal SelectionDialogResult(bool confirmed, IEnumerable<IBaseElement> selectedElements)
        {
            Confirmed = confirmed;
            this.selectedElements = selectedElements?.ToList() ?? new List<IBaseElement>();
        }

        internal bool Confirmed { get; }

        public IEnumerable<IBaseElement> GetSelectedElements()
        {
            return selectedElements;
        }

        public static implicit operator bool(SelectionDialogResult result)
        {
            return result != null && result.Confirmed;
        }
    }

    /// <summary>Opens the host's dialogs for a dialog view model.</summary>
    public partial class DialogManager
    {
        /// <summary>Opens the dialog of an element; the answer is "cancelled".</summary>
        public bool? ShowDialog(object element, IBaseViewModel owner, object context = null, object options = null)
        {
            return false;
        }

        /// <summary>Lets the user choose elements; the answer is "cancelled", nothing chosen.</summary>
        public SelectionDialogResult ShowSelectionDialog<T>(SelectionDialogConfiguration<T> configuration)
        {
            return new SelectionDialogResult(false, null);
        }
    }
}
