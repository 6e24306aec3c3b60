/*
 * Holds one degree-of-consolidation value for a pair of objects, a consolidator and a
 * consolidated. Both are typed as object, so any pair of objects can be stored.
 */
using Quarovan.WTIStability.Data.Standard;
using System.Xml.Serialization;

namespace Quarovan.WTIStability.Data.Geo
{
    /// <summary>
    /// This class is the data container for the consolidation class
    /// </summary>
    [XmlOldName(new[] { "Quarovan.Geotechnics.ConsolidationValue" })]
    public class ConsolidationValue
    {
        private double consValue;
        private object consolidated;

        // The parameterless form starts with no pair and a value of 100.
        // DegreeofConsolidationMatrix treats 100 as the default and leaves it out of its list.
        public ConsolidationValue()
            : this(null,null,100) {}

        public ConsolidationValue(object aConsolidator, object aConsolidated, double value)
        {
            Consolidator = aConsolidator;
            consolidated = aConsolidated;
            consValue = value;
        }

        public object Consolidator { get; set; }

        public object Consolidated
        {
            get
            {
                return consolidated;
            }
            set
            {
                consolidated = value;
            }
        }

        [Unit(UnitType.None)]
        public double Value
        {
            get
            {
                return consValue;
            }
            set
            {
                consValue = value;
            }
        }
    }
}
