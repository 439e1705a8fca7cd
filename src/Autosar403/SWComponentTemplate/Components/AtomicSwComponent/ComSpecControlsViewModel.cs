using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.MeasurementDataTrace;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.BaseStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.AtomicSwComponent;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using DomainModel = torneTec.SystemDesk.DomainModel;
using IUnitAndScaleConstraintsCheckViewModel = torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.Basics.IUnitAndScaleConstraintsCheckViewModel;
using IViewModel = torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs.IViewModel;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.AtomicSwComponent
{
}
