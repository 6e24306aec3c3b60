/*
 * Stores degree-of-consolidation values for pairs of objects in a dictionary keyed by the pair,
 * with 100 as the value any unset pair reads back. GetConsolidationValue and GetConsolidation
 * create a default entry on first read. SetConsolidation overwrites or creates an entry.
 * ConsolidationValues rebuilds a filtered list from the dictionary on each access. The
 * Consolidators and Consolidated lists are exposed for callers and are not consulted by these
 * lookups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quarovan.WTIStability.Data.Standard;

namespace Quarovan.WTIStability.Data.Geo
{
    [XmlOldName(new[] { "Quarovan.Geotechnics.DegreeofConsolidationMatrix" })]
    public class DegreeofConsolidationMatrix
    {
        #region Fields

        private readonly List<object> consolidated = new List<object>();
        // This exposed list is rebuilt from consValues each time ConsolidationValues is read. The
        // constructor points its AddMethod at AddConsolidationValue.
        private readonly DelegatedList<ConsolidationValue> consolidationValues =
            new DelegatedList<ConsolidationValue>();
        private readonly List<object> consolidators = new List<object>();
        // The only store of values, keyed by consolidator and consolidated together.
        private readonly Dictionary<ConsolidationKey, ConsolidationValue> consValues
            = new Dictionary<ConsolidationKey, ConsolidationValue>();

        #endregion

        #region Constructor

        public DegreeofConsolidationMatrix()
        {
            consolidationValues.AddMethod = AddConsolidationValue;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the consolidators.
        /// </summary>
        /// <value>The consolidators.</value>
        public IList Consolidators
        {
            get
            {
                return consolidators;
            }
        }

        /// <summary>
        /// Gets the consolidated objects.
        /// </summary>
        /// <value>The consolidated objects.</value>
        public IList Consolidated
        {
            get
            {
                return consolidated;
            }
        }

        /// <summary>
        /// Gets all the consolidation values.
        /// </summary>
        public IList<ConsolidationValue> ConsolidationValues
        {
            get
            {
                // The same list instance is cleared and refilled on every read, so a reference
                // kept from an earlier read changes too. Only values more than 1e-6 away from 100
                // are listed: with one pair at 100 and another at 40, only the 40 appears.
                consolidationValues.Clear();
                foreach (ConsolidationValue value in consValues.Values.ToArray())
                {
                    if (Math.Abs(value.Value - 100.0) > 1e-6)
                    {
                        consolidationValues.Add(value);
                    }
                }
                return consolidationValues;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the consolidationvalue of the consolidator consolidated pair.
        /// </summary>
        /// <param name="consolidator">The consolidator.</param>
        /// <param name="aConsolidated">A consolidated.</param>
        public ConsolidationValue GetConsolidationValue(object consolidator, object aConsolidated)
        {
            var key = new ConsolidationKey { Consolidator = consolidator, Consolidated = aConsolidated };
            // Reading an unknown pair stores a new entry at 100 and returns it, so lookups alone
            // grow the dictionary. The returned object can be edited in place.
            if (consValues.ContainsKey(key))
            {
                return consValues[key];
            }
            consValues[key] = new ConsolidationValue(consolidator, aConsolidated, 100.0);
            return consValues[key];
        }

        /// <summary>
        /// Gets the consolidation of the consolidator consolidated pair.
        /// </summary>
        /// <param name="consolidator">The consolidator.</param>
        /// <param name="aConsolidated">A consolidated.</param>
        public double GetConsolidation(object consolidator, object aConsolidated)
        {
            return GetConsolidationValue(consolidator, aConsolidated).Value;
        }

        /// <summary>
        /// Sets the consolidation value of the consolidator consolidated pair.
        /// </summary>
        /// <param name="consolidator">The consolidator.</param>
        /// <param name="aConsolidated">A consolidated.</param>
        /// <param name="value">The value.</param>
        public void SetConsolidation(object consolidator, object aConsolidated, double value)
        {
            var key = new ConsolidationKey { Consolidator = consolidator, Consolidated = aConsolidated };
            if (consValues.ContainsKey(key))
            {
                // An existing entry is changed in place, so ConsolidationValue objects handed out
                // earlier see the new value.
                consValues[key].Value = value;
                return;
            }
            consValues[key] = new ConsolidationValue(consolidator, aConsolidated, value);
        }

        public override string ToString()
        {
            return "Degree of consolidation";
        }

        private void AddConsolidationValue(ConsolidationValue consolidationValue)
        {
            // Files the value under its own pair, replacing any entry already held for that pair.
            var key = new ConsolidationKey
            {
                Consolidator = consolidationValue.Consolidator,
                Consolidated = consolidationValue.Consolidated
            };
            consValues[key] = consolidationValue;
        }

        #endregion
    }
}
