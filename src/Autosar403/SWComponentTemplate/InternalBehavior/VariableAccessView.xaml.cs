using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior
{
	/// <summary>
	/// Interaction logic for VariableAccessView.xaml
	/// </summary>
	public partial class VariableAccessView : BaseView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="VariableAccessView" /> class.
		/// </summary>
		public VariableAccessView()
		{
			InitializeComponent();
		}
	}

	/// <summary>
	/// ViewModel class for variable accesses
	/// </summary>
	[EntityType(typeof(IVariableAccess))]
	[License(LicenseType.Addon)]
	public class VariableAccessViewModel : NamedEntityPropertyViewModel<IVariableAccess, VariableAccessView>
	{
		/// <summary>
		/// Gets the description of the referenced variable.
		/// </summary>
		public string AccessedVariable
		{
			get
			{
				// Returns an empty string when there is no reference, or when it holds none of the
				// three supported kinds.
				IAutosarVariableRef varRef = Element.AccessedVariable.Value;

				if (varRef != null)
				{
					IVariableInAtomicSWCTypeInstanceRef instanceRef = varRef.AutosarVariableIref.Value;

					// A local variable reference wins over an instance reference when both are
					// set.
					if (varRef.LocalVariableRef.Value != null)
					{
						// Local variable in same component
						return "Local variable ref: " + varRef.LocalVariableRef.Value.ShortName.Value;
					}
					else if (instanceRef != null)
					{

						// Variable in instance, result in form portShortName.[rootShortName].[contextElementShortName].targetShortName
						List< string > resultParts = new List<string>();
						if (instanceRef.RootVariableDataPrototypeRef.Value != null)
						{
							resultParts.Add(instanceRef.RootVariableDataPrototypeRef.Value.ShortName.Value);
						}
						// Context names keep the order of the context reference list.
						resultParts.AddRange(instanceRef.ContextDataPrototypeRef.Select(context => context.ShortName.Value));


						// A missing port or target shows as "?" so the path keeps its shape
						// instead of failing.
						string componentShortName = instanceRef.PortPrototypeRef.Value != null ? instanceRef.PortPrototypeRef.Value.ShortName.Value : "?";
						string variableShortName = instanceRef.TargetDataPrototypeRef.Value != null ? instanceRef.TargetDataPrototypeRef.Value.ShortName.Value : "?";
						// The port goes in front only after root and context names are added, so
						// it always comes first.
						resultParts.Insert(0, componentShortName);
						resultParts.Add(variableShortName);

						return "Instance ref: " + string.Join(".", resultParts);
					}
					else if (varRef.AutosarVariableInImplDatatype.Value != null)
					{
						return "Unsupported reference: Variable in implementation data type.";
					}
				}

                return string.Empty;
            }
		}

		/// <summary>Default constructor.</summary>
		public VariableAccessViewModel()
		{
			MainModuleNumber = 101;
			SubModuleNumber = 710;
			GeneralContextId = 2320;
		}

		/// <summary>
		/// Handler for opening the dialog.
		/// </summary>
		public override void BeforeOpeningDialog()
		{
			base.BeforeOpeningDialog();
		}

		/// <summary>
		/// Handler for closing the dialog.
		/// </summary>
		public override void BeforeClosingDialog()
		{
			base.BeforeClosingDialog();
		}

		/// <summary>
		/// Called when selected dialog tab.
		/// </summary>
		protected override void OnSelectedTabChange()
		{
			// An empty name raises change for every bound property; the named call raises
			// AccessedVariable as well, since it is computed and not stored.
			OnPropertyChanged(string.Empty);
			OnPropertyChanged(() => AccessedVariable);
			base.OnSelectedTabChange();
		}
	}
}
