/*
 * Modal window for entering a revision label. When it first loads, keyboard focus moves to its
 * first focusable element, and the handler then detaches so this happens only once.
 */
using System.Windows;
using System.Windows.Input;


namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Implementation
{
    public partial class RevisionLabelView : Window
    {
        public RevisionLabelView()
        {
            this.InitializeComponent();
            this.Loaded += this.OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            this.Loaded -= this.OnLoaded;
        }
    }
}
