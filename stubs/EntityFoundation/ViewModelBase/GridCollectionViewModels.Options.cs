// Stand-in for the host application's dialog view-model bases
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase): not part of this project.
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    public abstract partial class PropertyViewModel<TEntity, TView>
    {
        /// <summary>
        /// Follows the changes of the element, or with true stops following them; the dialogs name the flag
        /// <paramref name="remove"/>, <paramref name="attach"/>, <paramref name="create"/> or <paramref name="removeProperty"/> and pass false on opening,
        /// true on closing.
        /// </summary>
        protected void AddEntityPropertyChangedEvent(bool? remove = null, bool? attach = null, bool? create = null, bool? removeProperty = null)
        {
            AddEntityPropertyChangedEvent(remove ?? attach ?? create ?? removeProperty ?? false);
        }
    }

    public abstract partial class BaseGridCollectionViewModel<TBaseElement, TElementWrapper>
    {
        /// <summary>Whether a deletion of several rows is done as one data update of the grid.</summary>
        public bool DoBeginEndDataUpdateForMultiDelete { get; set; } = true;

        /// <summary>Makes the grid sort its rows by the named columns: the host's grid sorts them as it shows them.</summary>
        public void SortBy(params string[] propertyNames)
        {
        }
    }

    public partial class MultiGridCollectionViewModel<TBaseElement, TElementWrapper>
    {
        /// <summary>A grid that removes its elements through the given delegates; one add delegate per kind of element.</summary>
        public MultiGridCollectionViewModel(IEnumerable<TBaseElement> enumerable, RemoveElementDelegate removeElementDelegate,
            MultiRemoveElementDelegate multiRemoveElement, IDictionary<string, AddNewElementDelegate> addNewElementDictionary,
            IPropertyViewModel dialogViewModel)
            : base(enumerable, removeElementDelegate, multiRemoveElement, null, dialogViewModel)
        {
            addNewElements = (addNewElementDictionary ?? new Dictionary<string, AddNewElementDelegate>())
                .ToDictionary(pair => pair.Key, pair => new AddNewElement(pair.Value));
        }
    }
}
