/*
 * Selection states for the com spec controls, each numbered explicitly from 0 to 22 with no gaps.
 * Values 2 to 13 pair a provide-side and a require-side name for each interface kind. The later
 * values name a kind without a side.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using DomainModel = torneTec.SystemDesk.DomainModel;
using IViewModel = torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs.IViewModel;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.AtomicSwComponent
{
	/// <summary>
	/// An enum used to express the current status of a port grid row selection
	/// </summary>
	enum ComSpecControlSelectionKind
	{
		/// <summary>
		/// Zero, the enum's default value, stands for no selection, so an uninitialised field reads
		/// as NonSelection.
		/// </summary>
		NonSelection = 0,
		InvalidSelection = 1,
		ClientComSpecs = 2,
		ServerComSpecs = 3,
		SenderComSpecs = 4,
		ReceiverComSpecs = 5,
		ModeSenderComSpecs = 6,
		ModeReceiverComSpecs = 7,
		NvProvideComSpecs = 8,
		NvRequireComSpecs = 9,
		ParameterProvideComSpecs = 10,
		ParameterRequireComSpecs = 11,
		ServiceProvideComSpecs = 12,
		ServiceRequireComSpecs = 13,
		/// <summary>
		/// This is the first value that names a kind without a side. PersistencyDataComSpecs does
		/// the same at 17, after its two sided values.
		/// </summary>
		ServiceComSpecs = 14,
		PersistencyDataRequiredComSpecs = 15,
		PersistencyDataProvidedComSpecs = 16,
		PersistencyDataComSpecs = 17,
		/// <summary>
		/// Values 18 to 22 likewise name an interface kind without a side, one for each kind that
		/// had sided values from 2 to 11.
		/// </summary>
		ClientServerComSpecs = 18,
		ModeSwitchSenderReceiverComSpecs = 19,
		NvComSpecs = 20,
		ParameterComSpecs = 21,
		SenderReceiverComSpecs = 22
	}
}
