/*
 * Code-behind for the data write completed event dialog view; the constructor only loads the XAML
 * layout through InitializeComponent.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// Interaction logic for DataWriteCompletedEventView.xaml
    /// </summary>
    public partial class DataWriteCompletedEventView
    {
        #region Constructor

        public DataWriteCompletedEventView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
