/*
 * A data-access wrapper for a runnable entity whose accesses point at one local variable. It reads
 * the first variable access in Elements to show that variable's short name and type, and it caches
 * the variable in UpdateVariableAccessRefs. Subclasses use that cached reference to add or remove
 * matching accesses in a variable-access collection. Each add or remove keeps Elements in step and
 * raises a change notice for "Names".
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess
{
    public abstract class LocalDataAccessWrapper : DataAccessWrapper
    {
        protected LocalDataAccessWrapper(IRunnableEntity runnableEntity)
            : base(runnableEntity)
        {
        }

        /// <summary>
        /// Set only by UpdateVariableAccessRefs and cleared by Dispose; the add and remove helpers
        /// match accesses against it.
        /// </summary>
        private IVariableDataPrototype localVariableRef;
        protected IVariableDataPrototype LocalVariableRef
        {
            get
            {
                return this.localVariableRef;
            }
        }

        [WrapperProperty(Header = "Element")]
        public override string ElementDisplayText
        {
            get
            {
                // Only the first element counts. An empty string comes back when there is no
                // element, no accessed variable, or no local variable.
                var element = this.Elements.FirstOrDefault();
                if (element != null)
                {
                    var autosarVarRef = element.AccessedVariable.Value;
                    if (autosarVarRef != null && autosarVarRef.LocalVariableRef.Value != null)
                    {
                        return autosarVarRef.LocalVariableRef.Value.ShortName.Value;
                    }
                }
                return string.Empty;
            }
        }

        [WrapperProperty()]
        public override string DataType
        {
            get
            {
                var element = this.Elements.FirstOrDefault();
                if (element != null)
                {
                    var autosarVarRef = element.AccessedVariable.Value;
                    // Also needs the variable's type reference; if any link in the chain is null,
                    // the result is an empty string.
                    if (autosarVarRef != null && autosarVarRef.LocalVariableRef.Value != null && autosarVarRef.LocalVariableRef.Value.TypeTref.Value != null)
                    {
                        return autosarVarRef.LocalVariableRef.Value.TypeTref.Value.ShortName.Value;
                    }
                }
                return string.Empty;
            }
        }

        protected override void UpdateVariableAccessRefs()
        {
            var element = this.Elements.FirstOrDefault();
            // When there is no element or no accessed variable, the earlier cached reference is
            // kept and not cleared.
            if (element != null && element.AccessedVariable.Value != null)
            {
                this.localVariableRef = element.AccessedVariable.Value.LocalVariableRef.Value;
            }
        }

        protected void AddNewLocalVariableAccessTo(ICreateableListDescriptor<IVariableAccess> variableAccessesCollection)
        {
            // Compares references, since == on interface types is reference equality. If any
            // access already points at the same local variable, the method adds nothing and raises
            // no notice.
            if (variableAccessesCollection.Any(vA => vA.AccessedVariable.Value != null && this.LocalVariableRef == vA.AccessedVariable.Value.LocalVariableRef.Value))
            {
                // was already added
                return;
            }

            IVariableAccess newVariableAccess;
            variableAccessesCollection.TryAddNew(out newVariableAccess, true);
            // Creates the accessed-variable value on the new access, points its LocalVariableRef
            // at the cached variable, and only then generates a short name.
            newVariableAccess.AccessedVariable.SetNew(true).LocalVariableRef.Set(this.LocalVariableRef);
            newVariableAccess.TrySetGeneratedShortName();
            this.Elements.Add(newVariableAccess);
            OnPropertyChanged("Names");
        }

        protected void RemoveLocalVariableAccessFrom(ICreateableListDescriptor<IVariableAccess> variableAccessesCollection)
        {
            // Every match is removed, duplicates included. The matches are copied with ToList
            // first, so the loop does not enumerate the collection it changes. "Names" is raised
            // even when nothing matched.
            foreach (var vAToRemove in variableAccessesCollection.Where(vA => vA.AccessedVariable.Value != null && this.LocalVariableRef == vA.AccessedVariable.Value.LocalVariableRef.Value).ToList())
            {
                variableAccessesCollection.Remove(vAToRemove);
                this.Elements.Remove(vAToRemove);
            }
            OnPropertyChanged("Names");
        }

        public override void Dispose()
        {
            // Drops the cached variable before the base class disposes its own state.
            this.localVariableRef = null;
            base.Dispose();
        }
    }
}
