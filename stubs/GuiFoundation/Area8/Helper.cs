// Stand-in for the host application's GUI helpers (dialog manager, selection dialogs): not part of this project.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    /// <summary>Options of a property dialog opened from another dialog.</summary>
    public partial class DialogConfiguration
    {
    }

    /// <summary>What a selection dialog offers and preselects.</summary>
    public partial class SelectionDialogConfiguration
    {
        public IBaseElement RootElement { get; set; }
        public IEnumerable<IBaseElement> PreSelectedElements { get; set; }
        public bool IsExpanded { get; set; }
        public SelectionMode SelectionMode { get; set; }
    }

    /// <summary>A selection dialog over the elements of type <typeparamref name="T"/>.</summary>
    public partial class SelectionDialogConfiguration<T> : SelectionDialogConfiguration
    {
        public Predicate<T> ElementFilter { get; set; }
    }

    /// <summary>The outcome of a selection dialog: true when the user confirmed, with the selected elements.</summary>
    public partial class SelectionDialogResult
    {
        private readonly List<IBaseElement> selectedElements;

        public SelectionDialogResult(bool confirmed, IEnumerable<IBaseElement> selectedElements)
        {
            Confirmed = confirmed;
            this.selectedElements = (selectedElements ?? Enumerable.Empty<IBaseElement>()).ToList();
        }

        public bool Confirmed { get; }

        public IList<IBaseElement> GetSelectedElements()
        {
            return selectedElements;
        }

        public static implicit operator bool(SelectionDialogResult result)
        {
            return result != null && result.Confirmed;
        }
    }
}
