using System.Windows;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
#if SUPPORT_SYSTEMDOC_EEA
using torneTec.SystemDesk.DomainModel.AUTOSAR.Systemdocumentation.EEA;
#endif
#if USE_NEW_TREELIST
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
#endif
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using DomainModel = torneTec.SystemDesk.DomainModel;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
}
