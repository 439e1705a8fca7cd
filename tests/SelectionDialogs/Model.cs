/*
 * Static helpers the selection dialog tests use to build variable accesses and to read dialog
 * trees by domain element rather than by position.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace SoftwareSystems.Tests.SelectionDialogs
{
    /// <summary>Shortcuts for the selection dialog tests.</summary>
    internal static class Model
    {
        /// <summary>An access of the runnable to the data element through the port.</summary>
        public static IVariableAccess Access(ICreateableListDescriptor<IVariableAccess> accesses, IPortPrototype port, IVariableDataPrototype element)
        {
            IVariableAccess access = accesses.AddNew();
            // Each SetNew creates the next level of the access chain, so the returned access names
            // both the port and the data element.
            IVariableInAtomicSWCTypeInstanceRef iref = access.AccessedVariable.SetNew().AutosarVariableIref.SetNew();
            iref.PortPrototypeRef.Set(port);
            iref.TargetDataPrototypeRef.Set(element);
            return access;
        }

        /// <summary>The (port, data element) pairs the accesses name.</summary>
        public static IEnumerable<(object, object)> Pairs(IEnumerable<IVariableAccess> accesses)
        {
            // The casts to object let callers compare the result with tuples of objects, and
            // ToList fixes the list when the method is called.
            return accesses.Select(a => ((object)a.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value,
                (object)a.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value)).ToList();
        }

        public static ReferrableTreeElementViewModel Node(ITreeElementViewModel parent, object element)
        {
            // Skips children that are not referrable nodes and compares Element by reference;
            // Single throws unless exactly one child holds the element.
            return parent.Children.OfType<ReferrableTreeElementViewModel>().Single(node => node.Element == element);
        }

        public static IEnumerable<object> Elements(ITreeElementViewModel parent)
        {
            // Returns the elements of the referrable children in tree order, and the tests compare
            // them in that order.
            return parent.Children.OfType<ReferrableTreeElementViewModel>().Select(node => (object)node.Element).ToList();
        }
    }
}
