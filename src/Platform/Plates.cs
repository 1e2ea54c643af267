using System;
using System.Collections.Generic;

namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// Kinds of plate template.
    /// </summary>
    public enum PlateTemplateType
    {
        None,
        Eppis,
        PCR,
        Timing
    }

    /// <summary>
    /// Well bottom shapes.
    /// </summary>
    public enum BottomShape
    {
        Flat,
        Round,
        Tapered,
        VShape
    }

    /// <summary>
    /// A kind of instrument.
    /// </summary>
    public class InstrumentType : Entity
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the product id.
        /// </summary>
        public short ProductId { get; set; }
    }

    /// <summary>
    /// The geometry of a plate.
    /// </summary>
    public class PlateTemplate : Entity
    {
        /// <summary>
        /// Gets or sets whether the template is a favourite.
        /// </summary>
        public bool IsFavorite { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the plate size along X.
        /// </summary>
        public decimal PhysicalSizeX { get; set; }

        /// <summary>
        /// Gets or sets the plate size along Y.
        /// </summary>
        public decimal PhysicalSizeY { get; set; }

        /// <summary>
        /// Gets or sets the plate height.
        /// </summary>
        public decimal PhysicalSizeZ { get; set; }

        /// <summary>
        /// Gets or sets the number of well columns.
        /// </summary>
        public int WellCountX { get; set; }

        /// <summary>
        /// Gets or sets the number of well rows.
        /// </summary>
        public int WellCountY { get; set; }

        /// <summary>
        /// Gets the number of wells.
        /// </summary>
        public int WellCount
        {
            get { return WellCountX * WellCountY; }
        }

        /// <summary>
        /// Gets or sets the X position of well A1.
        /// </summary>
        public decimal WellA1PositionX { get; set; }

        /// <summary>
        /// Gets or sets the Y position of well A1.
        /// </summary>
        public decimal WellA1PositionY { get; set; }

        /// <summary>
        /// Gets or sets the well-to-well spacing.
        /// </summary>
        public decimal WellSpacing { get; set; }

        /// <summary>
        /// Gets or sets the well top diameter.
        /// </summary>
        public decimal WellTopDiameter { get; set; }

        /// <summary>
        /// Gets or sets the well bottom diameter.
        /// </summary>
        public decimal WellBottomDiameter { get; set; }

        /// <summary>
        /// Gets or sets the well depth.
        /// </summary>
        public decimal WellDepth { get; set; }

        /// <summary>
        /// Gets or sets the well volume.
        /// </summary>
        public decimal WellVolume { get; set; }

        /// <summary>
        /// Gets or sets the well bottom shape.
        /// </summary>
        public BottomShape WellBottomShape { get; set; }

        /// <summary>
        /// Gets or sets the instrument types the template is for.
        /// </summary>
        public List<InstrumentType> InstrumentTypes { get; set; }

        /// <summary>
        /// Gets or sets the kind of template.
        /// </summary>
        public PlateTemplateType Type { get; set; }

        /// <summary>
        /// Gets or sets whether the template can be changed.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the number of measurement points across a well.
        /// </summary>
        public int WellDiameterPointCount { get; set; }

        /// <summary>
        /// Gets or sets the number of points across a well with the normal beam.
        /// </summary>
        public int WellDiameterNormalBeamPointCount { get; set; }

        /// <summary>
        /// Gets or sets the number of points across a well with the small beam.
        /// </summary>
        public int WellDiameterSmallBeamPointCount { get; set; }

        /// <summary>
        /// Gets or sets whether spot-equivalent fluorescence measurement is enabled.
        /// </summary>
        public bool IsFluoroSpotEquivalentMeasurementEnabled { get; set; }

        /// <summary>
        /// Gets or sets the number of points with the 5 nm spot.
        /// </summary>
        public int WellDiameterFluoroSpotLux5nmPointCount { get; set; }

        /// <summary>
        /// Gets or sets the number of points with the 12 nm spot.
        /// </summary>
        public int WellDiameterFluoroSpotLux12nmPointCount { get; set; }

        /// <summary>
        /// Gets or sets the number of points with the small fluorescence beam.
        /// </summary>
        public int WellDiameterFluoroSpotFluoroskanSmallBeamPointCount { get; set; }

        /// <summary>
        /// Gets or sets the number of points with the normal fluorescence beam.
        /// </summary>
        public int WellDiameterFluoroSpotFluoroskanNormalBeamPointCount { get; set; }

        /// <summary>
        /// Gets or sets whether the template gives the default values for new templates of its
        /// well count.
        /// </summary>
        public bool IsDefaultValueProvider { get; set; }
    }

    /// <summary>
    /// A plate adapter of an instrument.
    /// </summary>
    public class PlateAdapter : Entity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlateAdapter"/> class with no templates.
        /// </summary>
        public PlateAdapter()
        {
            PlateTemplates = new List<PlateTemplate>();
        }

        /// <summary>
        /// Gets or sets the adapter number.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets whether the adapter supports dispensing.
        /// </summary>
        public bool SupportsDispensing { get; set; }

        /// <summary>
        /// Gets or sets the adapter height.
        /// </summary>
        public decimal Height { get; set; }

        /// <summary>
        /// Gets or sets the templates associated with the adapter.
        /// </summary>
        public List<PlateTemplate> PlateTemplates { get; set; }
    }
}
