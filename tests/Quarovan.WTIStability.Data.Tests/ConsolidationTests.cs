/*
 * Checks how DegreeofConsolidationMatrix stores and lists consolidation degrees. A set value of 50
 * is read back and listed in ConsolidationValues; a set value of 100 is read back but not listed.
 * A value added straight to ConsolidationValues is read by GetConsolidation, and setting an
 * existing pair again updates its entry.
 */
using Quarovan.WTIStability.Data.Geo;
using Xunit;

namespace Quarovan.WTIStability.Data.Tests
{
    public class ConsolidationTests
    {
        [Fact]
        public void OnlyPartialConsolidationIsListedAndListedValuesReachTheMatrix()
        {
            var matrix = new DegreeofConsolidationMatrix();
            matrix.SetConsolidation("A", "B", 50);
            matrix.SetConsolidation("A", "C", 100);

            Assert.Equal(50, matrix.GetConsolidation("A", "B"));
            Assert.Equal(100, matrix.GetConsolidation("A", "C"));
            // The pair B-A was never set, yet it reads 100.
            Assert.Equal(100, matrix.GetConsolidation("B", "A"));
            // Only the A-B entry of 50 is listed; the A-C entry of 100 is not.
            ConsolidationValue listed = Assert.Single(matrix.ConsolidationValues);
            Assert.Equal(50, listed.Value);

            matrix.ConsolidationValues.Add(new ConsolidationValue("A", "D", 30));
            matrix.SetConsolidation("A", "B", 70);

            Assert.Equal(30, matrix.GetConsolidation("A", "D"));
            Assert.Equal(70, matrix.GetConsolidationValue("A", "B").Value);
            // The count is 2 because A-B was updated in place to 70 and A-D was added; a new entry
            // for A-B would have made it 3.
            Assert.Equal(2, matrix.ConsolidationValues.Count);
        }
    }
}
