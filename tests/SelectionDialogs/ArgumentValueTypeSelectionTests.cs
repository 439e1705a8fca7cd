using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;
using OlderArgumentValue = torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior.IPortDefinedArgumentValue;

namespace SoftwareSystems.Tests.SelectionDialogs
{
    public class ArgumentValueTypeSelectionTests
    {
        private static IImplementationDataType Type(IARPackage package, string category)
        {
            var type = ElementFactory.CreateOwned<IImplementationDataType>(package);
            type.Category.Set(category);
            package.Elements.Add(type);
            return type;
        }

        [Fact]
        public void OffersTheValueTypesOfEachPackageOfTheModelWithTheArgumentsTypeSelected()
        {
            IARPackage top = ElementFactory.Create<IAutosar>().ArPackages.AddNew();
            top.ShortName.Set("Top");
            top.ArPackages.AddNew().ShortName.Set("Empty");
            IARPackage types = top.ArPackages.AddNew();
            types.ShortName.Set("Types");
            IImplementationDataType value = Type(types, "VALUE");
            Type(types, "STRUCTURE");
            IImplementationDataType reference = Type(types, "TYPE_REFERENCE");
            var argument = ElementFactory.CreateOwned<OlderArgumentValue>(top);
            argument.ValueTypeTref.Set(reference);

            var dialog = new PortDefinedArgumentValueSelectionDialog(argument);
            dialog.BuildTree(null);

            var package = (CustomTreeElementViewModel)dialog.Elements.Single();
            Assert.Equal("Types", package.Text);
            Assert.Equal(new object[] { value, reference }, package.Children.Cast<ReferrableTreeElementViewModel>().Select(node => node.Element));
            Assert.Equal(new object[] { reference }, dialog.GetSelectedElements());
        }
    }
}
