/*
 * Tests helpers in Standard. Covered are double comparison within a thousandth, AlmostEquals with
 * NaN, and ForEach over a two-dimensional array. Also tested are AddRange and Sort on a plain
 * IList, CloneProperties, GetMemberName and PropertyInfoSupport.GetMembers. The rest covers the
 * reference equality comparer and a LogMessage XML round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quarovan.WTIStability.Data.Geo;
using Quarovan.WTIStability.Data.Standard;
using Quarovan.WTIStability.Data.Standard.Reflection;
using Xunit;

namespace Quarovan.WTIStability.Data.Tests
{
    public class StandardHelperTests
    {
        /// <summary>
        /// Settings mixes a string, a double, an int and a list so the reflection helpers meet each
        /// kind of property.
        /// </summary>
        public class Settings
        {
            public string Name { get; set; }

            public double Level { get; set; }

            public int Count { get; set; }

            public List<int> Items { get; set; }
        }

        [Fact]
        public void ComputeDoublesToleratesAThousandth()
        {
            Assert.True(1.0.IsNearEqual(1.0005));
            Assert.False(1.0.IsNearEqual(1.002));
            // 0.9995 counts as equal to 1.0, so it is greater than or equal and not less; 0.998 is
            // far enough below to be less.
            Assert.True(0.9995.IsGreaterThanOrEqualTo(1.0));
            Assert.False(0.9995.IsLessThan(1.0));
            Assert.True(0.998.IsLessThan(1.0));
            Assert.True(1.0005.IsLessThanOrEqualTo(1.0));
            Assert.False(1.002.IsLessThanOrEqualTo(1.0));
            // This is 2 + 1.5*(4-2) = 5; a fraction above 1 extrapolates past the second value.
            Assert.Equal(5, GeneralMathRoutines.LinearInterpolate(2, 4, 1.5));
        }

        [Fact]
        public void AlmostEqualsTreatsTwoNaNsAsEqual()
        {
            Assert.True(double.NaN.AlmostEquals(double.NaN));
            Assert.False(double.NaN.AlmostEquals(1.0));
            // A difference of 5e-8 passes the default tolerance and 1e-6 does not.
            Assert.True(1.0.AlmostEquals(1.00000005));
            Assert.False(1.0.AlmostEquals(1.000001));
        }

        [Fact]
        public void ForEachWalksTheFirstDimensionFastest()
        {
            var visited = new List<string>();

            // The position array lists indices first dimension first, and that dimension changes
            // fastest.
            new int[2, 3].ForEach((array, position) => visited.Add(position[0] + "," + position[1]));
            // With a zero first dimension the action is never called.
            new int[0, 3].ForEach((array, position) => visited.Add("empty"));

            Assert.Equal(new[] { "0,0", "1,0", "0,1", "1,1", "0,2", "1,2" }, visited);
        }

        [Fact]
        public void PlainListsSortAndAddRangeThroughTheirOwnAdd()
        {
            var delegated = new List<string>();
            IList<string> list = new DelegatedList<string>(item => delegated.Add(item));

            // AddRange adds through the list's own Add, so the delegate sees every item in order.
            list.AddRange(new[] { "c", "a", "b" });
            Assert.Equal(new[] { "c", "a", "b" }, delegated);

            list.Sort();
            Assert.Equal(new[] { "a", "b", "c" }, list);
            // Sort puts the sorted items back through Add, so the delegate sees a, b, c a second
            // time.
            Assert.Equal(new[] { "c", "a", "b", "a", "b", "c" }, delegated);
            Assert.Throws<ArgumentNullException>(() => list.AddRange(null));
        }

        [Fact]
        public void ClonePropertiesSkipsListsAndExcludedNames()
        {
            var origin = new Settings { Name = "dike", Level = 2.5, Count = 3, Items = new List<int> { 1 } };
            var destination = new Settings();

            // Excluding "count" in lower case still skips Count, so names match without regard to
            // case.
            origin.CloneProperties(destination, "count");

            Assert.Equal("dike", destination.Name);
            Assert.Equal(2.5, destination.Level);
            Assert.Equal(0, destination.Count);
            // The list property is not copied and stays null.
            Assert.Null(destination.Items);
            Assert.Throws<ArgumentNullException>(() => origin.CloneProperties((Settings) null));
        }

        [Fact]
        public void GetMemberNameGivesTheMemberPath()
        {
            var surface = new GeometrySurface();

            // The path joins the member names from the lambda's parameter onward.
            Assert.Equal("OuterLoop.CalcPoints", surface.GetMemberName(s => s.OuterLoop.CalcPoints));
            Assert.Equal("OuterLoop.Count", surface.GetMemberName(s => s.OuterLoop.Count));
            Assert.Equal("OuterLoop.GetGeometryBounds", surface.GetMemberName(s => s.OuterLoop.GetGeometryBounds()));
            // This method call comes back without its OuterLoop prefix, unlike GetGeometryBounds
            // above.
            Assert.Equal("GetMinX", surface.GetMemberName(s => s.OuterLoop.GetMinX()));
        }

        [Fact]
        public void GetMembersFindsTheNamedColumnsSortedByName()
        {
            // "Missing" names no member and is dropped; the rest come back sorted by name, so
            // Level precedes Name.
            List<BindPropertyInfo> members = PropertyInfoSupport.GetMembers(typeof(Settings), "Level", "Name", "Missing");

            Assert.Equal(new[] { "Level", "Name" }, members.Select(m => m.Name));
            Assert.Equal(System.Reflection.MemberTypes.Property, members[0].MemberType);
            var settings = new Settings();
            members[1].SetValue(settings, "polder");
            // An unparsable string throws no exception and leaves Level at 0.
            members[0].SetValue(settings, "not a number");
            Assert.Equal("polder", members[1].GetValue(settings));
            Assert.Equal(0.0, members[0].GetValue(settings));
        }

        [Fact]
        public void ReferenceEqualityComparerComparesIdentity()
        {
            var comparer = new Standard.ReferenceEqualityComparer();
            string text = "ab";
            string equalText = new string(new[] { 'a', 'b' });

            Assert.True(comparer.Equals(text, text));
            // The two strings have equal contents but are distinct objects, so they are not equal
            // here.
            Assert.False(comparer.Equals(text, equalText));
            Assert.Equal(0, comparer.GetHashCode(null));

            // A UriBuilder hashes by its value, which changes with its path.
            var address = new UriBuilder("http://localhost/dike");
            var set = new HashSet<object>(comparer) { address };
            address.Path = "polder";
            // The set still finds the builder after its value changed, because the comparer hashes
            // by identity.
            Assert.Contains(address, set);
        }

        [Fact]
        public void LogMessageKeepsTypeAndMessageThroughXml()
        {
            var serializer = new XmlSerializer(typeof(LogMessage));
            var writer = new StringWriter();
            // The subject object is not carried through XML and comes back null, while the type
            // and text survive.
            serializer.Serialize(writer, new LogMessage(LogMessageType.Warning, new object(), "level too high"));

            var message = (LogMessage) serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal(LogMessageType.Warning, message.MessageType);
            Assert.Equal("level too high", message.ToString());
            Assert.Null(message.Subject);
        }
    }
}
