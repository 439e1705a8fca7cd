/*
 * Code-behind for a dialog view. The class derives from BaseView, and its constructor only loads
 * the XAML-defined layout through InitializeComponent, leaving all behavior to the bound view
 * model.
 */
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using System.Windows.Controls;
using System.Windows;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.ParamSwComp
{
  /// <summary>
  /// Interaction logic for ParamSwCompTypeView.xaml
  /// </summary>
  public partial class ParamSwCompTypeView : BaseView
  {
    public ParamSwCompTypeView()
    {
      InitializeComponent();
    }
  }
}
