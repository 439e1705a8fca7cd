/*
 * Backs the property dialog for an internal behavior element, whose owner may be an NvBlock
 * component. Each tab is a grid view model that is created the first time its property is read.
 * Most grids wrap one model collection and follow it through its CollectionChanged event.
 * Parameters and inter-runnable variables are different: each merges two model lists into a local
 * ObservableCollection that handlers keep in step, and add or remove calls pass the affected row
 * through shared fields. BeforeOpeningDialog must run before BeforeClosingDialog, which unhooks
 * and disposes every grid that was built; OnSelectedTabChange refreshes only the grid of the tab
 * being shown.
 */
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.PortAPIOptionSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.Components;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.IB.SystemConditions;
using System.Collections.Specialized;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
    /// <summary>
    /// Property dialog view model for an ISwcInternalBehavior. The attributes tie it to that entity
    /// type and to a license kind. All grids read the element through the inherited Element
    /// property.
    /// </summary>
    [EntityType(typeof(ISwcInternalBehavior))]
    [License(LicenseType.SystemDesk)]
    internal class InternalBehaviorViewModel : NamedEntityPropertyViewModel<ISwcInternalBehavior, InternalBehaviorView>
    {
        /// <summary>
        /// True only when the behavior's owner is an INvBlockSwComponentType. CreateRteEventTypes
        /// reads the negated form to decide which event kinds can be added.
        /// </summary>
        public bool IsNvBlockSwc => Element.Owner is INvBlockSwComponentType;
        public bool IsNotNvBlockSwc => !IsNvBlockSwc;

        /// <summary>
        /// Nullable so it can bind to a checkbox. The getter gives false while Element is null and
        /// otherwise gives the model flag's Value.
        /// </summary>
        public bool? SupportsMultipleInstantiations
        {
            get
            {
                return (Element != null) ? Element.SupportsMultipleInstantiation.Value : false;
            }
            set
            {
                // The result of TrySet is not checked. PropertyChanged is raised either way, so
                // the binding reads the getter again and shows whatever value the model actually
                // kept.
                Element.SupportsMultipleInstantiation.TrySet(value);
                OnPropertyChanged("SupportsMultipleInstantiations");
            }
        }

        /// <summary>
        /// The three command fields are built lazily by their properties and disposed with the
        /// null-conditional operator in BeforeClosingDialog, so a command that was never read costs
        /// nothing.
        /// </summary>
        private RelayCommand propertiesParameterCommand;

        private RelayCommand propertiesInterrunnableVariableCommand;

        private RelayCommand propertiesSharedAxisMappingCommand;

        /// <summary>
        /// The grid is built on first read of RteEvents and is set back to null when the dialog
        /// closes.
        /// </summary>
        private MultiGridCollectionViewModel<IRTEEvent, RteEventWrapper> rteEvents;

        public MultiGridCollectionViewModel<IRTEEvent, RteEventWrapper> RteEvents
        {
            get
            {
                if (rteEvents == null)
                {
                    // CreateRteEventTypes runs only here, so the add menu reflects IsNvBlockSwc as
                    // it stood at first access. It is not rebuilt if the owner changes while the
                    // grid exists.
                    rteEvents = new MultiGridCollectionViewModel<IRTEEvent, RteEventWrapper>(Element.Events, CreateRteEventTypes(), this);
                    // Model changes to Events reach the grid through this handler.
                    // BeforeClosingDialog removes it before it disposes the grid.
                    Element.Events.CollectionChanged += rteEvents.OnCollectionChanged;
                }

                return rteEvents;
            }
        }

        /// <summary>
        /// Unlike the memory grids, this grid gets its own single-delete and multi-delete
        /// delegates, so that deleting also refreshes grids that depend on runnables.
        /// </summary>
        private GridCollectionViewModel<IRunnableEntity, RunnableWrap> runnables;

        public GridCollectionViewModel<IRunnableEntity, RunnableWrap> Runnables
        {
            get
            {
                if (runnables == null)
                {
                    runnables = new GridCollectionViewModel<IRunnableEntity, RunnableWrap>(Element.Runnables, DeleteRunnable, DeleteRunnables,
                     () =>
                     {
                        // The grid receives null when TryAddNew doesn't report true, which means
                        // no row was added.
                        if (Element.Runnables.TryAddNew(out IRunnableEntity element, true) == true)
                        {
                            return element;
                        }

                         return null;
                     }, this);
                    Element.Runnables.CollectionChanged += runnables.OnCollectionChanged;
                }

                return runnables;
            }
        }

        /// <summary>
        /// Deletes one runnable through DeleteForComfortableAccess and passes on its bool result.
        /// Reading ExclusiveAreas and RteEvents here creates those grids if they were not built
        /// yet.
        /// </summary>
        private bool DeleteRunnable(IRunnableEntity runnable)
        {
            bool result = runnable.DeleteForComfortableAccess();

            // external trigger and internal trigger occurred event may have been removed
            ExclusiveAreas.Refresh();
            RteEvents.Refresh();

            return result;
        }

        /// <summary>
        /// Uses the non-short-circuit &amp; so every runnable is attempted even after one fails.
        /// For results true, false, true the fold gives true&amp;true=true, then false, then
        /// false&amp;true=false; the third runnable is still deleted, and the call reports false.
        /// </summary>
        private bool DeleteRunnables(IEnumerable<IRunnableEntity> runnableEntities)
        {
            return runnableEntities.Aggregate<IRunnableEntity, bool>(true, (current, runnable) => current & this.DeleteRunnable(runnable));
        }

        /// <summary>
        /// The per-instance memory, static memory, constant memory, included data type set and
        /// exclusive area grids all follow one pattern: a lazy grid over a model collection, an add
        /// delegate, and a subscription to that collection.
        /// </summary>
        private GridCollectionViewModel<IVariableDataPrototype, PerInstanceMemoryWrap> perInstanceMemories;

        public GridCollectionViewModel<IVariableDataPrototype, PerInstanceMemoryWrap> PerInstanceMemories
        {
            get
            {
                if (perInstanceMemories == null)
                {
                    // The add delegate returns the new prototype, or null when TryAddNew doesn't
                    // return true.
                    perInstanceMemories = new GridCollectionViewModel<IVariableDataPrototype, PerInstanceMemoryWrap>(Element.ArTypedPerInstanceMemorys,
                       () => { return Element.ArTypedPerInstanceMemorys.TryAddNew(out IVariableDataPrototype element, true) == true ? element : null; },
                        this);
                    Element.ArTypedPerInstanceMemorys.CollectionChanged += perInstanceMemories.OnCollectionChanged;
                }

                return perInstanceMemories;
            }
        }

        private GridCollectionViewModel<IVariableDataPrototype, StaticMemoriesWrap> staticMemories;

        public GridCollectionViewModel<IVariableDataPrototype, StaticMemoriesWrap> StaticMemories
        {
            get
            {
                if (staticMemories == null)
                {
                    // Same add-or-null rule as the per-instance memory grid, applied to
                    // StaticMemorys.
                    staticMemories = new GridCollectionViewModel<IVariableDataPrototype, StaticMemoriesWrap>(Element.StaticMemorys,
                      () => { return Element.StaticMemorys.TryAddNew(out IVariableDataPrototype element, true) == true ? element : null; },
                       this);
                    Element.StaticMemorys.CollectionChanged += staticMemories.OnCollectionChanged;
                }

                return staticMemories;
            }
        }

        private GridCollectionViewModel<IParameterDataPrototype, ConstantMemoriesWrap> constantMemories;

        public GridCollectionViewModel<IParameterDataPrototype, ConstantMemoriesWrap> ConstantMemories
        {
            get
            {
                if (constantMemories == null)
                {
                    // Same add-or-null rule, applied to ConstantMemorys, which holds parameter
                    // prototypes rather than variable prototypes.
                    constantMemories = new GridCollectionViewModel<IParameterDataPrototype, ConstantMemoriesWrap>(Element.ConstantMemorys,
                      () => { return Element.ConstantMemorys.TryAddNew(out IParameterDataPrototype element, true) == true ? element : null; },
                       this);
                    Element.ConstantMemorys.CollectionChanged += constantMemories.OnCollectionChanged;
                }

                return constantMemories;
            }
        }

        private GridCollectionViewModel<IIncludedDataTypeSet, IncludedDataTypeSetWrap> includedDataTypeSets;

        public GridCollectionViewModel<IIncludedDataTypeSet, IncludedDataTypeSetWrap> IncludedDataTypeSets
        {
            get
            {
                if (includedDataTypeSets == null)
                {
                    // Same add-or-null rule, applied to IncludedDataTypeSets.
                    includedDataTypeSets = new GridCollectionViewModel<IIncludedDataTypeSet, IncludedDataTypeSetWrap>(Element.IncludedDataTypeSets,
                      () => { return Element.IncludedDataTypeSets.TryAddNew(out IIncludedDataTypeSet element, true) == true ? element : null; },
                       this);
                    Element.IncludedDataTypeSets.CollectionChanged += includedDataTypeSets.OnCollectionChanged;
                }

                return includedDataTypeSets;
            }
        }

        private GridCollectionViewModel<IPortAPIOption, PortApiOptionWrapper> portApiOptions;

        public GridCollectionViewModel<IPortAPIOption, PortApiOptionWrapper> PortApiOptions
        {
            get
            {
                if (portApiOptions == null)
                {
                    // Adding is not a plain AddNew. AddPortApiOption opens a selection dialog and
                    // may add and delete several options in one step. ForceRefreshAfterDeletion is
                    // turned on for this grid only.
                    portApiOptions = new GridCollectionViewModel<IPortAPIOption, PortApiOptionWrapper>(Element.PortApiOptions, AddPortApiOption, this)
                    {
                        ForceRefreshAfterDeletion = true
                    };
                    Element.PortApiOptions.CollectionChanged += portApiOptions.OnCollectionChanged;
                }

                return portApiOptions;
            }
        }

        private GridCollectionViewModel<IExclusiveArea, ExclusiveAreaWrap> exclusiveAreas;

        public GridCollectionViewModel<IExclusiveArea, ExclusiveAreaWrap> ExclusiveAreas
        {
            get
            {
                if (exclusiveAreas == null)
                {
                    // Same add-or-null rule, applied to ExclusiveAreas. DeleteRunnable also
                    // refreshes this grid.
                    exclusiveAreas = new GridCollectionViewModel<IExclusiveArea, ExclusiveAreaWrap>(Element.ExclusiveAreas,
                      () => { return Element.ExclusiveAreas.TryAddNew(out IExclusiveArea element, true) == true ? element : null; },
                       this);
                    Element.ExclusiveAreas.CollectionChanged += exclusiveAreas.OnCollectionChanged;
                }

                return exclusiveAreas;
            }
        }

        private MultiGridCollectionViewModel<ISwcServiceDependency, ServiceNeedWrap> serviceNeeds;

        /// <summary>
        /// Maps each service-need label to a delegate that creates a dependency of that kind.
        /// CreateAddableServiceNeedTypes fills it.
        /// </summary>
        private Dictionary<string, MultiGridCollectionViewModel<ISwcServiceDependency, ServiceNeedWrap>.AddNewElementDelegate> addNewElementsDictionary;

        public MultiGridCollectionViewModel<ISwcServiceDependency, ServiceNeedWrap> ServiceNeeds
        {
            get
            {
                if (serviceNeeds == null)
                {
                    // The dictionary must exist before the grid constructor receives it, so it is
                    // built first.
                    this.CreateAddableServiceNeedTypes();
                    serviceNeeds = new MultiGridCollectionViewModel<ISwcServiceDependency, ServiceNeedWrap>(
                       Element.ServiceDependencys,
                       addNewElementsDictionary,
                       this);
                    Element.ServiceDependencys.CollectionChanged += serviceNeeds.OnCollectionChanged;
                }

                return serviceNeeds;
            }
        }

        public ICommand PropertiesParameterCommand
        {
            get
            {
                if (propertiesParameterCommand == null)
                {
                    // The command can run only while CanShowPropertiesParameter allows it, meaning
                    // one row is selected and it has a parameter.
                    propertiesParameterCommand = new RelayCommand(ShowPropertiesParameter, CanShowPropertiesParameter);
                }

                return propertiesParameterCommand;
            }
        }

        /// <summary>
        /// Set by the view's selection binding. ShowPropertiesParameter reads it when the command
        /// runs.
        /// </summary>
        private ParameterWrapper selectedParameter;

        public ParameterWrapper SelectedParameter
        {
            get
            {
                return selectedParameter;
            }
            set
            {
                selectedParameter = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Opens the parameter's own property dialog. Only on an OK result (true) does it refresh
        /// the grid; a null or false result changes nothing here.
        /// </summary>
        private void ShowPropertiesParameter(object obj)
        {
            if (null == SelectedParameter)
            {
                return;
            }

            bool? result = this.DialogManager.ShowDialog(SelectedParameter.Element.Parameter, this);
            if (result == true)
            {
                // notify parameter list
                Parameters.Refresh();

                // notify parameter element list
                int index = this.ParameterElements.IndexOf(SelectedParameter.Element);
                if (index >= 0)
                {
                    // Writing the same element back into its slot raises a Replace event on the
                    // ObservableCollection. The grid's OnCollectionChanged handler then sees that
                    // the row changed.
                    this.ParameterElements[index] = SelectedParameter.Element;
                }
            }
        }

        /// <summary>
        /// Requires the full chain wrapper, element and parameter to be non-null, and at most one
        /// row selected. With two rows selected the command is disabled even if SelectedParameter
        /// is set.
        /// </summary>
        private bool CanShowPropertiesParameter(object obj)
        {
            return (null != selectedParameter && null != selectedParameter.Element && null != selectedParameter.Element.Parameter)
                && Parameters.SelectedElements.Count <= 1;
        }

        private ObservableCollection<ParameterElement> parameterElements;

        /// <summary>
        /// Merged view of per-instance and shared parameters. It exists only in this dialog, is
        /// filled with the grid and kept in step by ParametersOnCollectionChanged.
        /// </summary>
        private ObservableCollection<ParameterElement> ParameterElements
        {
            // Created on demand. BeforeClosingDialog sets the field to null, so the next read
            // returns a new, empty collection.
            get
            {
                if (this.parameterElements == null)
                {
                    this.parameterElements = new ObservableCollection<ParameterElement>();
                }

                return this.parameterElements;
            }

            set
            {
                this.parameterElements = value;
            }
        }

        private MultiGridCollectionViewModel<ParameterElement, ParameterWrapper> parameters;

        public MultiGridCollectionViewModel<ParameterElement, ParameterWrapper> Parameters
        {
            get
            {
                if (parameters == null)
                {
                    // Two add entries map to AddParameter with a fixed kind. The type string
                    // passed to each lambda is ignored.
                    var addNewElements = new Dictionary<string, MultiGridCollectionViewModel<ParameterElement, ParameterWrapper>.AddNewElementDelegate>();
                    addNewElements.Add("Instance", (type) => { return this.AddParameter(ParameterElement.TypeKind.Instance); });
                    addNewElements.Add("Shared", (type) => { return this.AddParameter(ParameterElement.TypeKind.Shared); });
                    // The merged list is filled before the grid is constructed, so the grid starts
                    // with every existing instance and shared parameter.
                    this.InitParameterList();
                    parameters = new MultiGridCollectionViewModel<ParameterElement, ParameterWrapper>(
                          ParameterElements,
                          this.RemoveParameter,
                          this.RemoveParameters,
                          addNewElements,
                          this);
                    // The grid follows the merged list, while the two handlers below follow the
                    // model lists and update the merged list. Together they form a chain from the
                    // model to the grid.
                    ParameterElements.CollectionChanged += parameters.OnCollectionChanged;
                    // Updates for Add & Remove of PerInstanceParameter & SharedParameter
                    Element.PerInstanceParameters.CollectionChanged += this.PerInstanceParametersOnCollectionChanged;
                    Element.SharedParameters.CollectionChanged += this.SharedParametersOnCollectionChanged;
                    // Rows are ordered by TypeName first and then ShortName, so instance and
                    // shared parameters appear in groups.
                    parameters.SortBy(@"TypeName", @"ShortName");
                    // The field is already assigned at this point, so reading Parameters returns
                    // it and does not build a second grid.
                    Parameters.Refresh();
                }

                return parameters;
            }
        }

        /// <summary>
        /// Tags changes from PerInstanceParameters as Instance. The shared handler below does the
        /// same with Shared, so each merged row records which list it came from.
        /// </summary>
        private void PerInstanceParametersOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            ParametersOnCollectionChanged(notifyCollectionChangedEventArgs, ParameterElement.TypeKind.Instance);
        }

        private void SharedParametersOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            ParametersOnCollectionChanged(notifyCollectionChangedEventArgs, ParameterElement.TypeKind.Shared);
        }

        /// <summary>
        /// Mirrors one model change into ParameterElements. Only the first parameter of NewItems or
        /// OldItems is handled. Replace and Move actions change nothing, and Reset rebuilds the
        /// whole merged list.
        /// </summary>
        private void ParametersOnCollectionChanged(NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs, ParameterElement.TypeKind typeKind)
        {
            IParameterDataPrototype parameter = null;

            switch (notifyCollectionChangedEventArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Cleared first, so an Add event that holds no parameter leaves AddParameter
                    // returning null.
                    addedParameterElement = null;
                    parameter = notifyCollectionChangedEventArgs.NewItems.OfType<IParameterDataPrototype>().FirstOrDefault();
                    if (parameter != null)
                    {
                        // Stored so that AddParameter, which triggered this Add event, can return
                        // the row it produced.
                        addedParameterElement = new ParameterElement(parameter, typeKind);
                        this.ParameterElements.Add(addedParameterElement);
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    parameter = notifyCollectionChangedEventArgs.OldItems.OfType<IParameterDataPrototype>().FirstOrDefault();

                    // If RemoveParameter already recorded the row, that row is removed. Otherwise,
                    // for a deletion made elsewhere, the row is looked up by reference to its
                    // parameter.
                    if (null == this.removedParameterElement && parameter != null)
                    {
                        this.removedParameterElement = this.ParameterElements.FirstOrDefault((t) => t.Parameter == parameter);
                    }

                    if (removedParameterElement != null)
                    {
                        this.ParameterElements.Remove(this.removedParameterElement);
                        // Reset after use, so a later unrelated removal does its own lookup and
                        // does not reuse a stale row.
                        removedParameterElement = null;
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    this.InitParameterList();
                    break;
            }
        }

        /// <summary>
        /// Hand-off fields between the add or remove calls and the change handler. AddParameter
        /// returns what the handler wrote, so its result is non-null only when the model raises Add
        /// before AddNew returns.
        /// </summary>
        private ParameterElement addedParameterElement;
        private ParameterElement removedParameterElement;

        /// <summary>
        /// Adds to the model list that matches kind and lets ParametersOnCollectionChanged create
        /// the merged row. Returns that row, or null if no Add event arrived.
        /// </summary>
        private ParameterElement AddParameter(ParameterElement.TypeKind kind)
        {
            switch (kind)
            {
                case ParameterElement.TypeKind.Instance:
                    Element.PerInstanceParameters.AddNew(true);
                    break;
                case ParameterElement.TypeKind.Shared:
                    Element.SharedParameters.AddNew(true);
                    break;
            }

            return addedParameterElement;
        }

        /// <summary>
        /// Checks the instance list first, then the shared list. It records the row for the Remove
        /// handler and then deletes the parameter. It returns false without deleting when the
        /// parameter is in neither list.
        /// </summary>
        private bool RemoveParameter(ParameterElement item)
        {
            this.removedParameterElement = null;

            if (Element.PerInstanceParameters.Contains(item.Parameter))
            {
                this.removedParameterElement = item;
                return item.Parameter.DeleteForComfortableAccess();
            }

            if (Element.SharedParameters.Contains(item.Parameter))
            {
                this.removedParameterElement = item;
                return item.Parameter.DeleteForComfortableAccess();
            }

            return false;
        }

        /// <summary>
        /// Gathers every selected parameter found in either model list and deletes them in one
        /// project-level call. Rows whose parameter is in neither list are skipped.
        /// </summary>
        private bool RemoveParameters(IEnumerable<ParameterElement> items)
        {
            var parameters = new List<IParameterDataPrototype>();
            foreach (var item in items)
            {
                // Kept null, so the Remove handler finds each row by matching its parameter for
                // every deleted item.
                this.removedParameterElement = null;

                if (Element.PerInstanceParameters.Contains(item.Parameter))
                {
                    parameters.Add(item.Parameter);
                }
                else if (Element.SharedParameters.Contains(item.Parameter))
                {
                    parameters.Add(item.Parameter);
                }
            }

            return Element.GetProject().DeleteElementsForComfortableAccess(parameters);
        }

        /// <summary>
        /// Rebuilds the merged list with instance parameters first, then shared ones. ToList takes
        /// a snapshot of each model list before it is walked.
        /// </summary>
        private void InitParameterList()
        {
            this.ParameterElements.Clear();

            // add elements from Instance Parameter List
            foreach (var parameter in Element.PerInstanceParameters.ToList<IParameterDataPrototype>())
            {
                this.ParameterElements.Add(new ParameterElement(parameter, ParameterElement.TypeKind.Instance));
            }

            // add elements from Shared Parameter List
            foreach (var parameter in Element.SharedParameters.ToList<IParameterDataPrototype>())
            {
                this.ParameterElements.Add(new ParameterElement(parameter, ParameterElement.TypeKind.Shared));
            }
        }

        #region shared axis mappings

        /// <summary>
        /// A local copy of the model's shared axis mappings. The grid is bound to this copy and not
        /// to the model collection, so no CollectionChanged subscription exists.
        /// OnSelectedTabChange copies the list again.
        /// </summary>
        private List<ISharedAxisMapping> sharedAxisMappingsList;

        private List<ISharedAxisMapping> SharedAxisMappingsList => sharedAxisMappingsList ??
                  (sharedAxisMappingsList = new List<ISharedAxisMapping>(Element.SharedAxisMappings));

        private GridCollectionViewModel<ISharedAxisMapping, SharedAxisMappingWrapper> sharedAxisMappings;

        /// <summary>
        /// Deleting a row here clears the mapping's content and does not remove the row. Both
        /// delete delegates return false, and the add delegate returns null, so the grid never
        /// gains a row.
        /// </summary>
        public GridCollectionViewModel<ISharedAxisMapping, SharedAxisMappingWrapper> SharedAxisMappings => sharedAxisMappings ??
                  (sharedAxisMappings = new GridCollectionViewModel<ISharedAxisMapping, SharedAxisMappingWrapper>(SharedAxisMappingsList,
                      clearSingle =>
                      {
                          clearSingle.Clear();
                          // The row stays in place after Clear, so its wrappers are told to
                          // re-read their values.
                          UpdateSharedAxisMappingWrappersAfterChange();
                          return false;
                      },
                      clearMulti =>
                      {
                          foreach (var mapping in clearMulti)
                          {
                              mapping.Clear();
                          }

                          UpdateSharedAxisMappingWrappersAfterChange();
                          return false;
                      },
                      () => { return null; },
                      this));

        /// <summary>
        /// Walks every wrapper in the grid. With an empty property name, PropertyChanged tells WPF
        /// bindings that all properties of that wrapper changed.
        /// </summary>
        private void UpdateSharedAxisMappingWrappersAfterChange()
        {
            foreach (SharedAxisMappingWrapper wrapper in SharedAxisMappings)
            {
                wrapper.OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// The execute delegate does nothing and CanExecute always returns false, so any control
        /// bound to this command stays disabled.
        /// </summary>
        public ICommand PropertiesSharedAxisMappingCommand => propertiesSharedAxisMappingCommand ??
                  (propertiesSharedAxisMappingCommand = new RelayCommand(_ => { }, _ => false));

        #endregion shared axis mappings

        #region interrunnable variables

        public ICommand PropertiesInterrunnableVariableCommand
        {
            get
            {
                if (propertiesInterrunnableVariableCommand == null)
                {
                    // Enabled only through CanShowPropertiesInterrunnableVariable, meaning one row
                    // is selected and it has a variable.
                    propertiesInterrunnableVariableCommand = new RelayCommand(ShowPropertiesInterrunnableVariable, CanShowPropertiesInterrunnableVariable);
                }

                return propertiesInterrunnableVariableCommand;
            }
        }

        private InterrunnableVariableWrapper selectedInterrunnableVariable;

        public InterrunnableVariableWrapper SelectedInterrunnableVariable
        {
            get
            {
                return selectedInterrunnableVariable;
            }
            set
            {
                selectedInterrunnableVariable = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same flow as ShowPropertiesParameter: it opens the variable's dialog and, on OK,
        /// refreshes the grid and re-raises the row.
        /// </summary>
        private void ShowPropertiesInterrunnableVariable(object obj)
        {
            if (null == SelectedInterrunnableVariable)
            {
                return;
            }

            bool? result = this.DialogManager.ShowDialog(SelectedInterrunnableVariable.Element.InterrunnableVariable, this);
            if (result == true)
            {
                // notify interrunnable variable list
                InterrunnableVariables.Refresh();

                // notify interrunnable variable element list
                int index = this.InterrunnableVariableElements.IndexOf(SelectedInterrunnableVariable.Element);
                if (index >= 0)
                {
                    // Writing the same element back into its index raises a Replace event, so the
                    // grid sees that the row changed.
                    this.InterrunnableVariableElements[index] = selectedInterrunnableVariable.Element;
                }
            }
        }

        private bool CanShowPropertiesInterrunnableVariable(object obj)
        {
            // Uses the null-conditional operator on Element, then requires at most one selected
            // row in the grid.
            return (null != selectedInterrunnableVariable && null != selectedInterrunnableVariable.Element?.InterrunnableVariable)
                && InterrunnableVariables.SelectedElements.Count <= 1;
        }

        private ObservableCollection<InterrunnableVariableElement> interrunnableVariableElements;

        /// <summary>
        /// Merged view of explicit and implicit inter-runnable variables. It works like
        /// ParameterElements: it is created on demand and set back to null when the dialog closes.
        /// </summary>
        private ObservableCollection<InterrunnableVariableElement> InterrunnableVariableElements
        {
            get
            {
                if (this.interrunnableVariableElements == null)
                {
                    this.interrunnableVariableElements = new ObservableCollection<InterrunnableVariableElement>();
                }

                return this.interrunnableVariableElements;
            }

            set
            {
                this.interrunnableVariableElements = value;
            }
        }

        private MultiGridCollectionViewModel<InterrunnableVariableElement, InterrunnableVariableWrapper> interrunnableVariables;

        public MultiGridCollectionViewModel<InterrunnableVariableElement, InterrunnableVariableWrapper> InterrunnableVariables
        {
            get
            {
                if (interrunnableVariables == null)
                {
                    // Explicit and Implicit each map to AddInterrunnableVariable with a fixed
                    // access kind. The type string passed to each lambda is ignored.
                    var addNewElements = new Dictionary<string, MultiGridCollectionViewModel<InterrunnableVariableElement, InterrunnableVariableWrapper>.AddNewElementDelegate>();
                    addNewElements.Add("Explicit", (type) => { return this.AddInterrunnableVariable(InterrunnableVariableElement.AccessKind.Explicit); });
                    addNewElements.Add("Implicit", (type) => { return this.AddInterrunnableVariable(InterrunnableVariableElement.AccessKind.Implicit); });
                    this.InitInterrunnableVariableList();
                    interrunnableVariables = new MultiGridCollectionViewModel<InterrunnableVariableElement, InterrunnableVariableWrapper>(
                          InterrunnableVariableElements,
                          this.RemoveInterrunnableVariable,
                          this.RemoveInterrunnableVariables,
                          addNewElements,
                          this);
                    // Unlike Parameters, this grid is set up with
                    // DoBeginEndDataUpdateForMultiDelete false.
                    interrunnableVariables.DoBeginEndDataUpdateForMultiDelete = false;
                    InterrunnableVariableElements.CollectionChanged += interrunnableVariables.OnCollectionChanged;

                    // Updates for Add & Remove of Variables
                    Element.ExplicitInterRunnableVariables.CollectionChanged += this.ExplicitInterRunnableVariablesOnCollectionChanged;
                    Element.ImplicitInterRunnableVariables.CollectionChanged += this.ImplicitInterRunnableVariablesOnCollectionChanged;

                    // Rows are ordered by AccessName, then ShortName.
                    interrunnableVariables.SortBy(@"AccessName", @"ShortName");
                    InterrunnableVariables.Refresh();
                }

                return interrunnableVariables;
            }
        }


        private void ExplicitInterRunnableVariablesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            InterRunnableVariablesOnCollectionChanged(notifyCollectionChangedEventArgs, InterrunnableVariableElement.AccessKind.Explicit);
        }

        private void ImplicitInterRunnableVariablesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            InterRunnableVariablesOnCollectionChanged(notifyCollectionChangedEventArgs, InterrunnableVariableElement.AccessKind.Implicit);
        }

        /// <summary>
        /// Same algorithm as ParametersOnCollectionChanged. Only the first added or removed
        /// variable is mirrored, removal prefers the row recorded by RemoveInterrunnableVariable,
        /// and Reset rebuilds the merged list.
        /// </summary>
        private void InterRunnableVariablesOnCollectionChanged(NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs, InterrunnableVariableElement.AccessKind accessKind)
        {
            IVariableDataPrototype variable = null;

            switch (notifyCollectionChangedEventArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    addedInterrunnableVariableElement = null;
                    variable = notifyCollectionChangedEventArgs.NewItems.OfType<IVariableDataPrototype>().FirstOrDefault();
                    if (variable != null)
                    {
                        addedInterrunnableVariableElement = new InterrunnableVariableElement(variable, accessKind);
                        this.InterrunnableVariableElements.Add(addedInterrunnableVariableElement);
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    variable = notifyCollectionChangedEventArgs.OldItems.OfType<IVariableDataPrototype>().FirstOrDefault();

                    if (null == this.removedInterrunnableVariableElement && variable != null)
                    {
                        // Reached when a variable is deleted outside this grid. The row is matched
                        // by reference to its variable.
                        this.removedInterrunnableVariableElement = this.InterrunnableVariableElements.FirstOrDefault((t) => t.InterrunnableVariable == variable);
                    }

                    if (removedInterrunnableVariableElement != null)
                    {
                        this.InterrunnableVariableElements.Remove(this.removedInterrunnableVariableElement);
                        removedInterrunnableVariableElement = null;
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    this.InitInterrunnableVariableList();
                    break;
            }
        }

        /// <summary>
        /// Hand-off fields between AddInterrunnableVariable or RemoveInterrunnableVariable and the
        /// change handler, with the same timing rule as the parameter fields.
        /// </summary>
        private InterrunnableVariableElement addedInterrunnableVariableElement;
        private InterrunnableVariableElement removedInterrunnableVariableElement;

        /// <summary>
        /// Returns the row the Add handler built, or null when no Add event arrived during AddNew.
        /// </summary>
        private InterrunnableVariableElement AddInterrunnableVariable(InterrunnableVariableElement.AccessKind kind)
        {
            switch (kind)
            {
                case InterrunnableVariableElement.AccessKind.Explicit:
                    Element.ExplicitInterRunnableVariables.AddNew(true);
                    break;
                case InterrunnableVariableElement.AccessKind.Implicit:
                    Element.ImplicitInterRunnableVariables.AddNew(true);
                    break;
            }

            return addedInterrunnableVariableElement;
        }

        /// <summary>
        /// Explicit is checked before implicit. If the variable is in neither list, it returns
        /// false without deleting anything.
        /// </summary>
        private bool RemoveInterrunnableVariable(InterrunnableVariableElement item)
        {
            this.removedInterrunnableVariableElement = null;

            if (Element.ExplicitInterRunnableVariables.Contains(item.InterrunnableVariable))
            {
                this.removedInterrunnableVariableElement = item;
                return item.InterrunnableVariable.DeleteForComfortableAccess();
            }

            if (Element.ImplicitInterRunnableVariables.Contains(item.InterrunnableVariable))
            {
                this.removedInterrunnableVariableElement = item;
                return item.InterrunnableVariable.DeleteForComfortableAccess();
            }

            return false;
        }

        /// <summary>
        /// Deletes every selected variable found in either model list in one project call. The
        /// Remove handler then finds each row by reference.
        /// </summary>
        private bool RemoveInterrunnableVariables(IEnumerable<InterrunnableVariableElement> items)
        {
            var variables = new List<IVariableDataPrototype>();
            foreach (var item in items)
            {
                this.removedInterrunnableVariableElement = null;

                if (Element.ExplicitInterRunnableVariables.Contains(item.InterrunnableVariable))
                {
                    variables.Add(item.InterrunnableVariable);
                }
                else if (Element.ImplicitInterRunnableVariables.Contains(item.InterrunnableVariable))
                {
                    variables.Add(item.InterrunnableVariable);
                }
            }

            return Element.GetProject().DeleteElementsForComfortableAccess(variables);
        }

        /// <summary>
        /// Rebuilds the merged list with explicit variables first, then implicit ones, from ToList
        /// snapshots.
        /// </summary>
        private void InitInterrunnableVariableList()
        {
            this.InterrunnableVariableElements.Clear();

            // add elements from Explicit InterRunnable Variable List
            foreach (var variable in Element.ExplicitInterRunnableVariables.ToList<IVariableDataPrototype>())
            {
                this.InterrunnableVariableElements.Add(new InterrunnableVariableElement(variable, InterrunnableVariableElement.AccessKind.Explicit));
            }

            // add elements from Implicit InterRunnable Variable List
            foreach (var variable in Element.ImplicitInterRunnableVariables.ToList<IVariableDataPrototype>())
            {
                this.InterrunnableVariableElements.Add(new InterrunnableVariableElement(variable, InterrunnableVariableElement.AccessKind.Implicit));
            }
        }
        #endregion interrunnable variables

        #region System conditions
        private MultiGridCollectionViewModel<IVariationPointProxy, SystemConditionWrapper> systemConditions;

        public MultiGridCollectionViewModel<IVariationPointProxy, SystemConditionWrapper> SystemConditions
        {
            get
            {
                if (systemConditions == null)
                {
                    // Every label maps to AddNewSystemCondition, which chooses what to create by
                    // switching on the same string. A label that matches no case label there
                    // yields a proxy with no category or access set.
                    var addNewElements = new Dictionary<string, MultiGridCollectionViewModel<IVariationPointProxy, SystemConditionWrapper>.AddNewElementDelegate>()
                    {{
                        "Condition Access",
                        this.AddNewSystemCondition
                    },
                    { 
                        "Value Access (Boolean)",
                        this.AddNewSystemCondition
                    },
                    { 
                        "Value Access (Float)",
                        this.AddNewSystemCondition
                    },
                    { 
                        "Value Access (Integer)",
                        this.AddNewSystemCondition
                    },
                    { 
                        "Value Access (Limit)",
                        this.AddNewSystemCondition
                    },
                    { 
                        "Value Access (Numerical)",
                        this.AddNewSystemCondition
                    },
                    { 
                        "Value Access (Positive Integer)",
                        this.AddNewSystemCondition
                    },
                    { 
                        "Value Access (Unlimited Integer)",
                        this.AddNewSystemCondition
                    }
                    };

                    // Only proxies that pass CheckSystemConditionElementSupport are given to the
                    // grid. The others stay in the model but are not shown.
                    systemConditions = systemConditions = new MultiGridCollectionViewModel<IVariationPointProxy, SystemConditionWrapper>(
                         Element.VariationPointProxys.Where(item => this.CheckSystemConditionElementSupport(item)),
                         addNewElements,
                         this);

                    // Tells the view to re-read ShowUnsupportedSystemConditionsInfo now that the
                    // grid exists.
                    OnPropertyChanged(nameof(ShowUnsupportedSystemConditionsInfo));

                    Element.VariationPointProxys.CollectionChanged += systemConditions.OnCollectionChanged;
                }

                return systemConditions;
            }
        }

        /// <summary>
        /// A proxy is unsupported when its ConditionAccess or its ValueAccess has more than one
        /// MixedContent entry. An access whose Value is null counts as supported. For example, a
        /// condition with 2 entries gives false, and with 1 entry gives true.
        /// </summary>
        private bool CheckSystemConditionElementSupport(IVariationPointProxy item)
        {
            if (item.ConditionAccess.Value != null && item.ConditionAccess.Value.MixedContent.Count() > 1)
            {
                return false;
            }

            if (item.ValueAccess.Value != null && item.ValueAccess.Value.MixedContent.Count() > 1)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Category values written by AddNewSystemCondition: the condition value for Condition
        /// Access, and the value value for every Value Access kind.
        /// </summary>
        private const string systemConditionCategoryCondition = @"CONDITION";
        private const string systemConditionCategoryValue = @"VALUE";
        /// <summary>
        /// Creates the proxy first and then sets its category and access. Every access it creates
        /// gets binding time SYSTEM_DESIGN_TIME. The value-access cases differ only in which
        /// SetNew…ValueVariationPoint method they call.
        /// </summary>
        private IVariationPointProxy AddNewSystemCondition(string elementType)
        {
            torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IVariationPointProxy newSystemCondition = Element.VariationPointProxys.AddNew();
            switch (elementType)
            {
                case @"Condition Access":
                    newSystemCondition.Category.Set(systemConditionCategoryCondition);
                    newSystemCondition.ConditionAccess.SetNew().BindingTime.Set(torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling.BindingTimeEnum.SYSTEM_DESIGN_TIME);
                    break;
                case @"Value Access (Boolean)":
                    newSystemCondition.Category.Set(systemConditionCategoryValue);
                    newSystemCondition.ValueAccess.SetNewBooleanValueVariationPoint().BindingTime.Set(torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling.BindingTimeEnum.SYSTEM_DESIGN_TIME);
                    break;
                case @"Value Access (Float)":
                    newSystemCondition.Category.Set(systemConditionCategoryValue);
                    newSystemCondition.ValueAccess.SetNewFloatValueVariationPoint().BindingTime.Set(torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling.BindingTimeEnum.SYSTEM_DESIGN_TIME);
                    break;
                case @"Value Access (Integer)":
                    newSystemCondition.Category.Set(systemConditionCategoryValue);
                    newSystemCondition.ValueAccess.SetNewIntegerValueVariationPoint().BindingTime.Set(torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling.BindingTimeEnum.SYSTEM_DESIGN_TIME);
                    break;
                case @"Value Access (Limit)":
                    newSystemCondition.Category.Set(systemConditionCategoryValue);
                    newSystemCondition.ValueAccess.SetNewLimitValueVariationPoint().BindingTime.Set(torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling.BindingTimeEnum.SYSTEM_DESIGN_TIME);
                    break;
                case @"Value Access (Numerical)":
                    newSystemCondition.Category.Set(systemConditionCategoryValue);
                    newSystemCondition.ValueAccess.SetNewNumericalValueVariationPoint().BindingTime.Set(torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling.BindingTimeEnum.SYSTEM_DESIGN_TIME);
                    break;
                case @"Value Access (Positive Integer)":
                    newSystemCondition.Category.Set(systemConditionCategoryValue);
                    newSystemCondition.ValueAccess.SetNewPositiveIntegerValueVariationPoint().BindingTime.Set(torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling.BindingTimeEnum.SYSTEM_DESIGN_TIME);
                    break;
                case @"Value Access (Unlimited Integer)":
                    newSystemCondition.Category.Set(systemConditionCategoryValue);
                    newSystemCondition.ValueAccess.SetNewUnlimitedIntegerValueVariationPoint().BindingTime.Set(torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling.BindingTimeEnum.SYSTEM_DESIGN_TIME);
                    break;
            }

            return newSystemCondition;
        }

        /// <summary>
        /// True when any proxy fails the support check, meaning some system conditions are hidden
        /// from the grid. It is computed again on each read and is announced from both the grid
        /// getter and the tab change.
        /// </summary>
        public bool ShowUnsupportedSystemConditionsInfo
        {
            get
            {
                return Element.VariationPointProxys.Any(item => !this.CheckSystemConditionElementSupport(item));
            }
        }

        #endregion System conditions
        /// <summary>
        /// Assigned in BeforeOpeningDialog and disposed in BeforeClosingDialog.
        /// </summary>
        public DataMappingSetTabViewModelImpl DataMappingRefImpl { get; set; }

        /// <summary>
        /// Fixed identifiers and dialog sizes are set here, before the base class opens the dialog.
        /// </summary>
        public InternalBehaviorViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 711;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            DialogMinHeight = 470;
            DialogWidth = 730;
        }

        /// <summary>
        /// The base runs first, so Element is in place when the data type mapping view model is
        /// built. GatherUsedApplicationDataTypes is passed as a method group and is called by that
        /// view model.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();
            DataMappingRefImpl = new DataMappingSetTabViewModelImpl(this, Element.DataTypeMappingRefs, Element.GatherUsedApplicationDataTypes);
        }

        /// <summary>
        /// Refreshes only the grid of the tab now shown by comparing its header with the localized
        /// tab titles. Reading each property also builds that grid on its first visit. Tabs not
        /// listed here get no refresh.
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            base.OnSelectedTabChange();
            if (null != SelectedTabItem)
            {
                if (SelectedTabItem.Header.Equals(Properties.Resources.TabTitleRunnables)) 
                {
                    Runnables.Refresh();
                }
                else if (SelectedTabItem.Header.Equals(Properties.Resources.TabTitleExclusiveAreas)) 
                {
                    ExclusiveAreas.Refresh();
                }
                else if (SelectedTabItem.Header.Equals(Properties.Resources.TabTitleRteEvents)) 
                {
                    RteEvents.Refresh();
                }
                else if (SelectedTabItem.Header.Equals(Properties.Resources.TabTitleParameters)) 
                {
                    Parameters.Refresh();
                }
                else if (SelectedTabItem.Header.Equals(Properties.Resources.TabTitleSharedAxisMappings))
                {
                    // update shared axis mapping editor items
                    SharedAxisMappingsList.Clear();
                    // The local copy is filled again from the model, so edits made since the last
                    // visit appear in the grid.
                    SharedAxisMappingsList.AddRange(Element.SharedAxisMappings);
                    SharedAxisMappings.Refresh();
                }
                else if (SelectedTabItem.Header.Equals(Properties.Resources.TabTitleInterrunnableVariables)) 
                {
                    InterrunnableVariables.Refresh();
                }
                else if (SelectedTabItem.Header.Equals(Properties.Resources.TabTitlePortApiOptions)) 
                {
                    PortApiOptions.Refresh();
                }
                else if (SelectedTabItem.Header.Equals(Properties.Resources.TabTitlePerInstanceMemory)) 
                {
                    PerInstanceMemories.Refresh();
                }
                else if (SelectedTabItem.Header.Equals(Properties.Resources.TabTitleServiceNeeds)) 
                {
                    ServiceNeeds.Refresh();
                }
                else if (SelectedTabItem.Header.Equals(Properties.Resources.TabTitleSystemConditions)) 
                {
                    SystemConditions.Refresh();
                    // Hidden proxies may have appeared or gone since the grid was built, so the
                    // info flag is raised again.
                    OnPropertyChanged(nameof(ShowUnsupportedSystemConditionsInfo));
                }
            }
        }

        /// <inheritdoc />
        public override void BeforeClosingDialog()
        {
            // Each grid is unhooked from its model collection before it is disposed and set to
            // null, so later model events do not reach a disposed grid. If a property is read
            // again afterwards, its grid is built anew.
            propertiesParameterCommand?.Dispose();
            propertiesInterrunnableVariableCommand?.Dispose();
            propertiesSharedAxisMappingCommand?.Dispose();

            if (runnables != null)
            {
                Element.Runnables.CollectionChanged -= runnables.OnCollectionChanged;
                runnables.Dispose();
            }

            runnables = null;

            if (rteEvents != null)
            {
                Element.Events.CollectionChanged -= rteEvents.OnCollectionChanged;
                rteEvents.Dispose();
            }

            rteEvents = null;

            if (exclusiveAreas != null)
            {
                Element.ExclusiveAreas.CollectionChanged -= exclusiveAreas.OnCollectionChanged;
                exclusiveAreas.Dispose();
            }

            exclusiveAreas = null;

            if (portApiOptions != null)
            {
                Element.PortApiOptions.CollectionChanged -= portApiOptions.OnCollectionChanged;
                portApiOptions.Dispose();
            }

            portApiOptions = null;

            if (perInstanceMemories != null)
            {
                Element.ArTypedPerInstanceMemorys.CollectionChanged -= perInstanceMemories.OnCollectionChanged;
                perInstanceMemories.Dispose();
            }

            perInstanceMemories = null;

            if (staticMemories != null)
            {
                Element.StaticMemorys.CollectionChanged -= staticMemories.OnCollectionChanged;
                staticMemories.Dispose();
            }

            staticMemories = null;

            if (constantMemories != null)
            {
                Element.ConstantMemorys.CollectionChanged -= constantMemories.OnCollectionChanged;
                constantMemories.Dispose();
            }

            constantMemories = null;

            if (includedDataTypeSets != null)
            {
                Element.IncludedDataTypeSets.CollectionChanged -= includedDataTypeSets.OnCollectionChanged;
                includedDataTypeSets.Dispose();
            }

            includedDataTypeSets = null;

            if (serviceNeeds != null)
            {
                Element.ServiceDependencys.CollectionChanged -= serviceNeeds.OnCollectionChanged;
                serviceNeeds.Dispose();
            }

            serviceNeeds = null;

            if (interrunnableVariables != null)
            {
                // The merged variable list has three subscriptions to undo: the grid's handler on
                // the local list, and this view model's two handlers on the model lists.
                InterrunnableVariableElements.CollectionChanged -= interrunnableVariables.OnCollectionChanged;

                // Updates for Add & Remove of Variables
                Element.ExplicitInterRunnableVariables.CollectionChanged -= this.ExplicitInterRunnableVariablesOnCollectionChanged;
                Element.ImplicitInterRunnableVariables.CollectionChanged -= this.ImplicitInterRunnableVariablesOnCollectionChanged;

                interrunnableVariables.Dispose();
            }

            interrunnableVariables = null;

            // Cleared and set to null. Reading the property again creates an empty collection.
            InterrunnableVariableElements.Clear();
            InterrunnableVariableElements = null;

            if (parameters != null)
            {
                // The parameter grid is taken down the same way as the variable grid: three
                // unsubscriptions, then Dispose.
                ParameterElements.CollectionChanged -= parameters.OnCollectionChanged;

                // Updates for Add & Remove of PerInstanceParameter & SharedParameter
                Element.PerInstanceParameters.CollectionChanged -= this.PerInstanceParametersOnCollectionChanged;
                Element.SharedParameters.CollectionChanged -= this.SharedParametersOnCollectionChanged;

                parameters.Dispose();
            }

            parameters = null;
            ParameterElements.Clear();
            ParameterElements = null;

            // Shared axis mappings have no model subscription to undo, so only the grid and its
            // local copy are released.
            sharedAxisMappings?.Dispose();
            sharedAxisMappings = null;
            sharedAxisMappingsList?.Clear();
            sharedAxisMappingsList = null;

            if (systemConditions != null)
            {
                Element.VariationPointProxys.CollectionChanged -= systemConditions.OnCollectionChanged;
                systemConditions.Dispose();
                systemConditions = null;
            }
            // Expects BeforeOpeningDialog to have run, because DataMappingRefImpl is only assigned
            // there.
            DataMappingRefImpl.Dispose();

            // The base class closes last, after every grid owned by this view model is released.
            base.BeforeClosingDialog();
        }

        /// <summary>
        /// Maps each menu label to a delegate that adds one event kind and returns it. An NvBlock
        /// owner gets 5 kinds; any other owner gets those 5 plus 10 more, 15 in all.
        /// </summary>
        private Dictionary<string, MultiGridCollectionViewModel<IRTEEvent, RteEventWrapper>.AddNewElementDelegate> CreateRteEventTypes()
        {
            Dictionary<string, MultiGridCollectionViewModel<IRTEEvent, RteEventWrapper>.AddNewElementDelegate> rteEventTypes =
                new Dictionary<string, MultiGridCollectionViewModel<IRTEEvent, RteEventWrapper>.AddNewElementDelegate>();

            if (this.IsNotNvBlockSwc)
            {
                // Each lambda ignores its argument and returns whatever the out parameter holds
                // after the TryAddNew call.
                rteEventTypes.Add("Asynchronous Server Call Returns Event", anonymousAddMethod => { Element.Events.TryAddNewAsynchronousServerCallReturnsEvent(out IAsynchronousServerCallReturnsEvent element, true); return element; });
                rteEventTypes.Add("Background Event", anonymousAddMethod => { Element.Events.TryAddNewBackgroundEvent(out IBackgroundEvent element, true); return element; });
                rteEventTypes.Add("Data Send Completed Event", anonymousAddMethod => { Element.Events.TryAddNewDataSendCompletedEvent(out IDataSendCompletedEvent element, true); return element; });
                rteEventTypes.Add("Data Write Completed Event", anonymousAddMethod => { Element.Events.TryAddNewDataWriteCompletedEvent(out IDataWriteCompletedEvent element, true); return element; });
                rteEventTypes.Add("External Trigger Occurred Event", anonymousAddMethod => { Element.Events.TryAddNewExternalTriggerOccurredEvent(out IExternalTriggerOccurredEvent element, true); return element; });
                rteEventTypes.Add("Init Event", anonymousAddMethod => { Element.Events.TryAddNewInitEvent(out IInitEvent element, true); return element; });
                rteEventTypes.Add("Internal Trigger Occurred Event", anonymousAddMethod => { Element.Events.TryAddNewInternalTriggerOccurredEvent(out IInternalTriggerOccurredEvent element, true); return element; });
                rteEventTypes.Add("Mode Switched Ack Event", anonymousAddMethod => { Element.Events.TryAddNewModeSwitchedAckEvent(out IModeSwitchedAckEvent element, true); return element; });
            }
           
            // These five kinds are offered for every owner, including NvBlock components.
            rteEventTypes.Add("Data Received Event", anonymousAddMethod => { Element.Events.TryAddNewDataReceivedEvent(out IDataReceivedEvent element, true); return element; });
            rteEventTypes.Add("Data Receive Error Event", anonymousAddMethod => { Element.Events.TryAddNewDataReceiveErrorEvent(out IDataReceiveErrorEvent element, true); return element; });
            rteEventTypes.Add("Operation Invoked Event", anonymousAddMethod => { Element.Events.TryAddNewOperationInvokedEvent(out IOperationInvokedEvent element, true); return element; });

            rteEventTypes.Add("Swc Mode Switch Event", anonymousAddMethod => { Element.Events.TryAddNewSwcModeSwitchEvent(out ISwcModeSwitchEvent element, true); return element; });
            rteEventTypes.Add("Timing Event", anonymousAddMethod => { Element.Events.TryAddNewTimingEvent(out ITimingEvent element, true); return element; });

            if (this.IsNotNvBlockSwc)
            {
                rteEventTypes.Add("Swc Mode Manager Error Event", anonymousAddMethod => { Element.Events.TryAddNewSwcModeManagerErrorEvent(out ISwcModeManagerErrorEvent element, true); return element; });
                rteEventTypes.Add("Transformer Hard Error Event", anonymousAddMethod => { Element.Events.TryAddNewTransformerHardErrorEvent(out ITransformerHardErrorEvent element, true); return element; });
            }

            return rteEventTypes;
        }

        /// <summary>
        /// Opens a port selection dialog and then makes the model's options match the selection.
        /// For example, with existing options for ports A and B and a selection of B and C, B is
        /// kept, C gets a new option, and A's option is deleted.
        /// </summary>
        private IPortAPIOption AddPortApiOption()
        {
            IPortAPIOption newElement = null;
            var portApiOptionListSelectionDialog = new PortApiOptionSelectionDialog(Element);
            // The selection dialog is rooted at the behavior's owner.
            if (DialogManager.ShowSelectionDialog(portApiOptionListSelectionDialog, new SelectionDialogConfiguration
            { RootElement = ((IBaseElement)Element).Owner }) == true)
            {
                // All additions and deletions run inside one user transaction.
                using (UserTransactionManager.CreateTransaction(@"AddPortApiOptions(DomainDialogs.SoftwareSystems)", Properties.Resources.AddPortApiOptionsTransaction, UserTransactionType.UndoSteps))
                {
                    List<IPortAPIOption> portApiOptions = Element.PortApiOptions.ToList();
                    // Ids of ports that already have an option. Distinct leaves one entry per port
                    // even if several options point at it.
                    List<Guid> portRefs = portApiOptions.Where(t => t.PortRef.Value != null).Select(t => t.PortRef.Value.SdId).Distinct().ToList();

                    var portApiOptionsToAdd = portApiOptionListSelectionDialog.GetSelectedElements().ToList();

                    foreach (var port in portApiOptionsToAdd)
                    {
                        // A selected port that already has an option is removed from portRefs.
                        // What remains in the list afterwards is the ports that were not selected
                        // again.
                        if (portRefs.Contains(port.SdId))
                        {
                            portRefs.Remove(port.SdId);
                        }
                        else
                        {
                            // A new option is created for each selected port that has none. Only
                            // the last one created is returned to the grid.
                            newElement = Element.PortApiOptions.AddNew();
                            newElement.PortRef.TrySet(port as torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.PortAPIOptionSubtypes.IPortRef);
                        }
                    }

                    // Delete portAPIOptions that have an ref to a removed port
                    Element.GetProject().DeleteElementsForComfortableAccess(portApiOptions.Where(t => t.PortRef.Value == null || portRefs.Contains(t.PortRef.Value.SdId)));
                }
            }

            // Refreshes through the field even when the dialog was cancelled. The method then
            // returns the last option created, or null.
            this.portApiOptions.Refresh();
            return newElement;
        }

        /// <summary>
        /// Create all possible types of ServiceNeed types
        /// </summary>
        private void CreateAddableServiceNeedTypes()
        {
            // A new dictionary is built on each call. Dictionary.Add throws on a duplicate key, so
            // every label must stay unique.
            addNewElementsDictionary = new Dictionary<string, MultiGridCollectionViewModel<ISwcServiceDependency, ServiceNeedWrap>.AddNewElementDelegate>();
            // Each entry follows one pattern: add a dependency with TryAddNew, then give its
            // ServiceNeeds a new object of the named kind. The label is shown to the user, and the
            // lambda argument is not read.
            addNewElementsDictionary.Add(@"Bsw Mgr Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewBswMgrNeeds(out IBswMgrNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Com Mgr User Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewComMgrUserNeeds(out IComMgrUserNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Crypto Key Management Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewCryptoKeyManagementNeeds(out ICryptoKeyManagementNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Crypto Service Job Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewCryptoServiceJobNeeds(out ICryptoServiceJobNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Crypto Service Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewCryptoServiceNeeds(out ICryptoServiceNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Communication Manager Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticCommunicationManagerNeeds(out IDiagnosticCommunicationManagerNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Component Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticComponentNeeds(out IDiagnosticComponentNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Control Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticControlNeeds(out IDiagnosticControlNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Enable Condition Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticEnableConditionNeeds(out IDiagnosticEnableConditionNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Event Info Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticEventInfoNeeds(out IDiagnosticEventInfoNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Event Manager Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticEventManagerNeeds(out IDiagnosticEventManagerNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Event Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticEventNeeds(out IDiagnosticEventNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic IO Control Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticIoControlNeeds(out IDiagnosticIoControlNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Operation Cycle Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticOperationCycleNeeds(out IDiagnosticOperationCycleNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Request File Transfer Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticRequestFileTransferNeeds(out IDiagnosticRequestFileTransferNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Routine Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticRoutineNeeds(out IDiagnosticRoutineNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostics Communication Security Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticsCommunicationSecurityNeeds(out IDiagnosticsCommunicationSecurityNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Storage Condition Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticStorageConditionNeeds(out IDiagnosticStorageConditionNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Upload Download Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticUploadDownloadNeeds(out IDiagnosticUploadDownloadNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Value Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticValueNeeds(out IDiagnosticValueNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"DLT User Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDltUserNeeds(out IDltUserNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"DoIP Activation Line Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDoIpActivationLineNeeds(out IDoIpActivationLineNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"DoIP GID Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDoIpGidNeeds(out IDoIpGidNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"DoIP GID Synchronization Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDoIpGidSynchronizationNeeds(out IDoIpGidSynchronizationNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"DoIP Power Mode Status Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDoIpPowerModeStatusNeeds(out IDoIpPowerModeStatusNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"DoIP Routing Activation Authentication Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDoIpRoutingActivationAuthenticationNeeds(out IDoIpRoutingActivationAuthenticationNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"DoIP Routing Activation Confirmation Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDoIpRoutingActivationConfirmationNeeds(out IDoIpRoutingActivationConfirmationNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"DTC Status Change Notification Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDtcStatusChangeNotificationNeeds(out IDtcStatusChangeNotificationNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"ECU State Mgr User Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewEcuStateMgrUserNeeds(out IEcuStateMgrUserNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Error Tracer Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewErrorTracerNeeds(out IErrorTracerNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Function Inhibition Availability Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewFunctionInhibitionAvailabilityNeeds(out IFunctionInhibitionAvailabilityNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Function Inhibition Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewFunctionInhibitionNeeds(out IFunctionInhibitionNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Further Action Byte Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewFurtherActionByteNeeds(out IFurtherActionByteNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Global Supervision Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewGlobalSupervisionNeeds(out IGlobalSupervisionNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Hardware Test Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewHardwareTestNeeds(out IHardwareTestNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"IDS Mgr Custom Timestamp Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewIdsMgrCustomTimestampNeeds(out IIdsMgrCustomTimestampNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"IDS Mgr Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewIdsMgrNeeds(out IIdsMgrNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Indicator Status Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewIndicatorStatusNeeds(out IIndicatorStatusNeeds newService, false); ;
                return result;
            });
            // The label is used as given and passes straight to the matching TrySetNew call.
            addNewElementsDictionary.Add(@"J1939 DCM DM19 Support", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewJ1939DcmDm19Support(out IJ1939DcmDm19Support newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"J1939Rm Incoming Request Service Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewJ1939RmIncomingRequestServiceNeeds(out IJ1939RmIncomingRequestServiceNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"J1939Rm Outgoing Request Service Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewJ1939RmOutgoingRequestServiceNeeds(out IJ1939RmOutgoingRequestServiceNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Nv Block Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewNvBlockNeeds(out INvBlockNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"OBD Control Service Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewObdControlServiceNeeds(out IObdControlServiceNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"OBD Info Service Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewObdInfoServiceNeeds(out IObdInfoServiceNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"OBD Monitor Service Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewObdMonitorServiceNeeds(out IObdMonitorServiceNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"OBD PID Service Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewObdPidServiceNeeds(out IObdPidServiceNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"OBD Ratio Denominator Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewObdRatioDenominatorNeeds(out IObdRatioDenominatorNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"OBD Ratio Service Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewObdRatioServiceNeeds(out IObdRatioServiceNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Secure On Board Communication Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewSecureOnBoardCommunicationNeeds(out ISecureOnBoardCommunicationNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Supervised Entity Checkpoint Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewSupervisedEntityCheckpointNeeds(out ISupervisedEntityCheckpointNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Supervised Entity Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewSupervisedEntityNeeds(out ISupervisedEntityNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Sync Time Base Mgr User Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewSyncTimeBaseMgrUserNeeds(out ISyncTimeBaseMgrUserNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"V2x Data Manager Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewV2xDataManagerNeeds(out IV2xDataManagerNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"V2xFac User Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewV2xFacUserNeeds(out IV2xFacUserNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"V2xM User Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewV2xMUserNeeds(out IV2xMUserNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Vendor Specific Service Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewVendorSpecificServiceNeeds(out IVendorSpecificServiceNeeds newService, false); ;
                return result;
            });
            addNewElementsDictionary.Add(@"Warning Indicator Requested Bit Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewWarningIndicatorRequestedBitNeeds(out IWarningIndicatorRequestedBitNeeds newService, false); ;
                return result;
            });

            // These later entries follow the same add-then-set pattern as all the others. Their
            // labels only need to be unique within the dictionary.
            addNewElementsDictionary.Add(@"Diagnostic Clear Condition Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticClearConditionNeeds(out IDiagnosticClearConditionNeeds newService, false);
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Generic UDS Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticGenericUdsNeeds(out IDiagnosticGenericUdsNeeds newService, false);
                return result;
            });
            addNewElementsDictionary.Add(@"Diagnostic Indicator Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                result.ServiceNeeds.TrySetNewDiagnosticIndicatorNeeds(out IDiagnosticIndicatorNeeds newService, false);
                return result;
            });
            addNewElementsDictionary.Add(@"Crypto Certificate Key Slot Needs", anonymousMethod =>
            {
                Element.ServiceDependencys.TryAddNew(out ISwcServiceDependency result, true);
                // The delegate returns the dependency, not the service-need object, because the
                // grid's rows are ISwcServiceDependency items.
                result.ServiceNeeds.TrySetNewCryptoCertificateKeySlotNeeds(out ICryptoCertificateKeySlotNeeds newService, false);
                return result;
            });
        }
    }
}
