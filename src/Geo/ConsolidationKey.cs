/*
 * Pairs a consolidated object with the object that consolidates it.
 */
namespace Quarovan.WTIStability.Data.Geo
{
    internal struct ConsolidationKey
    {
        public object Consolidated;
        public object Consolidator;
    }
}
