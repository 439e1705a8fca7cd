// Stand-in for the host application's domain model (AUTOSAR data constraints): not part of this project.
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Constraints
{
    /// <summary>A data constraint: its rules give the strongest internal and physical limits.</summary>
    public partial interface IDataConstr : IPackageableElement
    {
        ILimitValueVariationPoint StrongestInternalMin { get; }
        ILimitValueVariationPoint StrongestInternalMax { get; }
        ILimitValueVariationPoint StrongestPhysMin { get; }
        ILimitValueVariationPoint StrongestPhysMax { get; }
        ElementCheckResult TrySetStrongestInternalMin(string value);
        ElementCheckResult TrySetStrongestInternalMax(string value);
        ElementCheckResult TrySetStrongestPhysMin(string value);
        ElementCheckResult TrySetStrongestPhysMax(string value);
    }

    /// <summary>One rule of a data constraint.</summary>
    public partial interface IDataConstrRule : IARObject
    {
        IARPropertyDescriptor<int?> ConstrLevel { get; }
        ICreateablePropertyDescriptor<IInternalConstrs> InternalConstrs { get; }
        ICreateablePropertyDescriptor<IPhysConstrs> PhysConstrs { get; }
    }

    /// <summary>The internal limits of a rule.</summary>
    public partial interface IInternalConstrs : IARObject
    {
    }

    /// <summary>The physical limits of a rule.</summary>
    public partial interface IPhysConstrs : IARObject
    {
    }

    /// <summary>Makes and removes the data constraint of an element with data definition properties.</summary>
    public static partial class DataConstrHelper
    {
        /// <summary>
        /// Makes a data constraint named after the owner plus "_DC" in the owner's package and references it from the
        /// owner's data definition properties.
        /// </summary>
        public static IDataConstr CreateDefaultDataConstr(IHasSwDataDefProps owner)
        {
            IDataConstr dataConstr = ElementFactory.Create<IDataConstr>();
            var referrable = owner as IReferrable;
            dataConstr.ShortName.Set(referrable?.ShortName.Value + "_DC");
            IARPackage package = referrable?.OwningPackage;
            if (package != null)
            {
                dataConstr.Owner = package;
                package.Elements.Add(dataConstr);
            }

            owner.CreateOrGetSwDataDefProps().DataConstrRef.Set(dataConstr);
            return dataConstr;
        }

        /// <summary>Removes the owner's reference to its data constraint.</summary>
        public static void ClearDataConstr(IHasSwDataDefProps owner)
        {
            owner.GetSwDataDefProps()?.DataConstrRef.Clear();
        }
    }
}
