// Stand-in for the host application's filtered tree (torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl):
// not part of this project.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl
{
    public enum SelectionMode { Single, SingleOnly, SingleBrowse, SingleLeafSelection, AllowOneElement, Enable, MultipleSelection }

    /// <summary>The content of a tree: its top elements, the selected elements and the focused one.</summary>
    public partial class BasicFilteredTreeViewModel : INotifyPropertyChanged
    {
        private ITreeElementViewModel focusedElement;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised when <see cref="FocusedElement"/> changes.</summary>
        public event EventHandler OnFocusedElementChanged;

        public ObservableCollection<ITreeElementViewModel> Elements { get; } = new ObservableCollection<ITreeElementViewModel>();

        public ObservableCollection<ITreeElementViewModel> SelectedTreeElements { get; } = new ObservableCollection<ITreeElementViewModel>();

        public SelectionMode SelectionMode { get; set; }

        public bool ShowFilter { get; set; } = true;

        public bool IsExpanded { get; set; }

        public ITreeElementViewModel FocusedElement
        {
            get { return focusedElement; }
            set
            {
                if (ReferenceEquals(focusedElement, value))
                {
                    return;
                }

                focusedElement = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FocusedElement)));
                OnFocusedElementChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public partial class FilteredTreeViewModel : BasicFilteredTreeViewModel
    {
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels
{
    public partial interface ITreeElementViewModel : INotifyPropertyChanged
    {
        bool? IsSelected { get; set; }
    }

    /// <summary>A node of a tree: its owner node, its children, and whether it is enabled and selected.</summary>
    public partial class TreeElementViewModel : ITreeElementViewModel
    {
        private bool? isSelected = false;

        public event PropertyChangedEventHandler PropertyChanged;

        public TreeElementViewModel Owner { get; set; }

        public ObservableCollection<TreeElementViewModel> Children { get; } = new ObservableCollection<TreeElementViewModel>();

        public bool HasChildren => Children.Count > 0;

        public bool IsEnabled { get; set; } = true;

        public bool? IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>Selects or deselects this node and its children.</summary>
        public void SelectionChanged(bool selected)
        {
            IsSelected = selected;
            foreach (TreeElementViewModel child in Children)
            {
                child.SelectionChanged(selected);
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>A tree node that shows a model element.</summary>
    public partial class ReferrableTreeElementViewModel : TreeElementViewModel
    {
        public ReferrableTreeElementViewModel(IReferrable element)
        {
            Element = element;
        }

        public IReferrable Element { get; }
    }
}
