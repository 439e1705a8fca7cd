/*
 * Backs a dialog that edits the sub-element mappings of one data prototype mapping. Each of the
 * two sides, first and second, is a data prototype reference chosen through a selection dialog.
 * Changing a side rebuilds that side's list of composite elements of its type, the wrench state of
 * every mapping row and both lists of still-unmapped elements. The mapping grid is built lazily on
 * first access and hooks itself and `MappingChanged` to the model's sub-element mapping
 * collection. `BeforeClosingDialog` later unhooks both handlers and disposes the grid and the
 * cached commands.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.DataPrototypeMappingSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.CommonStructure.ImplementationDataType;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    /// <summary>
    /// The EntityType attribute ties this view model to `IDataPrototypeMapping` elements.
    /// `ICanCreateNewMapping` is met by `CreateNewMapping`, which builds one sub-element mapping
    /// from a pair of adapters.
    /// </summary>
    [EntityType(typeof(IDataPrototypeMapping))]
    [License(torneTec.SystemDesk.Components.LicenseType.Professional)]
    public class SubElementMappingsViewModel : GeneralEntityPropertyViewModel<IDataPrototypeMapping, SubelementMappingView>, ICanCreateNewMapping
    {
        /// <summary>
        /// Holds every composite element reference of the first side's type. It is rebuilt from
        /// scratch by `RefreshFirstInterfaceFilterElements` and stays empty while that side is
        /// unset or untyped.
        /// </summary>
        internal ObservableCollection<CompositeElementRefAdapter> FirstInterfaceFilterElements { get; } = new ObservableCollection<CompositeElementRefAdapter>();
        internal ObservableCollection<CompositeElementRefAdapter> SecondInterfaceFilterElements { get; } = new ObservableCollection<CompositeElementRefAdapter>();
        /// <summary>
        /// Holds elements of the first side not yet covered by a mapping. They are recomputed by
        /// `RefreshUnmappedElements` after a side changes, a mapping is removed or created, or the
        /// mapping tab is selected.
        /// </summary>
        public ObservableCollection<CompositeElementRefAdapter> FirstUnmappedElements { get; } = new ObservableCollection<CompositeElementRefAdapter>();
        public ObservableCollection<CompositeElementRefAdapter> SecondUnmappedElements { get; } = new ObservableCollection<CompositeElementRefAdapter>();
        public SubElementMappingsViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 238;
            AdvancedContextId = 100;
            DialogHeight = 575;
            DialogMinHeight = 575;
        }

        /// <summary>
        /// Teardown clears the command fields so that any later getter call builds fresh commands.
        /// The unsubscribe block runs only when the grid exists, because the `Mappings` getter is
        /// the only place that subscribes.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            base.BeforeClosingDialog();
            cmdDeleteFirstFilter?.Dispose();
            cmdDeleteFirstFilter = null;
            cmdPropertiesFirstFilter?.Dispose();
            cmdPropertiesFirstFilter = null;
            cmdSelectFirstInterface?.Dispose();
            cmdSelectFirstInterface = null;
            cmdDeleteSecondFilter?.Dispose();
            cmdDeleteSecondFilter = null;
            cmdPropertiesSecondFilter?.Dispose();
            cmdPropertiesSecondFilter = null;
            cmdSelectSecondInterface?.Dispose();
            cmdSelectSecondInterface = null;
            FirstInterfaceFilterElements.Clear();
            SecondInterfaceFilterElements.Clear();
            if (mappings != null)
            {
                // Both handlers are removed before the grid is disposed, so that later changes to
                // the model collection reach neither the disposed grid nor this closed view model.
                Element.SubElementMappings.CollectionChanged -= mappings.OnCollectionChanged;
                Element.SubElementMappings.CollectionChanged -= MappingChanged;
                mappings.Dispose();
                mappings = null;
            }
        }

        /// <summary>
        /// `RefreshWrenches` enumerates `Mappings`, so opening the dialog already creates the grid
        /// and its two collection subscriptions.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();
            RefreshUnmappedElements();
            RefreshWrenches();
            RefreshFirstInterfaceFilterElements();
            RefreshSecondInterfaceFilterElements();
        }

        /// <summary>
        /// This is a constant false for binding; no code here changes it.
        /// </summary>
        public bool ShowSubMappings => false;

        protected override void OnSelectedTabChange()
        {
            // The mapping tab is recognised only by its header text containing "Mapping". A header
            // without that word skips this refresh. The grid itself is refreshed before the
            // derived lists are rebuilt.
            if ((SelectedTabItem != null) && SelectedTabItem.Header.ToString().Contains("Mapping"))
            {
                Mappings.Refresh();
                RefreshUnmappedElements();
                RefreshWrenches();
                RefreshFirstInterfaceFilterElements();
                RefreshSecondInterfaceFilterElements();
            }
            base.OnSelectedTabChange();
        }

        # region FirstInterface

        public string LabelFirstFilter => "First data prototype ref:";

        /// <summary>
        /// The setter writes straight to the model reference. The inequality check means that
        /// assigning the current value, as a cancelled selection does, triggers no refresh.
        /// Existing sub-element mappings are left as they are when the side changes.
        /// </summary>
        public IFirstDataPrototypeRef FirstFilterInterface
        {
            get => Element.FirstDataPrototypeRef.Value;
            set
            {
                if (Element.FirstDataPrototypeRef.Value != value)
                {
                    Element.FirstDataPrototypeRef.Set(value);
                    OnPropertyChanged(nameof(FirstFilterText));
                    RefreshFirstInterfaceFilterElements();
                    RefreshWrenches();
                    RefreshUnmappedElements();
                }
            }
        }
        /// <summary>
        /// Display text for the first side. For example, short name "speed" with a type named
        /// "SpeedType" gives "speed: SpeedType", an untyped prototype gives "speed", and an unset
        /// side gives null.
        /// </summary>
        public string FirstFilterText
        {
            get
            {
                if (FirstFilterInterface != null)
                {
                    return FirstFilterInterface.TypeTref.Value != null ? FirstFilterInterface.ShortName.Value + ": " + FirstFilterInterface.TypeTref.Value.ShortName.Value : FirstFilterInterface.ShortName.Value;
                }
                return null;
            }
        }
        /// <summary>
        /// The command is disabled while no first side is set. Executing it assigns null through
        /// the property, so the model reference is cleared and the whole refresh chain runs.
        /// </summary>
        public ICommand CmdDeleteFirstFilter
        {
            get
            {
                return cmdDeleteFirstFilter ?? (cmdDeleteFirstFilter = new RelayCommand(a =>
                {
                    FirstFilterInterface = null;
                }, b => FirstFilterInterface != null));
            }
        }
        /// <summary>
        /// After the properties dialog returns, the filter list, wrenches and unmapped lists are
        /// rebuilt, so they match whatever the prototype holds at that point.
        /// </summary>
        public ICommand CmdPropertiesFirstFilter
        {
            get
            {
                return cmdPropertiesFirstFilter ?? (cmdPropertiesFirstFilter = new RelayCommand(
                  a =>
                {
                    DialogManager.ShowDialog(FirstFilterInterface, this);
                    RefreshFirstInterfaceFilterElements();
                    RefreshWrenches();
                    RefreshUnmappedElements();
                }, b => FirstFilterInterface != null));
            }
        }
        internal RelayCommand cmdDeleteFirstFilter;
        internal RelayCommand cmdPropertiesFirstFilter;
        /// <summary>
        /// The command parameter is ignored. The cast narrows the general prototype returned by
        /// `SelectFilterInterface` to the first-side reference type.
        /// </summary>
        private void SelectFirstFilterInterface(object dummy)
        {
            FirstFilterInterface = (IFirstDataPrototypeRef)SelectFilterInterface(FirstFilterInterface);
        }
        public ICommand CmdSelectFirstFilter
        {
            get
            {
                // No CanExecute delegate is given, so selecting a first side is always available.
                return cmdSelectFirstInterface ?? (cmdSelectFirstInterface = new RelayCommand(SelectFirstFilterInterface));
            }
        }

        internal RelayCommand cmdSelectFirstInterface;

        #endregion

        #region SecondInterface

        /// <summary>
        /// The second-side members mirror the first side, working on `SecondDataPrototypeRef` and
        /// the second lists.
        /// </summary>
        public string LabelSecondFilter => "Second data prototype ref:";

        /// <summary>
        /// Same rules as `FirstFilterInterface`: assigning an equal value does nothing, and any
        /// other value updates the model, then the text, filter list, wrenches and unmapped lists.
        /// </summary>
        public ISecondDataPrototypeRef SecondFilterInterface
        {
            get => Element.SecondDataPrototypeRef.Value;
            set
            {
                if (Element.SecondDataPrototypeRef.Value != value)
                {
                    Element.SecondDataPrototypeRef.Set(value);
                    OnPropertyChanged(nameof(SecondFilterText));
                    RefreshSecondInterfaceFilterElements();
                    RefreshWrenches();
                    RefreshUnmappedElements();
                }
            }
        }
        /// <summary>
        /// Formatted like `FirstFilterText`, as "shortName: typeName", the short name alone, or
        /// null.
        /// </summary>
        public string SecondFilterText
        {
            get
            {
                if (SecondFilterInterface != null)
                {
                    return SecondFilterInterface.TypeTref.Value != null ? SecondFilterInterface.ShortName.Value + ": " + SecondFilterInterface.TypeTref.Value.ShortName.Value : SecondFilterInterface.ShortName.Value;
                }
                return null;
            }
        }
        /// <summary>
        /// Disabled while the second side is unset. Executing it clears the reference through the
        /// property setter, so the refresh chain runs.
        /// </summary>
        public ICommand CmdDeleteSecondFilter
        {
            get
            {
                return cmdDeleteSecondFilter ?? (cmdDeleteSecondFilter = new RelayCommand(a =>
                {
                    SecondFilterInterface = null;
                }, b => SecondFilterInterface != null));
            }
        }
        /// <summary>
        /// Rebuilds the second side's derived lists after its properties dialog returns.
        /// </summary>
        public ICommand CmdPropertiesSecondFilter
        {
            get
            {
                return cmdPropertiesSecondFilter ?? (cmdPropertiesSecondFilter = new RelayCommand(
                  a =>
                {
                    DialogManager.ShowDialog(SecondFilterInterface, this);
                    RefreshSecondInterfaceFilterElements();
                    RefreshWrenches();
                    RefreshUnmappedElements();
                }, b => SecondFilterInterface != null));
            }
        }
        internal RelayCommand cmdDeleteSecondFilter;
        internal RelayCommand cmdPropertiesSecondFilter;
        /// <summary>
        /// The parameter is ignored; a cancelled selection returns the current value, which the
        /// setter's equality check turns into a no-op.
        /// </summary>
        private void SelectSecondFilterInterface(object dummy)
        {
            SecondFilterInterface = (ISecondDataPrototypeRef)SelectFilterInterface(SecondFilterInterface);
        }
        public ICommand CmdSelectSecondFilter
        {
            get
            {
                return cmdSelectSecondInterface ?? (cmdSelectSecondInterface = new RelayCommand(SelectSecondFilterInterface));
            }
        }

        internal RelayCommand cmdSelectSecondInterface;
        #endregion

        /// <summary>
        /// Opens a single-selection dialog offering only prototypes whose owner is a data
        /// interface, with the current value preselected when there is one. On a confirmed result
        /// it returns the first selected element, or null if nothing was selected. Otherwise it
        /// returns `preSelection` unchanged.
        /// </summary>
        internal IAutosarDataPrototype SelectFilterInterface(IAutosarDataPrototype preSelection)
        {
            var preSelectedElements = new List<torneTec.SystemDesk.DomainModel.EntityFoundation.Core.IBaseElement>();
            if (preSelection != null)
            {
                preSelectedElements.Add(preSelection);
            }

            var configuration = new SelectionDialogConfiguration<IAutosarDataPrototype>();
            configuration.PreSelectedElements = preSelectedElements;
            configuration.SelectionMode = GuiFoundation.Controls.FilteredTreeControl.SelectionMode.SingleSelection;

            configuration.ElementFilter = o => o.Owner is IDataInterface;

            var result = DialogManager.ShowSelectionDialog(configuration);

            if (result)
            {
                return (torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.IAutosarDataPrototype)result.GetSelectedElements().FirstOrDefault();
            }
            return preSelection;

        }

        /// <summary>
        /// Clears the list first, so an unset or untyped first side leaves it empty. Otherwise it
        /// fills the list with one adapter per value in the collection returned by the type's
        /// `GetCompositeElementRefs`.
        /// </summary>
        private void RefreshFirstInterfaceFilterElements()
        {
            FirstInterfaceFilterElements.Clear();
            if (FirstFilterInterface != null)
            {
                if (FirstFilterInterface.TypeTref.Value != null)
                {
                    foreach (ICompositeElementRef x in FirstFilterInterface.TypeTref.Value.GetCompositeElementRefs().Values)
                    {
                        FirstInterfaceFilterElements.Add(new CompositeElementRefAdapter(x));
                    }
                }
            }
        }
        /// <summary>
        /// Same as the first-side rebuild, using the second side's type.
        /// </summary>
        private void RefreshSecondInterfaceFilterElements()
        {
            SecondInterfaceFilterElements.Clear();
            if (SecondFilterInterface != null)
            {
                if (SecondFilterInterface.TypeTref.Value != null)
                {
                    foreach (ICompositeElementRef x in SecondFilterInterface.TypeTref.Value.GetCompositeElementRefs().Values)
                    {
                        SecondInterfaceFilterElements.Add(new CompositeElementRefAdapter(x));
                    }
                }
            }
        }

        /// <summary>
        /// Both add and delete commands come from the grid, so binding to either one forces the
        /// grid and its subscriptions into existence.
        /// </summary>
        public ICommand CmdAddMapping => Mappings.NewElementCommand;

        public ICommand CmdDeleteMapping => Mappings.DeleteElementCommand;

        /// <summary>
        /// The grid is created once, with `AddNew(true)` on the model collection as its factory for
        /// new rows. The grid's own handler is attached before `MappingChanged`, so it sees each
        /// change first. These two subscriptions are undone only in `BeforeClosingDialog`.
        /// </summary>
        public GridCollectionViewModel<ISubElementMapping, SubElementWrapper> Mappings
        {
            get
            {
                if (mappings == null)
                {
                    mappings = new GridCollectionViewModel<ISubElementMapping, SubElementWrapper>(Element.SubElementMappings, () => Element.SubElementMappings.AddNew(true), this);
                    Element.SubElementMappings.CollectionChanged += mappings.OnCollectionChanged;
                    Element.SubElementMappings.CollectionChanged += MappingChanged;
                }
                return mappings;
            }
        }
        private GridCollectionViewModel<ISubElementMapping, SubElementWrapper> mappings;

        /// <summary>
        /// Events that are not collection-change arguments, and any action other than Remove, are
        /// ignored. A mapping created by `CreateNewMapping` refreshes the unmapped lists itself.
        /// </summary>
        internal void MappingChanged(object sender, EventArgs e)
        {
            var changes = e as NotifyCollectionChangedEventArgs;
            // So we only refresh the unmapped elements in case of Remove events
            if ((changes != null) &&((changes.Action == NotifyCollectionChangedAction.Remove)))
            {
                RefreshUnmappedElements();
            }
        }
        public string HeaderNameFirstElement => Resources.HeaderFirstElement;

        public string HeaderNameSecondElement => Resources.HeaderSecondElement;

        /// <summary>
        /// The kind of reference is chosen from the first side's type: an implementation data type
        /// gets an implementation sub-element ref, anything else an application composite ref. Only
        /// the first entry of `FirstElements` is used. If it has the wrong kind, it is deleted and
        /// replaced by a new ref of the right kind, moved to index 0; later entries are untouched.
        /// `FirstFilterInterface` must be set, because its type is read unguarded. `value` may be
        /// null and is passed on as is.
        /// </summary>
        internal void SetFirstMapping(ISubElementMapping mapping, ICompositeElementRef value)
        {

            if (FirstFilterInterface.TypeTref.Value is IAbstractImplementationDataType)
            {
                IImplementationDataTypeSubElementRef subElementRef;
                if (!mapping.FirstElements.Any())
                {
                    subElementRef = mapping.FirstElements.AddNewImplementationDataTypeSubElementRef();
                }
                else
                {
                    subElementRef = mapping.FirstElements.FirstOrDefault() as IImplementationDataTypeSubElementRef;
                    if (subElementRef == null)
                    {
                        mapping.FirstElements.First().Delete();
                        subElementRef = mapping.FirstElements.AddNewImplementationDataTypeSubElementRef();
                        mapping.FirstElements.TryMove(subElementRef, 0);
                    }
                }
                subElementRef.SetCompositeElementRef(FirstFilterInterface, value);
            }
            else
            {
                // Example: if `FirstElements` starts empty, a new application composite ref is
                // added. If it starts with an implementation ref, that ref is deleted and an
                // application ref takes index 0.
                IApplicationCompositeDataTypeSubElementRef subElementRef;
                if (!mapping.FirstElements.Any())
                {
                    subElementRef = mapping.FirstElements.AddNewApplicationCompositeDataTypeSubElementRef();
                }
                else
                {
                    subElementRef = mapping.FirstElements.FirstOrDefault() as IApplicationCompositeDataTypeSubElementRef;
                    if (subElementRef == null)
                    {
                        mapping.FirstElements.First().Delete();
                        subElementRef = mapping.FirstElements.AddNewApplicationCompositeDataTypeSubElementRef();
                        mapping.FirstElements.TryMove(subElementRef, 0);
                    }
                }
                subElementRef.SetCompositeElementRef(FirstFilterInterface, value);
            }
        }

        /// <summary>
        /// Mirrors `SetFirstMapping` on `SecondElements`, choosing the ref kind from the second
        /// side's type. `SecondFilterInterface` must be set.
        /// </summary>
        internal void SetSecondMapping(ISubElementMapping mapping, ICompositeElementRef tmp)
        {
            if (SecondFilterInterface.TypeTref.Value is IAbstractImplementationDataType)
            {
                IImplementationDataTypeSubElementRef subElementRef;
                if (!mapping.SecondElements.Any())
                {
                    subElementRef = mapping.SecondElements.AddNewImplementationDataTypeSubElementRef();
                }
                else
                {
                    subElementRef = mapping.SecondElements.FirstOrDefault() as IImplementationDataTypeSubElementRef;
                    if (subElementRef == null)
                    {
                        mapping.SecondElements.First().Delete();
                        subElementRef = mapping.SecondElements.AddNewImplementationDataTypeSubElementRef();
                        mapping.SecondElements.TryMove(subElementRef, 0);
                    }
                }
                subElementRef.SetCompositeElementRef(SecondFilterInterface, tmp);
            }
            else
            {
                IApplicationCompositeDataTypeSubElementRef subElementRef;
                if (!mapping.SecondElements.Any())
                {
                    subElementRef = mapping.SecondElements.AddNewApplicationCompositeDataTypeSubElementRef();
                }
                else
                {
                    subElementRef = mapping.SecondElements.FirstOrDefault() as IApplicationCompositeDataTypeSubElementRef;
                    if (subElementRef == null)
                    {
                        mapping.SecondElements.First().Delete();
                        subElementRef = mapping.SecondElements.AddNewApplicationCompositeDataTypeSubElementRef();
                        mapping.SecondElements.TryMove(subElementRef, 0);
                    }
                }
                subElementRef.SetCompositeElementRef(SecondFilterInterface, tmp);
            }
        }
        /// <summary>
        /// Asks every grid row to recompute its wrench. Enumerating `Mappings` creates the grid if
        /// it does not exist yet.
        /// </summary>
        public void RefreshWrenches()
        {
            foreach (var wrapper in Mappings)
            {
                wrapper.RefreshWrench();
            }
        }
        /// <summary>
        /// Both lists are cleared first, so an unset side leaves its list empty. The nodes and
        /// leaves returned by the model's unmapped queries are each wrapped in a new
        /// `CompositeElementRef` and then an adapter for display.
        /// </summary>
        public void RefreshUnmappedElements()
        {
            FirstUnmappedElements.Clear();
            SecondUnmappedElements.Clear();
            if (FirstFilterInterface != null)
            {
                foreach(var a in Element.GetFirstUnmappedNodesAndLeafs(FirstFilterInterface))
                {
                    FirstUnmappedElements.Add(new CompositeElementRefAdapter(new CompositeElementRef(a)));
                }
            }
            if (SecondFilterInterface != null)
            {
                foreach (var a in Element.GetSecondUnmappedNodesAndLeafs(SecondFilterInterface))
                {
                    SecondUnmappedElements.Add(new CompositeElementRefAdapter(new CompositeElementRef(a)));
                }
            }
        }

        /// <summary>
        /// Wraps a composite element reference for the lists; `ToString` yields the element's path,
        /// which is what a list shows by default.
        /// </summary>
        public class CompositeElementRefAdapter
        {
            public ICompositeElementRef Item { get; }
            internal CompositeElementRefAdapter(ICompositeElementRef value)
            {
                this.Item = value;
            }
            public override string ToString()
            {
                return this.Item.GetPath();
            }
        }
        /// <summary>
        /// Adds a mapping with `AddNew(false)`, unlike the grid factory, then fills both sides. A
        /// null argument gives a null element through `?.`, while a non-adapter argument makes the
        /// cast throw `InvalidCastException`. Both sides must be set, since the Set methods read
        /// their types. The unmapped lists are refreshed here because `MappingChanged` reacts only
        /// to removals.
        /// </summary>
        public void CreateNewMapping(object first, object second)
        {
            var mapping = Element.SubElementMappings.AddNew(false);
            SetFirstMapping(mapping, ((CompositeElementRefAdapter)first)?.Item);
            SetSecondMapping(mapping, ((CompositeElementRefAdapter)second)?.Item);
            RefreshUnmappedElements();
        }
    }
}
