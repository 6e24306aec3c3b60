/*
 * Base rule for validating a property value; Validator calls Validate per value, and this base
 * returns no results.
 */
using System;

namespace Quarovan.WTIStability.Data.Standard
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ValidationAttribute : Attribute
    {
        public virtual ValidationResult[] Validate(Object source, Object sourceValue, string property, UnitType unitType)
        {
            return new ValidationResult[0];
        }
    }
}
