/*
 * Binds the properties of an ISwBaseType element to the base type dialog. Getters read straight
 * from Element, so no copies of the values are kept here. Most setters pass the value to the
 * element's TrySet and hand the returned message text to UpdateErrorState, together with an
 * expression that names the element property the error belongs to. AddEntityPropertyChangedEvent
 * is called with false before the dialog opens and with true before it closes, each time before
 * the base class runs.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel;
using torneTec.SystemDesk.DomainModel.AUTOSAR;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.BaseTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Exceptions;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using IViewModel = torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs.IViewModel;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.BaseTypes
{
	[EntityType(typeof (ISwBaseType))]
	[License(LicenseType.Elementary)]
	public class SwBaseTypeViewModel: NamedEntityPropertyViewModel<ISwBaseType, SwBaseTypeView>
	{
		#region Properties

		#region Category

		public string[] Categories
		{
			// The element works out the valid categories on every read; this class does not cache
			// them.
			get { return Element.GetValidCategories(); }
		}

		public string SelectedCategory
		{
			get { return Element.Category.Value; }
			set
			{
				// The returned result can be tested as a bool for success, and it also carries a
				// message and any exception.
				var result = Element.TrySetCategory(value);

				// The error state is refreshed on success and on every failure except a user
				// cancellation, so a cancelled change keeps the previous message.
				if (result || !(result.Exception is UserCanceledOperationException))
				{
					UpdateErrorState(result.MessageText, () => Element.Category);
				}

				// The notification is raised after every attempt, whether it succeeded, failed or
				// was cancelled.
				OnPropertyChanged($"");
			}
		}

		#endregion

		#region SupportedEncodings
		public string[] SupportedEncodings
		{
			get { return SwBaseTypeInfo.ValidEncodings; }
		}
		#endregion

		#region BaseTypeEncoding

		public string BaseTypeEncoding
		{
			get { return Element.BaseTypeEncoding.Value; }
			set
			{
				// Unlike the other setters, this one discards the TrySet result and leaves the
				// error state untouched. The notification that follows makes the view reread
				// whatever value the element actually holds.
				Element.BaseTypeEncoding.TrySet(value);
				OnPropertyChanged("BaseTypeEncoding");
			}
		}

		#endregion

		#region ByteOrder

		public ByteOrderEnum ByteOrder
		{
			get { return Element.ByteOrder.Value; }
			set
			{
				UpdateErrorState(Element.ByteOrder.TrySet(value).MessageText, () => Element.ByteOrder);
			}
		}

		#endregion

		#region BaseTypeSize

		public uint? BaseTypeSize
		{
			get { return Element.BaseTypeSize.Value; }
			set
			{
				UpdateErrorState(Element.BaseTypeSize.TrySet(value).MessageText, () => Element.BaseTypeSize);
			}
		}

		#endregion

		#region MemAlignment

		public uint? MemAlignment
		{
			get { return Element.MemAlignment.Value; }
			set
			{
				UpdateErrorState(Element.MemAlignment.TrySet(value).MessageText, () => Element.MemAlignment);
			}
		}

		#endregion

		#region NativeDeclaration

		public string NativeDeclaration
		{
			get { return Element.NativeDeclaration.Value; }
			set
			{
				UpdateErrorState(Element.NativeDeclaration.TrySet(value).MessageText, () => Element.NativeDeclaration);
			}
		}

		#endregion

		#endregion

		#region Constructor

		public SwBaseTypeViewModel()
		{
			MainModuleNumber = 101;
			SubModuleNumber = 710;

			GeneralContextId = 901;
			SpecialDataContextId = 102; 
			AdvancedContextId = 100;
			DialogMinHeight = 520;
		}

		#endregion

		#region Overrides from IViewModel

		public override void BeforeOpeningDialog()
		{
			AddEntityPropertyChangedEvent(false);
			base.BeforeOpeningDialog();
		}

		public override void BeforeClosingDialog()
		{
			AddEntityPropertyChangedEvent(true);
			base.BeforeClosingDialog();
		}

		#endregion

		protected override void OnSelectedTabChange()
		{
			base.OnSelectedTabChange();

			OnPropertyChanged($"");
		}
	}
}
