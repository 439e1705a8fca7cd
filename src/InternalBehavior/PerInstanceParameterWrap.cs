/*
 * Presents a parameter data prototype as an image, short name, data-type name and description,
 * reading each value from Element on every access. The data-type getter is the only one with a
 * branch: it resolves the type reference once and falls back to string.Empty when none is set.
 */
using System;

using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
	/// <summary>
	/// PerInstanceParameterWrap
	/// </summary>
	public class PerInstanceParameterWrap : ElementWrapperBase<IParameterDataPrototype>
    {
      //-------------------------------------------------------------------------
      [WrapperProperty(Header = "")]
      public System.Windows.Media.ImageSource Image
      {
        get { return Element.ActualWpfImage.Source; }
      }

      //-------------------------------------------------------------------------
      [WrapperProperty]
      public string ShortName
      {
        get { return Element.ShortName.Value; }
      }

      //-------------------------------------------------------------------------
      [WrapperProperty(Header = "Data Type")]
      public string DataType
      {
        get
        {
          // Reads the reference once into a local, so the null test and the short-name read use
          // the same value.
          ITypeTref type = Element.TypeTref.Value;

          if (type != null)
          {
            return type.ShortName.Value;
          }
          // Reached only when no type is referenced.
          return string.Empty;
        }
      }

      //------------------------------------------------------------------------
      [WrapperProperty]
      public string Desc
      {
        get
        {
          // The description is returned as the descriptor holds it, with no substitution for null.
          return Element.SdDescription.Value;
        }
      }

    }// class PerInstanceParameterWrap
} // namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
