using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.DialogWrapper;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Layout.Base;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.UserControls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterfaceMapping;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.PortInterfaceMapper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.ModelBrowserServices;
using torneTec.SystemDesk.Modeling.Foundation;
using IBaseViewModel = torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs.IBaseViewModel;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
}
