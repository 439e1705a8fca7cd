/*
 * Exposes the short name of a wrapped data type mapping set as a wrapper property, reading the
 * element's ShortName value each time it is accessed.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CompositionSw;

public class DataTypeMappingRefWrapper : ElementWrapperBase<IDataTypeMappingSet>
{
    [WrapperProperty]
    public string ShortName => Element.ShortName.Value;
}
