// Stand-in for the host application's property descriptors: not part of this project.
namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    public partial interface IARPropertyDescriptor<T>
    {
        /// <summary>The value as <typeparamref name="TResult"/>, or null when it is none.</summary>
        TResult ValueAs<TResult>() where TResult : class;

        /// <summary>Sets the value; the two further arguments are the host's (transaction and options).</summary>
        void Set(T value, object transaction, object options);
    }

    /// <summary>A descriptor of a plain value (number, text, flag).</summary>
    public partial interface IPrimitiveDescriptor<T> : IARPropertyDescriptor<T>
    {
    }

    internal partial class PropertyDescriptor<T> : IPrimitiveDescriptor<T>
    {
        public TResult ValueAs<TResult>() where TResult : class
        {
            return Value as TResult;
        }

        public void Set(T newValue, object transaction, object options)
        {
            Set(newValue);
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

    public partial interface IARListDescriptor<T>
    {
        /// <summary>Adds the item; the two further arguments are the host's (transaction and options).</summary>
        ElementCheckResult TryAdd(T item, object transaction, object options);
    }

    internal partial class ListDescriptor<T>
    {
        public ElementCheckResult TryAdd(T item, object transaction, object options)
        {
            return TryAdd(item);
        }
    }
}
