using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using System;
using System.Linq;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ImplementationDataTypes
{
    /// <summary>
    /// This class is the wrapper class for <see cref="IImplementationDataTypeElement" />.
    /// It determines what information of the ImplementationDataType element is being shown in the GUI
    /// and what the column names are.
    /// </summary>
    public class ImplementationDataTypeElementWrapper : ElementWrapperBase<IImplementationDataTypeElement>
    {
        /// <summary>
        /// Gets the image for the DataType. The Header of the property is empty, it is used to be
        /// displayed as an icon.
        /// </summary>
        [WrapperProperty(Header = "")]
        public ImageSource Image
        {
            // The empty header on this property leaves the column untitled so it shows only the
            // icon.
            get { return Element.ActualWpfImage.Source; }
        }

        /// <summary>
        /// Gets the short name of the DataType using the WrapperProperty attribute for displaying it
        /// as a column.
        /// </summary>
        [WrapperProperty]
        public string ShortName
        {
            get { return Element.ShortName.Value; }
        }

        /// <summary>
        /// Gets the DataType which is referenced from the ImplementationDataType.
        /// </summary>
        [WrapperProperty]
        public string Type
        {
            get
            {
                // The checks run in priority order: a direct type reference wins over a base type,
                // and the base type wins over a pointer target, so an element with several set
                // shows only the first one found.
                if (Element.GetTypeReference() != null)
                {
                    return Element.GetTypeReference().ShortName.Value;
                }
                else if (Element.GetBaseType() != null)
                {
                    return Element.GetBaseType().ShortName.Value;
                }
                else if (Element.GetSwDataPointerDefProps() != null
                    && Element.GetSwDataPointerDefProps().GetSwDataDefProps() is not null
                    && Element.GetSwDataPointerDefProps().GetSwDataDefProps().ImplementationDataTypeRef.Value != null)
                {
                    return Element.GetSwDataPointerDefProps().GetSwDataDefProps().ImplementationDataTypeRef.Value.ShortName.Value;
                }

                // With no reference, base type or pointer target, the column shows an empty cell
                // instead of throwing.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the description of the DataType using the WrapperProperty attribute for displaying it
        /// as a column.
        /// </summary>
        [WrapperProperty]
        public string Desc
        {
            get { return Element.SdDescription.Value; }
        }
    }
}
