/*
 * Holds a set of alternative names for a class, property or field, as the DilatancyType members
 * use it. OldNames returns the very array given to the constructor, and at most one such attribute
 * fits on a member.
 */
using System;

namespace Quarovan.WTIStability.Data.Standard
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property |
                    AttributeTargets.Field, AllowMultiple = false)]
    public sealed class XmlOldNameAttribute : Attribute
    {
        readonly string[] oldNames;

        // This is a positional argument
        public XmlOldNameAttribute(params string[] oldNames)
        {
            this.oldNames = oldNames;
        }

        public string[] OldNames
        {
            get { return oldNames; }
        }
    }
}
