using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.DataConstraints
{
    /// <summary>
    /// Interaction logic for DataConstrView.xaml
    /// </summary>
    public partial class DataConstrView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataConstrView"/> class.
        /// </summary>
        public DataConstrView()
        {
            // Loads the XAML that creates the named property view control; nothing in the view can
            // be used before this call.
            InitializeComponent();
        }
    }
}
