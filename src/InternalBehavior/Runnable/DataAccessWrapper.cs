using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariableInAtomicSWCTypeInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.ViewModels.CellViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    /// <summary>
    /// A row of the runnable's data access grid: the variable accesses of one runnable that reach the same data
    /// (the same port and data element, or the same local variable), merged into one row whose access kind
    /// (<see cref="AccessOrDirection"/>) the user can change. Subclasses know which access collections of the
    /// runnable a kind stands for.
    /// </summary>
    public abstract class DataAccessWrapper : INotifyPropertyChanged, IDisposable
    {
        protected DataAccessWrapper(IRunnableEntity runnableEntity)
        {
            OwnerRunnableEntity = runnableEntity;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The runnable whose accesses the row shows.</summary>
        public IRunnableEntity OwnerRunnableEntity { get; private set; }

        /// <summary>The variable accesses merged into this row.</summary>
        public List<IVariableAccess> Elements { get; } = new List<IVariableAccess>();

        /// <summary>The short names of the merged accesses.</summary>
        [WrapperProperty(Header = "Name")]
        public string Names => string.Join(", ", Elements.Select(element => element.ShortName.Value));

        /// <summary>The accessed data as "port.dataElement".</summary>
        [WrapperProperty(Header = "Element")]
        public virtual string ElementDisplayText
        {
            get
            {
                if (PortPrototypeRef == null && TargetDataPrototypeRef == null)
                {
                    return string.Empty;
                }

                return $"{PortPrototypeRef?.ShortName.Value}.{TargetDataPrototypeRef?.ShortName.Value}";
            }
        }

        /// <summary>The type of the accessed data element.</summary>
        [WrapperProperty]
        public virtual string DataType
        {
            get
            {
                var dataPrototype = TargetDataPrototypeRef as IAutosarDataPrototype;
                return dataPrototype?.TypeTref.Value?.ShortName.Value ?? string.Empty;
            }
        }

        /// <summary>The access kind of the row (read, write, send, ...); each subclass offers its own kinds.</summary>
        public abstract ComboBoxCellViewModel AccessOrDirection { get; }

        /// <summary>The port the merged accesses reach the data through (null for local variables).</summary>
        protected IPortPrototype PortPrototypeRef { get; private set; }

        /// <summary>The data element the merged accesses reach (null for local variables).</summary>
        protected ITargetDataPrototypeRef TargetDataPrototypeRef { get; private set; }

        /// <summary>
        /// Set while a subclass shows the kind of an access it merges in, so that the change of
        /// <see cref="AccessOrDirection"/> is not taken for a change by the user.
        /// </summary>
        protected bool PreventUpdateCausedByInternalAdd { get; set; }

        public virtual void Dispose()
        {
            Elements.Clear();
            PortPrototypeRef = null;
            TargetDataPrototypeRef = null;
            OwnerRunnableEntity = null;
        }

        /// <summary>Takes the port and data element the row stands for from its first access.</summary>
        protected virtual void UpdateVariableAccessRefs()
        {
            var instanceRef = Elements.FirstOrDefault()?.AccessedVariable.Value?.AutosarVariableIref.Value;
            if (instanceRef != null)
            {
                PortPrototypeRef = instanceRef.PortPrototypeRef.Value;
                TargetDataPrototypeRef = instanceRef.TargetDataPrototypeRef.Value;
            }
        }

        /// <summary>
        /// Adds to <paramref name="variableAccessesCollection"/> an access to the row's port and data element, unless
        /// the collection has one already, and merges it into the row.
        /// </summary>
        protected void AddNewVariableAccessTo(ICreateableListDescriptor<IVariableAccess> variableAccessesCollection)
        {
            if (variableAccessesCollection.Any(IsAccessToRowData))
            {
                return;
            }

            if (!variableAccessesCollection.TryAddNew(out IVariableAccess newVariableAccess, true) || newVariableAccess == null)
            {
                return;
            }

            var instanceRef = newVariableAccess.AccessedVariable.SetNew(true).AutosarVariableIref.SetNew(true);
            instanceRef.PortPrototypeRef.Set(PortPrototypeRef);
            instanceRef.TargetDataPrototypeRef.Set(TargetDataPrototypeRef);
            newVariableAccess.TrySetGeneratedShortName();
            Elements.Add(newVariableAccess);
            OnPropertyChanged(nameof(Names));
        }

        /// <summary>Removes from <paramref name="variableAccessesCollection"/> (and from the row) the accesses to the row's port and data element.</summary>
        protected void RemoveVariableAccessFrom(ICreateableListDescriptor<IVariableAccess> variableAccessesCollection)
        {
            foreach (var variableAccess in variableAccessesCollection.Where(IsAccessToRowData).ToList())
            {
                variableAccessesCollection.Remove(variableAccess);
                Elements.Remove(variableAccess);
            }

            OnPropertyChanged(nameof(Names));
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool IsAccessToRowData(IVariableAccess variableAccess)
        {
            var instanceRef = variableAccess.AccessedVariable.Value?.AutosarVariableIref.Value;
            return instanceRef != null
                   && instanceRef.PortPrototypeRef.Value != null
                   && PortPrototypeRef == instanceRef.PortPrototypeRef.Value
                   && TargetDataPrototypeRef == instanceRef.TargetDataPrototypeRef.Value;
        }
    }
}
