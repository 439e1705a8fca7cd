using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using Xunit;

namespace SoftwareSystems.Tests.Area8
{
    public class DataMappingSetTabTests
    {
        private static IARListDescriptor<IDataTypeMappingSet> MappingSets()
        {
            return new ListDescriptor<IDataTypeMappingSet>(ElementFactory.Create<ISwComponentType>());
        }

        [Fact]
        public void TheGridShowsARowPerSetOfTheList()
        {
            var sets = MappingSets();
            var tab = new DataMappingSetTabViewModelImpl(ElementFactory.Create<IPropertyViewModel>(), sets, (types, behavior) => { });

            var set = ElementFactory.Create<IDataTypeMappingSet>();
            set.ShortName.Set("Maps");
            sets.Add(set);
            Assert.Equal(new[] { "Maps" }, tab.DataTypeMappingRefs.Select(w => w.ShortName));
        }

        [Fact]
        public void AutoAssignGathersTheTypesForEachSelectedSetAndShowsTheHint()
        {
            var sets = MappingSets();
            sets.Add(ElementFactory.Create<IDataTypeMappingSet>());
            sets.Add(ElementFactory.Create<IDataTypeMappingSet>());
            var gathered = new List<IInternalBehavior>();
            var tab = new DataMappingSetTabViewModelImpl(ElementFactory.Create<IPropertyViewModel>(), sets, (types, behavior) => gathered.Add(behavior));
            foreach (var row in tab.DataTypeMappingRefs)
            {
                tab.DataTypeMappingRefs.SelectedElements.Add(row);
            }

            tab.AutoAssignCommand.Execute(null);

            Assert.Equal(new IInternalBehavior[] { null, null }, gathered);
            Assert.True(tab.DisplayHint);
        }
    }
}
