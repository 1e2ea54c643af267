using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.SettingsModule.Models
{
    /// <summary>
    /// Which instrument types accept a plate template, by the plate size ranges in
    /// <see cref="SettingsRules"/>.
    /// </summary>
    public static class PlateTemplateModelExtensions
    {
        /// <summary>
        /// Gives the instrument types whose plate size ranges hold the template's size.
        /// </summary>
        public static List<InstrumentType> GetAvailableInstrumentTypes(this List<InstrumentType> instrumentTypes, PlateTemplateModel template)
        {
            return instrumentTypes.Where(instrumentType => Accepts(instrumentType, template)).ToList();
        }

        /// <summary>
        /// Drops from the template the instrument types whose plate size ranges do not hold its size.
        /// </summary>
        public static void RemoveUnsupportedInstruments(this PlateTemplateModel template)
        {
            if (template.InstrumentTypes != null)
            {
                template.InstrumentTypes = template.InstrumentTypes.GetAvailableInstrumentTypes(template);
            }
        }

        private static bool Accepts(InstrumentType instrumentType, PlateTemplate template)
        {
            var single = new List<InstrumentType> { instrumentType };
            return template.PhysicalSizeX >= SettingsRules.GetPlateSizeXMin(single) && template.PhysicalSizeX <= SettingsRules.GetPlateSizeXMax(single)
                && template.PhysicalSizeY >= SettingsRules.GetPlateSizeYMin(single) && template.PhysicalSizeY <= SettingsRules.GetPlateSizeYMax(single)
                && template.PhysicalSizeZ >= SettingsRules.GetPlateSizeZMin(single) && template.PhysicalSizeZ <= SettingsRules.GetPlateSizeZMax(single);
        }
    }
}
