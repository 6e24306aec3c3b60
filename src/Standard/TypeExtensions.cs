/*
 * Builds and caches, per type, the reflection data Validator needs: methods marked [Validate],
 * properties marked [Validate], and a ValidationItem for each ValidationAttribute on a property
 * together with that property's UnitType. Each getter scans PropertyInfoSupport.GetMembers on its
 * first call for a type. It stores the result in a static dictionary and returns that same array
 * on every later call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quarovan.WTIStability.Data.Standard.Reflection;

namespace Quarovan.WTIStability.Data.Standard
{
    public static class TypeExtensions
    {
        private static readonly Dictionary<Type, BindPropertyInfo[]> ValidationMethods = new Dictionary<Type, BindPropertyInfo[]>();
        private static readonly Dictionary<Type, BindPropertyInfo[]> ValidationProperties = new Dictionary<Type, BindPropertyInfo[]>();
        private static readonly Dictionary<Type, ValidationItem[]> ValidationItems = new Dictionary<Type, ValidationItem[]>();

        public static BindPropertyInfo[] GetValidationMethods(this Type type)
        {
            if (!ValidationMethods.ContainsKey(type))
            {
                var methodInfo = new List<BindPropertyInfo>();

                foreach (BindPropertyInfo info in PropertyInfoSupport.GetMembers(type))
                {
                    if (info.MemberType == MemberTypes.Method && info.IsDefined(typeof(ValidateAttribute), true))
                    {
                        methodInfo.Add(info);
                    }
                }

                // An empty array is cached too, so a type without such methods is scanned only
                // once.
                ValidationMethods[type] = methodInfo.ToArray();
            }

            // Callers receive the cached array itself, so every caller for this type shares one
            // instance.
            return ValidationMethods[type];
        }

        public static BindPropertyInfo[] GetValidationProperties(this Type type)
        {
            if (!ValidationProperties.ContainsKey(type))
            {
                var propertyInfo = new List<BindPropertyInfo>();

                foreach (BindPropertyInfo info in PropertyInfoSupport.GetMembers(type))
                {
                    if (info.MemberType == MemberTypes.Property && Attribute.IsDefined(info, typeof(ValidateAttribute), true))
                    {
                        propertyInfo.Add(info);
                    }
                }

                ValidationProperties[type] = propertyInfo.ToArray();
            }

            return ValidationProperties[type];
        }

        /// <summary>
        /// Keyed by the runtime type of source, not a static type; a null source throws at GetType.
        /// </summary>
        public static ValidationItem[] GetValidationItems(Object source)
        {
            var type = source.GetType();

            if (!ValidationItems.ContainsKey(type))
            {
                var itemInfo = new List<ValidationItem>();
            
                foreach (BindPropertyInfo info in PropertyInfoSupport.GetMembers(type))
                {
                    // Fields are not scanned; only properties produce items.
                    if (info.MemberType == MemberTypes.Property)
                    {
                        var unitType = UnitType.None;
                        // The first UnitAttribute found sets the unit shared by every
                        // ValidationAttribute on this property; without one the unit stays None.
                        if(info.GetCustomAttributes(typeof(UnitAttribute), true).Length > 0)
                            unitType = ((UnitAttribute)info.GetCustomAttributes(typeof(UnitAttribute), true).GetValue(0)).UnitType;

                        // Each ValidationAttribute instance, subclasses included through the is
                        // test, gives its own item, so a property carrying two different
                        // validation attributes yields two items.
                        foreach (object attribute in info.GetCustomAttributes(true))
                        {
                            if (attribute is ValidationAttribute)
                                {
                                    var item = new ValidationItem
                                    {
                                        PropertyInfo = info,
                                        ValidationAttribute = (ValidationAttribute)attribute,
                                        UnitType = unitType
                                    };
                                    itemInfo.Add(item);
                                }
                         }
                     }
                }

                ValidationItems[type] = itemInfo.ToArray();
            }

            return ValidationItems[type];
        }
    }
}
