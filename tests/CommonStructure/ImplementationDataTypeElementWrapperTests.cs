using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.BaseTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary.SwDataDefPropsContentSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.CommonStructure
{
    public class ImplementationDataTypeElementWrapperTests
    {
        private static T Named<T>(string name) where T : class, torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable
        {
            var element = ElementFactory.Create<T>();
            element.ShortName.Set(name);
            return element;
        }

        private static string TypeOf(IImplementationDataType typeReference, ISwBaseType baseType, ISwPointerTargetProps pointerTarget)
        {
            IImplementationDataTypeElement element = new Answers<IImplementationDataTypeElement>()
                .On("GetSwDataPointerDefProps", pointerTarget)
                .Create();
            element.TrySetTypeReference(typeReference);
            element.TrySetBaseType(baseType);
            return new ImplementationDataTypeElementWrapper { Element = element }.Type;
        }

        [Fact]
        public void TheTypeColumnShowsTheTypeReferenceElseTheBaseTypeElseThePointerTarget()
        {
            var target = Named<IImplementationDataType>("Target");
            var pointer = ElementFactory.Create<ISwPointerTargetProps>();
            pointer.CreateOrGetSwDataDefProps().ImplementationDataTypeRef.Set(target);

            Assert.Equal("Ref", TypeOf(Named<IImplementationDataType>("Ref"), Named<ISwBaseType>("uint8"), pointer));
            Assert.Equal("uint8", TypeOf(null, Named<ISwBaseType>("uint8"), pointer));
            Assert.Equal("Target", TypeOf(null, null, pointer));
            Assert.Equal(string.Empty, TypeOf(null, null, ElementFactory.Create<ISwPointerTargetProps>()));
            Assert.Equal(string.Empty, TypeOf(null, null, null));
        }
    }
}
