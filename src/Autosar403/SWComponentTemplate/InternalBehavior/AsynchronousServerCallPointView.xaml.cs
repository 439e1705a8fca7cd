/*
 * WPF code-behind for a view built on BaseView; it only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior
{
    /// <summary>
    /// Interaction logic for AsynchronousServerCallPointView.xaml
    /// </summary>
  public partial class AsynchronousServerCallPointView : BaseView
  {
    public AsynchronousServerCallPointView()
      : base()
    {
      // Builds the controls from the paired XAML after the BaseView constructor has run; without
      // this call the view stays empty.
      this.InitializeComponent();
    }
    }
}
