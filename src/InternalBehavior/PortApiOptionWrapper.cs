/*
 * Presents a port API option as an image, the referenced port's short name, two nullable flags and
 * a summary of its argument values. The two flag properties are the only writable ones: reads
 * return the descriptor values and writes are handed to TrySet on the same descriptors. The
 * argument summary is rebuilt on every read by walking PortArgValues and joining a readable form
 * of each value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
	/// <summary>
	/// PortApiOptionWrapper
	/// </summary>
	public class PortApiOptionWrapper : ElementWrapperBase<IPortAPIOption>
    {
      //-------------------------------------------------------------------------
      [WrapperProperty(Header = "")]
      public System.Windows.Media.ImageSource Image
      {
        get { return Element.ActualWpfImage.Source; }
      }

      //-------------------------------------------------------------------------
      [WrapperProperty(Header = "Port")]
      public string PortRef
      {
        get
        {
          // No port reference gives string.Empty; otherwise the port's short name is returned.
          if (Element.PortRef.Value == null)
          {
            return string.Empty;
          }
          else
          {
            return Element.PortRef.Value.ShortName.Value;
          }
        }
      }

      //-------------------------------------------------------------------------
      [WrapperProperty(Header = "Enable To Take Address")]
      public bool? EnableTakeAddress
      {
        get
        {
          // The nullable bool passes a third, unset state through to the caller as null.
          return Element.EnableTakeAddress.Value;
        }

        set
        {
          // The value is handed to TrySet as a statement, so nothing from that call is reported
          // back to whoever set this property.
          Element.EnableTakeAddress.TrySet(value);
        }
      }

      //-------------------------------------------------------------------------
      [WrapperProperty(Header = "Generate Indirect API")]
      public bool? IndirectApi
      {
        get
        {
          return Element.IndirectApi.Value;
        }

        set
        {
          // Uses the same TrySet pattern as EnableTakeAddress, with the same nullable value passed
          // through.
          Element.IndirectApi.TrySet(value);
        }
      }

      //-------------------------------------------------------------------------
      [WrapperProperty(Header = "Arguments")]
      public string PortArgValues
      {
        get
        {
          // Sizes the list to the argument count, since exactly one entry is added per argument.
          List<string> values = new List<string>(Element.PortArgValues.Count);

          foreach (IPortDefinedArgumentValue value in Element.PortArgValues)
          {
            // An argument without a value specification shows as "?" so positions stay aligned.
            // For example, three arguments whose middle value is unset give "a, ?, c", where a and
            // c are the ReadableString texts.
            values.Add(value.Value.Value != null ? value.Value.Value.ReadableString() : "?");
          }
          // With no arguments, string.Join over the empty list gives string.Empty.
          return string.Join(", ", values);
        }
      }
    }// PortApiOptionWrapper
} // namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
