using System;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.DialogWrapper;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Layout.Base;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.UserControls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterfaceMapping;
#if USE_NEW_TREELIST
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
#endif
using torneTec.SystemDesk.DomainModel.Exceptions;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.DomainModelHelper.IncrementalNameProvider;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Windows;
using torneTec.SystemDesk.ModelBrowserServices;
using torneTec.SystemDesk.Modeling.Foundation;
using GridControlBounded = DevExpress.Xpf.Grid.GridControl;
using TreeListColumn = DevExpress.Xpf.Grid.TreeListColumn;
using TreeListViewBounded = DevExpress.Xpf.Grid.TreeListView;

#if USE_NEW_TREELIST
using EntityType = System.Type;
#else
using EntityType = torneTec.SystemDesk.DomainDialogs.EntityFoundation.EntityType;
#endif

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
}
