/*
 * Declares a grid collection for revision labels that takes the same arguments as
 * GridCollectionViewModel and forwards them unchanged to it.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Code;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using System.Collections.Generic;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Implementation
{
    public class SpecialRevisionLabelGridCollectionViewModel<TBaseElement, TWrapper> : GridCollectionViewModel<TBaseElement, TWrapper>
    where TBaseElement : class
    where TWrapper : IElementWrapperBase<TBaseElement>, new()
    {
        /// <summary>
        /// Adds no members or logic, so it behaves exactly like its base; the engineering object
        /// dialog uses it only for its revision grid.
        /// </summary>
        public SpecialRevisionLabelGridCollectionViewModel(
            IEnumerable<TBaseElement> enumerable,
            RemoveElementDelegate removeElementDelegate,
            MultiRemoveElementDelegate multiRemoveElement,
            AddNewElementDelegate addNewElement,
            IPropertyViewModel dialogViewModel)
            : base(enumerable, removeElementDelegate, multiRemoveElement, addNewElement, dialogViewModel)
        {
        }
    }
}
