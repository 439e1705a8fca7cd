// Stand-in for the host application's dialog view-model bases
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase): not part of this project.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    /// <summary>The view model of a property dialog for an element of type <typeparamref name="TEntity"/>.</summary>
    public abstract partial class PropertyViewModel<TEntity, TView> : IBaseViewModel
        where TView : BaseView, new()
    {
        private bool entityEventsAttached;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The element the host hands to the dialog.</summary>
        public TEntity Element { get; set; }

        public object Entity
        {
            get { return Element; }
            set { Element = (TEntity)value; }
        }

        public bool IsReadOnly { get; set; }

        public int MainModuleNumber { get; set; }
        public int SubModuleNumber { get; set; }
        public int GeneralContextId { get; set; }
        public int SpecialDataContextId { get; set; }
        public int AdvancedContextId { get; set; }
        public double DialogMinHeight { get; set; }
        public double DialogMinWidth { get; set; }

        /// <summary>The error message of each property, by property name.</summary>
        private Dictionary<string, string> Errors { get; } = new Dictionary<string, string>();

        public virtual void BeforeOpeningDialog()
        {
        }

        public virtual void BeforeClosingDialog()
        {
        }

        public object CreateView()
        {
            return new TView { DataContext = this };
        }

        public virtual void UpdateErrorState(string message, string propertyName, Severity errorType = Severity.Error)
        {
            if (string.IsNullOrEmpty(message))
            {
                Errors.Remove(propertyName ?? string.Empty);
            }
            else
            {
                Errors[propertyName ?? string.Empty] = message;
            }
        }

        public virtual void UpdateErrorState<TProperty>(string message, Expression<Func<TProperty>> property, Severity errorType = Severity.Error)
        {
            UpdateErrorState(message, (property.Body as MemberExpression)?.Member.Name, errorType);
        }

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnSelectedTabChange()
        {
        }

        /// <summary>Follows (or, with <paramref name="register"/> true, stops following) the changes of the element.</summary>
        protected void AddEntityPropertyChangedEvent(bool register)
        {
            if (Element is INotifyPropertyChanged notifying && entityEventsAttached == register)
            {
                if (register)
                {
                    notifying.PropertyChanged -= EntityPropertyChanged;
                }
                else
                {
                    notifying.PropertyChanged += EntityPropertyChanged;
                }

                entityEventsAttached = !register;
            }
        }

        private void EntityPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(string.Empty);
        }
    }

    public abstract partial class EntityPropertyViewModel<TEntity, TView> : PropertyViewModel<TEntity, TView>
        where TView : BaseView, new()
    {
    }

    public abstract partial class GeneralEntityPropertyViewModel<TEntity, TView> : EntityPropertyViewModel<TEntity, TView>
        where TView : BaseView, new()
    {
    }

    /// <summary>The view model of a dialog for a named element (short name, category, description tabs).</summary>
    public abstract partial class NamedEntityPropertyViewModel<TEntity, TView> : GeneralEntityPropertyViewModel<TEntity, TView>
        where TView : BaseView, new()
    {
    }
}
