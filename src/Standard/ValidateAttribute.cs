/*
 * Marker: Validator calls a marked method and recursively validates the value of a marked
 * property.
 */
using System;

namespace Quarovan.WTIStability.Data.Standard
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public class ValidateAttribute : Attribute {}
}
