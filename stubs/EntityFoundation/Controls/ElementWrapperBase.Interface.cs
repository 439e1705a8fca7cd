// Stand-in for the host application's grid wrappers (torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls):
// not part of this project.
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls
{
    /// <summary>The row of a grid for an element of type <typeparamref name="T"/>.</summary>
    public partial interface IElementWrapperBase<T>
        where T : class
    {
        T Element { get; set; }

        IPropertyViewModel DialogViewModel { get; set; }

        void Dispose();
    }

    public abstract partial class ElementWrapperBase<T> : IElementWrapperBase<T>
        where T : class
    {
    }
}
