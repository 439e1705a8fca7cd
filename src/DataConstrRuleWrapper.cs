/*
 * Exposes read-only properties of a data constraint rule element, each marked with a header, for
 * showing its image, level and constraint texts. Every getter reads the wrapped Element again on
 * each access, so the values shown follow the element's current state.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems
{
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Constraints;
    using System.Windows.Media;

    public class DataConstrRuleWrapper : ElementWrapperBase<IDataConstrRule>
    {
        [WrapperProperty(Header = "")]
        public ImageSource Image
        {
            get
            {
                return this.Element.ActualWpfImage.Source;
            }
        }

        [WrapperProperty(Header = "Constrains Level")]
        public int? ConstrLevel
        {
            get
            {
                // The level is passed through unchanged, so an unset level stays as it is.
                return this.Element.ConstrLevel.Value;
            }
        }

        [WrapperProperty(Header = "Internal Constrains")]
        public string InternalConstr
        {
            get
            {
                // A null value gives an empty string rather than null; otherwise the value's own
                // ToString text is shown.
                if (this.Element.InternalConstrs.Value != null)
                {
                    return this.Element.InternalConstrs.Value.ToString();
                }
                else return string.Empty;

            }
        }

        [WrapperProperty(Header = "Physical Constrains")]
        public string PhysConstrs
        {
            get
            {
                // Same null handling as the internal constraints.
                if (this.Element.PhysConstrs.Value != null)
                {
                    return this.Element.PhysConstrs.Value.ToString();
                }
                else return string.Empty;
            }
        }
    }
}
