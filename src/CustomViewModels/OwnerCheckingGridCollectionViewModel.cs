/*
 * Grid collection view model for compu scales whose row wrappers each receive a callback that
 * checks the owning element. CreateWrapper chooses one of three concrete wrapper types by testing,
 * in a fixed order, whether TElementWrapper is assignable from text-scale, table-scale or
 * bitfield-text-scale wrappers. The wrapper gets the element and, when the element raises
 * PropertyChanged, subscribes its OnPropertyChanged handler so model edits reach the row. The
 * other collection behaviour comes from the base class through the passed delegates.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomViewModels
{
    public class OwnerCheckingGridCollectionViewModel<TBaseElement, TElementWrapper>
        : GridCollectionViewModel<TBaseElement, TElementWrapper>
        where TBaseElement : class, ICompuScale
        where TElementWrapper : IElementWrapperBase<TBaseElement>, new()
    {
        /// <summary>
        /// Owner check handed to every wrapper built by CreateWrapper; it is supplied by the caller
        /// and stored once.
        /// </summary>
        private readonly Func<ElementCheckResult> checkOwnerElement;

        public OwnerCheckingGridCollectionViewModel(
            IEnumerable<TBaseElement> enumerable,
            RemoveElementDelegate removeElementDelegate,
            MultiRemoveElementDelegate multiRemoveElement,
            AddNewElementDelegate addNewElement,
            Func<ElementCheckResult> checkOwnerElement,
            IPropertyViewModel dialogViewModel = null)
            : base(enumerable, removeElementDelegate, multiRemoveElement, addNewElement, dialogViewModel)
        {
            this.checkOwnerElement = checkOwnerElement;
        }

        public override IElementWrapperBase<TBaseElement> CreateWrapper(TBaseElement element)
        {
            // IsAssignableFrom is true when TElementWrapper is this wrapper type or one of its
            // base types or interfaces, so a shared base or interface as TElementWrapper always
            // lands in this first branch, ahead of the table and bitfield branches.
            if (typeof(TElementWrapper).IsAssignableFrom(typeof(TextScalesElementWrapper))) 
            {
                // Element is set through the object initializer before the event hookup below, so
                // the check on wrapper.Element sees the new element.
                var wrapper = new TextScalesElementWrapper(() => checkOwnerElement()) { Element = element };
                if (wrapper.Element is INotifyPropertyChanged notifyPropertyChanged)
                {
                    notifyPropertyChanged.PropertyChanged += wrapper.OnPropertyChanged;
                }
                // The as cast yields null if the concrete wrapper does not implement
                // IElementWrapperBase for this TBaseElement.
                return wrapper as IElementWrapperBase<TBaseElement>;
            }
            if (typeof(TElementWrapper).IsAssignableFrom(typeof(TableScalesElementWrapper)))
            {
                var wrapper = new TableScalesElementWrapper(() => checkOwnerElement()) { Element = element };
                if (wrapper.Element is INotifyPropertyChanged notifyPropertyChanged)
                {
                    notifyPropertyChanged.PropertyChanged += wrapper.OnPropertyChanged;
                }
                return wrapper as IElementWrapperBase<TBaseElement>;
            }
            if (typeof(TElementWrapper).IsAssignableFrom(typeof(BitfieldTextScalesElementWrapper)))
            {
                var wrapper = new BitfieldTextScalesElementWrapper(() => checkOwnerElement()) { Element = element };
                if (wrapper.Element is INotifyPropertyChanged notifyPropertyChanged)
                {
                    notifyPropertyChanged.PropertyChanged += wrapper.OnPropertyChanged;
                }
                return wrapper as IElementWrapperBase<TBaseElement>;
            }
            // Null is returned when TElementWrapper matches none of the three wrapper types.
            return null;
        }
    }
}
