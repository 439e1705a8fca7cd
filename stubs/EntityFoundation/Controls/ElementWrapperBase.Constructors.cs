// Stand-in for the host application's grid row wrappers
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls): not part of this project.
namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls
{
    public abstract partial class ElementWrapperBase<T>
    {
        protected ElementWrapperBase()
        {
        }

        /// <summary>A row that wraps <paramref name="element"/> from the start.</summary>
        protected ElementWrapperBase(T element)
        {
            Element = element;
        }
    }
}
