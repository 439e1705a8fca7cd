// Stand-in for the host application's dialog view-model bases and grid view models
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase): not part of this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    public abstract partial class BaseGridCollectionViewModel<TBaseElement, TElementWrapper>
    {
        /// <summary>The grid's new button.</summary>
        public ICommand NewElementCommand => NewCommand;

        /// <summary>The grid's delete button.</summary>
        public ICommand DeleteElementCommand => DeleteCommand;

        /// <summary>Selects and focuses the first row; with no rows, nothing is selected.</summary>
        public void FocusAndSelectFirstOrDefault()
        {
            if (Count > 0)
            {
                FocusAndSelectElement(this[0]);
            }
            else
            {
                SelectedElements.Clear();
                SelectedElement = default(TElementWrapper);
            }
        }
    }

    public partial class MultiGridCollectionViewModel<TBaseElement, TElementWrapper>
    {
        /// <summary>Adds an element of the kind named <paramref name="type"/>.</summary>
        public new delegate TBaseElement AddNewElementDelegate(string type);

        /// <summary>A grid whose rows are deleted by deleting their elements; one add delegate per kind of element.</summary>
        public MultiGridCollectionViewModel(IEnumerable<TBaseElement> enumerable, IDictionary<string, AddNewElementDelegate> addNewElementDictionary,
            IPropertyViewModel dialogViewModel)
            : base(enumerable, element => { (element as IBaseElement)?.Delete(); return true; }, null, null, dialogViewModel)
        {
            addNewElements = (addNewElementDictionary ?? new Dictionary<string, AddNewElementDelegate>())
                .ToDictionary(pair => pair.Key, pair => new AddNewElement(pair.Value));
        }
    }

    /// <summary>The rows of a reference list: removing a row removes the reference through the dialog's delegates.</summary>
    public partial class CustomAttributeCollectionViewModel<TBaseElement, TElementWrapper> : BaseGridCollectionViewModel<TBaseElement, TElementWrapper>
        where TBaseElement : class
        where TElementWrapper : IElementWrapperBase<TBaseElement>, new()
    {
        public CustomAttributeCollectionViewModel(IEnumerable<TBaseElement> enumerable, RemoveElementDelegate removeElementDelegate,
            MultiRemoveElementDelegate multiRemoveElement, Action<TBaseElement> addElement, IPropertyViewModel dialogViewModel)
            : base(enumerable, removeElementDelegate, multiRemoveElement, null, dialogViewModel)
        {
        }
    }
}
