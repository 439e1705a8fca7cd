using System.Linq.Expressions;
using System.Windows.Controls;

using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ModeDeclaration
{
	/// <summary>
	/// Property dialog for a mode declaration group: initial mode, category, transition value and
	/// the list of modes.
	/// </summary>
	[EntityType(typeof(IModeDeclarationGroup))]
	[License(LicenseType.SYSTEMDESK)]
	public class ModeDeclarationGroupViewModel : NamedEntityPropertyViewModel<IModeDeclarationGroup, ModeDeclarationGroupView>
	{
		#region private members
		private ORPropertyDescriptorViewModel<IModeDeclaration> initialModeRef;
		private GridCollectionViewModel<IModeDeclaration, ModeDeclarationWrapper> modeDeclarations;
		#endregion

		#region property [InitialModeRef]
		/// <summary>
		/// The property [InitialModeRef].
		/// description: none
		/// </summary>
		public ORPropertyDescriptorViewModel<IModeDeclaration> InitialModeRef
		{
			get
			{
				// The filter offers only modes whose owner is this group as initial mode.
				return this.initialModeRef ?? (this.initialModeRef = new ORPropertyDescriptorViewModel<IModeDeclaration>(this.Element.InitialModeRef, this, "InitialModeRef", mode => mode.Owner.SdId == this.Element.SdId, null));
			}
		}
		#endregion

		#region property [ModeDeclarations]
		/// <summary>
		/// The property ModeDeclarations.
		/// </summary>
		public GridCollectionViewModel<IModeDeclaration, ModeDeclarationWrapper> ModeDeclarations
		{
			get
			{
				if (this.modeDeclarations == null)
				{
					this.modeDeclarations =
						new GridCollectionViewModel<IModeDeclaration, ModeDeclarationWrapper>(this.Element.ModeDeclarations,
							() =>
							{
								// A new mode is only added to the grid when the model accepts it;
								// otherwise the factory returns null.
								if (this.Element.ModeDeclarations.TryAddNew(out IModeDeclaration element, true))
								{
									return element;
								}
								return null;
							}, this);
					this.Element.ModeDeclarations.CollectionChanged += this.modeDeclarations.OnCollectionChanged;
				}
				return this.modeDeclarations;
			}
		}
		#endregion

		#region property [Categories]
		public object Categories
		{
			get
			{
				return ModeDeclarationGroupInfo.ValidCategories;
			}
		}
		#endregion

		#region property [OnTransitionValue]
		/// <summary>
		/// Gets or sets the on transition.
		/// </summary>
		/// <value>
		/// The on transition.
		/// </value>
		public uint? OnTransitionValue
		{
			get
			{
				return this.Element.OnTransitionValue.Value;
			}
			set
			{
				// The error state is keyed to this view model property, and the explicit
				// notification keeps the field in step with the stored value even after a rejected
				// set.
				this.UpdateErrorState<uint?>(this.Element.OnTransitionValue.TrySet(value).MessageText, () => this.OnTransitionValue, ErrorSeverities.ERROR);
				this.OnPropertyChanged("OnTransitionValue");
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether [on transition value enabled].
		/// </summary>
		/// <value>
		///   <c>true</c> if [on transition value enabled]; otherwise, <c>false</c>.
		/// </value>
		public bool OnTransitionValueEnabled
		{
			get 
			{ 
				// Enabled for category EXPLICIT_ORDER, and also while a value is set, so a value
				// left from another category can still be cleared.
				return this.Element.OnTransitionValue.Value.HasValue || this.Element.Category.Value == "EXPLICIT_ORDER";
			}
		}
		#endregion

		#region property [SelectedCategory]
		/// <summary>
		/// Gets or sets the category.
		/// </summary>
		/// <value>
		/// The category.
		/// </value>
		public string SelectedCategory
		{
			get
			{ 
				// Null category is shown as an empty string so the selector has a defined item.
				return this.Element.Category.Value ?? string.Empty;
			}
			set
			{
				if (value != null) { this.Element.TrySetCategory(value); }
				// Notifies all properties because the category changes whether the transition
				// value is enabled.
				this.OnPropertyChanged(string.Empty);
			}
		}
		#endregion

		#region constructor [ModeDeclarationGroupViewModel]
		/// <summary>
		/// The constructor of the class ModeDeclarationGroupViewModel
		/// </summary>
		public ModeDeclarationGroupViewModel() : base()
		{
			// Setting the view-number
			this.MainModuleNumber = 101;
			this.SubModuleNumber = 710;
			this.GeneralContextId = 280;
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
			this.AddEntityPropertyChangedEvent(false);
			base.BeforeOpeningDialog();
		}
		#endregion

		#region method [BeforeClosingDialog]
		/// <summary>
		/// Performs actions before the dialog is closed (only after ok has been clicked).
		/// </summary>
		public override void BeforeClosingDialog()
		{
			// The referenced descriptor and grid only exist if they were read while the dialog was
			// open.
			if (this.initialModeRef != null)
			{
				this.initialModeRef.Dispose();
			}

			if (this.modeDeclarations != null) 
			{ 
				this.modeDeclarations.Dispose();
				this.Element.ModeDeclarations.CollectionChanged -= this.modeDeclarations.OnCollectionChanged;
				this.modeDeclarations = null;
			}

			// True removes the property changed listener added in BeforeOpeningDialog.
			this.AddEntityPropertyChangedEvent(true);
			base.BeforeClosingDialog();
		}
		#endregion

		#region method [OnSelectedTabChange]
		/// <summary>
		/// Called when [selected tab change].
		/// </summary>
		protected override void OnSelectedTabChange()
		{
			base.OnPropertyChanged(string.Empty);
			// The modes grid is refreshed only when its tab is shown; the property creates the
			// grid if binding has not read it yet.
			if (this.SelectedTabItem?.Header?.ToString() == Resources.TabTitleModes)
			{ 
				this.ModeDeclarations.Refresh();
			}
			base.OnSelectedTabChange();
		}
		#endregion
	}
}
