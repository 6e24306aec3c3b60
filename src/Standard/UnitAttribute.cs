/*
 * Attaches a UnitType to a property or field; TypeExtensions.GetValidationItems reads it and hands
 * that unit to every ValidationAttribute of the property.
 */
using System;

namespace Quarovan.WTIStability.Data.Standard
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class UnitAttribute : Attribute
    {
        private readonly UnitType unitType;

        public UnitAttribute(UnitType unitType)
        {
            this.unitType = unitType;
        }

        public UnitType UnitType
        {
            get
            {
                return unitType;
            }
        }
    }
}
