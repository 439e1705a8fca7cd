using System;
using System.Collections.Generic;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomViewModels
{
    /// <summary>
    /// Custom GridCollectionViewModel without actions for the new element and remove element buttons as well
    /// as the list view control
    /// </summary>
    /// <typeparam name="TBaseElement">Element type</typeparam>
    /// <typeparam name="TElementWrapper">Elementwrapper type</typeparam>
    public class ActionlessGridCollectionViewModel<TBaseElement, TElementWrapper> : GridCollectionViewModel<TBaseElement, TElementWrapper>
        where TBaseElement : class
        where TElementWrapper : IElementWrapperBase<TBaseElement>, new()
        
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ActionlessGridCollectionViewModel{TBaseElement,TElementWrapper}"/> class.
        /// </summary>
        /// <param name="enumerable">Initial <see cref="TElementWrapper"/> values.</param>
        /// <param name="addNewElement">Delegate to add a new element.</param>
        /// <param name="removeElement">Delegate to remove an element.</param>
        public ActionlessGridCollectionViewModel(IEnumerable<TBaseElement> enumerable, AddNewElement addNewElement, RemoveElement removeElement)
            : base(enumerable, addNewElement, removeElement)
        {
        }

        /// <summary>
        /// Handles the NewCommand.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected override void NewElement(object obj)
        {
            // The command parameter is ignored. Every invocation adds one element through the
            // single delegate given to the constructor, without any type choice or prompt.
            AddNew();
        }
    }
}
