using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    /// <summary>
    ///  ViewModel for the Runnable dialog.
    /// </summary>
    public partial class RunnableViewModel : NamedEntityPropertyViewModel<IRunnableEntity, RunnableView>
    {
        #region -- Properties --

        /// <summary>
        /// This is used for synchronizing the <see cref="Arguments"/> of the <see cref="IRunnableEntity"/> with its linked
        /// <see cref="IOperationInvokedEvent">OperationInvokedEvent's</see> <see cref="IPortDefinedArgumentValue">PortDefinedArgumentValues</see> and
        /// <see cref="IRequiredOperationInvokedEventArgument.AssignedData"/>.
        /// <para/>Only used within this class.
        /// </summary>
        /// <returns>
        /// A <see cref="List{T}"/> of <see cref="KeyValuePair{TKey, TValue}"/> with a
        /// <see cref="IAutosarDataType"/> (key) and a <see cref="IARObject"/> ( which is either a
        /// <see cref="IRequiredOperationInvokedEventArgument"/> or a <see cref="IPortDefinedArgumentValue"/>) (value).
        /// <para/>The order in the <see cref="List"/> is the ECU order.
        /// </returns>
        private List<KeyValuePair<IAutosarDataType, IARObject>> GetAndCheckArgumentInformations()
        {
            IOperationInvokedEvent operationInvokedEvent = null;
            var resultingArguments = new List<KeyValuePair<IAutosarDataType, IARObject>>();

            // If the owner is not an ISwcInternalBehavior, no event is searched and the result
            // depends only on whether arguments exist.
            if (Element.Owner is ISwcInternalBehavior swcInternalBehavior)
            {
                //take the first assignable OperationInvokedEvent
                operationInvokedEvent = swcInternalBehavior.Events.Where(x => // get all events in this ISwcInternalBehavior
                    x.StartOnEventRef.Value == Element &&
                    x.StartOnEventRef.AUTOSARReference.Target != null).OfType<IOperationInvokedEvent>().FirstOrDefault();
                
            }

            //if the swc has no event and if the currently selected runnable has arguments, then the runnable is not able to execute, because there is no "import" (the event "import")
            //else check the arguments
            if (operationInvokedEvent == null && arguments.Count > 0)
            {

                // In this case the returned list stays empty. FixArguments then removes every
                // argument of the runnable, and GenerateAllArguments creates none.
                HasNoOperationInvokedEvent = true;
            }
            else
            {
                //get the arguments
                resultingArguments = Element.GetArgumentInformation(operationInvokedEvent).ToList();
                HasNoOperationInvokedEvent = false;
            }

            return resultingArguments;
        }

        /// <summary>
        /// Only used for UpdateTrigger.
        /// <para/>Is true, if there is an arguments count mismatch. If it is true, please show a warning icon on the dialog.
        /// </summary>
        public bool HasArgumentsCountMissmatch
        {
            get
            {
                return hasArgumentsCountMissmatch;
            }

            set
            {
                hasArgumentsCountMissmatch = value;
                // The notification uses the property name as a string, so renaming the property
                // requires changing this string too.
                OnPropertyChanged("HasArgumentsCountMissmatch");
            }
        }        
        
        /// <summary>
        /// <para/>Is true, if there is no operation that invokes an OperationInvokedEvent and the Runnable has arguments.
        /// </summary>
        public bool HasNoOperationInvokedEvent
        {
            get
            {
                return hasNoOperationInvokedEvent;
            }

            set
            {
                hasNoOperationInvokedEvent = value;
                // Bound in the view to flag a runnable that has arguments but no triggering
                // operation.
                OnPropertyChanged("HasNoOperationInvokedEvent");
            }
        }

        #endregion

        #region -- Commands --

        /// <summary>
        /// Gets the new argument command.
        /// </summary>
        /// <value>The new argument command.</value>
        public ICommand NewArgumentCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards, so bindings keep one command object.
                if (newArgumentCommand == null)
                {
                    newArgumentCommand = new RelayCommand(NewArgument);
                }
                return newArgumentCommand;
            }
        }

        /// <summary>
        /// Gets the delete argument command.
        /// </summary>
        /// <value>The delete argument command.</value>
        public ICommand DeleteArgumentCommand
        {
            get
            {
                if (deleteArgumentCommand == null)
                {
                    // Delete is enabled only while at least one argument wrapper is selected.
                    deleteArgumentCommand = new RelayCommand(DeleteArgument, CanDeleteArgument);
                }

                return deleteArgumentCommand;
            }
        }

        /// <summary>
        /// Gets the properties argument command.
        /// </summary>
        /// <value>The properties argument command.</value>
        public ICommand PropertiesArgumentCommand
        {
            get
            {
                if (propertiesArgumentCommand == null)
                {
                    propertiesArgumentCommand = new RelayCommand(PropertiesArgument, CanPropertiesArgument);
                }

                return propertiesArgumentCommand;
            }
        }

        /// <summary>
        /// Gets the generate all arguments command.
        /// </summary>
        /// <value>The generate all arguments command.</value>
        public ICommand GenerateAllArgumentsCommand
        {
            get
            {
                if (generateAllArgumentsCommand == null)
                {
                    generateAllArgumentsCommand = new RelayCommand(GenerateAllArguments);
                }
                return generateAllArgumentsCommand;
            }
        }

        /// <summary>
        /// Gets the fix argumnets of runable command.
        /// </summary>
        /// <value>The fix arguments command.</value>
        public ICommand FixArgumentsCommand
        {
            get
            {
                if (fixArgumentsCommand == null)
                {
                    fixArgumentsCommand = new RelayCommand(FixArguments);
                }
                return fixArgumentsCommand;
            }
        }

        /// <summary>
        /// Gets the delete all arguments command.
        /// </summary>
        /// <value>The delete all arguments command.</value>
        public ICommand DeleteAllArgumentsCommand
        {
            get
            {
                if (deleteAllArgumentsCommand == null)
                {
                    deleteAllArgumentsCommand = new RelayCommand(DeleteAllArguments);
                }
                return deleteAllArgumentsCommand;
            }
        }

        /// <summary>
        /// Gets the argument up command.
        /// </summary>
        /// <value>The argument up command.</value>
        public ICommand ArgumentUpCommand
        {
            get
            {
                if (argumentUpCommand == null)
                {
                    argumentUpCommand = new RelayCommand(ArgumentUp, CanArgumentUp);
                }
                return argumentUpCommand;
            }
        }

        /// <summary>
        /// Gets the argument down command.
        /// </summary>
        /// <value>The argument down command.</value>
        public ICommand ArgumentDownCommand
        {
            get
            {
                if (argumentDownCommand == null)
                {
                    argumentDownCommand = new RelayCommand(ArgumentDown, CanArgumentDown);
                }
                return argumentDownCommand;
            }
        }

        #endregion

        #region -- Handlers --

        private void NewArgument(object obj)
        {
            AddNewArgument();
            // Clearing the cached wrappers and raising the change notification makes the list
            // rebuild from the runnable's current arguments.
            this.arguments = null;
            OnPropertyChanged("Arguments");
        }

        private void DeleteArgument(object obj)
        {
            List<int> index = this.Arguments.SelectedElements.OfType<ArgumentWrapper>().Where(argumentWrapper => argumentWrapper.Element != null).Select(
                argumentWrapper => this.Element.Arguments.IndexOf(argumentWrapper.Element)).ToList();
            index.Sort();
            int selectedIndexAfter = 0;
            if (index.Count > 0)
            {
                // The argument before the lowest deleted index gets the selection afterwards.
                // Example: deleting indexes 2 and 4 selects index 1.
                selectedIndexAfter = index.First() - 1;
            }

            // Deleting from index 0 would give -1, so it is clamped to the first argument.
            selectedIndexAfter = selectedIndexAfter < 0 ? 0 : selectedIndexAfter;

            // Remember the argument to be selected afterwards, to keep the focus on the parent element of the argument, e.g. the runnable
            var elementToBeSlected = Element.Arguments.ElementAt(selectedIndexAfter);

            // The selection is copied first, because deleting elements can change SelectedElements
            // while it is being enumerated.
            foreach (var argumentWrapper in this.Arguments.SelectedElements.OfType<ArgumentWrapper>().ToList())
            {
                if (argumentWrapper.Element != null)
                {
                    argumentWrapper.Element.DeleteForComfortableAccess();
                }
            }
            this.arguments = null;
            OnPropertyChanged("Arguments");

            // Keep the focus on that particular element (=e.g. runnable) after deleting an argument of a runnable. Otherwise the focus causes side effects in this dialog instance. 
            if (elementToBeSlected == null)
            {
                return;
            }

            // The wrappers are rebuilt after the refresh, so the new wrapper is found by comparing
            // model elements, not wrapper instances.
            foreach (var argumentWrapper in Arguments)
            {
                if (argumentWrapper.Element == elementToBeSlected)
                {
                    Arguments.FocusAndSelectElement(argumentWrapper);
                    break;
                }
            }
        }

        private bool CanDeleteArgument(object obj)
        {
            return this.Arguments.SelectedElements.OfType<ArgumentWrapper>().Any();
        }

        private void PropertiesArgument(object obj)
        {
            var argumentWrapper = arguments.SelectedElement as ArgumentWrapper;
            if (argumentWrapper != null)
            {
                // The child dialog may change the argument, so the list is rebuilt afterwards
                // whether or not something was selected.
                DialogManager.ShowDialog(argumentWrapper.Element as IBaseElement, this, null, null);
            }

            this.arguments = null;
            OnPropertyChanged("Arguments");

            // The selection is restored by matching the model element, because the previous
            // wrapper instance no longer belongs to the rebuilt list.
            foreach (var argWrapper in arguments)
            {
                if (argumentWrapper != null && argWrapper.Element == argumentWrapper.Element)
                {
                    arguments.SelectedElement = argWrapper;
                }
            }
        }

        private bool CanPropertiesArgument(object obj)
        {
            // The properties dialog opens for exactly one selected argument.
            return this.Arguments.SelectedElements.OfType<ArgumentWrapper>().Count() == 1;
        }

        private void GenerateAllArguments(object obj)
        {
            // Generation happens only if deleting the existing arguments succeeds. Otherwise the
            // runnable and the list are left untouched.
            if (Element.GetProject().DeleteElementsForComfortableAccess(Element.Arguments))
            {
                var resultingArguments = GetAndCheckArgumentInformations();
                if (resultingArguments != null)
                {
                    // Only port-defined values use up a number; argument prototypes keep their
                    // short name. Example: [prototype "x", port value, port value] gives "x",
                    // "portDefArg_1", "portDefArg_2".
                    int enumValue = 1;
                    foreach (var pairValue in resultingArguments)
                    {
                        var newArgument = AddNewArgument();

                        if (pairValue.Value is IArgumentDataPrototype argDataPrototype)
                        {
                            newArgument.Symbol.TrySet(argDataPrototype.ShortName.Value);

                        }
                        //When the second condition (but not the first) is violated, then we're dealing with a PortDefined argumentValue
                        else if (pairValue.Value is IPortDefinedArgumentValue)
                        {
                            newArgument.Symbol.TrySet("portDefArg_" + enumValue++);
                        }
                    }
                }

                //refresh
                if (arguments != null)
                {
                    // The old wrapper collection is disposed before the reference is dropped and
                    // the list is rebuilt.
                    arguments.Dispose();
                }

                arguments = null;
                OnPropertyChanged("Arguments");
            }
        }

        private void FixArguments(object obj)
        {
            var resultingArguments = GetAndCheckArgumentInformations();

            if (resultingArguments != null)
            {
                // if there are more arguments in the event than in the runnable, the rest needs to be added
                if (arguments.Count < resultingArguments.Count)
                {
                    // Only the missing tail is added, and it is taken from the same positions in
                    // the event's ECU order. Example: 2 runnable arguments and 5 event arguments
                    // adds 3 arguments, built from entries 2, 3 and 4.
                    int remainingRunnableArguments = resultingArguments.Count - arguments.Count;
                    int startIndex = arguments.Count;
                    // Numbering of port-defined names starts at 1 for the added tail, whatever the
                    // existing arguments are called.
                    int enumValue = 1;

                    for (int i = 0; i < remainingRunnableArguments; i++)
                    {
                        var newArgument = AddNewArgument();

                        var param = resultingArguments[startIndex + i].Value;
                   
                            
                        if (param is IArgumentDataPrototype argDataPrototype)
                        {
                            newArgument.Symbol.TrySet(argDataPrototype.ShortName.Value);

                        }
                        //When the second condition (but not the first) is violated, then we're dealing with a PortDefined argumentValue
                        else if (param is IPortDefinedArgumentValue)
                        {
                            newArgument.Symbol.TrySet("portDefArg_" + enumValue++);
                        }

                    }
                }
                // if there are more arguments in the runnable than in the event, the rest needs to be removed
                else if (arguments.Count > resultingArguments.Count)
                {
                    var remainingRunnableArguments = arguments.Count - resultingArguments.Count;
                    // Arguments are removed from the end, so the leading arguments keep their
                    // order and identity. Example: 5 runnable arguments and 3 event arguments
                    // removes the last 2.
                    for (int i = remainingRunnableArguments; i > 0; i--)
                    {
                        Element.Arguments.TryRemove(Element.Arguments.Last());
                    }
                }
            }

            //refresh
            arguments = null;
            OnPropertyChanged("Arguments");
        }

        private void DeleteAllArguments(object obj)
        {
            // Unlike GenerateAllArguments, this clears the list directly instead of going through
            // DeleteElementsForComfortableAccess.
            Element.Arguments.TryClear();

            //refresh
            arguments = null;
            OnPropertyChanged("Arguments");
        }

        private void ArgumentUp(object obj)
        {
            currentSelectedArgumentWrapper = arguments.SelectedElement as ArgumentWrapper;

            // Save the moved element in case its wrapper, which is actually located in ElementWrapperCollection.SelectedElement, gets deleted, too.
            IRunnableEntityArgument movedElement = null;
            if (currentSelectedArgumentWrapper != null)
            {
                movedElement = currentSelectedArgumentWrapper.Element;
            }

            if (currentSelectedArgumentWrapper != null && currentSelectedArgumentWrapper.Element != null)
            {
                // The move happens only when the argument is not already first. The list is
                // refreshed in either case.
                if (Element.Arguments.IndexOf(currentSelectedArgumentWrapper.Element) - 1 >= 0)
                {
                    Element.Arguments.TryMove(currentSelectedArgumentWrapper.Element, Element.Arguments.IndexOf(currentSelectedArgumentWrapper.Element) - 1);
                }

                //Refresh
                arguments = null;
                OnPropertyChanged("Arguments");

                // Go through new collection.
                foreach (var newWrapper in arguments)
                {
                    // If moved element matches the wrapper's element, set focus on this wrapper.
                    if (newWrapper.Element == movedElement)
                    {
                        arguments.FocusAndSelectElement(newWrapper);
                    }
                }
            }
        }

        private bool CanArgumentUp(object o)
        {
            // Moving is allowed for exactly one selected argument.
            if (Arguments.SelectedElements.Count > 1 || Arguments.SelectedElement == null)
            {
                return false;
            }

            var wrapper = Arguments.SelectedElement as IElementWrapperBase<IRunnableEntityArgument>;

            // Moving up is disabled for the first argument.
            if (wrapper != null && wrapper.Element == Element.Arguments.FirstOrDefault())
            {
                return false;
            }
            return true;
        }

        private void ArgumentDown(object obj)
        {
            currentSelectedArgumentWrapper = arguments.SelectedElement as ArgumentWrapper;

            // Save the moved element in case its wrapper, which is actually located in ElementWrapperCollection.SelectedElement, gets deleted, too.
            IRunnableEntityArgument movedElement = null;
            if (currentSelectedArgumentWrapper != null)
            {
                movedElement = currentSelectedArgumentWrapper.Element;
            }

            if (currentSelectedArgumentWrapper != null && currentSelectedArgumentWrapper.Element != null)
            {
                if (Element.Arguments.IndexOf(currentSelectedArgumentWrapper.Element) + 1 <= Element.Arguments.Count)
                {
                    Element.Arguments.TryMove(currentSelectedArgumentWrapper.Element, Element.Arguments.IndexOf(currentSelectedArgumentWrapper.Element) + 1);
                }

                //Refresh
                arguments = null;
                OnPropertyChanged("Arguments");

                // Go through new collection.
                foreach (var newWrapper in arguments)
                {
                    // If moved element matches the wrapper's element, set focus on this wrapper.
                    if (newWrapper.Element == movedElement)
                    {
                        arguments.FocusAndSelectElement(newWrapper);
                    }
                }
            }
        }

        #endregion
    }
}
