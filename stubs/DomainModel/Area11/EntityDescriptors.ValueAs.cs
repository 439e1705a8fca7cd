// Stand-in for the host application's property descriptors: not part of this project.
namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    public partial interface IARPropertyDescriptor<T>
    {
        /// <summary>The value as <typeparamref name="TResult"/>, or null when it is none.</summary>
        TResult ValueAs<TResult>() where TResult : class;
    }

    public partial class PropertyDescriptor<T>
    {
        public TResult ValueAs<TResult>() where TResult : class
        {
            return Value as TResult;
        }
    }
}
