using System.Linq.Expressions;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ResourceConsumption;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ResourceConsumption
{
	/// <summary>
	/// Property dialog for a resource consumption element; its only own content is the grid of
	/// memory sections.
	/// </summary>
	[EntityType(typeof(IResourceConsumption))]
	[License(LicenseType.SYSTEMDESK)]
	public class ResourceConsumptionViewModel : NamedEntityPropertyViewModel<IResourceConsumption, ResourceConsumptionView>
	{
		#region private members

		GridCollectionViewModel<IMemorySection, MemorySectionWrapper> memorySections;

		#endregion

		#region constructor [ResourceConsumptionViewModel]

		/// <summary>
		/// The constructor of the class ResourceConsumptionViewModel
		/// </summary>
		public ResourceConsumptionViewModel() : base()
		{
			// Setting the view-number
			this.MainModuleNumber = 101;
			// Context ids pick the help topic for each tab; only the general one differs from the
			// sibling dialogs.
			this.SubModuleNumber = 710;
			this.GeneralContextId = 2200;
			this.SpecialDataContextId = 102;
			this.AdvancedContextId = 100;
		}

		#endregion

		#region property [MemorySections]

		/// <summary>
		/// The property [MemorySections]
		/// </summary>
		public GridCollectionViewModel<IMemorySection, MemorySectionWrapper> MemorySections
		{
			get
			{
				if (this.memorySections == null)
				{
					// The collection is created on first read and hooked to the element's
					// CollectionChanged so edits made elsewhere show in the grid.
					this.memorySections =
						new GridCollectionViewModel<IMemorySection, MemorySectionWrapper>(this.Element.MemorySections,
							() =>
							{
								IMemorySection element;

								// A new memory section is only handed to the grid when the model
								// accepts it; on refusal the factory returns null.
								if (this.Element.MemorySections.TryAddNew(out element, true))
								{
									return element;
								}
								return null;
							}, this);
					this.Element.MemorySections.CollectionChanged += this.memorySections.OnCollectionChanged;
				}
				return this.memorySections;
			}
		}

		#endregion

		#region method [BeforeOpeningDialog]

		/// <summary>
		/// Performs actions before the load event of the dialog is processed
		/// The dialog is not shown until this method is finished
		/// </summary>
		public override void BeforeOpeningDialog()
		{
			base.BeforeOpeningDialog();
		}

		#endregion

		#region method [BeforeClosingDialog]

		/// <summary>
		/// Performs actions before the dialog is closed (only after ok has been clicked).
		/// </summary>
		public override void BeforeClosingDialog()
		{
			// Only unhook and dispose when the grid was ever read; otherwise nothing was
			// subscribed.
			if (this.memorySections != null)
			{
				// Unsubscribe before disposing so the element no longer calls into a disposed
				// grid, then clear the field so a later read builds a fresh one.
				this.Element.MemorySections.CollectionChanged -= this.memorySections.OnCollectionChanged;
				this.memorySections.Dispose();
				this.memorySections = null;
			}
			base.BeforeClosingDialog();
		}

		#endregion
	}
}
