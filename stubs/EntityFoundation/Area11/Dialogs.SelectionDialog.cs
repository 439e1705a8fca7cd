// Stand-in for the host application's selection dialogs
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog): not part of this project.
using System.ComponentModel;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog
{
    /// <summary>A selection dialog whose tree the plug-in builds itself.</summary>
    public abstract partial class CustomSelectionViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public FilteredTreeViewModel FilteredTreeViewModel { get; } = new FilteredTreeViewModel();

        public bool ShowPropertyView { get; set; } = true;

        /// <summary>Builds the tree under <paramref name="owner"/>; the host calls it when the dialog opens.</summary>
        public void Initialize(IBaseElement owner)
        {
            FilteredTreeViewModel.Elements.Clear();
            FilteredTreeViewModel.SelectedTreeElements.Clear();
            CreateTree(owner);
        }

        /// <summary>Whether the dialog may be confirmed.</summary>
        public bool CanConfirm => CanHitOkButton();

        protected abstract void CreateTree(IBaseElement owner);

        protected virtual bool CanHitOkButton()
        {
            return FilteredTreeViewModel.SelectedTreeElements.Count > 0;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
