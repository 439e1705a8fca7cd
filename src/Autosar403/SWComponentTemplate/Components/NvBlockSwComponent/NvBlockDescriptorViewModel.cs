/*
 * Backs the properties dialog of an NV block descriptor. It exposes the descriptor's RAM block,
 * ROM block, timing event, block needs, data mappings and four role-named client-server ports as
 * bindable text and commands, and each user action writes straight into the wrapped model element.
 * Commands are built lazily on first read and collected in one list, so closing the dialog can
 * dispose them along with the mapping wrappers and the data-type mapping helper created on
 * opening. Each port role is found by its role string among the element's ClientServerPorts
 * assignments. The add path fetches or imports a blueprint interface, creates a port on the owning
 * component and links it to the role, while the library path lets the user pick an existing port.
 * The mapping rows are rebuilt from the model whenever their tab is shown or a selection or
 * cleanup changes them, and each rebuild re-validates every mapping into one invalid flag.
 */
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ServiceNeeds;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Messages;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using DevExpress.Mvvm.Native;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.NvBlockSwComponent
{
	/// <summary>ViewModel for <see cref="T:torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent.INvBlockDescriptor" />.</summary>
	[EntityType(typeof(INvBlockDescriptor))]
	[EntityTypeInContext(typeof(INvBlockDescriptor), typeof(IEcuConfiguration))]
	[License(LicenseType.Professional)]
	public class NvBlockDescriptorViewModel : NamedEntityPropertyViewModel<INvBlockDescriptor, NvBlockDescriptorView>
	{
		/// <summary>
		/// Contains all dynamically added commands to clear up memory.
		/// </summary>
		private List<RelayCommand> commandList;

		/// <summary>
		/// Commands for the RAM block, ROM block and timing event rows. Each getter below builds
		/// its command on first read and registers it in commandList.
		/// </summary>
		private RelayCommand cmdAddRamBlock;

		private RelayCommand cmdAddRomBlock;

		private RelayCommand cmdDeleteRamBlock;

		private RelayCommand cmdDeleteRomBlock;

		private RelayCommand cmdDeleteTimingEvent;

		private RelayCommand cmdLibraryTimingEvent;

		private RelayCommand cmdPropertiesRamBlock;

		private RelayCommand cmdPropertiesRomBlock;

		private RelayCommand cmdPropertiesTimingEvent;

		/// <summary>
		/// Backs DeleteNvBlockDataMapping, which removes the rows currently held in
		/// selectedNvDataMappings.
		/// </summary>
		private RelayCommand deleteNvBlockDataMapping;

		/// <summary>
		/// Rows the user has selected in the mapping list, read by DeleteDataMapping. The instance
		/// never changes, so bindings to it stay valid.
		/// </summary>
		private readonly ObservableCollection<NvBlockDataMappingWrapper> selectedNvDataMappings = new ObservableCollection<NvBlockDataMappingWrapper>();

		/// <summary>
		/// Created eagerly in the constructor, unlike the other commands, because
		/// ClearInvalidNvDataMappingsCommand returns this field without creating it.
		/// </summary>
		private RelayCommand clearNvBlockDataMappingsCommand;

		/// <summary>
		/// Starts true, so the invalid indication reads true until the mapping rows are first
		/// loaded. GetNvDataBlockMappings resets it to false, and ValidateNvDataMapping only ever
		/// raises it.
		/// </summary>
		private bool isNvBlockDataMappingInvalid = true;

		/// <summary>
		/// Set on the first read of NvBlockNeedsView. CreateNvBlockNeeds and the timing event
		/// handlers use this field directly, so they expect it to exist by the time they run.
		/// </summary>
		private NvBlockNeedsViewModel nvBlockNeedsView;

		private RelayCommand selectNvBlockDataMapping;

		/// <summary>
		/// Holds one wrapper per model mapping and is rebuilt wholesale by GetNvDataBlockMappings.
		/// Wrappers are disposed before they are dropped, and again when the dialog closes.
		/// </summary>
		private ObservableCollection<NvBlockDataMappingWrapper> nvBlockDataMappingItems = new ObservableCollection<NvBlockDataMappingWrapper>();

		/// <summary>
		/// Commands for the four role-based client-server ports: NvMAdmin, NvMService,
		/// NvMNotifyJobFinished and NvMNotifyInitBlock. Each role has four commands: add blueprint,
		/// properties, delete, and pick from library.
		/// </summary>
		private RelayCommand cmdAddAdminInterface;

		private RelayCommand cmdPropertiesAdminInterface;

		private RelayCommand cmdDeleteAdmin;

		private RelayCommand cmdLibraryAdmin;

		private RelayCommand cmdAddServiceInterface;

		private RelayCommand cmdPropertiesServiceInterface;

		private RelayCommand cmdDeleteService;

		private RelayCommand cmdLibraryService;

		private RelayCommand cmdAddNotifyJobFinishedInterface;

		private RelayCommand cmdPropertiesNotifyJobFinishedInterface;

		private RelayCommand cmdDeleteNotifyJobFinished;

		private RelayCommand cmdLibraryNotifyJobFinished;

		private RelayCommand cmdAddNotifyInitBlockInterface;

		private RelayCommand cmdPropertiesNotifyInitBlockInterface;

		private RelayCommand cmdDeleteNotifyInitBlock;

		private RelayCommand cmdLibraryNotifyInitBlock;

		/// <summary>
		/// Every command property uses the same lazy pattern: build once, register in commandList
		/// for disposal in BeforeClosingDialog, then return the cached instance. Adding is enabled
		/// only while no RAM block exists.
		/// </summary>
		public ICommand CmdAddRamBlock
		{
			get
			{
				if (this.cmdAddRamBlock == null)
				{
					this.cmdAddRamBlock = new RelayCommand(AddRamBlock, ExistsRamBlockNegation);
					this.commandList.Add(this.cmdAddRamBlock);
				}
				return this.cmdAddRamBlock;
			}
		}

		/// <summary>
		/// This command runs SelectRomBlock, which creates a new ROM block rather than opening a
		/// dialog. It is enabled only while no ROM block exists.
		/// </summary>
		public ICommand CmdAddRomBlock
		{
			get
			{
				if (this.cmdAddRomBlock == null)
				{
					this.cmdAddRomBlock = new RelayCommand(SelectRomBlock, ExistsRomBlockNegation);
					this.commandList.Add(this.cmdAddRomBlock);
				}
				return this.cmdAddRomBlock;
			}
		}

		/// <summary>
		/// Delete and properties for both blocks are enabled only while the block's display text is
		/// non-empty.
		/// </summary>
		public ICommand CmdDeleteRamBlock
		{
			get
			{
				if (this.cmdDeleteRamBlock == null)
				{
					this.cmdDeleteRamBlock = new RelayCommand(DeleteRamBlock, ExistsRamBlock);
					this.commandList.Add(this.cmdDeleteRamBlock);
				}
				return this.cmdDeleteRamBlock;
			}
		}

		public ICommand CmdDeleteRomBlock
		{
			get
			{
				if (this.cmdDeleteRomBlock == null)
				{
					this.cmdDeleteRomBlock = new RelayCommand(DeleteRomBlock, ExistsRomBlock);
					this.commandList.Add(this.cmdDeleteRomBlock);
				}
				return this.cmdDeleteRomBlock;
			}
		}

		/// <summary>
		/// Delete and properties for the timing event are enabled only while the referenced event
		/// yields a non-empty short name.
		/// </summary>
		public ICommand CmdDeleteTimingEvent
		{
			get
			{
				if (this.cmdDeleteTimingEvent == null)
				{
					this.cmdDeleteTimingEvent = new RelayCommand(DeleteTimingEvent, ExistsTimingEvent);
					this.commandList.Add(this.cmdDeleteTimingEvent);
				}
				return this.cmdDeleteTimingEvent;
			}
		}

		/// <summary>
		/// Picking a timing event is gated by CanSelectTimingEvent, so it is tied to the block
		/// needs storing cyclically.
		/// </summary>
		public ICommand CmdLibraryTimingEvent
		{
			get
			{
				if (this.cmdLibraryTimingEvent == null)
				{
					this.cmdLibraryTimingEvent = new RelayCommand(SelectTimingEvent, CanSelectTimingEvent);
					this.commandList.Add(this.cmdLibraryTimingEvent);
				}
				return this.cmdLibraryTimingEvent;
			}
		}

		/// <summary>
		/// Enabled only when block needs exist and their StoreCyclic value is true. Missing needs,
		/// an unset flag or false all give false through the null-conditional chain.
		/// </summary>
		private bool CanSelectTimingEvent(object dummy)
		{
			bool? value = base.Element.NvBlockNeeds.Value?.StoreCyclic.Value;
			return value.GetValueOrDefault() == true && value.HasValue;
		}

		public ICommand CmdPropertiesRamBlock
		{
			get
			{
				if (this.cmdPropertiesRamBlock == null)
				{
					this.cmdPropertiesRamBlock = new RelayCommand(ShowPropertiesRamBlock, ExistsRamBlock);
					this.commandList.Add(this.cmdPropertiesRamBlock);
				}
				return this.cmdPropertiesRamBlock;
			}
		}

		public ICommand CmdPropertiesRomBlock
		{
			get
			{
				if (this.cmdPropertiesRomBlock == null)
				{
					this.cmdPropertiesRomBlock = new RelayCommand(ShowPropertiesRomBlock, ExistsRomBlock);
					this.commandList.Add(this.cmdPropertiesRomBlock);
				}
				return this.cmdPropertiesRomBlock;
			}
		}

		public ICommand CmdPropertiesTimingEvent
		{
			get
			{
				if (this.cmdPropertiesTimingEvent == null)
				{
					this.cmdPropertiesTimingEvent = new RelayCommand(ShowPropertiesTimingEvent, ExistsTimingEvent);
					this.commandList.Add(this.cmdPropertiesTimingEvent);
				}
				return this.cmdPropertiesTimingEvent;
			}
		}

		/// <summary>
		/// Enabled whenever at least one mapping row exists, whether or not any row is selected.
		/// </summary>
		public ICommand DeleteNvBlockDataMapping
		{
			get
			{
				if (this.deleteNvBlockDataMapping == null)
				{
					this.deleteNvBlockDataMapping = new RelayCommand(DeleteDataMapping, DeleteDataMappingEnabled);
					this.commandList.Add(this.deleteNvBlockDataMapping);
				}
				return this.deleteNvBlockDataMapping;
			}
		}

		/// <summary>
		/// Returns the command built in the constructor; there is no lazy creation here.
		/// </summary>
		public ICommand ClearInvalidNvDataMappingsCommand => this.clearNvBlockDataMappingsCommand;

		/// <summary>
		/// True when at least one mapping seen in the last rebuild has an invalid read, written or
		/// written-read reference. The setter raises a change notification on every assignment,
		/// even when the value is unchanged.
		/// </summary>
		public bool IsNvBlockDataMappingInvalid
		{
			get
			{
				return this.isNvBlockDataMappingInvalid;
			}
			private set
			{
				this.isNvBlockDataMappingInvalid = value;
				OnPropertyChanged("IsNvBlockDataMappingInvalid");
			}
		}

		/// <summary>
		/// Reads and writes the model's nullable SupportDirtyFlag directly, so the view always sees
		/// the model value rather than a cached copy.
		/// </summary>
		public bool? IsSupportDirtyFlag
		{
			get
			{
				return base.Element.SupportDirtyFlag.Value;
			}
			set
			{
				base.Element.SupportDirtyFlag.Set(value);
				OnPropertyChanged("IsSupportDirtyFlag");
			}
		}

		public ObservableCollection<NvBlockDataMappingWrapper> NvBlockDataMappingItems => this.nvBlockDataMappingItems;

		/// <summary>
		/// Read live from the model on each access. It can be null, which CanSelectTimingEvent
		/// allows for with its null-conditional access.
		/// </summary>
		public INvBlockNeeds NvBlockNeeds => base.Element.NvBlockNeeds.Value;

		/// <summary>
		/// The creation command is handed to the child view model so that it can ask this class to
		/// create block needs. The command is also registered for disposal.
		/// </summary>
		public NvBlockNeedsViewModel NvBlockNeedsView
		{
			get
			{
				if (this.nvBlockNeedsView == null)
				{
					RelayCommand relayCommand = new RelayCommand(CreateNvBlockNeeds);
					this.commandList.Add(relayCommand);
					this.nvBlockNeedsView = new NvBlockNeedsViewModel(base.Element.NvBlockNeeds.Value, this, relayCommand);
				}
				return this.nvBlockNeedsView;
			}
		}

		/// <summary>
		/// Reachable only through the command created in NvBlockNeedsView, so nvBlockNeedsView is
		/// already set. SetNew creates fresh block needs on the element, and the child view model
		/// is rebound to them.
		/// </summary>
		private void CreateNvBlockNeeds(object dummy)
		{
			this.nvBlockNeedsView.SetNvBlockNeeds(base.Element.NvBlockNeeds.SetNew());
		}

		/// <summary>
		/// Builds "ShortName: TypeShortName"; for example, a block RamBlk typed by UInt16 gives
		/// "RamBlk: UInt16". Without a type only the short name is shown, and without a block the
		/// result is the empty string. The Exists predicates test this text, so it doubles as the
		/// existence check.
		/// </summary>
		public string RamBlock
		{
			get
			{
				if (base.Element.RamBlock.Value != null)
				{
					if (base.Element.RamBlock.Value.TypeTref.Value != null)
					{
						return base.Element.RamBlock.Value.ShortName.Value + ": " + base.Element.RamBlock.Value.TypeTref.Value.ShortName.Value;
					}
					return base.Element.RamBlock.Value.ShortName.Value;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Same format and role as RamBlock, applied to the ROM parameter block.
		/// </summary>
		public string RomBlock
		{
			get
			{
				if (base.Element.RomBlock.Value != null)
				{
					if (base.Element.RomBlock.Value.TypeTref.Value != null)
					{
						return base.Element.RomBlock.Value.ShortName.Value + ": " + base.Element.RomBlock.Value.TypeTref.Value.ShortName.Value;
					}
					return base.Element.RomBlock.Value.ShortName.Value;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Opens the mapping selection dialog. It has no CanExecute predicate, so it is always
		/// enabled.
		/// </summary>
		public ICommand SelectNvBlockDataMapping
		{
			get
			{
				if (this.selectNvBlockDataMapping == null)
				{
					this.selectNvBlockDataMapping = new RelayCommand(SelectNvDataMapping);
					this.commandList.Add(this.selectNvBlockDataMapping);
				}
				return this.selectNvBlockDataMapping;
			}
		}

		public ObservableCollection<NvBlockDataMappingWrapper> SelectedNvDataMappings => this.selectedNvDataMappings;

		/// <summary>
		/// Returns if a RAM block update notification warning message should be visible.
		/// </summary>
		public bool ShowNoRamBlockWarningMessage => !ExistsRamBlock(null);

		/// <summary>Name of the timing event.</summary>
		public string TimingEvent
		{
			// Returns the empty string when no event is referenced; ExistsTimingEvent relies on
			// that.
			get
			{
				ITimingEvent value = base.Element.TimingEventRef.Value;
				if (value != null)
				{
					return value.ShortName.Value;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Builds the data-type mapping tab helper from the element's mapping refs and its used
		/// application data types. BeforeClosingDialog disposes this helper, so the two calls must
		/// come as a pair and in this order.
		/// </summary>
		public override void BeforeOpeningDialog()
		{
			base.BeforeOpeningDialog();
			DataMappingRefImpl = new DataMappingSetTabViewModelImpl(this, base.Element.DataTypeMappingRefs, base.Element.GatherUsedApplicationDataTypes);
		}

		/// <summary>
		/// Disposes all commands and data mapping wrappers to support proper garbage collection.
		/// </summary>
		public override void BeforeClosingDialog()
		{
			// Base cleanup runs first, then every registered command and every current mapping
			// wrapper is disposed. Commands whose getters were never read were never created, so
			// they need no disposal.
			base.BeforeClosingDialog();
			commandList.ForEach(delegate (RelayCommand cmd)
			{
				cmd.Dispose();
			});

			nvBlockDataMappingItems.ForEach(delegate (NvBlockDataMappingWrapper x)
			{
				x.Dispose();
			});
			DataMappingRefImpl.Dispose();
		}

		/// <summary>
		/// Sets the dialog's module and context identifiers and its minimum height. It then creates
		/// commandList before any lazy getter can add to it.
		/// </summary>
		public NvBlockDescriptorViewModel()
		{
			base.MainModuleNumber = 101;
			base.SubModuleNumber = 710;
			base.GeneralContextId = 2290;
			base.SpecialDataContextId = 102;
			base.AdvancedContextId = 100;
			base.DialogMinHeight = 625.0;
			commandList = new List<RelayCommand>();
			clearNvBlockDataMappingsCommand = new RelayCommand(ClearInvalidNvDataMappings);
			commandList.Add(clearNvBlockDataMappingsCommand);
		}

		/// <summary>
		/// True when at least one row exists. The selection is not checked, so DeleteDataMapping
		/// may run with an empty selection, and in that case it does nothing.
		/// </summary>
		internal bool DeleteDataMappingEnabled(object dummy)
		{
			if (NvBlockDataMappingItems.Count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Matches the selected tab by comparing its header text with resource strings, so changing
		/// a resource changes which tab triggers a reload. The mapping tab rebuilds the rows and
		/// validity. The needs tab rebinds the child view model to the element's current needs,
		/// which may have been created or replaced since, and refreshes it.
		/// </summary>
		protected override void OnSelectedTabChange()
		{
			base.OnSelectedTabChange();
			if (base.SelectedTabItem != null && base.SelectedTabItem.Header.Equals(Resources.NvBlockDescrTabDataBlockMapping))
			{
				GetNvDataBlockMappings();
			}
			if (base.SelectedTabItem != null && base.SelectedTabItem.Header.Equals(Resources.NvBlockDscrTabItemBlockNeeds))
			{
				NvBlockNeedsView.SetNvBlockNeeds(base.Element.NvBlockNeeds.Value);
				NvBlockNeedsView.Refresh();
			}
		}

		/// <summary>
		/// The block is created with checkForUsage false. The RamBlock notification lets the view
		/// and the Exists predicates see the new block.
		/// </summary>
		private void AddRamBlock(object obj)
		{
			base.Element.RamBlock.SetNew(checkForUsage: false);
			OnPropertyChanged("RamBlock");
		}

		/// <summary>
		/// Iterates a snapshot of the selection, because removing rows can change it. A row is
		/// removed from the model only if it was still in the item list, and its wrapper is
		/// disposed only if the model removal succeeded.
		/// </summary>
		private void DeleteDataMapping(object obj)
		{
			NvBlockDataMappingWrapper[] array = selectedNvDataMappings.ToArray();
			foreach (NvBlockDataMappingWrapper nvBlockDataMappingWrapper in array)
			{
				if (!nvBlockDataMappingItems.Remove(nvBlockDataMappingWrapper))
				{
					continue;
				}
				if (base.Element.NvBlockDataMappings.Remove(nvBlockDataMappingWrapper.Element))
				{
					nvBlockDataMappingWrapper.Dispose();
				}
				if (base.Element.NvBlockDataMappings.Count == 0)
				{
					base.Element.NvBlockDataMappings.Clear();
				}
			}
		}

		/// <summary>
		/// Walks a copy of the model mappings, because item.Delete removes entries. For each role
		/// reference that is set, ClearInvalid is called with that role. A mapping for which
		/// GetAllWrittenReadNvData then returns nothing is deleted. The rows are rebuilt at the
		/// end, which also recomputes the invalid flag.
		/// </summary>
		private void ClearInvalidNvDataMappings(object obj)
		{
			foreach (INvBlockDataMapping item in base.Element.NvBlockDataMappings.ToArray())
			{
				if (item.ReadNvData.Value != null)
				{
					NvBlockDataMappingsSelectionDialog.ClearInvalid(item.ReadNvData.Value, NvBlockDataMappingsSelectionDialog.NvDataMappingRole.ReadNvData);
				}
				if (item.WrittenNvData.Value != null)
				{
					NvBlockDataMappingsSelectionDialog.ClearInvalid(item.WrittenNvData.Value, NvBlockDataMappingsSelectionDialog.NvDataMappingRole.WrittenNvData);
				}
				if (item.WrittenReadNvData.Value != null)
				{
					NvBlockDataMappingsSelectionDialog.ClearInvalid(item.WrittenReadNvData.Value, NvBlockDataMappingsSelectionDialog.NvDataMappingRole.WrittenReadNvData);
				}
				if (item.GetAllWrittenReadNvData().Count == 0)
				{
					item.Delete();
				}
			}
			GetNvDataBlockMappings();
		}

		/// <summary>
		/// Clearing the reference empties the RamBlock text, which disables delete and properties
		/// and re-enables add.
		/// </summary>
		private void DeleteRamBlock(object obj)
		{
			base.Element.RamBlock.Clear();
			OnPropertyChanged("RamBlock");
		}

		private void DeleteRomBlock(object obj)
		{
			base.Element.RomBlock.Clear();
			OnPropertyChanged("RomBlock");
		}

		/// <summary>
		/// The change notification for the timing event is raised on nvBlockNeedsView rather than
		/// on this view model.
		/// </summary>
		private void DeleteTimingEvent(object obj)
		{
			base.Element.TimingEventRef.Clear();
			nvBlockNeedsView.OnPropertyChanged("TimingEvent");
		}

		/// <summary>
		/// Existence is judged from the display text, so a block with an empty short name and no
		/// type counts as absent.
		/// </summary>
		private bool ExistsRamBlock(object obj)
		{
			return !string.IsNullOrEmpty(RamBlock);
		}

		private bool ExistsRamBlockNegation(object obj)
		{
			return string.IsNullOrEmpty(RamBlock);
		}

		private bool ExistsRomBlock(object obj)
		{
			return !string.IsNullOrEmpty(RomBlock);
		}

		private bool ExistsRomBlockNegation(object obj)
		{
			return string.IsNullOrEmpty(RomBlock);
		}

		private bool ExistsTimingEvent(object obj)
		{
			return !string.IsNullOrEmpty(TimingEvent);
		}

		/// <summary>
		/// Order matters here. The flag is reset before validation because ValidateNvDataMapping
		/// only ORs into it, and old wrappers are disposed before the list is cleared. Example:
		/// mappings A valid, B invalid, C valid take the flag from false to true at B, and it stays
		/// true after C.
		/// </summary>
		private void GetNvDataBlockMappings()
		{
			IsNvBlockDataMappingInvalid = false;
			nvBlockDataMappingItems.ForEach(delegate (NvBlockDataMappingWrapper x)
			{
				x.Dispose();
			});
			nvBlockDataMappingItems.Clear();
			foreach (INvBlockDataMapping item in base.Element.NvBlockDataMappings.ToList())
			{
				nvBlockDataMappingItems.Add(new NvBlockDataMappingWrapper(item, this));
				ValidateNvDataMapping(item);
			}
		}

		/// <summary>
		/// Checks only the roles whose reference is set. A mapping with none set leaves the flag
		/// unchanged.
		/// </summary>
		private void ValidateNvDataMapping(INvBlockDataMapping mapping)
		{
			bool isInvalid = false;
			if (mapping.ReadNvData.Value != null)
			{
				isInvalid |= NvBlockDataMappingsSelectionDialog.IsInvalid(mapping.ReadNvData.Value, NvBlockDataMappingsSelectionDialog.NvDataMappingRole.ReadNvData);
			}
			if (mapping.WrittenNvData.Value != null)
			{
				isInvalid |= NvBlockDataMappingsSelectionDialog.IsInvalid(mapping.WrittenNvData.Value, NvBlockDataMappingsSelectionDialog.NvDataMappingRole.WrittenNvData);
			}
			if (mapping.WrittenReadNvData.Value != null)
			{
				isInvalid |= NvBlockDataMappingsSelectionDialog.IsInvalid(mapping.WrittenReadNvData.Value, NvBlockDataMappingsSelectionDialog.NvDataMappingRole.WrittenReadNvData);
			}
			IsNvBlockDataMappingInvalid = IsNvBlockDataMappingInvalid || isInvalid;
		}

		/// <summary>
		/// Applies the dialog's data and reloads the rows only when the dialog result is true.
		/// Cancelling leaves both the model and the rows untouched.
		/// </summary>
		private void SelectDataMapping()
		{
			NvBlockDataMappingsSelectionDialog nvBlockDataMappingsSelectionDialog = new NvBlockDataMappingsSelectionDialog(base.Element);
			if ((bool)base.DialogManager.ShowSelectionDialog(nvBlockDataMappingsSelectionDialog))
			{
				nvBlockDataMappingsSelectionDialog.ApplyData();
				GetNvDataBlockMappings();
			}
		}

		private void SelectNvDataMapping(object obj)
		{
			SelectDataMapping();
		}

		/// <summary>
		/// Creates a new ROM block on the element without any dialog, just as AddRamBlock does for
		/// RAM.
		/// </summary>
		private void SelectRomBlock(object obj)
		{
			base.Element.RomBlock.SetNew(checkForUsage: false);
			OnPropertyChanged("RomBlock");
		}

		/// <summary>
		/// Preselects the current event, if there is one. On confirmation the reference is cleared
		/// and then set to the first selected element; the cast yields null if that element is not
		/// a timing event. The needs view is notified whether the dialog is confirmed or cancelled.
		/// </summary>
		private void SelectTimingEvent(object obj)
		{
			ITimingEvent value = base.Element.TimingEventRef.Value;
			List<IBaseElement> list = new List<IBaseElement>();
			if (value != null)
			{
				list.Add(value);
			}
			SelectionDialogConfiguration<ITimingEvent> selectionDialogConfiguration = new SelectionDialogConfiguration<ITimingEvent>
			{
				PreSelectedElements = list,
				ElementFilter = SelectionFilterTimingEvent
			};
			SelectionDialogResult selectionDialogResult = base.DialogManager.ShowSelectionDialog(selectionDialogConfiguration);
			if ((bool)selectionDialogResult)
			{
				base.Element.TimingEventRef.Clear();
				base.Element.TimingEventRef.Set(selectionDialogResult.GetSelectedElements().First() as ITimingEvent);
			}
			nvBlockNeedsView.OnPropertyChanged("TimingEvent");
		}

		/// <summary>
		/// Accepts only events whose owner's owner has the same SdId as the component that owns
		/// this descriptor. Null events and events without an owner are rejected first.
		/// </summary>
		private bool SelectionFilterTimingEvent(ITimingEvent timingEvent)
		{
			if (timingEvent != null && timingEvent.Owner != null && timingEvent.Owner.Owner.SdId == (base.Element.Owner as INvBlockSwComponentType)?.SdId)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// There is no null check here; the command is enabled only while ExistsRamBlock holds.
		/// </summary>
		private void ShowPropertiesRamBlock(object obj)
		{
			base.DialogManager.ShowDialog(base.Element.RamBlock.Value, this);
			OnPropertyChanged("RamBlock");
		}

		private void ShowPropertiesRomBlock(object obj)
		{
			IParameterDataPrototype value = base.Element.RomBlock.Value;
			if (value != null)
			{
				base.DialogManager.ShowDialog(value, this);
			}
			OnPropertyChanged("RomBlock");
		}

		private void ShowPropertiesTimingEvent(object obj)
		{
			ITimingEvent value = base.Element.TimingEventRef.Value;
			if (value != null)
			{
				base.DialogManager.ShowDialog(value, this);
			}
			nvBlockNeedsView.OnPropertyChanged("TimingEvent");
		}

		/// <summary>
		/// Shared picker for the four role ports. The port currently assigned to the role is
		/// preselected, the tree is rooted at the owning component, and the filter limits the
		/// choices. Only on confirmation is the role assignment created if missing and pointed at
		/// the first selected port; cancelling creates nothing.
		/// </summary>
		private void SelectNvmCsInterface(string roleBasePortAssignmentName, Predicate<IPortPrototype> filter)
		{
			List<IBaseElement> list = new List<IBaseElement>();
			IRoleBasedPortAssignment roleBasedPortAssignment = base.Element.ClientServerPorts.FirstOrDefault((IRoleBasedPortAssignment x) => x.Role.Value == roleBasePortAssignmentName);
			if (roleBasedPortAssignment != null && roleBasedPortAssignment.PortPrototypeRef.Value != null)
			{
				list.Add(roleBasedPortAssignment.PortPrototypeRef.Value);
			}
			SelectionDialogConfiguration<IPortPrototype> selectionDialogConfiguration = new SelectionDialogConfiguration<IPortPrototype>
			{
				PreSelectedElements = list,
				ElementFilter = filter,
				RootElement = base.Element.Owner,
				SelectionMode = SelectionMode.LockSelection,
				DialogTitle = string.Format(Resources.SelectManagementInterfaceTitle, roleBasePortAssignmentName)
			};
			SelectionDialogResult selectionDialogResult = base.DialogManager.ShowSelectionDialog(selectionDialogConfiguration);
			if ((bool)selectionDialogResult)
			{
				if (roleBasedPortAssignment == null)
				{
					roleBasedPortAssignment = CreateOrGetRoleBasedPortAssignment(roleBasePortAssignmentName);
				}
				IPortPrototype portPrototype = selectionDialogResult.GetSelectedElements().First() as IPortPrototype;
				roleBasedPortAssignment.PortPrototypeRef.Set(portPrototype);
			}
		}

		/// <summary>
		/// Display text for the NvMAdmin role port, built by CreatePortInterfaceName from the
		/// result of GetRolePort, which may be null.
		/// </summary>
		public string AdminInterface => NvBlockConfigurationViewModel.CreatePortInterfaceName(GetRolePort("NvMAdmin"));

		public ICommand CmdAddAdminInterface
		{
			get
			{
				if (this.cmdAddAdminInterface == null)
				{
					this.cmdAddAdminInterface = new RelayCommand(AddAdminBluePrint, NoAdminPort);
					this.commandList.Add(this.cmdAddAdminInterface);
				}
				return this.cmdAddAdminInterface;
			}
		}

		/// <summary>
		/// An assignment that has the role but no port reference still counts as "no port", because
		/// GetRolePort returns the port reference rather than the assignment.
		/// </summary>
		private bool NoAdminPort(object dummy)
		{
			return GetRolePort("NvMAdmin") == null;
		}

		private bool HasAdminPort(object dummy)
		{
			return GetRolePort("NvMAdmin") != null;
		}

		/// <summary>
		/// Returns the port of the first assignment whose role string matches exactly. Later
		/// duplicates are ignored, and a matching assignment without a port yields null.
		/// </summary>
		private IPortPrototype GetRolePort(string role)
		{
			foreach (IRoleBasedPortAssignment item in base.Element.ClientServerPorts)
			{
				if (item.Role.Value == role)
				{
					return item.PortPrototypeRef.Value;
				}
			}
			return null;
		}

		/// <summary>
		/// Stops if the interface is neither found nor imported. Otherwise a new provided port is
		/// added to the owning component, which the cast requires to be an ISwComponentType. The
		/// port is then named, assigned to the role and typed.
		/// </summary>
		private void AddAdminBluePrint(object obj)
		{
			IClientServerInterface clientServerInterface = CreateOrGetManagementInterface("NvMAdmin");
			if (clientServerInterface == null)
			{
				return;
			}
			IPPortPrototype iPPortPrototype = ((ISwComponentType)base.Element.Owner).Ports.AddNewPPortPrototype();
			FillManagementPort(iPPortPrototype, clientServerInterface, "NvMAdmin");
			OnPropertyChanged("AdminInterface");
		}

		/// <summary>
		/// Looks the interface up by name under a fixed two-level package path. If it is absent,
		/// the user is asked; refusal returns null. Otherwise the blueprint file under the BSW
		/// modules path is imported into the root AUTOSAR model and the lookup is repeated, which
		/// can still return null.
		/// </summary>
		private IClientServerInterface CreateOrGetManagementInterface(string interfaceName)
		{
			string[] identifiers = new string[2]
			{
				"AUTOSAR_NvBlockSoftwareComponentType",
				"ClientServerInterfaces"
			};
			IEnvironmentManager iEnvironmentManager = ServiceProvider.TryGetService<IEnvironmentManager>();
			string file = Path.Combine(iEnvironmentManager.BswModulesPath, "NvM\\Config\\torneTec\\Autosar.NvBlockSoftwareComponentType.arxml");
			IClientServerInterface interfaceFromPackage = NvBlockConfigurationViewModel.GetInterfaceFromPackage(interfaceName, identifiers, base.Element.RootAutosar);
			if (interfaceFromPackage == null)
			{
				if (!NvBlockConfigurationViewModel.AskUserImportBluePrintInterfaces())
				{
					return null;
				}
				base.DialogManager.ImportAutosar(base.Element.RootAutosar, file, usexmlnamespaces: true);
			}
			return NvBlockConfigurationViewModel.GetInterfaceFromPackage(interfaceName, identifiers, base.Element.RootAutosar);
		}

		/// <summary>
		/// The port name is built from interfaceName, an underscore and the descriptor's short
		/// name; for example, NvMAdmin and Block1 give NvMAdmin_Block1, which is passed to
		/// CreateNewDefaultName with the port's owner. The role assignment is reused or created
		/// before the interface is set, with reuse false.
		/// </summary>
		private void FillManagementPort(IPortPrototype port, IClientServerInterface iface, string interfaceName)
		{
			port.ShortName.Set(ElementNameHelper.CreateNewDefaultName(port.Owner, interfaceName + "_" + base.Element.ShortName.Value));
			CreateOrGetRoleBasedPortAssignment(interfaceName).PortPrototypeRef.Set(port);
			port.TrySetInterface(iface, reuse: false);
		}

		/// <summary>
		/// Returns the first assignment with the role; otherwise it adds one and sets its role, so
		/// repeated calls with the same role yield one assignment.
		/// </summary>
		private IRoleBasedPortAssignment CreateOrGetRoleBasedPortAssignment(string roleName)
		{
			IRoleBasedPortAssignment roleBasedPortAssignment = base.Element.ClientServerPorts.FirstOrDefault((IRoleBasedPortAssignment i) => i.Role.Value == roleName);
			if (roleBasedPortAssignment != null)
			{
				return roleBasedPortAssignment;
			}
			roleBasedPortAssignment = base.Element.ClientServerPorts.AddNew();
			roleBasedPortAssignment.Role.Set(roleName);
			return roleBasedPortAssignment;
		}

		public ICommand CmdPropertiesAdminInterface
		{
			get
			{
				if (this.cmdPropertiesAdminInterface == null)
				{
					this.cmdPropertiesAdminInterface = new RelayCommand(ShowPropertiesAdminInterface, HasAdminPort);
					this.commandList.Add(this.cmdPropertiesAdminInterface);
				}
				return this.cmdPropertiesAdminInterface;
			}
		}

		/// <summary>
		/// Opens the port's own dialog, then raises AdminInterface so any change to the port or its
		/// interface made there is shown.
		/// </summary>
		private void ShowPropertiesAdminInterface(object obj)
		{
			IPortPrototype rolePort = GetRolePort("NvMAdmin");
			if (rolePort != null)
			{
				base.DialogManager.ShowDialog(rolePort, this);
			}
			OnPropertyChanged("AdminInterface");
		}

		public ICommand CmdDeleteAdmin
		{
			get
			{
				if (this.cmdDeleteAdmin == null)
				{
					this.cmdDeleteAdmin = new RelayCommand(DeleteAdminInterface, HasAdminPort);
					this.commandList.Add(this.cmdDeleteAdmin);
				}
				return this.cmdDeleteAdmin;
			}
		}

		private void DeleteAdminInterface(object obj)
		{
			ClearRoleBasedPortAssignments("NvMAdmin");
			OnPropertyChanged("AdminInterface");
		}

		/// <summary>
		/// Asks once, before the loop, whether the ports should be deleted as well. Every
		/// assignment with the role is removed, duplicates included; the loop runs over a copy
		/// because Delete changes the collection. With No, the ports stay on the component and only
		/// the role links are removed.
		/// </summary>
		private void ClearRoleBasedPortAssignments(string roleName)
		{
			bool deletePorts = SoftwareSystemsMessages.DeletePortPrototypeQuestionMessage().Submit().Display()
				.DialogResult == DialogResultCode.Yes;
			foreach (IRoleBasedPortAssignment item in base.Element.ClientServerPorts.ToArray())
			{
				if (item.Role.Value == roleName)
				{
					if (deletePorts && item.PortPrototypeRef.Value != null)
					{
						item.PortPrototypeRef.Value.Delete();
					}
					item.Delete();
				}
			}
		}

		public ICommand CmdLibraryAdmin
		{
			get
			{
				if (this.cmdLibraryAdmin == null)
				{
					this.cmdLibraryAdmin = new RelayCommand(SelectAdminInterface);
					this.commandList.Add(this.cmdLibraryAdmin);
				}
				return this.cmdLibraryAdmin;
			}
		}

		/// <summary>
		/// The filter admits only provided ports typed by a client-server interface whose short
		/// name is exactly NvMAdmin.
		/// </summary>
		private void SelectAdminInterface(object obj)
		{
			SelectNvmCsInterface("NvMAdmin", SelectAdminInterfaceFilter);
			OnPropertyChanged("AdminInterface");
		}

		private bool SelectAdminInterfaceFilter(IPortPrototype port)
		{
			if (port is IPPortPrototype && port.GetInterface() is IClientServerInterface)
			{
				return port.GetInterface().ShortName.Value == "NvMAdmin";
			}
			return false;
		}

		/// <summary>
		/// The service role mirrors the admin role: a provided port typed by the NvMService
		/// interface.
		/// </summary>
		public string ServiceInterface => NvBlockConfigurationViewModel.CreatePortInterfaceName(GetRolePort("NvMService"));

		public ICommand CmdAddServiceInterface
		{
			get
			{
				if (this.cmdAddServiceInterface == null)
				{
					this.cmdAddServiceInterface = new RelayCommand(AddServiceBluePrint, NoServicePort);
					this.commandList.Add(this.cmdAddServiceInterface);
				}
				return this.cmdAddServiceInterface;
			}
		}

		private bool NoServicePort(object dummy)
		{
			return GetRolePort("NvMService") == null;
		}

		private bool HasServicePort(object dummy)
		{
			return GetRolePort("NvMService") != null;
		}

		/// <summary>
		/// Same flow as AddAdminBluePrint, using the NvMService role and interface name.
		/// </summary>
		private void AddServiceBluePrint(object obj)
		{
			IClientServerInterface clientServerInterface = CreateOrGetManagementInterface("NvMService");
			if (clientServerInterface == null)
			{
				return;
			}
			IPPortPrototype iPPortPrototype = ((ISwComponentType)base.Element.Owner).Ports.AddNewPPortPrototype();
			FillManagementPort(iPPortPrototype, clientServerInterface, "NvMService");
			OnPropertyChanged("ServiceInterface");
		}

		public ICommand CmdPropertiesServiceInterface
		{
			get
			{
				if (this.cmdPropertiesServiceInterface == null)
				{
					this.cmdPropertiesServiceInterface = new RelayCommand(ShowPropertiesServiceInterface, HasServicePort);
					this.commandList.Add(this.cmdPropertiesServiceInterface);
				}
				return this.cmdPropertiesServiceInterface;
			}
		}

		private void ShowPropertiesServiceInterface(object obj)
		{
			IPortPrototype rolePort = GetRolePort("NvMService");
			if (rolePort != null)
			{
				base.DialogManager.ShowDialog(rolePort, this);
			}
			OnPropertyChanged("ServiceInterface");
		}

		public ICommand CmdDeleteServiceInterface
		{
			get
			{
				if (this.cmdDeleteService == null)
				{
					this.cmdDeleteService = new RelayCommand(DeleteServiceInterface, HasServicePort);
					this.commandList.Add(this.cmdDeleteService);
				}
				return this.cmdDeleteService;
			}
		}

		private void DeleteServiceInterface(object obj)
		{
			ClearRoleBasedPortAssignments("NvMService");
			OnPropertyChanged("ServiceInterface");
		}

		public ICommand CmdLibraryServiceInterface
		{
			get
			{
				if (this.cmdLibraryService == null)
				{
					this.cmdLibraryService = new RelayCommand(SelectServiceInterface);
					this.commandList.Add(this.cmdLibraryService);
				}
				return this.cmdLibraryService;
			}
		}

		private void SelectServiceInterface(object obj)
		{
			SelectNvmCsInterface("NvMService", SelectServiceInterfaceFilter);
			OnPropertyChanged("ServiceInterface");
		}

		/// <summary>
		/// Admits only provided ports with a client-server interface named NvMService.
		/// </summary>
		private bool SelectServiceInterfaceFilter(IPortPrototype port)
		{
			if (port is IPPortPrototype && port.GetInterface() is IClientServerInterface)
			{
				return port.GetInterface().ShortName.Value == "NvMService";
			}
			return false;
		}

		/// <summary>
		/// The job-finished notification role uses a required port, unlike admin and service. This
		/// holds both when the port is created from the blueprint and in the library filter.
		/// </summary>
		public string NotifyJobFinishedInterface => NvBlockConfigurationViewModel.CreatePortInterfaceName(GetRolePort("NvMNotifyJobFinished"));

		public ICommand CmdAddNotifyJobFinished
		{
			get
			{
				if (this.cmdAddNotifyJobFinishedInterface == null)
				{
					this.cmdAddNotifyJobFinishedInterface = new RelayCommand(AddNotifyJobFinishedBluePrint, NoNotifyJobFinishedPort);
					this.commandList.Add(this.cmdAddNotifyJobFinishedInterface);
				}
				return this.cmdAddNotifyJobFinishedInterface;
			}
		}

		private bool NoNotifyJobFinishedPort(object dummy)
		{
			return GetRolePort("NvMNotifyJobFinished") == null;
		}

		private bool HasNotifyJobFinishedPort(object dummy)
		{
			return GetRolePort("NvMNotifyJobFinished") != null;
		}

		/// <summary>
		/// Same flow as AddAdminBluePrint, but it adds a required port.
		/// </summary>
		private void AddNotifyJobFinishedBluePrint(object obj)
		{
			IClientServerInterface clientServerInterface = CreateOrGetManagementInterface("NvMNotifyJobFinished");
			if (clientServerInterface == null)
			{
				return;
			}
			IRPortPrototype iRPortPrototype = ((ISwComponentType)base.Element.Owner).Ports.AddNewRPortPrototype();
			FillManagementPort(iRPortPrototype, clientServerInterface, "NvMNotifyJobFinished");
			OnPropertyChanged("NotifyJobFinishedInterface");
		}

		public ICommand CmdPropertiesNotifyJobFinishedInterface
		{
			get
			{
				if (this.cmdPropertiesNotifyJobFinishedInterface == null)
				{
					this.cmdPropertiesNotifyJobFinishedInterface = new RelayCommand(ShowPropertiesNotifyJobFinishedInterface, HasNotifyJobFinishedPort);
					this.commandList.Add(this.cmdPropertiesNotifyJobFinishedInterface);
				}
				return this.cmdPropertiesNotifyJobFinishedInterface;
			}
		}

		private void ShowPropertiesNotifyJobFinishedInterface(object obj)
		{
			IPortPrototype rolePort = GetRolePort("NvMNotifyJobFinished");
			if (rolePort != null)
			{
				base.DialogManager.ShowDialog(rolePort, this);
			}
			OnPropertyChanged("NotifyJobFinishedInterface");
		}

		public ICommand CmdDeleteNotifyJobFinished
		{
			get
			{
				if (this.cmdDeleteNotifyJobFinished == null)
				{
					this.cmdDeleteNotifyJobFinished = new RelayCommand(DeleteNotifyJobFinishedInterface, HasNotifyJobFinishedPort);
					this.commandList.Add(this.cmdDeleteNotifyJobFinished);
				}
				return this.cmdDeleteNotifyJobFinished;
			}
		}

		private void DeleteNotifyJobFinishedInterface(object obj)
		{
			ClearRoleBasedPortAssignments("NvMNotifyJobFinished");
			OnPropertyChanged("NotifyJobFinishedInterface");
		}

		public ICommand CmdLibraryNotifyJobFinished
		{
			get
			{
				if (this.cmdLibraryNotifyJobFinished == null)
				{
					this.cmdLibraryNotifyJobFinished = new RelayCommand(SelectNotifyJobFinishedInterface);
					this.commandList.Add(this.cmdLibraryNotifyJobFinished);
				}
				return this.cmdLibraryNotifyJobFinished;
			}
		}

		private void SelectNotifyJobFinishedInterface(object obj)
		{
			SelectNvmCsInterface("NvMNotifyJobFinished", SelectNotifyJobFinishedInterfaceFilter);
			OnPropertyChanged("NotifyJobFinishedInterface");
		}

		/// <summary>
		/// Admits only required ports with a client-server interface named NvMNotifyJobFinished.
		/// </summary>
		private bool SelectNotifyJobFinishedInterfaceFilter(IPortPrototype port)
		{
			if (port is IRPortPrototype && port.GetInterface() is IClientServerInterface)
			{
				return port.GetInterface().ShortName.Value == "NvMNotifyJobFinished";
			}
			return false;
		}

		/// <summary>
		/// The init-block notification role follows the job-finished pattern: a required port typed
		/// by the NvMNotifyInitBlock interface.
		/// </summary>
		public string NotifyInitBlockInterface => NvBlockConfigurationViewModel.CreatePortInterfaceName(GetRolePort("NvMNotifyInitBlock"));

		public ICommand CmdAddNotifyInitBlockInterface
		{
			get
			{
				if (this.cmdAddNotifyInitBlockInterface == null)
				{
					this.cmdAddNotifyInitBlockInterface = new RelayCommand(AddNotifyInitBlockBluePrint, NoNotifyInitBlockPort);
					this.commandList.Add(this.cmdAddNotifyInitBlockInterface);
				}
				return this.cmdAddNotifyInitBlockInterface;
			}
		}

		private bool NoNotifyInitBlockPort(object dummy)
		{
			return GetRolePort("NvMNotifyInitBlock") == null;
		}

		private bool HasNotifyInitBlockPort(object dummy)
		{
			return GetRolePort("NvMNotifyInitBlock") != null;
		}

		/// <summary>
		/// Adds a required port linked to the NvMNotifyInitBlock role once the interface is found
		/// or imported.
		/// </summary>
		private void AddNotifyInitBlockBluePrint(object obj)
		{
			IClientServerInterface clientServerInterface = CreateOrGetManagementInterface("NvMNotifyInitBlock");
			if (clientServerInterface == null)
			{
				return;
			}
			IRPortPrototype iRPortPrototype = ((ISwComponentType)base.Element.Owner).Ports.AddNewRPortPrototype();
			FillManagementPort(iRPortPrototype, clientServerInterface, "NvMNotifyInitBlock");
			OnPropertyChanged("NotifyInitBlockInterface");
		}

		public ICommand CmdPropertiesNotifyInitBlockInterface
		{
			get
			{
				if (this.cmdPropertiesNotifyInitBlockInterface == null)
				{
					this.cmdPropertiesNotifyInitBlockInterface = new RelayCommand(ShowPropertiesNotifyInitBlockInterface, HasNotifyInitBlockPort);
					this.commandList.Add(this.cmdPropertiesNotifyInitBlockInterface);
				}
				return this.cmdPropertiesNotifyInitBlockInterface;
			}
		}

		private void ShowPropertiesNotifyInitBlockInterface(object obj)
		{
			IPortPrototype rolePort = GetRolePort("NvMNotifyInitBlock");
			if (rolePort != null)
			{
				base.DialogManager.ShowDialog(rolePort, this);
			}
			OnPropertyChanged("NotifyInitBlockInterface");
		}

		public ICommand CmdDeleteNotifyInitBlock
		{
			get
			{
				if (this.cmdDeleteNotifyInitBlock == null)
				{
					this.cmdDeleteNotifyInitBlock = new RelayCommand(DeleteNotifyInitBlockInterface, HasNotifyInitBlockPort);
					this.commandList.Add(this.cmdDeleteNotifyInitBlock);
				}
				return this.cmdDeleteNotifyInitBlock;
			}
		}

		private void DeleteNotifyInitBlockInterface(object obj)
		{
			ClearRoleBasedPortAssignments("NvMNotifyInitBlock");
			OnPropertyChanged("NotifyInitBlockInterface");
		}

		public ICommand CmdLibraryNotifyInitBlock
		{
			get
			{
				if (this.cmdLibraryNotifyInitBlock == null)
				{
					this.cmdLibraryNotifyInitBlock = new RelayCommand(SelectNotifyInitBlockInterface);
					this.commandList.Add(this.cmdLibraryNotifyInitBlock);
				}
				return this.cmdLibraryNotifyInitBlock;
			}
		}

		private void SelectNotifyInitBlockInterface(object obj)
		{
			SelectNvmCsInterface("NvMNotifyInitBlock", SelectNotifyInitBlockInterfaceFilter);
			OnPropertyChanged("NotifyInitBlockInterface");
		}

		/// <summary>
		/// Admits only required ports with a client-server interface named NvMNotifyInitBlock.
		/// </summary>
		private bool SelectNotifyInitBlockInterfaceFilter(IPortPrototype port)
		{
			if (port is IRPortPrototype && port.GetInterface() is IClientServerInterface)
			{
				return port.GetInterface().ShortName.Value == "NvMNotifyInitBlock";
			}
			return false;
		}

		/// <summary>
		/// Null until BeforeOpeningDialog sets it; BeforeClosingDialog disposes it.
		/// </summary>
		public DataMappingSetTabViewModelImpl DataMappingRefImpl
		{
			get;
			set;
		}
	}
}
