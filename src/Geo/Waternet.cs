/*
 * Holds the water pressure model of a cross-section: a phreatic line, head lines, waternet lines
 * that each point to a head line, and the unit weight of water. PorePressureFromPiezoLevelLines
 * intersects a vertical at the query X with the waternet lines and the phreatic line. It then
 * takes the crossings just above and below the query point and interpolates the head linearly in Z
 * between theirs. The pressure is head minus Z, times the unit weight. All intersections use each
 * line's CalcPoints, so these must hold the points before any query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quarovan.WTIStability.Data.Standard;

namespace Quarovan.WTIStability.Data.Geo
{
    /// <summary>
    /// A polyline whose pressure head is read from its HeadLine at the same X; it is serialised
    /// under the element name AssociatedHeadLine.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class WaternetLine : GeometryPointString
    {
        [System.Xml.Serialization.XmlElement("AssociatedHeadLine")]
        public GeometryPointString HeadLine { get; set; }
    }

    public class Waternet : GeometryObject
    {
        /// <summary>
        /// One crossing of the vertical: its Z, the line crossed, the head line to read the head
        /// from, and whether it is the phreatic line, whose head is taken as its own level.
        /// </summary>
        public struct IntersectWaterLine
        {
            public GeometryPointString HeadLine;
            public bool IsPhreatic;
            public GeometryPointString WaterLine;
            public double Z;

            public override string ToString()
            {
                return Z.ToString("F3");
            }
        }

        private readonly List<HeadLine> headLineList = new List<HeadLine>();
        private PhreaticLine phreaticLine;

        /// <summary>
        /// Defaults to the water weight constant; every head difference is multiplied by this value
        /// to give a pressure.
        /// </summary>
        private double unitWeight = GeometryConstants.VolumicWeightOfWater;
        private readonly List<WaternetLine> waternetLineList = new List<WaternetLine>();

        public Waternet()
        {
            IsGenerated = false;
        }

        public PhreaticLine PhreaticLine
        {
            get
            {
                return phreaticLine;
            }
            set
            {
                // When the assigned line has no Points but does have CalcPoints, SyncPoints runs
                // first. The line is then linked back to this waternet through its Waternet
                // property.
                phreaticLine = value;
                if (phreaticLine != null)
                {
                    if (phreaticLine.Points.Count == 0 && phreaticLine.CalcPoints.Count > 0)
                    {
                        phreaticLine.SyncPoints();
                    }
                    phreaticLine.Waternet = this;
                }
            }
        }

        /// <summary>
        /// Get-only: callers change the returned list directly, and XML uses the array name
        /// HeadLines.
        /// </summary>
        [System.Xml.Serialization.XmlArray("HeadLines")]
        public List<HeadLine> HeadLineList
        {
            get
            {
                return headLineList;
            }
        }

        [System.Xml.Serialization.XmlArray("WaternetLines")]
        public List<WaternetLine> WaternetLineList
        {
            get
            {
                return waternetLineList;
            }
        }

        [Unit(UnitType.Weight)]
        public double UnitWeight
        {
            get
            {
                return unitWeight;
            }
            set
            {
                unitWeight = value;
            }
        }

        public bool IsGenerated { get; set; }

        public void AddWaternetLine(WaternetLine aWaternetLine)
        {
            // A line already in the list, found through Contains, is neither synced nor added
            // again; SyncPoints runs before the add.
            if (!WaternetLineList.Contains(aWaternetLine))
            {
                aWaternetLine.SyncPoints();
                WaternetLineList.Add(aWaternetLine);
            }
        }

        private double IntersectPhreaticLine(double aXCoord, double aZCoord)
        {
            // Without a phreatic line this throws, so PorePressureFromPiezoLevelLines needs one as
            // well.
            if (PhreaticLine == null)
                throw (new Exception("Empty PhreaticLine in IntersectPhreaticLine"));

            // Each phreatic segment is tested against a vertical that runs from the query point up
            // to Z 99999, and the first segment hit gives the result. When no segment is hit,
            // double.MinValue is returned, which sorts the phreatic entry to the bottom.
            for (var i = 0; i < PhreaticLine.CalcPoints.Count - 1; i++)
            {
                var line1P1 = new [] {PhreaticLine.CalcPoints[i].X, PhreaticLine.CalcPoints[i].Z};
                var line1P2 = new [] {PhreaticLine.CalcPoints[i + 1].X, PhreaticLine.CalcPoints[i + 1].Z};
                var line2P1 = new [] {aXCoord, aZCoord};
                var line2P2 = new Double[] {aXCoord, 99999};

                Double[] referencePoint = new Double[2];
                if (GeometryData.CheckIfIntersect(line1P1, line1P2, line2P1, line2P2, ref referencePoint))
                {
                    return referencePoint[1];
                }
            }
            return double.MinValue;
        }

        private double IntersectHeadLine(double aXCoord, IntersectWaterLine aWaterLine)
        {
            // Reads the head at X by intersecting a full-height vertical with the head line's
            // CalcPoints; -1.0 is returned when no segment crosses X.
            var workingLine = aWaterLine.HeadLine.CalcPoints;

            for (var i = 0; i < workingLine.Count - 1; i++)
            {
                Double[] line1P1 = new [] {workingLine[i].X, workingLine[i].Z};
                Double[] line1P2 = new [] {workingLine[i + 1].X, workingLine[i + 1].Z};
                Double[] line2P1 = new Double[] {aXCoord, -99999}; //start point
                Double[] line2P2 = new Double[] {aXCoord, 99999}; //end point
                Double[] referencePoint = new Double[2];
                if (GeometryData.CheckIfIntersect(line1P1, line1P2, line2P1, line2P2, ref referencePoint))
                {
                    return referencePoint[1];
                }
            }
            return -1.0;
        }

        private List<IntersectWaterLine> IntersectListWaterlines(double aXCoord)
        {
            // Keeps one entry per distinct crossing height: a crossing within Accuracy of a stored
            // Z is dropped. So where two segments or two lines meet on the vertical, only the
            // first in list order keeps its head line.
            var intersectPoints = new List<IntersectWaterLine>();
            for (var i = 0; i < WaternetLineList.Count; i++)
            {
                GeometryPointString workingPointString = WaternetLineList[i];
                for (var j = 0; j < workingPointString.CalcPoints.Count - 1; j++)
                {
                    Double[] line1P1 = new [] {workingPointString.CalcPoints[j].X, workingPointString.CalcPoints[j].Z};
                    Double[] line1P2 = new [] {workingPointString.CalcPoints[j + 1].X, workingPointString.CalcPoints[j + 1].Z};
                    Double[] line2P1 = new Double[] {aXCoord, -99999}; //start point
                    Double[] line2P2 = new Double[] {aXCoord, 99999}; //end point
                    Double[] referencePoint = new Double[2];
                    if (GeometryData.CheckIfIntersect(line1P1, line1P2, line2P1, line2P2, ref referencePoint))
                    {
                        if (!intersectPoints.Exists(x => Math.Abs(x.Z - referencePoint[1]) < GeometryConstants.Accuracy))
                        {
                            IntersectWaterLine intersectPoint = new IntersectWaterLine
                                {
                                    Z = referencePoint[1],
                                    WaterLine = WaternetLineList[i],
                                    HeadLine = WaternetLineList[i].HeadLine,
                                    IsPhreatic = false
                                };
                            intersectPoints.Add(intersectPoint);
                        }
                    }
                }
            }
            return intersectPoints;
        }

        public List<IntersectWaterLine> IntersectListOnlyWaterlines(double aXCoord)
        {
            // Public counterpart of the private collector with the same steps, giving callers the
            // waternet crossings at X without the phreatic line.
            var intersectPoints = new List<IntersectWaterLine>();
            for (var i = 0; i < WaternetLineList.Count; i++)
            {
                GeometryPointString workingPointString = WaternetLineList[i];
                for (var j = 0; j < workingPointString.CalcPoints.Count - 1; j++)
                {
                    Double[] line1P1 = new [] {workingPointString.CalcPoints[j].X, workingPointString.CalcPoints[j].Z};
                    Double[] line1P2 = new [] {workingPointString.CalcPoints[j + 1].X, workingPointString.CalcPoints[j + 1].Z};
                    Double[] line2P1 = new Double[] {aXCoord, -99999}; //start point
                    Double[] line2P2 = new Double[] {aXCoord, 99999}; //end point
                    Double[] referencePoint = new Double[2];
                    if (GeometryData.CheckIfIntersect(line1P1, line1P2, line2P1, line2P2, ref referencePoint))
                    {
                        if (!intersectPoints.Exists(x => Math.Abs(x.Z - referencePoint[1]) < GeometryConstants.Accuracy))
                        {
                            IntersectWaterLine intersectPoint = new IntersectWaterLine
                                {
                                    Z = referencePoint[1],
                                    WaterLine = WaternetLineList[i],
                                    HeadLine = WaternetLineList[i].HeadLine,
                                    IsPhreatic = false
                                };
                            intersectPoints.Add(intersectPoint);
                        }
                    }
                }
            }
            return intersectPoints;
        }

        public Double PorePressureFromPiezoLevelLines(double aXCoord, double aZCoord)
        {
            // Only the top-and-bottom case and the top-only case below assign a head; otherwise
            // this initial value stays.
            var headLevel = double.MinValue;

            List<IntersectWaterLine> intersectPoints = IntersectListWaterlines(aXCoord);

            var phreatic = new IntersectWaterLine
                {
                    Z = IntersectPhreaticLine(aXCoord, aZCoord),
                    WaterLine = PhreaticLine,
                    HeadLine = PhreaticLine,
                    IsPhreatic = true
                };

            // The phreatic entry is added even when no phreatic crossing was found and its Z is
            // double.MinValue.
            intersectPoints.Add(phreatic);

            foreach (IntersectWaterLine x in intersectPoints)
            {
                // A point lying on a crossing, within 1e-6, reads its head directly from that
                // crossing's head line. For example, a point at Z -3 on a line whose head is 1 at
                // this X gives (1 - -3) × UnitWeight = 4 × UnitWeight.
                if (Math.Abs(aZCoord - x.Z) < 0.000001) //no additional calculations are needed.
                {
                    headLevel = x.HeadLine.GetZatX(aXCoord);

                    return (headLevel - aZCoord)*UnitWeight;
                }
            }

            // A marker at the query Z is added and the list is sorted by ascending Z, so its list
            // neighbours are the nearest crossings below and above it. IndexOf finds the marker
            // through struct field equality, because no crossing shares its Z after the check
            // above.
            var workingIntersectWaterLine = new IntersectWaterLine {Z = aZCoord, IsPhreatic = false};
            intersectPoints.Add(workingIntersectWaterLine);
            intersectPoints.Sort(delegate(IntersectWaterLine waterline1, IntersectWaterLine waterline2)
                                     {
                                         return waterline1.Z.CompareTo(waterline2.Z);
                                     });

            int indexOfNewPoint = intersectPoints.IndexOf(workingIntersectWaterLine);
            double zTop = -1.0;
            double zBot = -1.0;
            double hTop = -1.0;
            double hBot = -1.0;
            bool topPresent = false;
            bool botPresent = false;

            // Upper neighbour: a waternet line gives its head line's level at X, while the
            // phreatic line gives its own Z as the head.
            if (indexOfNewPoint + 1 < intersectPoints.Count)
            {
                topPresent = true;
                zTop = intersectPoints[indexOfNewPoint + 1].Z;
                if (!intersectPoints[indexOfNewPoint + 1].IsPhreatic)
                {
                    hTop = IntersectHeadLine(aXCoord, intersectPoints[indexOfNewPoint + 1]);
                }
                else
                {
                    hTop = zTop;
                }
            }

            // Lower neighbour, read the same way as the upper one.
            if (indexOfNewPoint > 0 && indexOfNewPoint - 1 < intersectPoints.Count)
            {
                botPresent = true;
                zBot = intersectPoints[indexOfNewPoint - 1].Z;
                if (!intersectPoints[indexOfNewPoint - 1].IsPhreatic)
                {
                    hBot = IntersectHeadLine(aXCoord, intersectPoints[indexOfNewPoint - 1]);
                }
                else
                {
                    hBot = zBot;
                }
            }

            if (topPresent && botPresent)
            {
                // Linear interpolation of the head in Z. For example, bottom Z -10 with head 2 and
                // top Z 0 with head 4 give, at Z -5, 2 + 5 × (2/10) = 3, so the pressure is (3 -
                // -5) × UnitWeight = 8 × UnitWeight.
                headLevel = hBot + ((aZCoord - zBot)*((hTop - hBot)/(zTop - zBot)));
            }
            else if (topPresent)
            {
                // No crossing lies below the point, so the head of the line above is used
                // unchanged.
                headLevel = hTop;
            }
            return (headLevel - aZCoord)*UnitWeight;
        }
    }
}
