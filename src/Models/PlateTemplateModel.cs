/*
 * Wraps a PlateTemplate as a model for the settings screens. The constructor copies the listed
 * properties from a source template. NumWells converts between a total well count and a fixed
 * X-by-Y layout. ToPlateTemplate copies the same list of properties back into a fresh
 * PlateTemplate. The two lists match, so a property added to one has to be added to the other, or
 * its value is dropped on the round trip.
 */
using System;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.SettingsModule.Models
{
    /// <summary>
    /// Model class for plate template.
    /// </summary>
    public class PlateTemplateModel : PlateTemplate
    {
        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PlateTemplateModel"/> class.
        /// </summary>
        /// <param name="template">A <see cref="PlateTemplate"/> whose values are copied to the model.</param> 
        public PlateTemplateModel(PlateTemplate template)
        {
            // Values are copied one property at a time into this instance rather than keeping the
            // source object, so the model is edited on its own properties. A null template throws
            // here, on the first read.
            Id = template.Id;
            IsFavorite = template.IsFavorite;
            Name = template.Name;
            PhysicalSizeX = template.PhysicalSizeX;
            PhysicalSizeY = template.PhysicalSizeY;
            PhysicalSizeZ = template.PhysicalSizeZ;
            // The counts are copied as they are, so NumWells reports the source layout even when
            // it is not one that the NumWells setter produces.
            WellCountX = template.WellCountX;
            WellCountY = template.WellCountY;
            WellA1PositionX = template.WellA1PositionX;
            WellA1PositionY = template.WellA1PositionY;
            WellSpacing = template.WellSpacing;
            WellTopDiameter = template.WellTopDiameter;
            WellBottomDiameter = template.WellBottomDiameter;
            WellDepth = template.WellDepth;
            WellVolume = template.WellVolume;
            WellBottomShape = template.WellBottomShape;
            InstrumentTypes = template.InstrumentTypes;
            Type = template.Type;
            ReadOnly = template.ReadOnly;
            WellDiameterPointCount = template.WellDiameterPointCount;
            WellDiameterNormalBeamPointCount = template.WellDiameterNormalBeamPointCount;
            WellDiameterSmallBeamPointCount = template.WellDiameterSmallBeamPointCount;
            IsFluoroSpotEquivalentMeasurementEnabled = template.IsFluoroSpotEquivalentMeasurementEnabled;
            WellDiameterFluoroSpotLux5nmPointCount = template.WellDiameterFluoroSpotLux5nmPointCount;
            WellDiameterFluoroSpotLux12nmPointCount = template.WellDiameterFluoroSpotLux12nmPointCount;
            WellDiameterFluoroSpotFluoroskanSmallBeamPointCount = template.WellDiameterFluoroSpotFluoroskanSmallBeamPointCount;
            WellDiameterFluoroSpotFluoroskanNormalBeamPointCount = template.WellDiameterFluoroSpotFluoroskanNormalBeamPointCount;
            IsDefaultValueProvider = template.IsDefaultValueProvider;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the number of wells.
        /// </summary>
        public int NumWells
        {
            // The count is computed on every read and has no backing field, e.g. WellCountX 12 ×
            // WellCountY 8 = 96.
            get
            {
                return WellCountX * WellCountY;
            }

            set
            {
                // Maps a total count to a fixed layout, always with X larger than Y: 6→3×2,
                // 12→4×3, 24→6×4, 48→8×6, 384→24×16, 1536→48×32. Any other value falls to the
                // default, so setting 100 and reading it back gives 96.
                switch (value)
                {
                    case 6:
                        WellCountY = 2;
                        WellCountX = 3;
                        break;
                    case 12:
                        WellCountY = 3;
                        WellCountX = 4;
                        break;
                    case 24:
                        WellCountY = 4;
                        WellCountX = 6;
                        break;
                    case 48:
                        WellCountY = 6;
                        WellCountX = 8;
                        break;
                    case 384:
                        WellCountY = 16;
                        WellCountX = 24;
                        break;
                    case 1536:
                        WellCountY = 32;
                        WellCountX = 48;
                        break;
                    default:
                        // Here 96 and every count not listed above, including 0 and negative
                        // values, become 12 × 8 = 96.
                        WellCountY = 8;
                        WellCountX = 12;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the model is editable.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                // Editability is derived from ReadOnly on every read and has no setter, so it can
                // only be changed through ReadOnly.
                return !ReadOnly;
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Converts model to plate template.
        /// </summary>
        public PlateTemplate ToPlateTemplate()
        {
            // Returns a new PlateTemplate rather than this instance, so the caller gets a plain
            // PlateTemplate and not the model subtype. NumWells and IsEditable have no counterpart
            // because they are derived from WellCountX, WellCountY and ReadOnly, which are copied.
            return new PlateTemplate
                       {
                           Id = Id,
                           IsFavorite = IsFavorite,
                           Name = Name,
                           PhysicalSizeX = PhysicalSizeX,
                           PhysicalSizeY = PhysicalSizeY,
                           PhysicalSizeZ = PhysicalSizeZ,
                           WellCountX = WellCountX,
                           WellCountY = WellCountY,
                           WellA1PositionX = WellA1PositionX,
                           WellA1PositionY = WellA1PositionY,
                           WellSpacing = WellSpacing,
                           WellTopDiameter = WellTopDiameter,
                           WellBottomDiameter = WellBottomDiameter,
                           WellDepth = WellDepth,
                           WellVolume = WellVolume,
                           WellBottomShape = WellBottomShape,
                           InstrumentTypes = InstrumentTypes,
                           Type = Type,
                           ReadOnly = ReadOnly,
                           WellDiameterPointCount = WellDiameterPointCount,
                           WellDiameterNormalBeamPointCount = WellDiameterNormalBeamPointCount,
                           WellDiameterSmallBeamPointCount = WellDiameterSmallBeamPointCount,
                           IsFluoroSpotEquivalentMeasurementEnabled = IsFluoroSpotEquivalentMeasurementEnabled,
                           WellDiameterFluoroSpotLux5nmPointCount = WellDiameterFluoroSpotLux5nmPointCount,
                           WellDiameterFluoroSpotLux12nmPointCount = WellDiameterFluoroSpotLux12nmPointCount,
                           WellDiameterFluoroSpotFluoroskanSmallBeamPointCount = WellDiameterFluoroSpotFluoroskanSmallBeamPointCount,
                           WellDiameterFluoroSpotFluoroskanNormalBeamPointCount = WellDiameterFluoroSpotFluoroskanNormalBeamPointCount,
                           IsDefaultValueProvider = IsDefaultValueProvider
                       };
        }
        #endregion
    }
}
