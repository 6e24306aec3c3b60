/*
 * Gives a property an integer Order, set only by the constructor; at most one fits on a property.
 */
using System;

namespace Quarovan.WTIStability.Data.Standard
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class XmlOrderAttribute : Attribute
    {
        public XmlOrderAttribute(int order)
        {
            Order = order; 
        }

        public int Order { get; private set; }
    }
}
