using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.SettingsModule.Models
{
    /// <summary>
    /// A static helper class for the rules of Settings module.
    /// </summary>
    public static class SettingsRules
    {
        #region Private Fields

        /// <summary>
        /// These defaults apply only when none of the given instrument types has an entry in the
        /// tables below. The zero returned by GetMax and GetMin acts as the "no entry" signal.
        /// </summary>
        private static readonly decimal DEFAULT_MAX_PLATESIZEX = 134;
        private static readonly decimal DEFAULT_MIN_PLATESIZEX = 120;
        private static readonly decimal DEFAULT_MAX_PLATESIZEY = 90;
        private static readonly decimal DEFAULT_MIN_PLATESIZEY = 25;
        private static readonly decimal DEFAULT_MAX_PLATESIZEZ = 25;
        private static readonly decimal DEFAULT_MIN_PLATESIZEZ = 7;

        // Plate physical size
        private static readonly Dictionary<short, decimal> MaxPlateSizeX = new Dictionary<short, decimal>
            {
                {3020, (decimal) 128.3},
                {1510, (decimal) 128.4},
                {1530, (decimal) 128.4},
                {1540, (decimal) 128.4},
                {357, (decimal) 128.5},
                {374, (decimal) 134.0},
                {392, (decimal) 134.0}
            };

        private static readonly Dictionary<short, decimal> MinPlateSizeX = new Dictionary<short, decimal>
                {
                    {3020, (decimal) 122.0},
                    {1510, (decimal) 124.0},
                    {1530, (decimal) 124.0},
                    {1540, (decimal) 124.0},
                    {357, (decimal) 124.0},
                    {374, (decimal) 123.0},
                    {392, (decimal) 123.0}
                };

        private static readonly Dictionary<short, decimal> MaxPlateSizeY = new Dictionary<short, decimal>
                    {
                        {3020, (decimal) 86.3},
                        {1510, (decimal) 86.1},
                        {1530, (decimal) 86.1},
                        {1540, (decimal) 86.1},
                        {357, (decimal) 87.0},
                        {374, (decimal) 90.0},
                        {392, (decimal) 90.0}
                    };

        private static readonly Dictionary<short, decimal> MinPlateSizeY = new Dictionary<short, decimal>
                        {
                            {3020, (decimal) 80.0},
                            {1510, (decimal) 82.0},
                            {1530, (decimal) 82.0},
                            {1540, (decimal) 82.0},
                            {357, (decimal) 82.0},
                            {374, (decimal) 82.0},
                            {392, (decimal) 82.0}
                        };

        private static readonly Dictionary<short, decimal> MaxPlateSizeZ = new Dictionary<short, decimal>
                        {
                            {3020, (decimal) 23.5},
                            {1510, (decimal) 18.5},
                            {1530, (decimal) 18.5},
                            {1540, (decimal) 18.5},
                            {357, (decimal) 15.3},
                            {374, (decimal) 25.0},
                            {392, (decimal) 25.0}
                        };

        private static readonly Dictionary<short, decimal> MinPlateSizeZ = new Dictionary<short, decimal>
                            {
                                {3020, (decimal) 7.0},
                                {1510, (decimal) 7.0},
                                {1530, (decimal) 7.0},
                                {1540, (decimal) 7.0},
                                {357, (decimal) 7.0},
                                {374, (decimal) 7.0},
                                {392, (decimal) 7.0}
                            };

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// Gets the maximum plate size of X dimension based on the given instrument types.
        /// </summary>
        public static decimal GetPlateSizeXMax(List<InstrumentType> instrumentTypes)
        {
            // With several instruments selected, the result is the smallest of their maxima. For
            // example, 3020 and 374 give min(128.3, 134.0) = 128.3.
            decimal maxPlateSizeX = GetMax(instrumentTypes, MaxPlateSizeX);

            // Zero means no selected instrument was found in the table, which includes an empty
            // list. A null list throws inside GetMax instead.
            if (maxPlateSizeX == 0)
                maxPlateSizeX = DEFAULT_MAX_PLATESIZEX;

            return maxPlateSizeX;
        }

        /// <summary>
        /// Gets the minimun plate size of X dimension based on the given instrument types.
        /// </summary>
        public static decimal GetPlateSizeXMin(List<InstrumentType> instrumentTypes)
        {
            // With several instruments selected, the result is the largest of their minima. For
            // example, 3020 and 374 give max(122.0, 123.0) = 123.0.
            decimal minPlateSizeX = GetMin(instrumentTypes, MinPlateSizeX);

            if (minPlateSizeX == 0)
                minPlateSizeX = DEFAULT_MIN_PLATESIZEX;

            return minPlateSizeX;
        }

        /// <summary>
        /// Gets the maximum plate size of Y dimension based on the given instrument types.
        /// </summary>
        public static decimal GetPlateSizeYMax(List<InstrumentType> instrumentTypes)
        {
            decimal maxPlateSizeY = GetMax(instrumentTypes, MaxPlateSizeY);

            if (maxPlateSizeY == 0)
                maxPlateSizeY = DEFAULT_MAX_PLATESIZEY;

            return maxPlateSizeY;
        }

        /// <summary>
        /// Gets the minimun plate size of Y dimension based on the given instrument types.
        /// </summary>
        public static decimal GetPlateSizeYMin(List<InstrumentType> instrumentTypes)
        {
            decimal minPlateSizeY = GetMin(instrumentTypes, MinPlateSizeY);

            if (minPlateSizeY == 0)
                minPlateSizeY = DEFAULT_MIN_PLATESIZEY;

            return minPlateSizeY;
        }

        /// <summary>
        /// Gets the maximum plate size of Z dimension based on the given instrument types.
        /// </summary>
        public static decimal GetPlateSizeZMax(List<InstrumentType> instrumentTypes)
        {
            decimal maxPlateSizeZ = GetMax(instrumentTypes, MaxPlateSizeZ);

            if (maxPlateSizeZ == 0)
                maxPlateSizeZ = DEFAULT_MAX_PLATESIZEZ;

            return maxPlateSizeZ;
        }

        /// <summary>
        /// Gets the minimun plate size of Z dimension based on the given instrument types.
        /// </summary>
        public static decimal GetPlateSizeZMin(List<InstrumentType> instrumentTypes)
        {
            decimal minPlateSizeZ = GetMin(instrumentTypes, MinPlateSizeZ);

            if (minPlateSizeZ == 0)
                minPlateSizeZ = DEFAULT_MIN_PLATESIZEZ;

            return minPlateSizeZ;
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Gets the maximum value of a specific dimension based on the given instrument types.
        /// </summary>
        /// <param name="instrumentTypes">Instrument types</param>
        /// <param name="list">The dimensions list with max values</param>
        /// <returns>The maximum value</returns>
        private static decimal GetMax(List<InstrumentType> instrumentTypes, Dictionary<short, decimal> list)
        {
            decimal max = default(decimal);

            // Product ids are filtered by the X table's keys, whichever table is passed in.
            foreach (short pid in instrumentTypes.Select(x => x.ProductId).Where(x => MaxPlateSizeX.ContainsKey(x)))
            {
                decimal v = list.Where(x => x.Key == pid).First().Value;
                // A lower maximum replaces the current one, so the range shrinks to what all
                // selected instruments accept.
                if (max == 0 || max > v) max = v;
            }

            return max;
        }

        /// <summary>
        /// Gets the minimum value of a specific dimension based on the given instrument types.
        /// </summary>
        /// <param name="instrumentTypes">Instrument types</param>
        /// <param name="list">The dimensions list with min values</param>
        /// <returns>The minimum value</returns>
        private static decimal GetMin(List<InstrumentType> instrumentTypes, Dictionary<short, decimal> list)
        {
            decimal min = default(decimal);

            foreach (short pid in instrumentTypes.Select(x => x.ProductId).Where(x => MinPlateSizeX.ContainsKey(x)))
            {
                decimal v = list.Where(x => x.Key == pid).First().Value;
                // A higher minimum replaces the current one, mirroring GetMax, so min and max
                // together bound the common range.
                if (min == 0 || min < v) min = v;
            }

            return min;
        }
        #endregion Private Methods
    }
}
