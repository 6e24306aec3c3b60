using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Quarovan.WTIStability.Data.Standard.Reflection
{
    /// <summary>
    /// Collection of support methods to retrieve information about .NET reflection.
    /// </summary>
    public class PropertyInfoSupport
    {
        /// <summary>
        /// Gets the members for the specified <see cref="System.Type"/> and return a list of <see cref="BindPropertyInfo"/> instances.
        /// </summary>
        /// <param name="type">The <see cref="System.Type"/> to retrieve the information from.</param>
        /// <param name="columns">
        /// Comma-seprated strings indicating the members to filter for.
        /// If no value is provided all the members for the given <see cref="System.Type"/> are returned.
        /// </param>
        /// <returns>A collection of <see cref="BindPropertyInfo"/>.</returns>
        public static List<BindPropertyInfo> GetMembers(System.Type type, params string[] columns)
        {
            List<BindPropertyInfo> result = new List<BindPropertyInfo>();

            // With no columns, params supplies an empty array, while passing null throws here.
            MemberInfo[] members = new MemberInfo[columns.Length];
            if (columns.Length > 0)
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    // Named lookup includes static and non-public members. An unknown name gives
                    // null, which is dropped below, and for an overloaded name only the first
                    // match is taken.
                    members[i] = type.GetMember(columns[i],
                        BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault();
                }
            }
            else
            {
                // Properties and Methods
                // Note: FlattenHierarchy does not apply to properties
                members = type.GetMembers(BindingFlags.Instance
                                 | BindingFlags.Public);
            }

            // Without columns, all public instance members are listed, inherited ones included,
            // and accessor methods such as get_X come along as methods. Fields and events are
            // skipped.
            foreach (MemberInfo member in members)
            {
                if (member is MethodInfo || member is PropertyInfo)
                {
                    result.Add(new BindPropertyInfo(member));
                }
            }
            // The result is sorted by rank, then name, so the requested column order is not kept.
            result.Sort();
            return result;
        }
    }
}
