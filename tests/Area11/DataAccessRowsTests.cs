using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.ExclusiveArea;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariableInAtomicSWCTypeInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.ViewModels.CellViewModels;
using Xunit;

namespace SoftwareSystems.Tests.Area11
{
    public class DataAccessRowsTests
    {
        [Fact]
        public void LocalAccessRowShowsTheLocalVariableAndItsType()
        {
            var row = new LocalRow(ElementFactory.Create<IRunnableEntity>(), AccessTo(Variable("Counter", "uint8")));

            Assert.Equal("Counter", row.ElementDisplayText);
            Assert.Equal("uint8", row.DataType);
        }

        [Fact]
        public void LocalAccessRowAddsOneAccessPerCollectionAndRemovesIt()
        {
            var runnable = ElementFactory.Create<IRunnableEntity>();
            var row = new LocalRow(runnable, AccessTo(Variable("Counter", "uint8")));

            row.AddTo(runnable.ReadLocalVariables);
            row.AddTo(runnable.ReadLocalVariables);
            Assert.Single(runnable.ReadLocalVariables);
            Assert.Equal(2, row.Elements.Count);

            row.RemoveFrom(runnable.ReadLocalVariables);
            Assert.Empty(runnable.ReadLocalVariables);
            Assert.Single(row.Elements);
        }

        [Fact]
        public void PortAccessRowShowsPortAndElementAndAddsOneAccessPerCollectionAndRemovesIt()
        {
            var runnable = ElementFactory.Create<IRunnableEntity>();
            var port = ElementFactory.Create<IPortPrototype>();
            port.ShortName.Set("Speed");
            var dataElement = ElementFactory.Create<ITargetDataPrototypeRef>();
            dataElement.ShortName.Set("Value");
            var access = ElementFactory.Create<IVariableAccess>();
            access.ShortName.Set("Read_Speed");
            var instanceRef = access.AccessedVariable.SetNew().AutosarVariableIref.SetNew();
            instanceRef.PortPrototypeRef.Set(port);
            instanceRef.TargetDataPrototypeRef.Set(dataElement);
            var row = new PortRow(runnable, access);
            Assert.Equal("Speed.Value", row.ElementDisplayText);
            Assert.Equal("Read_Speed", row.Names);

            row.AddTo(runnable.DataSendPoints);
            row.AddTo(runnable.DataSendPoints);
            Assert.Single(runnable.DataSendPoints);
            Assert.Same(port, runnable.DataSendPoints[0].AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value);
            Assert.Equal("Read_Speed, Speed_Value", row.Names);

            row.RemoveFrom(runnable.DataSendPoints);
            Assert.Empty(runnable.DataSendPoints);
            Assert.Single(row.Elements);
        }

        [Fact]
        public void AccessKindTextsMapBackToTheirKinds()
        {
            Assert.All(AccessDirection.ReadAccessDict, pair => Assert.Equal(pair.Key, AccessDirection.StringToReadAccessDict[pair.Value.ToString()]));
            Assert.All(AccessDirection.WriteAccessDict, pair => Assert.Equal(pair.Key, AccessDirection.StringToWriteAccessDict[pair.Value.ToString()]));
            Assert.All(AccessDirection.ExplicitAccessDict, pair => Assert.Equal(pair.Key, AccessDirection.StringToExplicitAccessDict[pair.Value.ToString()]));
            Assert.All(AccessDirection.ImplicitAccessDict, pair => Assert.Equal(pair.Key, AccessDirection.StringToImplicitAccessDict[pair.Value.ToString()]));
            Assert.All(ExclusiveAreaUsage.UsageDict, pair => Assert.Equal(pair.Key, ExclusiveAreaUsage.StringToUsageDict[pair.Value]));
        }

        private static IVariableDataPrototype Variable(string name, string typeName)
        {
            var variable = ElementFactory.Create<IVariableDataPrototype>();
            variable.ShortName.Set(name);
            var type = ElementFactory.Create<ITypeTref>();
            type.ShortName.Set(typeName);
            variable.TypeTref.Set(type);
            return variable;
        }

        private static IVariableAccess AccessTo(IVariableDataPrototype variable)
        {
            var access = ElementFactory.Create<IVariableAccess>();
            access.AccessedVariable.SetNew().LocalVariableRef.Set(variable);
            return access;
        }

        private sealed class PortRow : DataAccessWrapper
        {
            public PortRow(IRunnableEntity runnable, IVariableAccess access)
                : base(runnable)
            {
                Elements.Add(access);
                UpdateVariableAccessRefs();
            }

            public override ComboBoxCellViewModel AccessOrDirection => null;

            public void AddTo(ICreateableListDescriptor<IVariableAccess> accesses) => AddNewVariableAccessTo(accesses);

            public void RemoveFrom(ICreateableListDescriptor<IVariableAccess> accesses) => RemoveVariableAccessFrom(accesses);
        }

        private sealed class LocalRow : LocalDataAccessWrapper
        {
            public LocalRow(IRunnableEntity runnable, IVariableAccess access)
                : base(runnable)
            {
                Elements.Add(access);
                UpdateVariableAccessRefs();
            }

            public override ComboBoxCellViewModel AccessOrDirection => null;

            public void AddTo(ICreateableListDescriptor<IVariableAccess> accesses) => AddNewLocalVariableAccessTo(accesses);

            public void RemoveFrom(ICreateableListDescriptor<IVariableAccess> accesses) => RemoveLocalVariableAccessFrom(accesses);
        }
    }
}
