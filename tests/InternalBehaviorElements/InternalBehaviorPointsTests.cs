using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.IB.Runnable;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.IB.SystemConditions;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.InternalBehaviorElements
{
    public class InternalBehaviorPointsTests
    {
        [Fact]
        public void SystemConditionAccessTypesNameEachKindOfValueAccess()
        {
            Assert.Equal("Value Access (Boolean)", SystemConditionAccessTypes.GetDisplayName(ElementFactory.Create<IBooleanValueVariationPoint>()));
            Assert.Equal("Value Access (Float)", SystemConditionAccessTypes.GetDisplayName(ElementFactory.Create<IFloatValueVariationPoint>()));
            Assert.Equal("Value Access (Integer)", SystemConditionAccessTypes.GetDisplayName(ElementFactory.Create<IIntegerValueVariationPoint>()));
            Assert.Equal("Value Access (Limit)", SystemConditionAccessTypes.GetDisplayName(ElementFactory.Create<ILimitValueVariationPoint>()));
            Assert.Equal("Value Access (Numerical)", SystemConditionAccessTypes.GetDisplayName(ElementFactory.Create<INumericalValueVariationPoint>()));
            Assert.Equal("Value Access (Positive Integer)", SystemConditionAccessTypes.GetDisplayName(ElementFactory.Create<IPositiveIntegerValueVariationPoint>()));
            Assert.Equal("Value Access (Unlimited Integer)", SystemConditionAccessTypes.GetDisplayName(ElementFactory.Create<IUnlimitedIntegerValueVariationPoint>()));
            Assert.Equal(string.Empty, SystemConditionAccessTypes.GetDisplayName((IAttributeValueVariationPoint)null));
            Assert.Equal("Condition Access", SystemConditionAccessTypes.GetDisplayName(ElementFactory.Create<IConditionByFormula>()));
        }


        [Fact]
        public void ApplyingTheModeAccessPointSelectionDeletesAccessPointsWithoutModeGroup()
        {
            var runnable = ElementFactory.Create<IRunnableEntity>();
            IModeAccessPoint unreferenced = runnable.ModeAccessPoints.AddNew();

            new ModeAccessPointSelectionDialog(runnable).ApplyChanges();

            Assert.DoesNotContain(unreferenced, runnable.ModeAccessPoints);
        }
    }
}
