using System.Windows.Controls;

using torneTec.SystemDesk.GuiFoundation.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
  /// <summary>
  /// The DataTypeMappingSet view
  /// </summary>
  public partial class DataTypeMappingSetView : BaseView
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DataTypeMappingSetView" /> class.
    /// </summary>
    public DataTypeMappingSetView()
    {
      // Builds the XAML tree, which holds the single NamedEntityPropertyViewControl that shows the
      // view model's properties.
      this.InitializeComponent();
    }

  }
}
