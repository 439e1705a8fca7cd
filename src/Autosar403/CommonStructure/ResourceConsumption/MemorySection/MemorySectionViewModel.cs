/*
 * Dialog view model for a memory section. It binds the section's symbol, alignment, size, options
 * text and software address method reference to MemorySectionView. Each setter passes the input to
 * the element's try-set method and hands the returned message text to UpdateErrorState at ERROR
 * severity, so validation stays in the domain model and the dialog only shows the result. The
 * setters raise no property change themselves. The address method reference view model is created
 * on first read and then reused.
 */
using System.Linq.Expressions;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.IncludedDataTypeSet.MemorySection;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ResourceConsumption;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ResourceConsumption.MemorySection
{
	[EntityType(typeof(IMemorySection))]
	[License(LicenseType.SYSTEMDESK)]
	public class MemorySectionViewModel : NamedEntityPropertyViewModel<IMemorySection, MemorySectionView>
	{
		#region private members

		/// <summary>
		/// This field is filled lazily by SwAddrmethodRef. Unlike InitialModeRef in the group
		/// dialog, it is given no selection predicate.
		/// </summary>
		private ORPropertyDescriptorViewModel<ISwAddrMethod> swAddrmethodRef;

		#endregion

		#region constructor [MemorySectionViewModel]

		/// <summary>
		/// The constructor of the class MemorySectionViewModel
		/// </summary>
		public MemorySectionViewModel() : base()
		{
			// Setting the view-number
			this.MainModuleNumber = 101;
			this.SubModuleNumber = 710;
			this.GeneralContextId = 2220;
			this.SpecialDataContextId = 102;
			this.AdvancedContextId = 100;

			// Sets a minimum dialog height of 420. Among the view models shown, only this one sets
			// a minimum height.
			this.DialogMinHeight = 420.0;
		}

		#endregion

		#region property [Symbol]

		/// <summary>
		/// The property [Symbol]
		/// description: none
		/// </summary>
		public string Symbol
		{
			get
			{
				return this.Element.Symbol.Value;
			}
			set
			{
				ErrorHandlingResult errorHandling = this.Element.Symbol.TrySet(value);
				// The error is keyed by a lambda on the element's Symbol rather than on this
				// property. ConcatenatedOptions, by contrast, uses a string name.
				this.UpdateErrorState(errorHandling.MessageText, () => this.Element.Symbol, ErrorSeverities.ERROR);
			}
		}

		#endregion

		#region property [Alignment]

		/// <summary>
		/// The property [Alignment]
		/// description: none
		/// </summary>
		public uint? Alignment
		{
			get
			{
				return this.Element.Alignment.Value;
			}
			set
			{
				ErrorHandlingResult errorHandling = this.Element.Alignment.TrySet(value);
				this.UpdateErrorState(errorHandling.MessageText, () => this.Element.Alignment, ErrorSeverities.ERROR);
			}
		}

		#endregion

		#region property [Size]

		/// <summary>
		/// The property Size
		/// </summary>
		public uint? Size
		{
			get
			{
				return this.Element.Size.Value;
			}
			set
			{
				ErrorHandlingResult errorHandling = this.Element.Size.TrySet(value);
				this.UpdateErrorState(errorHandling.MessageText, () => this.Element.Size, ErrorSeverities.ERROR);
			}
		}

		#endregion

		#region property [ConcatenatedOptions]

		/// <summary>
		/// The property [ConcatenatedOptions]
		/// </summary>
		public string ConcatenatedOptions
		{
			get
			{
				// All options are edited as one string: ReadableOptions joins them for display,
				// and the setter hands the whole text to TrySetOptions.
				return this.Element.ReadableOptions();
			}
			set
			{
				ErrorHandlingResult errorHandling = this.Element.TrySetOptions(value);
				// The error is attached under the view-model property name ConcatenatedOptions,
				// because the value is composed text and not a single element field.
				this.UpdateErrorState(errorHandling.MessageText, "ConcatenatedOptions", ErrorSeverities.ERROR);
			}
		}

		#endregion

		#region property [SwAddrmethodRef]
		/// <summary>
		/// The property [SwAddrmethodRef]
		/// </summary>
		public ORPropertyDescriptorViewModel<ISwAddrMethod> SwAddrmethodRef
		{
			get
			{
				// The ?? assignment builds the descriptor only once, and later reads return the
				// same instance.
				return this.swAddrmethodRef ?? (this.swAddrmethodRef = new ORPropertyDescriptorViewModel<ISwAddrMethod>(this.Element.SwAddrmethodRef, this, "SwAddrmethodRef", null, null));
			}
		}
		#endregion
	}
}
