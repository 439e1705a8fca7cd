using torneTec.SystemDesk.DialogFoundationWPF.DialogBase;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Implementation
{
   /// <summary>
   /// Interaction logic for ImplementationView.xaml
   /// </summary>
    public partial class ImplementationView : BaseView
   {
       /// <summary>
       /// Creates a new instance of the ImplementationView class.
       /// </summary>
       public ImplementationView()
       {
           // The view declares no content of its own; InitializeComponent only connects it to the
           // BaseView markup.
           InitializeComponent();
       }
   }
}
