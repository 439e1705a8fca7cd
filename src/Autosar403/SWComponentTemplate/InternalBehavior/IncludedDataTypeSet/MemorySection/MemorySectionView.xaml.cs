/*
 * Code-behind for the memory-section dialog view, a BaseView whose constructor only loads its
 * XAML-defined layout through InitializeComponent and adds no logic.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.IncludedDataTypeSet.MemorySection
{
    /// <summary>
    /// Interaction logic for MemorySectionView.xaml
    /// </summary>
    public partial class MemorySectionView : BaseView
    {
        public MemorySectionView()
        {
            InitializeComponent();
        }
    }
}
