using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
    /// <summary>
    /// This class is the grid collection view model for the parameter dialog.
    /// It is there because of the elementselection combo box that doesa clean up to often.
    /// </summary>
    /// <typeparam name="TBaseElement">The base type of the entity contained in this collection.</typeparam>
    /// <typeparam name="TElementWrapper">The wrapper type used for all entities contained in this collection.</typeparam>
    public class PropertyLessMultiSelectGridCollectionViewModel<TBaseElement, TElementWrapper> : EntityFoundation.ViewModelBase.GridCollectionViewModel<TBaseElement, TElementWrapper> where TBaseElement : class where TElementWrapper : EntityFoundation.Controls.IElementWrapperBase<TBaseElement>, new()
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyLessMultiSelectGridCollectionViewModel{TBaseElement, TWrapper}"/> class.
        /// </summary>
        /// <param name="enumerable">The enumerable.</param>
        /// <param name="removeElementDelegate">The remove element delegate.</param>
        /// <param name="multiRemoveElement">The multi removeElement.</param>
        /// <param name="addNewElement">The add new element delegate.</param>
        /// <param name="dialogViewModel">The dialog view model.</param>
        public PropertyLessMultiSelectGridCollectionViewModel(IEnumerable<TBaseElement> enumerable, EntityFoundation.ViewModelBase.BaseGridCollectionViewModel<TBaseElement, TElementWrapper>.RemoveElementDelegate removeElementDelegate, MultiRemoveElementDelegate multiRemoveElement, AddNewElementDelegate addNewElement, EntityFoundation.ViewModelBase.IPropertyViewModel dialogViewModel)
           : base(enumerable, removeElementDelegate, multiRemoveElement, addNewElement, dialogViewModel)
        {
        }

        /// <summary>
        /// Implements the handling when an properties command is executed of the PropertyLessGridCollectionViewModel
        /// </summary>
        /// <param name="obj">parameter of the command</param>
        [SuppressMessage("Minor Bug", "S1006:Method overrides should not change parameter defaults", Justification = "Must be like this")]
        protected override void PropertiesElement(object obj)
        {
        }
    }
}
