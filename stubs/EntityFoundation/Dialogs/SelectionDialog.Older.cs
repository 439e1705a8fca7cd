// Stand-in for the older part of the host application's selection dialog API (tree nodes in
// torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels, the tree held by the
// dialog itself, the dialog that opened it), which some selection dialogs still use: not part of this project. Plain classes without WPF.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels
{
    /// <summary>A node of the tree (older API: ticked or not).</summary>
    public partial interface ITreeElementViewModel : INotifyPropertyChanged
    {
        ObservableCollection<ITreeElementViewModel> Children { get; }

        bool IsSelected { get; set; }

        bool IsEnabled { get; set; }
    }

    /// <summary>The common part of the tree nodes (older API).</summary>
    public abstract partial class TreeElementViewModel : ITreeElementViewModel
    {
        private bool isSelected;
        private bool isEnabled = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<ITreeElementViewModel> Children { get; } = new ObservableCollection<ITreeElementViewModel>();

        /// <summary>The parent node, set by the dialog that builds the tree.</summary>
        public TreeElementViewModel Owner { get; set; }

        public bool HasChildren => Children.Count > 0;

        /// <summary>Gives every parent node up the tree the selection state <paramref name="isSelected"/>.</summary>
        public void SelectMinBranchOfParents(bool isSelected)
        {
            for (TreeElementViewModel parent = Owner; parent != null; parent = parent.Owner)
            {
                parent.IsSelected = isSelected;
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged(nameof(IsSelected));
                }
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    OnPropertyChanged(nameof(IsEnabled));
                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>A node for a model element with a short name (older API).</summary>
    public partial class ReferrableTreeElementViewModel : TreeElementViewModel
    {
        public ReferrableTreeElementViewModel(IReferrable element)
        {
            Element = element;
        }

        public IReferrable Element { get; }
    }

    /// <summary>A node for any model element (older API).</summary>
    public partial class BaseElementTreeElementViewModel : TreeElementViewModel
    {
        internal BaseElementTreeElementViewModel(Entities.EntityFoundation.Core.IBaseElement element)
        {
            Element = element;
        }

        public Entities.EntityFoundation.Core.IBaseElement Element { get; }
    }

    /// <summary>A node that shows a text (the host shows it), not a model element (older API).</summary>
    public partial class CustomTreeElementViewModel : TreeElementViewModel
    {
        public CustomTreeElementViewModel(string text)
        {
        }
    }
}

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog
{
    /// <summary>The older API of the selection dialog: the dialog holds the tree's top nodes and its selected nodes.</summary>
    public partial class CustomSelectionViewModel
    {
        /// <summary>The top nodes of the tree (older API).</summary>
        public ObservableCollection<ITreeElementViewModel> Elements { get; } = new ObservableCollection<ITreeElementViewModel>();

        /// <summary>How many nodes the user may pick (older API): the mode of the dialog's tree.</summary>
        public GuiFoundation.Controls.FilteredTreeControl.SelectionMode SelectionMode
        {
            get { return FilteredTreeViewModel.SelectionMode; }
            set { FilteredTreeViewModel.SelectionMode = value; }
        }

        /// <summary>Whether the tree shows expanded (older API).</summary>
        public bool IsExpanded
        {
            get { return FilteredTreeViewModel.IsExpanded; }
            set { FilteredTreeViewModel.IsExpanded = value; }
        }

        /// <summary>The nodes the user has selected (older API).</summary>
        public ObservableCollection<ITreeElementViewModel> SelectedTreeElements { get; } = new ObservableCollection<ITreeElementViewModel>();

        /// <summary>Builds the tree into <see cref="Elements"/> (older API).</summary>
        protected virtual void CreateTree(Entities.EntityFoundation.Core.IBaseElement owner)
        {
        }
    }

    public partial class GenericSelectionViewModel
    {
        /// <summary>
        /// Shows the elements of type <typeparamref name="TInterface"/> below <paramref name="owner"/> in <see cref="Elements"/>,
        /// each below nodes for its owners (older API).
        /// </summary>
        protected virtual void CreateTree<TInterface>(Entities.EntityFoundation.Core.IBaseElement owner) where TInterface : class, Entities.EntityFoundation.Core.IBaseElement
        {
            IEnumerable<TInterface> elements = DialogManager?.QueryElements<TInterface>() ?? Enumerable.Empty<TInterface>();
            var nodes = new Dictionary<Entities.EntityFoundation.Core.IBaseElement, TreeElementViewModel>();
            foreach (TInterface element in RemoveNonChildElements(elements, owner))
            {
                OlderNodeFor(element, nodes);
            }
        }

        private TreeElementViewModel OlderNodeFor(Entities.EntityFoundation.Core.IBaseElement element, Dictionary<Entities.EntityFoundation.Core.IBaseElement, TreeElementViewModel> nodes)
        {
            if (nodes.TryGetValue(element, out TreeElementViewModel node))
            {
                return node;
            }

            node = element is IReferrable referrable
                ? new ReferrableTreeElementViewModel(referrable)
                : (TreeElementViewModel)new BaseElementTreeElementViewModel(element);
            nodes[element] = node;
            if (element.Owner is Entities.EntityFoundation.Core.IBaseElement owner)
            {
                TreeElementViewModel ownerNode = OlderNodeFor(owner, nodes);
                node.Owner = ownerNode;
                ownerNode.Children.Add(node);
            }
            else
            {
                Elements.Add(node);
            }

            return node;
        }
    }

    public partial class ComplexSelectionViewModel
    {
        /// <summary>The dialog that opened this selection dialog (set by the caller).</summary>
        public GuiFoundation.ViewModels.Dialogs.IViewModel CallerViewModel { get; set; }

        /// <summary>
        /// Shows the dialog over <paramref name="caller"/> with the elements of type <typeparamref name="T"/> (older API).
        /// Showing a dialog is the host's: the stand-in answers as a dialog the user cancelled.
        /// </summary>
        public bool? ShowDialog<T>(GuiFoundation.ViewModels.Dialogs.IViewModel caller, DomainModel.EntityFoundation.Core.IBaseElement owner, DomainModel.EntityFoundation.Core.IBaseElement[] preSelectedElements)
        {
            CallerViewModel = caller;
            return false;
        }
    }
}
