// Stand-in for the host application's grid view models (torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase):
// not part of this project. What a grid of the runnable dialog overrides: the row list, removing one row with its element,
// whether the selection can be deleted.
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    public abstract partial class BaseGridCollectionViewModel<TBaseElement, TElementWrapper>
    {
        /// <summary>The rows.</summary>
        protected ObservableCollection<TElementWrapper> InnerCollection => this;

        /// <summary>The dialog the grid belongs to.</summary>
        protected IPropertyViewModel BaseViewModel => DialogViewModel;

        /// <summary>Removes one row and its element (through the dialog's remove delegate); false when the element stays.</summary>
        public new virtual bool Remove(TElementWrapper item)
        {
            if (item == null || !RemoveSourceElement(item.Element))
            {
                return false;
            }

            bool removed = base.Remove(item);
            item.Dispose();
            return removed;
        }

        /// <summary>Whether the selected rows can be deleted.</summary>
        protected virtual bool CanDelete(object obj)
        {
            return SelectedElements.Count > 0;
        }

        /// <summary>Deletes the element of a row through the dialog's remove delegate.</summary>
        internal bool RemoveSourceElement(TBaseElement element)
        {
            return removeElement != null && removeElement(element);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }

    public partial class GridCollectionViewModel<TBaseElement, TElementWrapper>
    {
        /// <summary>Deletes the element of a row through the dialog's remove delegate.</summary>
        protected new bool RemoveElement(TBaseElement element)
        {
            return RemoveSourceElement(element);
        }
    }
}

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    public abstract partial class BaseGridCollectionViewModel<TBaseElement, TElementWrapper>
    {
        /// <summary>Follows a change of a property the rows depend on.</summary>
        public void OnCollectionChanged(object sender, PropertyChangedEventArgs e)
        {
            OnCollectionChanged(sender, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }
    }

    public partial interface INamedEntityPropertyViewModel
    {
        /// <summary>The element the dialog edits.</summary>
        object GetElement();
    }

    public abstract partial class NamedEntityPropertyViewModel<TEntity, TView>
    {
        public object GetElement()
        {
            return Element;
        }
    }
}
