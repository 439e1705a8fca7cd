// Stand-in for the host application's GUI helpers (commands, dialog manager, selection dialogs): not part of this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.GuiFoundation.Helper
{
    /// <summary>A command that calls the delegates it is given.</summary>
    public partial class RelayCommand : ICommand, IDisposable
    {
        private Action<object> execute;
        private Predicate<object> canExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return execute != null && (canExecute == null || canExecute(parameter));
        }

        public void Execute(object parameter)
        {
            execute?.Invoke(parameter);
        }

        public void Dispose()
        {
            execute = null;
            canExecute = null;
        }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl
{
    /// <summary>How the elements of a selection tree are picked.</summary>
    public enum SelectionMode { Single, Multiple, MultiCheck }
}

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

    /// <summary>Opens the host's property and selection dialogs.</summary>
    public partial interface IDialogManager
    {
        void ShowDialog(object element, IBaseViewModel owner, IBaseElement context = null, DialogConfiguration configuration = null);

        SelectionDialogResult ShowSelectionDialog<T>(SelectionDialogConfiguration<T> configuration);
    }

    /// <summary>
    /// The host shows the dialogs; this stand-in has no window behind it: a property dialog is not shown and
    /// a selection dialog gives the default answer (cancelled, nothing selected).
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
    }
}
