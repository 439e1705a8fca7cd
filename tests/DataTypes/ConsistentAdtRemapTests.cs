/*
 * Checks ConsistentAdtRemapImpl, which lists the data type maps that use one application data type
 * and edits or deletes them through its rows. The constructor builds a fresh model for each test:
 * a package with the data type, and a mapping set holding three maps of it and one map of another
 * type. The remapper needs the dialog's view model when it is built, and the rows' reference
 * fields reach the remapper back through that view model. So DialogStandIn is created first and is
 * given the remapper afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.DataTypeMapSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using Xunit;

namespace SoftwareSystems.Tests.DataTypes
{
    public class ConsistentAdtRemapTests
    {
        private readonly IDataTypeMappingSet mappingSet;
        /// <summary>
        /// Holds the three maps of the data type in creation order; analysis and deletion results
        /// are compared with it.
        /// </summary>
        private readonly List<IDataTypeMap> usedIn = new List<IDataTypeMap>();
        /// <summary>
        /// A map of an unrelated type, which analysis must skip and row deletion must leave in
        /// place.
        /// </summary>
        private readonly IDataTypeMap otherTypesMap;
        private readonly ConsistentAdtRemapImpl remapper;

        public ConsistentAdtRemapTests()
        {
            // The model: a package with the data type and a mapping set with three maps of it and one of another type.
            var package = ElementFactory.Create<IAutosar>().ArPackages.AddNew();
            var dataType = ElementFactory.CreateOwned<IApplicationPrimitiveDataType>(package);
            package.Elements.Add(dataType);
            mappingSet = ElementFactory.CreateOwned<IDataTypeMappingSet>(package);
            package.Elements.Add(mappingSet);
            mappingSet.ShortName.Set("Mappings");
            for (int i = 0; i < 3; i++)
            {
                usedIn.Add(mappingSet.DataTypeMaps.AddNew());
                usedIn[i].ApplicationDataTypeRef.Set(dataType);
            }

            otherTypesMap = mappingSet.DataTypeMaps.AddNew();
            // The other type is only referenced; it is not added to the package.
            otherTypesMap.ApplicationDataTypeRef.Set(ElementFactory.Create<IApplicationPrimitiveDataType>());

            var dialog = new DialogStandIn();
            remapper = new ConsistentAdtRemapImpl(dialog.ViewModel, dataType);
            dialog.Remapper = remapper;
        }

        [Fact]
        public void AnalyzeListsTheMapsUsingTheTypeOnce()
        {
            // The list stays empty until analysis runs.
            Assert.Empty(remapper.DataTypeMaps);

            remapper.AnalyzeCommand.Execute(null);

            // The rows must be exactly the three maps in order, without the other type's map and
            // without repeats.
            Assert.Equal(usedIn, remapper.DataTypeMaps.Select(row => row.Element));
            Assert.Equal("Mappings", remapper.DataTypeMaps.First().DataTypeMappingSet);
            // After one run the analyze command is refused.
            Assert.False(remapper.AnalyzeCommand.CanExecute(null));
        }

        [Fact]
        public void DeletingRowsDeletesTheirMaps()
        {
            remapper.AnalyzeCommand.Execute(null);
            remapper.DataTypeMaps.SelectedElements.Add(remapper.DataTypeMaps[0]);
            remapper.DataTypeMaps.SelectedElements.Add(remapper.DataTypeMaps[1]);

            remapper.DataTypeMaps.DeleteCommand.Execute(null);

            // The two maps are removed from the mapping set itself, and the remaining maps keep
            // their order.
            Assert.Equal(new[] { usedIn[2], otherTypesMap }, mappingSet.DataTypeMaps);
            Assert.Equal(new[] { usedIn[2] }, remapper.DataTypeMaps.Select(row => row.Element));
        }

        [Fact]
        public void AssigningOrClearingTheImplementationTypeAppliesToEverySelectedRow()
        {
            var idt = ElementFactory.Create<IImplementationDataTypeRef>();
            remapper.AnalyzeCommand.Execute(null);
            usedIn[0].ImplementationDataTypeRef.Set(idt);
            remapper.DataTypeMaps.SelectedElements.Add(remapper.DataTypeMaps[0]);
            remapper.DataTypeMaps.SelectedElements.Add(remapper.DataTypeMaps[1]);
            var field = (ORPropertyDescriptorViewModel<IImplementationDataTypeRef>)remapper.DataTypeMaps[0].AssignedImplementationDataType;

            field.SelectCommand.Execute(null);
            // Row 1 takes the reference that row 0 already held, while the unselected third map
            // stays empty.
            Assert.Equal(new[] { idt, idt, null }, usedIn.Select(map => map.ImplementationDataTypeRef.Value));

            field.DeleteCommand.Execute(null);
            // Delete clears the reference on both selected rows. The third map had none, so all
            // three end null.
            Assert.All(usedIn, map => Assert.Null(map.ImplementationDataTypeRef.Value));
        }

        /// <summary>A dialog that gives the remapper to the rows' reference fields.</summary>
        private sealed class DialogStandIn : IInterceptor
        {
            public DialogStandIn()
            {
                // Creates an interface proxy without a target that also implements
                // IConsistentAdtRemapViewModel and sends every call to Intercept.
                ViewModel = (INamedEntityPropertyViewModel)new ProxyGenerator().CreateInterfaceProxyWithoutTarget(
                    typeof(INamedEntityPropertyViewModel), new[] { typeof(IConsistentAdtRemapViewModel) }, this);
            }

            public INamedEntityPropertyViewModel ViewModel { get; }

            public ConsistentAdtRemapImpl Remapper { get; set; }

            public void Intercept(IInvocation invocation)
            {
                // Only the remapper getter returns a real object. Other value-type returns get
                // their default instance, for example false for a bool, because null cannot serve
                // as a value-type result. Void and reference returns get null.
                invocation.ReturnValue = invocation.Method.Name == "get_ConsistentAdtRemapper" ? Remapper
                    : invocation.Method.ReturnType.IsValueType && invocation.Method.ReturnType != typeof(void)
                        ? System.Activator.CreateInstance(invocation.Method.ReturnType) : null;
            }
        }
    }
}
