/*
 * Supplies the grid collection view model whose OperationWrapper rows show server call points and
 * asynchronous server call result points. CreateWrapper builds each row: for a call point it sets
 * the invocation kind, for a result point it stores the point, and in both cases it subscribes the
 * wrapper to the element's PropertyChanged. NewElement refreshes rows that belong to a newly added
 * element. Remove detaches, drops and disposes a row only after the model element itself has been
 * removed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable
{
	public class OperationGridCollectionViewModel : GridCollectionViewModel<IIdentifiable, OperationWrapper>
	{
        #region Constructors

        public OperationGridCollectionViewModel(IEnumerable<IIdentifiable> enumerable,GridCollectionViewModel<IIdentifiable, OperationWrapper>.AddNewElementDelegate addNewElement, IPropertyViewModel dialogViewModel = null)
            : base(enumerable, addNewElement, dialogViewModel)
		{
		}

        #endregion        

        #region Methods

        /// <summary>
        /// Create a new wrapper for the given element
        /// </summary>
        /// <param name="element">Element to create the wrapper for</param>
        /// <returns>Wrapper instance</returns>
        public override IElementWrapperBase<IIdentifiable> CreateWrapper(IIdentifiable element)
        {
			// The dialog view model is assigned before any element, so it is available once
			// Element is set.
			OperationWrapper wrapper = new OperationWrapper() { DialogViewModel = BaseViewModel };		

			if (element is IServerCallPoint)
			{
				if (element is IAsynchronousServerCallPoint)
				{
					// The wrapper's value and the combo box selection are set together so they
					// agree; a call point of neither subtype leaves both at their defaults.
					wrapper.SelectedInvocation = InvocationEnum.Asynchronous;
					wrapper.Invocation.SelectedItem= InvocationEnum.Asynchronous;
				}
				else if (element is ISynchronousServerCallPoint)
				{
					wrapper.SelectedInvocation = InvocationEnum.Synchronous;
					wrapper.Invocation.SelectedItem = InvocationEnum.Synchronous;
				}
				wrapper.Element = element;
				// Remove undoes this subscription, so each wrapper given an Element here must go
				// through Remove.
				element.PropertyChanged += wrapper.OnPropertyChanged;
			}
			else if (element is IAsynchronousServerCallResultPoint asynchronousServerCallResultPoint)
			{
				// Remove checks this property to pick the result point branch.
				wrapper.AsynchronousServerCallResultPoint= asynchronousServerCallResultPoint;
				wrapper.Element = asynchronousServerCallResultPoint;
				asynchronousServerCallResultPoint.PropertyChanged += wrapper.OnPropertyChanged;				
			}

			// An element of neither kind yields a wrapper with no Element and no subscription.
			return wrapper;
        }

		protected override bool CanDelete(object obj)
		{
			// False when nothing is selected or the selection is not an OperationWrapper.
			if (SelectedElement is OperationWrapper wrapper && wrapper.CanDelete)
				return true;
			else
				return false;
		}

		protected override void NewElement(object obj)
		{
			base.NewElement(obj);

			//update entities that are affected by the new element added
			foreach (OperationWrapper operationWrapper in InnerCollection.Where(operationWrapper =>
				operationWrapper.Element == obj ||
                        operationWrapper.AsynchronousServerCallResultPoint == obj))
			{
				
				// An empty property name signals that every property changed, so all cells bound
				// to the matching rows refresh.
				operationWrapper.OnPropertyChanged("");
                
			}
		}
		public override bool Remove(OperationWrapper item)
		{
			var element = item.Element;
            var asynchronousServerCallResultPoint = item.AsynchronousServerCallResultPoint;
            if (item.Element is IServerCallPoint)
			{
				// If removing the model element fails, the row stays and false is returned.
				if (RemoveElement((element)))
				{
					element.PropertyChanged -= item.OnPropertyChanged;
					bool result = InnerCollection.Remove((item));
					item.Dispose();
					OnPropertyChanged("Count");
					// Count and indexer notifications let bindings over the collection update
					// after the row is gone.
					OnPropertyChanged(Binding.IndexerName);
					return result;
				}
			}
			else if (item.AsynchronousServerCallResultPoint is IIdentifiable)
			{
				if (RemoveElement(item.AsynchronousServerCallResultPoint))
				{
					asynchronousServerCallResultPoint.PropertyChanged -= item.OnPropertyChanged;
					bool result = InnerCollection.Remove((item));
					item.Dispose();
					OnPropertyChanged("Count");
					OnPropertyChanged(Binding.IndexerName);
					return result;
				}
			}
			return false;
		}
		#endregion
	}
}
