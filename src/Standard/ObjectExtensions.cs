/*
 * Offers a double comparison with an absolute tolerance, and a reflection-based shallow copy of
 * property values between objects of possibly different types. CloneProperties walks the
 * destination's public properties and skips excluded names and collection-typed properties. For
 * each remaining one it copies the value from every origin property with the same name and exactly
 * the same type.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Quarovan.WTIStability.Data.Standard
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// An absolute tolerance of 1e-7, not a relative one.
        /// </summary>
        private const double threshold = 0.0000001;
        public static bool AlmostEquals(this double double1, double double2)
        {
            return AlmostEquals(double1, double2, threshold);
        }

        /// <summary>
        /// With the default tolerance, 1.0 against 1.00000005 gives a difference of 5e-8, which is
        /// within tolerance and so true, while 1.0 against 1.000001 gives false.
        /// </summary>
        public static bool AlmostEquals(this double double1, double double2, double precision)
        {
            // Two NaN values count as equal here, unlike with ==. Two equal infinities are equal
            // too, although their difference is NaN.
            if(double.IsNaN(double1) && double.IsNaN(double2))
                return true;
            if(double.IsNaN(double1) || double.IsNaN(double2))
                return false;
            
            // The == test comes first so that equal infinities match, since their difference is
            // NaN and fails the <= test.
            return double1 == double2 || (Math.Abs(double1 - double2) <= precision);
        }
        /// <summary>
        /// Clones the properties.
        /// </summary>
        /// <typeparam name="T1">Type of origin</typeparam>
        /// <typeparam name="T2">Type of destination</typeparam>
        /// <param name="origin">The origin.</param>
        /// <param name="destination">The destination.</param>
        /// <param name="excludedProperties">The excluded properties.</param>
        public static void CloneProperties<T1,T2>(this T1 origin,T2 destination,params string[] excludedProperties)
        {
            // A null destination throws; a null origin is allowed and copies nothing.
            if (destination == null)
                throw new ArgumentNullException("destination", "Destination object must first be instantiated.");

            foreach (PropertyInfo propertyInfo in destination.GetType().GetProperties())
            {

                bool skipProperty = false;
                if (excludedProperties != null)
                {
                    foreach (string excludedProperty in excludedProperties)
                    {
                        // Matching ignores case, so "name" and "NAME" both exclude a property
                        // called Name.
                        if (excludedProperty.ToLower().Equals(propertyInfo.Name.ToLower()))
                        {
                            skipProperty = true;
                        }
                    }
                }

                // Lists, arrays and dictionaries match the non-generic checks. The generic checks
                // catch properties declared as IList<> or IDictionary<,> themselves. Properties of
                // any of these types are left untouched.
                if(!skipProperty && !IsIList(propertyInfo) && !IsIDictionary(propertyInfo) && !IsGenericIList(propertyInfo) && !IsGenericIDictionary(propertyInfo))
                {
                    if (origin!= null && propertyInfo.CanWrite)
                    {
                        // Only writable destination properties are set, from readable origin
                        // properties. The value is assigned directly, so reference types end up
                        // shared by both objects.
                        origin.GetType().GetProperties().Where(x => x.CanRead && x.Name == propertyInfo.Name && x.PropertyType == propertyInfo.PropertyType).ToList().ForEach(x => propertyInfo.SetValue(destination, x.GetValue(origin, null), null));
                    }
                }
            }
        }

        private static bool IsGenericIDictionary(PropertyInfo destinationProperty)
        {
            // Compares the generic type definition, so only properties declared as the
            // IDictionary<,> interface itself match, not classes that implement it.
            return destinationProperty.PropertyType.IsGenericType && destinationProperty.PropertyType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IDictionary<,>);
        }

        private static bool IsIDictionary(PropertyInfo destinationProperty)
        {
            return typeof(IDictionary).IsAssignableFrom(destinationProperty.PropertyType);
        }

        private static bool IsGenericIList(PropertyInfo destinationProperty)
        {
            return destinationProperty.PropertyType.IsGenericType && destinationProperty.PropertyType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IList<>);
        }

        private static bool IsIList(PropertyInfo destinationProperty)
        {
            return typeof(IList).IsAssignableFrom(destinationProperty.PropertyType);
        }

    }
}
