/*
 * Builds and backs the grid rows for parameter provide com specs.
 * ParameterProvideComSpecMode.AddPort goes through the parameters of the port's parameter
 * interface and adds one ParameterProvideComSpecRowWrapper per parameter to the inherited elements
 * list; the mode also supplies the parameter column header. Each row holds its parameter and the
 * matching com spec, if there is one. CreateComSpec creates or deletes that com spec on the port,
 * and RevalidateAfterSubDialog forgets it when it fails its check. The init-value commands open
 * dialogs through PortPrototypeViewModel and then refresh this row's bindings, or, after the
 * properties dialog, call the owner view's RefreshGUIForAllElements.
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
	internal class ParameterProvideComSpecMode : ComSpecMode
	{
		#region Constructor

		internal ParameterProvideComSpecMode(ComSpecGridControlViewModel view)
			: base(view)
		{}
		#endregion

		#region overrides
		/// <summary>
		/// Expects the port's interface to be an IParameterInterface; rows are appended in the
		/// order of its Parameters, one per parameter.
		/// </summary>
		internal override void AddPort(IPortPrototype port)
		{
			foreach (IParameterDataPrototype p in (port.GetInterface() as IParameterInterface).Parameters)
			{
				AddWrapperForInterfaceElement(port, p);
			}
		}
		#endregion

		#region helpers

		/// <summary>
		/// Each row gets the mode's owner view, which the row reads for the read-only state and the
		/// dialog owner.
		/// </summary>
		private void AddWrapperForInterfaceElement(IPortPrototype port, IParameterDataPrototype operation)
		{
				elements.Add(new ParameterProvideComSpecRowWrapper(port, operation, ownerView));
		}
		internal override string GetInterfaceElementHeader()
		{
			// The header text for the interface-element column comes from the resource string.
			return Properties.Resources.ColumnHeaderParameter;
		}

		#endregion
	}

	public class ParameterProvideComSpecRowWrapper : ComSpecRowWrapper
	{
		#region Constructor
		/// <summary>
		/// The parameter this row stands for; it is cleared in Dispose.
		/// </summary>
		protected internal IParameterDataPrototype parameter;
		/// <summary>
		/// Null while the port has no provide com spec for the parameter; the can-execute checks
		/// and InitValue test for this.
		/// </summary>
		internal IParameterProvideComSpec comSpec;

		internal ParameterProvideComSpecRowWrapper(IPortPrototype port,
			IParameterDataPrototype p,
			ComSpecGridControlViewModel view)
			: base(port, view)
		{
			parameter = p;

			NewLocalInitValueCommand = new RelayCommand(NewLocalInitValue, CanNewLocalInitValue);
			NewLibraryInitValueCommand = new RelayCommand(NewLibraryInitValue, CanNewLocalInitValue);
			SelectInitValueCommand = new RelayCommand(SelectInitValue, CanSelectInitValue);
			DeleteInitValueCommand = new RelayCommand(DeleteInitValue, CanPropertiesInitValue);
			PropertiesInitValueCommand = new RelayCommand(PropertiesInitValue, CanPropertiesInitValue);

			// The lookup goes through GetParameterSenderComSpec, but creation in CreateComSpec
			// goes through CreateOrGetParameterProvideComSpec.
			comSpec = port.GetParameterSenderComSpec(p);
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
			parameter = null;
			base.Dispose();
		}

		/// <summary>
		/// A com spec that fails CheckThis is dropped from the row only, and the empty property
		/// name then makes WPF read every binding of the row again.
		/// </summary>
		internal override void RevalidateAfterSubDialog()
		{
			//remove comspec if invalid
			if (comSpec != null && !comSpec.CheckThis(null))
			{
				comSpec = null;//remove from ui
			}

			OnPropertyChanged(string.Empty);
		}
		protected internal override IIdentifiable GetInterfaceElement()
		{
			return parameter;
		}

		internal override object GetComSpec()
		{
			return comSpec;
		}

		/// <summary>
		/// On false, the com spec is deleted from the model before the reference is cleared, so
		/// this path needs an existing com spec.
		/// </summary>
		internal override void CreateComSpec(bool create)
		{
			if (create)
			{
				comSpec = port.CreateOrGetParameterProvideComSpec(parameter);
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
					// The init value may be null here; it is formatted together with the
					// parameter's type.
					return PortPrototypeViewModel.ReadableInitValue(comSpec.InitValue.Value, parameter.TypeTref.Value);
				}
				else
				{
					return null;
				}
			}
		}
		public ICommand NewLocalInitValueCommand { get; private set; }
		/// <summary>
		/// The proxy is filled with a value for the parameter's type before the dialog opens, and
		/// the row refreshes whatever the dialog returns.
		/// </summary>
		private void NewLocalInitValue(object obj)
		{
			if (parameter.TypeTref.ValueAs<IAutosarDataType>() != null)
			{
				comSpec.GetInitValueProxy().TryCreateForDataType((IAutosarDataType)parameter.TypeTref.Value);
				PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(),
				parameter.TypeTref.ValueAs<IAutosarDataType>(),
				(IARElement)port.Owner,
				port,
				parameter,
				this.ownerView.OwnerView);
				OnPropertyChanged(string.Empty);
			}
		}
		/// <summary>
		/// Example: an editable view, a com spec without an init value, and a type whose
		/// CheckCanCreateConstant gives Ok result in true; once a value is set, this turns false
		/// and Properties takes over.
		/// </summary>
		private bool CanNewLocalInitValue(object obj)
		{
			return ownerView.IsNotReadOnly && GetComSpec() != null
				&& comSpec.InitValue.Value == null 
				&& parameter.TypeTref.ValueAs<IAutosarDataType>() != null 
				&& parameter.TypeTref.ValueAs<IAutosarDataType>().CheckCanCreateConstant() == CanCreateConstantKind.Ok;
		}

		public Visibility NewLocalInitValueVisible
		{
			get
			{
				// Mirrors the can-execute check, so the button is collapsed instead of disabled.
				return (CanNewLocalInitValue(null) == false? Visibility.Collapsed : Visibility.Visible);
			}
		}

		public ICommand NewLibraryInitValueCommand { get; private set; } // uses same can method!
		/// <summary>
		/// No value is created first; the row refreshes only when the dialog returns true.
		/// </summary>
		private void NewLibraryInitValue(object obj)
		{
			if (PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(),
				parameter.TypeTref.ValueAs<IAutosarDataType>(),
				(IARElement)port.Owner,
				port,
				parameter,
				this.ownerView.OwnerView))
			{
				OnPropertyChanged(string.Empty);;
			}
		}
		/// <summary>
		/// gets command which allows to open the init value dialog for the init values
		/// </summary>
		public ICommand SelectInitValueCommand { get; private set; }
		/// <summary>
		/// Needs only an editable view and an existing com spec.
		/// </summary>
		private bool CanSelectInitValue(object obj)
		{
			return ownerView.IsNotReadOnly && ComSpecExists;
		}
		private void SelectInitValue(object obj)
		{
			//open init value dialog
			if (PortPrototypeViewModel.SelectInitValueForProxy(comSpec.GetInitValueProxy(), this.ownerView.OwnerView))
			{
				OnPropertyChanged(string.Empty); ;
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
			// Only reachable through the command guarded by CanPropertiesInitValue, which requires
			// an init value.
			comSpec.InitValue.Value.DeleteForComfortableAccess();
			OnPropertyChanged(string.Empty); ;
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
			// After a confirmed dialog, the whole owner view is refreshed instead of only this
			// row.
			if (PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(),
				parameter.TypeTref.ValueAs<IAutosarDataType>(),
				(IARElement)port.Owner,
				port,
				parameter,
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
