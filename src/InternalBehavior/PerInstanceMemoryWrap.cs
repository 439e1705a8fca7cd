/*
 * Presents a variable data prototype directly, with no intermediate element, as an image, short
 * name, data-type name and description read from the wrapper's Element. Each getter reads the
 * prototype's descriptors afresh. Only the type reference is tested for null; the other values are
 * returned as the descriptors hold them.
 */
using System;

using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
	/// <summary>
	/// PerInstanceMemoryWrap
	/// </summary>
	public class PerInstanceMemoryWrap : ElementWrapperBase<IVariableDataPrototype>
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
        // The descriptor value is passed through as is; a null short name is not replaced with
        // string.Empty here.
        get { return Element.ShortName.Value; }
      }

      //-------------------------------------------------------------------------
      [WrapperProperty(Header = "Data Type")]
      public string TypeTref
      {
        get
        {
          // Tests the reference itself. An untyped prototype gives string.Empty, and a typed one
          // gives that type's ShortName value.
          if (Element.TypeTref.Value != null)
          {
            return Element.TypeTref.Value.ShortName.Value;
          }
          else
          {
            return string.Empty;
          }
        }
      }

      //------------------------------------------------------------------------
      [WrapperProperty]
      public string Desc
      {
        get
        {
          // Returns the description descriptor's value unchanged, including null.
          return Element.SdDescription.Value;
        }
      }
    }// class PerInstanceMemoryWrap
} // namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
