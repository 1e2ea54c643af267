using System;
using System.Collections.Generic;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.SettingsModule.Models
{
    /// <summary>
    /// Class CurveModel.
    /// Implements the <see cref="Curve" />
    /// </summary>
    /// <seealso cref="Curve" />
    public class CurveModel : Curve
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CurveModel" /> class.
        /// </summary>
        public CurveModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CurveModel" /> class.
        /// </summary>
        /// <param name="curve">The curve.</param>
        public CurveModel(Curve curve)
        {
            this.Id = curve.Id;
            this.Name = curve.Name;
            this.Description = curve.Description;
            this.CurveType = curve.CurveType;
            this.XUnit = curve.XUnit;
            this.YUnit = curve.YUnit;
            // The stored creation date is treated as UTC whatever its Kind, so a value already in
            // local time would be shifted again by ToLocalTime.
            DateTime utcCreationDate = DateTime.SpecifyKind(curve.CreationDate, DateTimeKind.Utc);
            this.CreationDate = utcCreationDate.ToLocalTime();
            this.InstrumentTypeId = curve.InstrumentTypeId;
            this.MeasurementTechnologyType = curve.MeasurementTechnologyType;
            InitCurvePoints(curve.CurvePoints);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the instrument type.
        /// </summary>
        public string InstrumentTypeName { get; set; }

        /// <summary>
        /// Gets or sets the name of the measurement technology type.
        /// </summary>
        public string MeasurementTechnologyTypeName { get; set; }

        /// <summary>
        /// Gets the creation date as displayed text.
        /// </summary>
        public string DisplayedCreationDate
        {
            // Formatted with the current culture, in local time after the constructor's
            // conversion.
            get { return this.CreationDate.ToString(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the curve points, giving points without an X unit the unit of the curve.
        /// </summary>
        /// <param name="points">The points.</param>
        private void InitCurvePoints(List<CurvePoint> points)
        {
            // The list is always replaced, so a null or empty source leaves an empty list rather
            // than null.
            CurvePoints = new List<CurvePoint>();
            if (points != null && points.Count > 0)
            {
                foreach (CurvePoint point in points)
                {
                    // A point keeps its own X unit; only points without one take the curve's unit,
                    // and nothing changes when the curve has no X unit either.
                    if (point.XUnit == null && this.XUnit != null)
                    {
                        // The incoming point objects are changed and added as they are, so the
                        // source curve's list shares these instances.
                        point.XUnit = this.XUnit;
                    }
                    CurvePoints.Add(point);
                }
            }
        }

        #endregion
    }
}
