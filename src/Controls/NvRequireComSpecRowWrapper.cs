/*
 * Backs one grid row that pairs a port with one variable data element and shows that element's NV
 * require com spec and its init value. The constructor wires five init-value commands to their
 * can-execute checks and then looks up any existing com spec. CreateComSpec creates or deletes the
 * com spec on the port, and RevalidateAfterSubDialog drops the reference if the com spec no longer
 * passes its check. The command handlers open init-value dialogs through PortPrototypeViewModel
 * and then raise property changes so the bound text and visibility properties read the com spec
 * again.
 */
using System.Linq;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using System.Windows.Input;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System.Windows;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
	public class NvRequireComSpecRowWrapper : ComSpecRowWrapper
	{
		#region Constructor
		/// <summary>
		/// The data element this row stands for; it is passed on to every init-value dialog and is
		/// cleared in Dispose.
		/// </summary>
		protected internal IVariableDataPrototype dataElement;
		/// <summary>
		/// Null while the port has no NV require com spec for dataElement; the can-execute checks
		/// and InitValue test for this before reading InitValue.
		/// </summary>
		internal INvRequireComSpec comSpec;

		public NvRequireComSpecRowWrapper(IPortPrototype port,
			IVariableDataPrototype de,
			ComSpecGridControlViewModel view)
			: base(port, view)
		{
			dataElement = de;

			NewLocalInitValueCommand = new RelayCommand(NewLocalInitValue, CanNewLocalInitValue);
			NewLibraryInitValueCommand = new RelayCommand(NewLibraryInitValue, CanNewLocalInitValue);
			SelectInitValueCommand = new RelayCommand(SelectInitValue, CanSelectInitValue);
			// Delete and Properties share CanPropertiesInitValue, so both are enabled only once an
			// init value exists.
			DeleteInitValueCommand = new RelayCommand(DeleteInitValue, CanPropertiesInitValue);
			PropertiesInitValueCommand = new RelayCommand(PropertiesInitValue, CanPropertiesInitValue);

			// Only a lookup; a missing com spec leaves the field null until CreateComSpec(true)
			// calls CreateOrGetNvRequireComSpec.
			comSpec = port.GetNvRequireComSpec(de);
		}
		#endregion

		#region overrides
		public override void Dispose()
		{
			((RelayCommand)NewLocalInitValueCommand).Dispose();
			((RelayCommand)NewLibraryInitValueCommand).Dispose();
			((RelayCommand)SelectInitValueCommand).Dispose();
			((RelayCommand)DeleteInitValueCommand).Dispose();
			((RelayCommand)PropertiesInitValueCommand).Dispose();
			dataElement = null;
			// The commands are disposed before the base class is disposed.
			base.Dispose();
		}

		/// <summary>
		/// If the com spec fails its own check, the row forgets it, so InitValue returns null and
		/// the checks that test comSpec turn false; the model object is not deleted here, unlike in
		/// CreateComSpec(false).
		/// </summary>
		internal override void RevalidateAfterSubDialog()
		{
			//remove comspec if invalid
			if (comSpec != null && !comSpec.CheckThis(null))
			{
				comSpec = null;//remove from ui
			}

			// In WPF bindings an empty property name means all properties changed, so every bound
			// member of this row is read again.
			OnPropertyChanged(string.Empty);
		}

		protected internal override IIdentifiable GetInterfaceElement()
		{
			return dataElement;
		}

		internal override object GetComSpec()
		{
			return comSpec;
		}

		/// <summary>
		/// With true, an existing com spec is reused or a new one is made on the port; with false,
		/// the com spec is removed from the model first and then the reference is cleared, so the
		/// false path needs a non-null comSpec.
		/// </summary>
		internal override void CreateComSpec(bool create)
		{
			if (create)
			{
				comSpec = port.CreateOrGetNvRequireComSpec(dataElement);
			}
			else
			{
				comSpec.Delete();
				comSpec = null;
			}
		}
		#endregion

		#region commands
		//INIT-VALUE
		public bool InitValueEnabled
		{
			get { return ComSpecExists; }
		}

		public string InitValue
		{
			get 
			{
				if (comSpec != null)
				{
					// The current init value, which may be null, and the element's type are turned
					// into the display text.
					return PortPrototypeViewModel.ReadableInitValue(comSpec.InitValue.Value, dataElement.TypeTref.Value);
				}
				else
				{
					return null;
				}
			}
		}

		public ICommand NewLocalInitValueCommand { get; private set; }
		/// <summary>
		/// Runs only when the element's type resolves to an IAutosarDataType. The proxy is first
		/// filled with a value built for that type, so the dialog opens on an existing value. The
		/// row refreshes whatever the dialog returns.
		/// </summary>
		private void NewLocalInitValue(object obj)
		{
			if (dataElement.TypeTref.ValueAs<IAutosarDataType>() != null)
			{
				comSpec.GetInitValueProxy().TryCreateForDataType((IAutosarDataType)dataElement.TypeTref.Value);
				PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(),
				dataElement.TypeTref.ValueAs<IAutosarDataType>(),
				(IARElement)port.Owner,
				port,
				dataElement,
				this.ownerView.OwnerView);
				OnPropertyChanged(string.Empty);
			}
		}

		/// <summary>
		/// For example, if a com spec already has an init value, this returns false: New is
		/// collapsed and Properties is shown instead. A type whose CheckCanCreateConstant is not Ok
		/// also gives false.
		/// </summary>
		private bool CanNewLocalInitValue(object obj)
		{
			return ownerView.IsNotReadOnly && GetComSpec() != null
				&& comSpec.InitValue.Value == null 
				&& dataElement.TypeTref.ValueAs<IAutosarDataType>() != null
				&& dataElement.TypeTref.ValueAs<IAutosarDataType>().CheckCanCreateConstant() == CanCreateConstantKind.Ok;
		}

		public Visibility NewLocalInitValueVisible
		{
			get
			{
				// The visibility follows the can-execute check, so the button is collapsed instead
				// of greyed out.
				return (CanNewLocalInitValue(null) == false ? Visibility.Collapsed : Visibility.Visible);
			}
		}

		public ICommand NewLibraryInitValueCommand { get; private set; } // uses same can method!
		/// <summary>
		/// Opens the edit dialog on the proxy without creating a value first, and refreshes only
		/// when the dialog reports true.
		/// </summary>
		private void NewLibraryInitValue(object obj)
		{
			if (PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(),
				dataElement.TypeTref.ValueAs<IAutosarDataType>(),
				(IARElement)port.Owner,
				port,
				dataElement,
				this.ownerView.OwnerView))
			{
				OnPropertyChanged(string.Empty);
			}
		}

		/// <summary>
		/// gets command which allows to open the init value dialog for the init values
		/// </summary>
		public ICommand SelectInitValueCommand { get; private set; }
		private bool CanSelectInitValue(object obj)
		{
			// Selecting needs only an editable view and a com spec, so it is also offered when an
			// init value is already set.
			return ownerView.IsNotReadOnly && ComSpecExists;
		}
		private void SelectInitValue(object obj)
		{
			//open init value dialog
			if (PortPrototypeViewModel.SelectInitValueForProxy(comSpec.GetInitValueProxy(), this.ownerView.OwnerView))
			{
				OnPropertyChanged(string.Empty);
			}
		}
		public Visibility SelectInitValueVisible
		{
			get
			{
				return (ComSpecExists == false ? Visibility.Collapsed : Visibility.Visible);
			}
		}
		public ICommand DeleteInitValueCommand { get; private set; }
		private void DeleteInitValue(object obj)
		{
			// Reached only through DeleteInitValueCommand, whose check makes sure an init value
			// exists.
			comSpec.InitValue.Value.DeleteForComfortableAccess();
			OnPropertyChanged(string.Empty);
		}

		/// <summary>
		/// gets command which allows to open the init value dialog for the properties
		/// </summary>
		public ICommand PropertiesInitValueCommand { get; private set; }
		private bool CanPropertiesInitValue(object obj)
		{
			return ownerView.IsNotReadOnly && comSpec != null && comSpec.InitValue.Value != null;
		}
		private void PropertiesInitValue(object obj)
		{
			// When confirmed, the owner view's RefreshGUIForAllElements is called instead of
			// raising changes on this row only.
			if (PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(),
				dataElement.TypeTref.ValueAs<IAutosarDataType>(),
				(IARElement)port.Owner,
				port,
				dataElement,
				this.ownerView.OwnerView))
			{
				ownerView.RefreshGUIForAllElements();
			}
		}
		public Visibility PropertiesInitValueVisible
		{
			get
			{
				return (CanPropertiesInitValue(null) == false ? Visibility.Collapsed : Visibility.Visible);
			}
		}

		#endregion
	}

}
