/*
 * Tests the data type mapping set tab of a parameter component. Its grid mirrors the component's
 * list of mapping sets, deleting a row removes the set from that list, and auto-assign fills the
 * selected sets with maps for the application types the component uses. The tab is built the way
 * the component's dialog builds it: on a property view model, the component's set list and its
 * gatherer method, so changes on one side show on the other. A shared set makes auto-assign depend
 * on the user's answer.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.Components
{
    public class DataMappingSetTabTests
    {
        /// <summary>The tab as the component's dialog makes it: on the component's own list of sets and its gatherer of the types it uses.</summary>
        private static DataMappingSetTabViewModelImpl Tab(IParameterSwComponentType component)
        {
            return new DataMappingSetTabViewModelImpl(ElementFactory.Create<IPropertyViewModel>(), component.DataTypeMappingRefs, component.GatherUsedApplicationDataTypes);
        }

        [Fact]
        public void TheGridShowsARowPerSetOfTheListAndDeletingTheSetRemovesItsRow()
        {
            var component = ElementFactory.Create<IParameterSwComponentType>();
            var sets = component.DataTypeMappingRefs;
            var tab = Tab(component);

            var set = ElementFactory.Create<IDataTypeMappingSet>();
            set.ShortName.Set("Maps");
            // The set is added to the list after the tab exists and still shows up as a row, so
            // the grid follows the list as it changes.
            sets.Add(set);
            Assert.Equal(new[] { "Maps" }, tab.DataTypeMappingRefs.Select(w => w.ShortName));

            // The delete command acts on the selected element, so the row is selected first;
            // afterwards both the list and the grid are empty.
            tab.DataTypeMappingRefs.SelectedElement = tab.DataTypeMappingRefs.Single();
            tab.DeleteCommand.Execute(null);
            Assert.Empty(sets);
            Assert.Empty(tab.DataTypeMappingRefs);
        }

        /// <summary>A component whose port's data element is of type <paramref name="speed"/>.</summary>
        private static IParameterSwComponentType ComponentUsing(IApplicationPrimitiveDataType speed)
        {
            var component = ElementFactory.Create<IParameterSwComponentType>();
            var senderReceiver = ElementFactory.Create<ISenderReceiverInterface>();
            senderReceiver.DataElements.AddNew().TypeTref.Set(speed);
            // The port is created owned by the component and added to Ports. This lets the
            // gatherer reach speed through the port, its interface and the data element.
            var port = ElementFactory.CreateOwned<IPPortPrototype>(component);
            port.ProvidedInterfaceTref.Set(senderReceiver);
            component.Ports.Add(port);
            return component;
        }

        private static DataMappingSetTabViewModelImpl AutoAssignAll(IParameterSwComponentType component)
        {
            var tab = Tab(component);
            // Every row is selected because auto-assign works on the selected sets.
            foreach (var row in tab.DataTypeMappingRefs)
            {
                tab.DataTypeMappingRefs.SelectedElements.Add(row);
            }

            tab.AutoAssignCommand.Execute(null);
            return tab;
        }

        [Fact]
        public void AutoAssignMapsTheApplicationTypesTheComponentUsesInEachSelectedSetAndShowsTheHint()
        {
            var speed = ElementFactory.Create<IApplicationPrimitiveDataType>();
            var component = ComponentUsing(speed);
            component.DataTypeMappingRefs.Add(ElementFactory.Create<IDataTypeMappingSet>());
            component.DataTypeMappingRefs.Add(ElementFactory.Create<IDataTypeMappingSet>());

            var tab = AutoAssignAll(component);

            // Each of the two sets gets exactly one map, for speed, and the tab turns its hint on.
            Assert.All(component.DataTypeMappingRefs, set => Assert.Same(speed, Assert.Single(set.DataTypeMaps).ApplicationDataTypeRef.Value));
            Assert.True(tab.DisplayHint);
        }

        [Fact]
        public void AutoAssignChangesNoSetWhenOneIsSharedAndTheUserKeepsTheDefaultNo()
        {
            var component = ComponentUsing(ElementFactory.Create<IApplicationPrimitiveDataType>());
            var shared = ElementFactory.Create<IDataTypeMappingSet>();
            component.DataTypeMappingRefs.Add(shared);
            component.DataTypeMappingRefs.Add(ElementFactory.Create<IDataTypeMappingSet>());
            // A second component also refers to shared, which makes the set shared. With the
            // default No, auto-assign leaves every set empty, including the set that is not
            // shared.
            ElementFactory.Create<IParameterSwComponentType>().DataTypeMappingRefs.Add(shared);

            AutoAssignAll(component);

            Assert.All(component.DataTypeMappingRefs, set => Assert.Empty(set.DataTypeMaps));
        }
    }
}
