/*
 * Exposes an IVariableDataPrototype through read-only properties tagged with WrapperProperty: an
 * icon, its short name, its type's short name and its description. Each getter reads Element when
 * called, so the values follow the current model.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
    public class VariableDataWrapper : ElementWrapperBase<IVariableDataPrototype>
    {
        [WrapperProperty(Header = "Icon")]
        public ImageSource Image
        {
            get
            {
                // An Element that does not implement IContainsIcons makes this cast throw
                // InvalidCastException.
                return ((IContainsIcons)this.Element).ActualWpfImage.Source;
            }
        }

        [WrapperProperty]
        public string ShortName
        {
            get
            {
                return this.Element.ShortName.Value;
            }
        }

        [WrapperProperty]
        public string TypeTref
        {
            get
            {
                // With no type referenced this returns "" rather than dereferencing null;
                // otherwise it returns the referenced type's short name.
                return this.Element.TypeTref.Value == null ? string.Empty : this.Element.TypeTref.Value.ShortName.Value;
            }
        }

        [WrapperProperty]
        public string Desc
        {
            get
            {
                return this.Element.SdDescription.Value;
            }
        }
    }
}
