// Stand-in for the host application's dialog view-model bases and grid view models
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase): not part of this project.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    public partial interface IPropertyViewModel
    {
        new bool IsReadOnly { get; set; }

        /// <summary>Opens the host's dialogs.</summary>
        DialogManager DialogManager { get; }

        void AddError(string propertyName, string message, Severity errorType = Severity.Error);

        void DeleteError(string propertyName = null);

        void AddControlValidationError(string propertyName, string message, Severity errorType = Severity.Error);

        void DeleteControlValidationError(string propertyName);

        void UpdateErrorState<TProperty>(string message, Expression<Func<TProperty>> property, Severity errorType = Severity.Error);
    }

    public abstract partial class PropertyViewModel<TEntity, TView>
    {
        /// <summary>The error text of each property, by property name.</summary>
        protected Dictionary<string, string> errorList => Errors;

        public double DialogHeight { get; set; }

        public virtual void AddError(string propertyName, string message, Severity errorType = Severity.Error)
        {
            Errors[propertyName ?? string.Empty] = message;
        }

        /// <summary>Clears the error of the property, or every error when no property is named.</summary>
        public virtual void DeleteError(string propertyName = null)
        {
            if (propertyName == null)
            {
                Errors.Clear();
            }
            else
            {
                Errors.Remove(propertyName);
            }
        }

        public virtual void AddControlValidationError(string propertyName, string message, Severity errorType = Severity.Error)
        {
            AddError(propertyName, message, errorType);
        }

        public virtual void DeleteControlValidationError(string propertyName)
        {
            DeleteError(propertyName);
        }

        void IPropertyViewModel.UpdateErrorState<TProperty>(string message, Expression<Func<TProperty>> property, Severity errorType)
        {
            UpdateErrorState(message, (property.Body as MemberExpression)?.Member.Name, errorType);
        }

        /// <summary>Passes on a change reported by the element or one of its descriptors.</summary>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
    }

    public abstract partial class NamedEntityPropertyViewModel<TEntity, TView>
    {
        /// <summary>The description of the element.</summary>
        public string Desc
        {
            get { return (Element as IIdentifiable)?.SdDescription.Value; }
            set { (Element as IIdentifiable)?.SdDescription.TrySet(value); }
        }
    }

    public abstract partial class BaseGridCollectionViewModel<TBaseElement, TElementWrapper>
    {
        public delegate bool RemoveElement(TBaseElement element);

        /// <summary>Adds an element through the dialog's delegate and shows its row; returns the row (null when refused).</summary>
        public TElementWrapper AddNew()
        {
            TBaseElement element = addNewElement?.Invoke();
            AddRow(element);
            return element == null ? default(TElementWrapper) : this.FirstOrDefault(wrapper => ReferenceEquals(wrapper.Element, element));
        }

        /// <summary>Shows the elements of <paramref name="enumerable"/> from now on and rebuilds the rows.</summary>
        public void ReInitializeAndRefreshInnerCollection(IEnumerable<TBaseElement> enumerable)
        {
            Source = enumerable;
            Refresh();
        }

        /// <summary>Adds the row of a new element unless it is null or already shown.</summary>
        internal void AddRow(TBaseElement element)
        {
            if (element != null && !this.Any(wrapper => ReferenceEquals(wrapper.Element, element)))
            {
                Add((TElementWrapper)CreateWrapper(element));
            }
        }
    }

    public partial class GridCollectionViewModel<TBaseElement, TElementWrapper>
    {
        public delegate TBaseElement AddNewElement();

        /// <summary>A grid that adds and removes its elements through the given delegates.</summary>
        public GridCollectionViewModel(IEnumerable<TBaseElement> enumerable, AddNewElement addNewElement, RemoveElement removeElement)
            : base(enumerable, element => removeElement != null && removeElement(element), null,
                  addNewElement == null ? null : new AddNewElementDelegate(() => addNewElement()), null)
        {
        }
    }

    /// <summary>A grid that adds elements of several kinds: one add delegate per kind, named by the text the user picks.</summary>
    public partial class MultiGridCollectionViewModel<TBaseElement, TElementWrapper> : BaseGridCollectionViewModel<TBaseElement, TElementWrapper>
        where TBaseElement : class
        where TElementWrapper : IElementWrapperBase<TBaseElement>, new()
    {
        public delegate TBaseElement AddNewElement(string type);

        private readonly Dictionary<string, AddNewElement> addNewElements;

        public MultiGridCollectionViewModel(IEnumerable<TBaseElement> enumerable, Dictionary<string, AddNewElement> addNewElementDictionary, RemoveElement removeElement)
            : base(enumerable, element => removeElement != null && removeElement(element), null, null, null)
        {
            addNewElements = addNewElementDictionary ?? new Dictionary<string, AddNewElement>();
        }

        /// <summary>The kind of element the user picked.</summary>
        public string SelectedNewType { get; set; }

        /// <summary>Adds an element of the named kind and shows its row; returns the element (null when refused or unknown).</summary>
        public TBaseElement AddNew(string type)
        {
            TBaseElement element = type != null && addNewElements.TryGetValue(type, out AddNewElement add) ? add(type) : null;
            AddRow(element);
            return element;
        }
    }
}
