// Stand-in for the host application's property descriptors
// (torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors): not part of this project.
// They hold their value for real; list descriptors are real lists.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    public partial interface IPropertyDescriptor<T> : INotifyPropertyChanged
    {
        T Value { get; }
        ElementCheckResult TrySet(T value);
        void Set(T value);
        void Clear();
        ElementCheckResult TryClear();
    }

    public partial interface IARPropertyDescriptor<T> : IPropertyDescriptor<T>
    {
    }

    public partial interface ICreateablePropertyDescriptor<T> : IARPropertyDescriptor<T>
    {
        T SetNew(bool commitTransaction = true, bool checkForUsage = true, bool SetXmlElementCreated = false);
        ElementCheckResult TrySetNew(out T value, bool commitTransaction);
    }

    public partial interface IARListDescriptor<T> : IList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        ElementCheckResult TryAdd(T item);
        ElementCheckResult TryRemove(T item);
        ElementCheckResult TryClear();
        ElementCheckResult TryMove(T item, int newIndex);
    }

    public partial interface ICreateableListDescriptor<T> : IARListDescriptor<T>
    {
        T AddNew(bool commitTransaction = true);
        ElementCheckResult TryAddNew(out T result, bool commitTransaction = true);
    }

    /// <summary>What the element stand-in needs of a single-value descriptor whatever its value type.</summary>
    internal interface ISingleValueDescriptor
    {
        object BoxedValue { get; }
        object SetNewValue();
        void Set(object value);
        void Clear();
    }

    /// <summary>A single value of an element.</summary>
    internal partial class PropertyDescriptor<T> : ICreateablePropertyDescriptor<T>, ISingleValueDescriptor
    {
        private T value;

        public PropertyDescriptor(IBaseElement owner)
        {
            Owner = owner;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IBaseElement Owner { get; }

        /// <summary>The value; a deleted element is no longer answered (its reference is broken).</summary>
        public T Value => ElementFactory.IsDeleted(value) ? default(T) : value;

        object ISingleValueDescriptor.BoxedValue => Value;

        object ISingleValueDescriptor.SetNewValue() => SetNew();

        void ISingleValueDescriptor.Set(object newValue) => Set((T)newValue);

        public void Set(T newValue)
        {
            value = newValue;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
        }

        public ElementCheckResult TrySet(T newValue)
        {
            Set(newValue);
            return ElementCheckResult.Empty;
        }

        public void Clear()
        {
            Set(default(T));
        }

        public ElementCheckResult TryClear()
        {
            return TrySet(default(T));
        }

        public T SetNew(bool commitTransaction = true, bool checkForUsage = true, bool SetXmlElementCreated = false)
        {
            Set(ElementFactory.CreateOwned<T>(Owner));
            return value;
        }

        public ElementCheckResult TrySetNew(out T newValue, bool commitTransaction)
        {
            newValue = SetNew(commitTransaction);
            return ElementCheckResult.Empty;
        }
    }

    /// <summary>A list of an element: AddNew makes an element of the item type owned by the list's element.</summary>
    internal partial class ListDescriptor<T> : ObservableCollection<T>, ICreateableListDescriptor<T>
    {
        public ListDescriptor(IBaseElement owner)
        {
            Owner = owner;
        }

        public IBaseElement Owner { get; }

        public T AddNew(bool commitTransaction = true)
        {
            T item = ElementFactory.CreateOwned<T>(Owner);
            Add(item);
            return item;
        }

        public ElementCheckResult TryAddNew(out T result, bool commitTransaction = true)
        {
            result = AddNew(commitTransaction);
            return ElementCheckResult.Empty;
        }

        public ElementCheckResult TryAdd(T item)
        {
            Add(item);
            return ElementCheckResult.Empty;
        }

        public ElementCheckResult TryRemove(T item)
        {
            return Remove(item) ? ElementCheckResult.Empty : ElementCheckResult.Fail("The item is not in the list.");
        }

        public ElementCheckResult TryClear()
        {
            Clear();
            return ElementCheckResult.Empty;
        }

        public ElementCheckResult TryMove(T item, int newIndex)
        {
            int oldIndex = IndexOf(item);
            if (oldIndex < 0 || newIndex < 0 || newIndex >= Count)
            {
                return ElementCheckResult.Fail("The item cannot be moved there.");
            }

            Move(oldIndex, newIndex);
            return ElementCheckResult.Empty;
        }
    }
}
