// Stand-in for the host application's filtered tree control view models
// (torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl): not part of this project.
// Plain classes without WPF: they keep what is set, raise PropertyChanged and walk the tree.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl
{
    /// <summary>How many nodes of the tree the user may pick, and how.</summary>
    /// <remarks>
    /// The callers name "one node" Single and SingleSelection, and "several nodes" Multi, Multiple, MultiSelection and
    /// MultipleSelection: one value under each group of names.
    /// </remarks>
    public enum SelectionMode
    {
        Single, SingleOnly, SingleLeafSelection, SingleBrowse, SINGLE_NODE, AllowOneElement,
        SingleSelectionAllOrInstancesFilter, Multiple, MultiCheck,
        MultipleWithCascade, MultiAllSelection, OneReferenceOnly, Independent, Enable, LockSelection,
        SingleSelection = Single, Multi = Multiple, MultiSelection = Multiple, MultipleSelection = Multiple
    }

    /// <summary>The tree of a selection dialog: its top nodes, the selected and the focused node.</summary>
    public partial class BasicFilteredTreeViewModel : INotifyPropertyChanged
    {
        private ITreeElementViewModel focusedElement;
        private bool isExpanded;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised when <see cref="FocusedElement"/> changes.</summary>
        public event EventHandler OnFocusedElementChanged;

        public SelectionMode SelectionMode { get; set; }

        /// <summary>The top nodes of the tree.</summary>
        public ObservableCollection<ITreeElementViewModel> Elements { get; } = new ObservableCollection<ITreeElementViewModel>();

        /// <summary>The nodes the user has selected.</summary>
        public ObservableCollection<ITreeElementViewModel> SelectedTreeElements { get; } = new ObservableCollection<ITreeElementViewModel>();

        /// <summary>The elements that are selected when the tree is built (the dialog's preselection).</summary>
        public IList<IBaseElement> SelectedElements { get; } = new List<IBaseElement>();

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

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
                OnPropertyChanged(nameof(FocusedElement));
                OnFocusedElementChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The ticked nodes of type <typeparamref name="T"/> anywhere in the tree, top down.</summary>
        public IEnumerable<T> GetSelectedTreeElements<T>() where T : class, ITreeElementViewModel
        {
            return Walk(Elements).OfType<T>().Where(node => node.IsSelected == true).ToList();
        }

        /// <summary>
        /// Adds a node for each element below nodes for its owners (one node per owner, the outermost owner at the top);
        /// the nodes of the elements in <see cref="SelectedElements"/> are selected.
        /// </summary>
        public void CreateTreeByOwner<T>(IEnumerable<T> elements) where T : IBaseElement
        {
            var nodes = new Dictionary<IBaseElement, ITreeElementViewModel>();
            foreach (T element in elements)
            {
                ITreeElementViewModel node = NodeFor(element, nodes);
                if (SelectedElements.Contains(element))
                {
                    node.IsSelected = true;
                    if (!SelectedTreeElements.Contains(node))
                    {
                        SelectedTreeElements.Add(node);
                    }
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private ITreeElementViewModel NodeFor(IBaseElement element, Dictionary<IBaseElement, ITreeElementViewModel> nodes)
        {
            if (nodes.TryGetValue(element, out ITreeElementViewModel node))
            {
                return node;
            }

            node = element is IReferrable referrable
                ? new ReferrableTreeElementViewModel(referrable)
                : (ITreeElementViewModel)new BaseElementTreeElementViewModel(element);
            nodes[element] = node;
            if (element.Owner != null)
            {
                ITreeElementViewModel ownerNode = NodeFor(element.Owner, nodes);
                node.Owner = ownerNode;
                ownerNode.Children.Add(node);
            }
            else
            {
                Elements.Add(node);
            }

            return node;
        }

        private static IEnumerable<ITreeElementViewModel> Walk(IEnumerable<ITreeElementViewModel> nodes)
        {
            foreach (ITreeElementViewModel node in nodes)
            {
                yield return node;
                foreach (ITreeElementViewModel descendant in Walk(node.Children))
                {
                    yield return descendant;
                }
            }
        }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels
{
    /// <summary>A node of a filtered tree.</summary>
    public partial interface ITreeElementViewModel : INotifyPropertyChanged
    {
        /// <summary>The parent node (set by whoever builds the tree).</summary>
        ITreeElementViewModel Owner { get; set; }

        ObservableCollection<ITreeElementViewModel> Children { get; }

        bool HasChildren { get; }

        /// <summary>Ticked (true), not ticked (false) or partly ticked (null).</summary>
        bool? IsSelected { get; set; }

        bool IsEnabled { get; set; }

        /// <summary>Gives every parent node up the tree the state <paramref name="isSelected"/>.</summary>
        void SelectMinBranchOfParents(bool? isSelected);
    }

    /// <summary>The common part of the tree nodes.</summary>
    public abstract partial class TreeElementViewModel : ITreeElementViewModel
    {
        private bool? isSelected = false;
        private bool isEnabled = true;
        private bool isExpanded;
        private string toolTip;

        public event PropertyChangedEventHandler PropertyChanged;

        public ITreeElementViewModel Owner { get; set; }

        public ObservableCollection<ITreeElementViewModel> Children { get; } = new ObservableCollection<ITreeElementViewModel>();

        public bool HasChildren => Children.Count > 0;

        public bool? IsSelected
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

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                if (isExpanded != value)
                {
                    isExpanded = value;
                    OnPropertyChanged(nameof(IsExpanded));
                }
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                OnPropertyChanged(nameof(ToolTip));
            }
        }

        /// <summary>
        /// What a click on the node's check box does: the node and all nodes below it take the state
        /// <paramref name="isSelected"/>, and each parent up the tree is ticked when all its children are,
        /// not ticked when none is, else partly ticked.
        /// </summary>
        public void SelectionChanged(bool? isSelected)
        {
            SetDown(this, isSelected);
            for (ITreeElementViewModel parent = Owner; parent != null; parent = parent.Owner)
            {
                parent.IsSelected = StateOf(parent.Children);
            }
        }

        public void SelectMinBranchOfParents(bool? isSelected)
        {
            for (ITreeElementViewModel parent = Owner; parent != null; parent = parent.Owner)
            {
                parent.IsSelected = isSelected;
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private static void SetDown(ITreeElementViewModel node, bool? isSelected)
        {
            node.IsSelected = isSelected;
            if (isSelected.HasValue)
            {
                foreach (ITreeElementViewModel child in node.Children)
                {
                    SetDown(child, isSelected);
                }
            }
        }

        private static bool? StateOf(IEnumerable<ITreeElementViewModel> children)
        {
            List<ITreeElementViewModel> list = children.ToList();
            if (list.All(child => child.IsSelected == true))
            {
                return true;
            }

            if (list.All(child => child.IsSelected == false))
            {
                return false;
            }

            return null;
        }
    }

    /// <summary>A node for a model element with a short name.</summary>
    public partial class ReferrableTreeElementViewModel : TreeElementViewModel
    {
        public ReferrableTreeElementViewModel(IReferrable element)
        {
            Element = element;
        }

        public IReferrable Element { get; }
    }

    /// <summary>A node for any model element.</summary>
    public partial class BaseElementTreeElementViewModel : TreeElementViewModel
    {
        internal BaseElementTreeElementViewModel(IBaseElement element)
        {
            Element = element;
        }

        public IBaseElement Element { get; }
    }

    /// <summary>A node that shows a text (a folder or group), not a model element.</summary>
    public partial class CustomTreeElementViewModel : TreeElementViewModel
    {
        /// <param name="text">The text of the node.</param>
        /// <param name="icon">The icon of the node (the host's image, which the host shows).</param>
        public CustomTreeElementViewModel(string text, object icon = null)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
