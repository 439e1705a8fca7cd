/*
 * Dialog view model for a mode declaration, bound to ModeDeclarationView and registered for
 * IModeDeclaration under the SYSTEMDESK license. The constructor only sets the view and
 * help-context numbers, and the entity property-change hook is set up before opening.
 */
using System.Linq.Expressions;

using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ModeDeclaration
{
	[EntityType(typeof(IModeDeclaration))]
	[License(LicenseType.SYSTEMDESK)]
	public class ModeDeclarationViewModel : NamedEntityPropertyViewModel<IModeDeclaration, ModeDeclarationView>
	{
		#region constructor [ModeDeclarationViewModel]
		/// <summary>
		/// The constructor of the class ModeDeclarationViewModel
		/// </summary>
		public ModeDeclarationViewModel() : base()
		{
			// Setting the view-number
			this.MainModuleNumber = 101;
			this.SubModuleNumber = 710;
			// Only GeneralContextId differs among the mode and resource dialogs shown, which all
			// share 101, 710, 102 and 100 for the other numbers.
			this.GeneralContextId = 460;
			this.SpecialDataContextId = 102;
			this.AdvancedContextId = 100;
		}
		#endregion

		#region method [BeforeOpeningDialog]
		/// <summary>
		/// Performs actions before the load event of the dialog is processed.
		/// </summary>
		public override void BeforeOpeningDialog()
		{
			// The entity property-change hook is set up first, and then the base load handling
			// runs.
			this.AddEntityPropertyChangedEvent(false);
			base.BeforeOpeningDialog();
		}
		#endregion
	}
}
