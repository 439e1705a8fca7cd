// Stand-in for the host application's dialog view-model bases and grid view models
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase): not part of this project.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    /// <summary>A dialog's view model as its grids and fields see it.</summary>
    public partial interface IPropertyViewModel : IBaseViewModel
    {
    }

    /// <summary>The view model of a named element's dialog.</summary>
    public partial interface INamedEntityPropertyViewModel : IPropertyViewModel
    {
    }

    public abstract partial class PropertyViewModel<TEntity, TView> : IPropertyViewModel
    {
        /// <summary>Opens the host's dialogs (the host sets it).</summary>
        public DialogManager DialogManager { get; set; } = new DialogManager();

        /// <summary>Called by the host once the dialog is shown.</summary>
        public virtual void DialogOpened()
        {
        }

        /// <summary>Called by the host when the user confirms the dialog.</summary>
        protected virtual void OnOkButtonClicked()
        {
        }

        /// <summary>Shows the message of a failed check at the property, or clears it on success.</summary>
        public void UpdateErrorState(ElementCheckResult result, string propertyName)
        {
            UpdateErrorState(result?.MessageText, propertyName);
        }
    }

    public abstract partial class NamedEntityPropertyViewModel<TEntity, TView> : INamedEntityPropertyViewModel
    {
    }

    /// <summary>
    /// The rows of a grid: one wrapper of type <typeparamref name="TElementWrapper"/> per element of the source; new, delete
    /// and properties go through the delegates the dialog hands in.
    /// </summary>
    public abstract partial class BaseGridCollectionViewModel<TBaseElement, TElementWrapper> : ObservableCollection<TElementWrapper>, IDisposable
        where TBaseElement : class
        where TElementWrapper : IElementWrapperBase<TBaseElement>, new()
    {
        public delegate bool RemoveElementDelegate(TBaseElement element);

        public delegate bool MultiRemoveElementDelegate(IEnumerable<TBaseElement> elements);

        public delegate TBaseElement AddNewElementDelegate();

        private readonly RemoveElementDelegate removeElement;
        private readonly MultiRemoveElementDelegate multiRemoveElement;
        private readonly AddNewElementDelegate addNewElement;
        private RelayCommand newCommand;
        private RelayCommand deleteCommand;
        private int dataUpdates;

        internal BaseGridCollectionViewModel(IEnumerable<TBaseElement> enumerable, RemoveElementDelegate removeElementDelegate,
            MultiRemoveElementDelegate multiRemoveElement, AddNewElementDelegate addNewElement, IPropertyViewModel dialogViewModel)
        {
            Source = enumerable;
            removeElement = removeElementDelegate;
            this.multiRemoveElement = multiRemoveElement;
            this.addNewElement = addNewElement;
            DialogViewModel = dialogViewModel;
            Refresh();
        }

        /// <summary>The elements the rows show.</summary>
        private IEnumerable<TBaseElement> Source { get; set; }

        private IPropertyViewModel DialogViewModel { get; set; }

        /// <summary>The selected rows.</summary>
        public ObservableCollection<TElementWrapper> SelectedElements { get; } = new ObservableCollection<TElementWrapper>();

        /// <summary>The focused row.</summary>
        public TElementWrapper SelectedElement { get; set; }

        /// <summary>Rebuild the rows after each deletion, even when the source does not report it.</summary>
        public bool ForceRefreshAfterDeletion { get; set; }

        public ICommand NewCommand => newCommand ?? (newCommand = new RelayCommand(NewElement, obj => addNewElement != null));

        public ICommand DeleteCommand => deleteCommand ?? (deleteCommand = new RelayCommand(DeleteElement, CanDelete));

        /// <summary>Makes the row of one element.</summary>
        public virtual IElementWrapperBase<TBaseElement> CreateWrapper(TBaseElement element)
        {
            return new TElementWrapper { Element = element, DialogViewModel = DialogViewModel };
        }

        /// <summary>Rebuilds the rows from the source.</summary>
        public void Refresh()
        {
            foreach (TElementWrapper wrapper in this.ToList())
            {
                wrapper.Dispose();
            }

            SelectedElements.Clear();
            SelectedElement = default(TElementWrapper);
            Clear();
            foreach (TBaseElement element in Source?.ToList() ?? new List<TBaseElement>())
            {
                Add((TElementWrapper)CreateWrapper(element));
            }
        }

        /// <summary>Follows a change of the source collection.</summary>
        public void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (dataUpdates == 0)
            {
                Refresh();
            }
        }

        public void BeginDataUpdate()
        {
            dataUpdates++;
        }

        /// <summary>Ends a batch of changes; when the last batch ends, the rows are rebuilt from the source.</summary>
        public void EndDataUpdate()
        {
            if (dataUpdates > 0 && --dataUpdates == 0)
            {
                Refresh();
            }
        }

        /// <summary>Selects exactly this row and focuses it.</summary>
        public void FocusAndSelectElement(TElementWrapper wrapper)
        {
            SelectedElements.Clear();
            SelectedElements.Add(wrapper);
            SelectedElement = wrapper;
        }

        /// <summary>Adds the row of the element the dialog's add delegate made; null or an empty text means nothing was added.</summary>
        protected virtual void NewElement(object obj)
        {
            TBaseElement element = addNewElement?.Invoke();
            if (element != null && !(element is string text && text.Length == 0) && !this.Any(wrapper => ReferenceEquals(wrapper.Element, element)))
            {
                Add((TElementWrapper)CreateWrapper(element));
            }
        }

        private void DeleteElement(object obj)
        {
            List<TBaseElement> elements = SelectedElements.Select(wrapper => wrapper.Element).ToList();
            if (elements.Count > 1 && multiRemoveElement != null)
            {
                multiRemoveElement(elements);
            }
            else if (removeElement != null)
            {
                elements.ForEach(element => removeElement(element));
            }

            if (ForceRefreshAfterDeletion)
            {
                Refresh();
            }
        }

        /// <summary>Opens the dialog of the focused row's element: the host's; the stand-in shows nothing.</summary>
        protected virtual void PropertiesElement(object obj)
        {
        }

        public virtual void Dispose()
        {
            foreach (TElementWrapper wrapper in this.ToList())
            {
                wrapper.Dispose();
            }

            SelectedElements.Clear();
            Clear();
            newCommand?.Dispose();
            deleteCommand?.Dispose();
            DialogViewModel = null;
        }
    }

    public partial class GridCollectionViewModel<TBaseElement, TElementWrapper> : BaseGridCollectionViewModel<TBaseElement, TElementWrapper>
        where TBaseElement : class
        where TElementWrapper : IElementWrapperBase<TBaseElement>, new()
    {
        public GridCollectionViewModel(IEnumerable<TBaseElement> enumerable, RemoveElementDelegate removeElementDelegate,
            MultiRemoveElementDelegate multiRemoveElement, AddNewElementDelegate addNewElement, IPropertyViewModel dialogViewModel = null)
            : base(enumerable, removeElementDelegate, multiRemoveElement, addNewElement, dialogViewModel)
        {
        }

        /// <summary>A grid whose rows are deleted by deleting their elements.</summary>
        public GridCollectionViewModel(IEnumerable<TBaseElement> enumerable, AddNewElementDelegate addNewElement, IPropertyViewModel dialogViewModel = null)
            : base(enumerable, element => { (element as IBaseElement)?.Delete(); return true; }, null, addNewElement, dialogViewModel)
        {
        }
    }
}
