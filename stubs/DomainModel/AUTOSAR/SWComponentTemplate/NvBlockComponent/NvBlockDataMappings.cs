// Stand-in for the host application's domain model (the data mappings of NV block descriptors): not part of this project.
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent
{
    /// <summary>The host's helpers for the data mappings of an NV block descriptor.</summary>
    public static class NvBlockDataMappingExtension
    {
        /// <summary>The set ones of ReadNvData, WrittenNvData and WrittenReadNvData.</summary>
        public static IList<IAutosarVariableRef> GetAllWrittenReadNvData(this INvBlockDataMapping mapping)
        {
            return new[] { mapping.ReadNvData.Value, mapping.WrittenNvData.Value, mapping.WrittenReadNvData.Value }
                .Where(nvData => nvData != null).ToList();
        }
    }
}
