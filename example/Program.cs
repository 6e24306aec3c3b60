/*
 * Builds a six-point dike surface line, prints its name and point count, validates it and prints
 * each message, or one line when there are none. It then assembles a waternet from three
 * horizontal lines: a phreatic line at z 0, a head line at z 5, and a waternet line at z -5 that
 * refers to that head line. Finally it prints the pore pressure at x 25 for four depths.
 * CreateLine makes every one of these lines, filling only their CalcPoints.
 */
using System;
using Quarovan.WTIStability.Data.Geo;
using Quarovan.WTIStability.Data.Standard;

namespace Quarovan.WTIStability.Data.Example
{
    /// <summary>
    /// Builds and validates a dike surface line, then reads pore pressures from a waternet.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the example.
        /// </summary>
        public static void Main()
        {
            // Points are added in ascending X, from outer surface level over the toe and a crest
            // from x 20 to 25 at z 5 to inner surface level.
            var line = new SurfaceLine2();
            line.AddCharacteristicPoint(0, 0, CharacteristicPointType.SurfaceLevelOutside);
            line.AddCharacteristicPoint(10, 0, CharacteristicPointType.DikeToeAtRiver);
            line.AddCharacteristicPoint(20, 5, CharacteristicPointType.DikeTopAtRiver);
            line.AddCharacteristicPoint(25, 5, CharacteristicPointType.DikeTopAtPolder);
            line.AddCharacteristicPoint(35, 0, CharacteristicPointType.DikeToeAtPolder);
            line.AddCharacteristicPoint(50, 0, CharacteristicPointType.SurfaceLevelInside);

            // The line's Name follows the current language, as LocalizationTests shows for Dutch.
            Console.WriteLine(line.Name + " with " + line.Geometry.Points.Count + " points");
            IValidationResult[] results = Validator.Validate(line);
            foreach (IValidationResult result in results)
            {
                Console.WriteLine(result.MessageType + ": " + result.Text);
            }
            // An empty result array would otherwise print nothing, so it is reported explicitly.
            if (results.Length == 0)
            {
                Console.WriteLine("Validation: no messages");
            }

            var waternet = new Waternet { PhreaticLine = CreateLine<PhreaticLine>(0) };
            var headLine = CreateLine<HeadLine>(5);
            // The head line goes into the waternet's head line list and is also the head line of
            // the waternet line below.
            waternet.HeadLineList.Add(headLine);
            WaternetLine waternetLine = CreateLine<WaternetLine>(-5);
            waternetLine.HeadLine = headLine;
            waternet.AddWaternetLine(waternetLine);

            // The depths cover the phreatic level, a point between it and the waternet line, the
            // waternet line itself and a point below it.
            foreach (double z in new[] { 0.0, -2, -5, -10 })
            {
                Console.WriteLine("Pore pressure at x 25, z " + z + ": " + waternet.PorePressureFromPiezoLevelLines(25, z).ToString("F2") + " kPa");
            }
        }

        /// <summary>
        /// The new() constraint lets one helper create any line type; each line runs from x 0 to x
        /// 50 at height z.
        /// </summary>
        private static T CreateLine<T>(double z) where T : GeometryPointString, new()
        {
            var line = new T();
            line.CalcPoints.Add(new Point2D(0, z));
            line.CalcPoints.Add(new Point2D(50, z));
            return line;
        }
    }
}
