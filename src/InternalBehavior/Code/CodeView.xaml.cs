/*
 * Code-behind for the CodeView dialog view: the constructor loads the view's XAML-defined layout
 * through InitializeComponent and adds no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.BswModuleTemplate.BswBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Code
{
    public partial class CodeView : BaseView
    {
        public CodeView()
        {
            // InitializeComponent is generated from the XAML markup and must run before any named
            // element of the view is used.
            this.InitializeComponent();
        }
    }

}
