using System.Windows;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.WaitPoint
{
    /// <summary>
    /// Interaction logic for WaitPointView.xaml
    /// </summary>
    public partial class WaitPointView : BaseView
    {
        /// <summary>
        /// Default constructor of <see cref="WaitPointView"/>
        /// </summary>
        public WaitPointView()
        {
            // Loads the XAML-defined layout; the view has no logic of its own and is driven by
            // WaitPointViewModel.
            this.InitializeComponent();
        }
    }
}
