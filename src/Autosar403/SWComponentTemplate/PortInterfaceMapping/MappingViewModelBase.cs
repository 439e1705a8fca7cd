using System;
using System.Windows;
using DevExpress.Mvvm;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
#if USE_NEW_TREELIST
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
#endif
using torneTec.SystemDesk.DomainModel.Exceptions;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using GridControlBounded = DevExpress.Xpf.Grid.GridControl;

#if USE_NEW_TREELIST
using EntityType = System.Type;
#endif

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
}
