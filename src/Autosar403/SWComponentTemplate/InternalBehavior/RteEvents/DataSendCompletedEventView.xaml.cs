/*
 * Code-behind for the data send completed event dialog view; the constructor only loads the XAML
 * layout through InitializeComponent.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// Interaction logic for DataSendCompletedEventView.xaml
    /// </summary>
    public partial class DataSendCompletedEventView
    {
        #region Constructor

        public DataSendCompletedEventView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
