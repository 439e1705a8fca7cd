using System.Linq.Expressions;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ModeDeclaration
{
	/// <summary>
	/// Property dialog for a mode declaration group prototype, whose only own setting is the
	/// referenced mode declaration group.
	/// </summary>
	[EntityType(typeof(IModeDeclarationGroupPrototype))]
	[License(LicenseType.SYSTEMDESK)]
	public class ModeDeclarationGroupPrototypeViewModel : NamedEntityPropertyViewModel<IModeDeclarationGroupPrototype, ModeDeclarationGroupPrototypeView>
	{
		#region private members
		private ORPropertyDescriptorViewModel<IModeDeclarationGroup> typeTref;
		#endregion

		#region property [TypeTref]
		/// <summary>
		/// The property TypeTref.
		/// </summary>
		public ORPropertyDescriptorViewModel<IModeDeclarationGroup> TypeTref
		{
			get
			{
				if (this.typeTref == null)
				{
					// Selecting and deleting the type are routed to this class so the reference is
					// changed through TrySetTypeTref.
					this.typeTref = new ORPropertyDescriptorViewModel<IModeDeclarationGroup>(this.Element.TypeTref, this, "TypeTref", null, null);
					this.typeTref.CustomSelectType = this.ShowSelectionDialog;
					this.typeTref.CustomDeleteType = this.DeleteTypeRef;
				}
				return this.typeTref;
			}
		}
		#endregion

		#region constructor [ModeDeclarationGroupPrototypeViewModel]
		/// <summary>
		/// The constructor of the class ModeDeclarationGroupPrototypeViewModel.
		/// </summary>
		public ModeDeclarationGroupPrototypeViewModel() : base()
		{
			// Setting the view-number
			this.MainModuleNumber = 101;
			this.SubModuleNumber = 710;
			this.GeneralContextId = 1020;
			this.SpecialDataContextId = 102;
			this.AdvancedContextId = 100;
		}
		#endregion

		#region method [BeforeOpeningDialog]
		/// <summary>
		/// Performs actions before the load event of the base dialog is processed.
		/// </summary>
		public override void BeforeOpeningDialog()
		{
			// Listens to entity property changes while the dialog is open.
			this.AddEntityPropertyChangedEvent(false);
			base.BeforeOpeningDialog();
		}
		#endregion

		#region method [OnSelectedTabChange]
		/// <summary>
		/// Called when [selected tab change].
		/// </summary>
		protected override void OnSelectedTabChange()
		{
			// An empty property name makes bindings refresh every property when the tab changes.
			base.OnPropertyChanged(string.Empty);
			base.OnSelectedTabChange();
		}

		#endregion

		#region method [ShowSelectionDialog]
		/// <summary>
		/// Opens a dialog to select a mode declaration group
		/// </summary>
		/// <param name="dummy">parameter is not used</param>
		private void ShowSelectionDialog(object dummy)
		{
			// The current type is preselected; if none is set the array holds a single null entry.
			SelectionDialogConfiguration<IModeDeclarationGroup> selectionDialogConfiguration =
				new SelectionDialogConfiguration<IModeDeclarationGroup>
				{
					// Preselection
					PreSelectedElements = new IBaseElement[]
					{
						this.Element.TypeTref.Value
					},
				};

			SelectionDialogResult selectionDlgResult = this.DialogManager.ShowSelectionDialog(selectionDialogConfiguration);

			// Assign selected dt to new data type reference
			if (selectionDlgResult)
			{
				// Every selected group is passed to TrySetTypeTref in turn, so with several
				// selected the last accepted one stays.
				foreach (var newSelection in selectionDlgResult.GetSelectedElements())
				{
					if (newSelection is IModeDeclarationGroup selectedElement)
					{
						this.Element.TrySetTypeTref(selectedElement);
					}
				}

				// Refresh presentation of data type name
				this.OnPropertyChanged("ModeDeclarationGroupName");
			}
		}

		/// <summary>
		/// Sets the data type reference of the element to null
		/// </summary>
		private void DeleteTypeRef(object o)
		{
			// Clears the type reference through the model rather than the field directly.
			this.Element.TrySetTypeTref(null);
		}
		#endregion
	}
}
