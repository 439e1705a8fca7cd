using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    /// <summary>
    /// Base for the mapping dialogs: the subclass supplies the filter guessing, the mapping lookups
    /// and the mapping commands, and this class keeps the filter element lists and the unmapped
    /// lists in step with the two selected interfaces.
    /// </summary>
    public abstract class BasicMappingViewModel<TNamedEntity, TDialog> : NamedEntityPropertyViewModel<TNamedEntity, TDialog>, IBasicMappingViewModel, ICanCreateNewMapping
        where TDialog : BaseView, new()
        where TNamedEntity : IIdentifiable
    {
        #region Fields

        /// <summary>
        /// Null means no first filter is set. The first element lists stay empty and no first
        /// elements are offered as unmapped.
        /// </summary>
        IPortInterface firstFilterInterface;

        RelayCommand cmdDeleteFirstFilter;

        IPortInterface secondFilterInterface;

        RelayCommand cmdDeleteSecondFilter;

        RelayCommand cmdPropertiesFirstFilter;

        RelayCommand cmdPropertiesSecondFilter;

        RelayCommand cmdSelectFirstInterface;

        RelayCommand cmdSelectSecondFilter;

        #endregion

        #region Properties

        public abstract string HeaderNameFirstElement { get; }

        public abstract string HeaderNameSecondElement { get; }

        public virtual bool ShowSubMappings => false;

        /// <summary>
        /// Rebuilt from scratch on every filter change or properties edit, so entries never carry
        /// over between interfaces.
        /// </summary>
        internal ObservableCollection<ShortNameAdapter> FirstInterfaceFilterElements { get; } = new ObservableCollection<ShortNameAdapter>();

        internal ObservableCollection<ShortNameAdapter> SecondInterfaceFilterElements { get; } = new ObservableCollection<ShortNameAdapter>();

        /// <summary>
        /// Filled only by RefreshUnmappedElements. Changing a filter alone does not refresh it.
        /// </summary>
        public ObservableCollection<ShortNameAdapter> FirstUnmappedElements { get; } = new ObservableCollection<ShortNameAdapter>();

        public ObservableCollection<ShortNameAdapter> SecondUnmappedElements { get; } = new ObservableCollection<ShortNameAdapter>();

        #endregion

        #region Commands

        #region First

        /// <summary>
        /// Gets the label for the first filter
        /// </summary>
        public string LabelFirstFilter => Resources.BasicMappingViewModel_LabelFirstFilter_First_interface_;

        /// <summary>
        /// Gets or sets the port interface that is applied as a first filter
        /// </summary>
        public IPortInterface FirstFilterInterface
        {
            get { return firstFilterInterface; }

            set
            {
                // Assigning the same interface again does nothing, so setting it repeatedly causes
                // no redundant refreshes.
                if (firstFilterInterface != value)
                {
                    firstFilterInterface = value;
                    // The element list must be rebuilt before RefreshMappings runs, because
                    // subclasses may read it when building mappings.
                    RefreshFirstInterfaceFilterElements();
                    OnPropertyChanged(nameof(FirstFilterText));
                    RefreshMappings();
                }
            }
        }

        /// <summary>
        /// Gets a text that represents the selected port interface in the first filter
        /// </summary>
        public string FirstFilterText => firstFilterInterface?.ShortName.Value;

        /// <summary>
        /// Clears and fills <see cref="FirstInterfaceFilterElements"/> with new content corresponding to the current <see cref="FirstFilterInterface"/>
        /// </summary>
        private void RefreshFirstInterfaceFilterElements()
        {
            FirstInterfaceFilterElements.Clear();
            if (firstFilterInterface != null)
            {
                foreach (IIdentifiable element in firstFilterInterface.GetInterfaceElements())
                {
                    FirstInterfaceFilterElements.Add(new ShortNameAdapter(element));
                }
            }
        }

        /// <summary>
        /// Gets the command to delete port interface filter
        /// </summary>
        public ICommand CmdDeleteFirstFilter
        {
            get
            {
                if (cmdDeleteFirstFilter == null)
                {
                    // Setting the property to null goes through the setter, so the element list is
                    // cleared and the mappings are refreshed as well.
                    cmdDeleteFirstFilter = new RelayCommand(p => FirstFilterInterface = null, p => FirstFilterInterface != null);
                }

                return cmdDeleteFirstFilter;
            }
        }

        /// <summary>
        /// Gets the command to show properties port interface filter
        /// </summary>
        public ICommand CmdPropertiesFirstFilter
        {
            get
            {
                if (cmdPropertiesFirstFilter == null)
                {
                    // The properties dialog may rename, add or remove interface elements.
                    // Rebuilding afterwards keeps the element list and the mappings in step with
                    // those edits.
                    cmdPropertiesFirstFilter = new RelayCommand(p =>                      {
                              DialogManager.ShowDialog(FirstFilterInterface, this);
                              RefreshFirstInterfaceFilterElements();
                              RefreshMappings();
                          }, 
                          p =>   FirstFilterInterface != null);
                }

                return cmdPropertiesFirstFilter;
            }
        }

        /// <summary>
        /// Gets the command to select first port interface filter
        /// </summary>
        public ICommand CmdSelectFirstFilter
        {
            get
            {
                if (cmdSelectFirstInterface == null)
                {
                    cmdSelectFirstInterface = new RelayCommand(SelectFirstFilterInterface);
                }

                return cmdSelectFirstInterface;
            }
        }

        /// <summary>
        /// Selects the port interface to be applied as a first filter
        /// </summary>
        private void SelectFirstFilterInterface(object dummy)
        {
            // The current filter is passed as the preselection. Whatever comes back, null
            // included, goes through the setter, and an unchanged result triggers no refresh.
            FirstFilterInterface = SelectFilterInterface(FirstFilterInterface);
        }

        #endregion

        #region Second

        /// <summary>
        /// Gets the label for the second filter
        /// </summary>
        public string LabelSecondFilter => Resources.BasicMappingViewModel_LabelSecondFilter_Second_interface_;

        /// <summary>
        /// Gets or sets the port interface that applied as a second filter
        /// </summary>
        public IPortInterface SecondFilterInterface
        {
            get { return secondFilterInterface; }

            set
            {
                if (secondFilterInterface != value)
                {
                    // Same order as the first filter: elements first, then the text notification,
                    // then the mappings.
                    secondFilterInterface = value;
                    RefreshSecondInterfaceFilterElements ();
                    OnPropertyChanged(nameof(SecondFilterText));
                    RefreshMappings();
                }
            }
        }

        /// <summary>
        /// Gets a text that represents the selected port interface in the second filter
        /// </summary>
        public string SecondFilterText => SecondFilterInterface?.ShortName.Value;

        /// <summary>
        /// Clears and fills <see cref="SecondInterfaceFilterElements"/> with new content corresponding to the current <see cref="SecondFilterInterface"/>
        /// </summary>
        private void RefreshSecondInterfaceFilterElements()
        {
            SecondInterfaceFilterElements.Clear();
            if (secondFilterInterface != null)
            {
                foreach (IIdentifiable element in secondFilterInterface.GetInterfaceElements())
                {
                    SecondInterfaceFilterElements.Add(new ShortNameAdapter(element));
                }
            }
        }

        /// <summary>
        /// Gets the command to show properties second port interface filter
        /// </summary>
        public ICommand CmdPropertiesSecondFilter
        {
            get
            {
                if (cmdPropertiesSecondFilter == null)
                {
                    // Both the element list and the mappings are refreshed, because the dialog may
                    // have changed the interface's elements.
                    cmdPropertiesSecondFilter = new RelayCommand(p =>                        {
                              DialogManager.ShowDialog(SecondFilterInterface, this);
                              RefreshSecondInterfaceFilterElements();
                              RefreshMappings();
                          }, 
                          p =>   SecondFilterInterface != null);
                }            return cmdPropertiesSecondFilter;
            }
        }

        /// <summary>
        /// Gets the command to select second port interface filter
        /// </summary>
        public ICommand CmdSelectSecondFilter
        {
            get
            {
                if (cmdSelectSecondFilter == null)
                {
                    cmdSelectSecondFilter = new RelayCommand(SelectSecondFilterInterface);
                }

                return cmdSelectSecondFilter;
            }
        }

        /// <summary>
        /// Selects the port interface to be applied as a second filter
        /// </summary>
        private void SelectSecondFilterInterface(object dummy)
        {
            SecondFilterInterface = SelectFilterInterface(SecondFilterInterface);
        }

        /// <summary>
        /// Gets the command to delete port interface filter
        /// </summary>
        public ICommand CmdDeleteSecondFilter
        {
            get
            {
                if (cmdDeleteSecondFilter == null)
                {
                    cmdDeleteSecondFilter = new RelayCommand(p => SecondFilterInterface = null, p => SecondFilterInterface != null);
                }

                return cmdDeleteSecondFilter;
            }
        }

        #endregion

        /// <summary>
        /// Gets the command to add a new mapping
        /// </summary>
        public abstract ICommand CmdAddMapping { get; }

        /// <summary>
        /// Gets the command to delete a mapping
        /// </summary>
        public abstract ICommand CmdDeleteMapping { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the list of unmappedElements and collects all elements in the first port
        /// interface filter and in the second port interface filter that are not contained
        /// in a mapping.
        /// </summary>
        public void RefreshUnmappedElements()
        {
            // Both lists are cleared even when a filter is null, so stale entries from an earlier
            // interface never remain.
            FirstUnmappedElements.Clear();
            SecondUnmappedElements.Clear();
            if( FirstFilterInterface != null )
            {
                foreach( IIdentifiable element in FirstFilterInterface.GetInterfaceElements() )
                {
                    // The elements are read from the interface itself rather than from
                    // FirstInterfaceFilterElements, so this works even if that list has not been
                    // rebuilt.
                    if( !FirstMappingContains( element ) )
                    {
                        FirstUnmappedElements.Add( new ShortNameAdapter( element ) );
                    }
                }
            }

            if( SecondFilterInterface != null )
            {
                foreach( IIdentifiable element in SecondFilterInterface.GetInterfaceElements() )
                {
                    if( !SecondMappingContains( element ) )
                    {
                        SecondUnmappedElements.Add( new ShortNameAdapter( element ) );
                    }
                }
            }
        }

        /// <summary>
        /// Sets the first interface filter to null and the second interface filter according to
        /// the existing port prototypes in an <see cref="Swc">SWC</see> and their corresponding
        /// types.
        /// </summary>
        protected void GuessFilter()
        {
            // First and then second. Each guess goes through a property setter, so each can
            // trigger its own RefreshMappings.
            GuessFirstFilterInterface();
            GuessSecondFilterInterface();
        }

        /// <summary>
        /// Sets the first interface filter to null, or according to an existing first port prototype
        /// in an <see cref="Swc"/> or for <see cref="PortInterfaceSwitchMapping"/> to an existing
        /// mode-switch with a <see cref="ModeSwitchInterface"/>
        /// </summary>
        internal abstract void GuessFirstFilterInterface();


        /// <summary>
        /// Sets the second interface filter according to the existing port prototypes in an
        /// <see cref="Swc"/> and their corresponding types.
        /// </summary>
        internal abstract void GuessSecondFilterInterface();

        /// <summary>
        /// Creates new mapping entries for all elements contained in the first port interface filter
        /// that are not contained in a mapping yet and adds them to the <see cref="ViewModelBase{
        /// Dialog, IPortInterfaceMapping}.Maps"/> collection.
        /// </summary>
        internal abstract void RefreshMappings();

        /// <summary>
        /// Refresh the view´s command buttons
        /// </summary>
        public abstract void RefreshWrenches();

        /// <summary>
        /// Creates a new mapping between the given first and second element
        /// </summary>
        public abstract void CreateNewMapping(object first, object second);

        #region Commands

        /// <summary>
        /// Shows a dialog to open a port interface and replaces the current port interface in the
        /// <see cref="BasicMappingViewModel{TNamedEntity, TDialog}"/> to the
        /// new selected one.
        /// </summary>
        internal abstract IPortInterface SelectFilterInterface( IPortInterface preSelection );

        /// <summary>
        /// Determines if the first interface filter is contained in an existing mapping
        /// </summary>
        internal abstract bool FirstMappingContains( IIdentifiable element );

        /// <summary>
        /// Determines if the second interface filter is contained in an existing mapping
        /// </summary>
        internal abstract bool SecondMappingContains( IIdentifiable element );

        /// <inheritdoc />
        public override void BeforeClosingDialog()
        {
            // Each command is disposed and then nulled, so reading a command property after the
            // dialog closes builds a fresh command instead of returning a disposed one.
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

            cmdSelectSecondFilter?.Dispose();
            cmdSelectSecondFilter = null;

            // The unmapped lists are not cleared here. Only the filter element lists are.
            FirstInterfaceFilterElements.Clear();
            SecondInterfaceFilterElements.Clear();
        }

        #endregion

        #region Override

        /// <inheritdoc />
        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();
            // The filters are guessed only after the base preparation has finished, so the guesses
            // run against an initialised view model.
            GuessFilter();
        }

        /// <inheritdoc />
        protected override void OnSelectedTabChange()
        {
            // Tabs are matched by a header text that contains "Mapping". A header whose text lacks
            // that word, for example after localisation, skips the refresh.
            if ((SelectedTabItem != null) && ((SelectedTabItem.Header).ToString().Contains("Mapping")))
            {
                RefreshMappings();
            }

            base.OnSelectedTabChange();
        }

        #endregion

        #region EventHandlers
        /// <summary>
        /// Event to call when the elements of a port interface mapping changed
        /// </summary>
        private void MappingChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only removals refresh the unmapped lists, because a removed mapping frees its
            // elements. Additions, replacements and resets leave the lists as they are.
            if ((e != null) && (e.Action == NotifyCollectionChangedAction.Remove))
            {
                RefreshUnmappedElements();
            }
        }

        #endregion

        #endregion
    }
}
