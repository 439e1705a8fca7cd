// Stand-in for the host application's dialog controls
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls): not part of this project.
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls
{
    /// <summary>The tabs of an element's dialog, its child lists shown from <see cref="ChildBindings"/>.</summary>
    public partial class EntityTabView : UserControl
    {
        public static readonly DependencyProperty ChildBindingsProperty =
            DependencyProperty.Register(nameof(ChildBindings), typeof(object), typeof(EntityTabView));

        public object ChildBindings
        {
            get { return GetValue(ChildBindingsProperty); }
            set { SetValue(ChildBindingsProperty, value); }
        }
    }
}
