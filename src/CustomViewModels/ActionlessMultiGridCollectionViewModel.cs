using System;
using System.Collections.Generic;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomViewModels
{
    /// <summary>
    /// Custom MultiGridCollectionViewModel without actions for the new element and remove element buttons as well
    /// as the list view control
    /// </summary>
    /// <typeparam name="TBaseElement">Element type</typeparam>
    /// <typeparam name="TElementWrapper">Elementwrapper type</typeparam>
    public class ActionlessMultiGridCollectionViewModel<TBaseElement, TElementWrapper> : MultiGridCollectionViewModel<TBaseElement, TElementWrapper>
        where TBaseElement : class
        where TElementWrapper : IElementWrapperBase<TBaseElement>, new()
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ActionlessMultiGridCollectionViewModel{TBaseElement,TElementWrapper}"/> class.
        /// </summary>
        /// <param name="enumerable">Initial <see cref="TElementWrapper"/> values.</param>
        /// <param name="addNewElementDictionary">Dictionary with <see cref="MultiGridCollectionViewModel{TBaseElement,TElementWrapper}.AddNewElement"/> delegate and 
        /// its string representation.</param>
        /// <param name="removeElement">Delegate to remove an element.</param>
        public ActionlessMultiGridCollectionViewModel(IEnumerable<TBaseElement> enumerable, Dictionary<string, AddNewElement> addNewElementDictionary, RemoveElement removeElement)
            : base(enumerable, addNewElementDictionary, removeElement)            
        {
        }

        /// <summary>
        /// Handles the NewCommand.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected override void NewElement(object obj)
        {
            // A string argument names the type to add and takes priority over SelectedNewType. It
            // is passed straight to AddNew, with no prompt in between.
            if (obj != null && obj is string)
            {
                AddNew((string) obj);
                return;
            }

            // With no string argument and no type selected, the command does nothing rather than
            // asking the user to pick a type.
            if (SelectedNewType != null)
            {
                AddNew(SelectedNewType);
            }
        }
    }
}
