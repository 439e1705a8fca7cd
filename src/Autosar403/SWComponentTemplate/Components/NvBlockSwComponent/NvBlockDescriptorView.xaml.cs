/*
 * Code-behind for a dialog view that enables infinite grid sizing before building its XAML
 * content.
 */
using System.Windows;
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.NvBlockSwComponent
{
    /// <summary>
    /// Interaction logic for NvBlockDescriptorView.xaml
    /// </summary>
    public partial class NvBlockDescriptorView : BaseView
    {
        /// <summary>
        /// constructor
        /// </summary>
        public NvBlockDescriptorView()
         {
            // Static and process-wide; set before InitializeComponent so grids created from the
            // XAML already accept infinite layout size.
            DataControlBase.AllowInfiniteGridSize = true;

            InitializeComponent();
        }
    }
}
