// Stand-in for the host application's selection dialog view models
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog): not part of this project.
// Plain classes without WPF: the dialog builds its tree into FilteredTreeViewModel when the host shows it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog
{
    /// <summary>A selection dialog whose tree the dialog builds itself (<see cref="CreateTree"/>).</summary>
    public partial class CustomSelectionViewModel : INotifyPropertyChanged
    {
        private bool showPropertyView = true;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The tree the user picks from.</summary>
        public override FilteredTreeViewModel FilteredTreeViewModel { get; } = new FilteredTreeViewModel();

        /// <summary>Whether the dialog shows the properties of the focused element beside the tree.</summary>
        public bool ShowPropertyView
        {
            get { return showPropertyView; }
            set
            {
                showPropertyView = value;
                OnPropertyChanged(nameof(ShowPropertyView));
            }
        }

        /// <summary>The host's access to the model, from the host's services.</summary>
        public IDialogManager DialogManager => ServiceProvider.TryGetService<IDialogManager>();

        /// <summary>
        /// What the host does when it shows the dialog: builds the tree anew below <paramref name="owner"/> (with the
        /// current API into <see cref="FilteredTreeViewModel"/>, or with the older one into <see cref="Elements"/>).
        /// </summary>
        public void BuildTree(IBaseElement owner)
        {
            FilteredTreeViewModel.Elements.Clear();
            FilteredTreeViewModel.SelectedTreeElements.Clear();
            Elements.Clear();
            SelectedTreeElements.Clear();
            CreateTree(owner);
            CreateTree(owner as Entities.EntityFoundation.Core.IBaseElement);
        }

        /// <summary>Whether the OK button is enabled.</summary>
        public bool CanConfirm => CanHitOkButton();

        /// <summary>The elements of the selected nodes, in selection order.</summary>
        public override IEnumerable<IBaseElement> GetSelectedElements()
        {
            var elements = new List<IBaseElement>();
            foreach (ITreeElementViewModel node in FilteredTreeViewModel.SelectedTreeElements)
            {
                if (node is ReferrableTreeElementViewModel referrable)
                {
                    elements.Add(referrable.Element);
                }
                else if (node is BaseElementTreeElementViewModel baseElement)
                {
                    elements.Add(baseElement.Element);
                }
            }

            return elements;
        }

        protected virtual void CreateTree(IBaseElement owner)
        {
        }

        /// <summary>By default OK needs a selected node.</summary>
        protected virtual bool CanHitOkButton()
        {
            return FilteredTreeViewModel.SelectedTreeElements.Count > 0 || SelectedTreeElements.Count > 0;
        }

        /// <summary>The elements that lie below <paramref name="owner"/> (all of them when it is null).</summary>
        protected IEnumerable<T> RemoveNonChildElements<T>(IEnumerable<T> elements, IBaseElement owner) where T : IBaseElement
        {
            if (owner == null)
            {
                return elements;
            }

            return elements.Where(element =>
            {
                for (IBaseElement parent = element?.Owner; parent != null; parent = parent.Owner)
                {
                    if (ReferenceEquals(parent, owner))
                    {
                        return true;
                    }
                }

                return false;
            });
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>A selection dialog over the elements of one interface type, shown below their owners.</summary>
    public partial class GenericSelectionViewModel : CustomSelectionViewModel
    {
        /// <summary>What the host does when it shows the dialog for elements of type <typeparamref name="TInterface"/>.</summary>
        public void BuildTree<TInterface>(IBaseElement owner, Predicate<TInterface> elementFilter) where TInterface : class, IBaseElement
        {
            FilteredTreeViewModel.Elements.Clear();
            FilteredTreeViewModel.SelectedTreeElements.Clear();
            CreateTree(owner, elementFilter);
        }

        /// <summary>Shows the elements of type <typeparamref name="TInterface"/> below <paramref name="owner"/> that pass the filter.</summary>
        protected virtual void CreateTree<TInterface>(IBaseElement owner, Predicate<TInterface> elementFilter) where TInterface : class, IBaseElement
        {
            IEnumerable<TInterface> elements = DialogManager?.QueryElements<TInterface>() ?? Enumerable.Empty<TInterface>();
            FilteredTreeViewModel.CreateTreeByOwner(RemoveNonChildElements(elements, owner)
                .Where(element => elementFilter == null || elementFilter(element)).ToList());
        }
    }

    /// <summary>A generic selection dialog that a calling dialog opens.</summary>
    public partial class ComplexSelectionViewModel : GenericSelectionViewModel
    {
    }
}
