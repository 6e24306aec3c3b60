using System;
using System.Globalization;
using System.Reflection;

namespace Quarovan.WTIStability.Data.Standard.Reflection
{
    /// <summary>
    /// BindPropertyInfo is a simple wrapper class over <see cref="System.Reflection.PropertyInfo"/>.
    /// </summary>
    /// <remarks>
    /// This class has been optimized for beter performances in binding the UI.
    /// </remarks>
    public class BindPropertyInfo : PropertyInfo, IComparable<BindPropertyInfo>
    {
        /// <summary>
        /// At most one of PropertyInfo and methodInfo is set. The property members below throw on a
        /// method wrapper, and GetParameters and Invoke need a method.
        /// </summary>
        internal PropertyInfo PropertyInfo;
        private readonly MemberInfo memberInfo;
        private readonly MethodInfo methodInfo;
        private String format = "";
        /// <summary>
        /// The digit count is taken from format in Initialize: "F10" gives 10, while "F0" and "g"
        /// give 0.
        /// </summary>
        private int decimals;

        /// <summary>
        /// Lower ranks sort first. Both are private and this class never changes them, so every
        /// instance ties on rank and Name decides.
        /// </summary>
        private int primaryRank = int.MaxValue;
        private int secondaryRank = int.MaxValue;

  
        /// <summary>
        /// Initializes a new instance of the <see cref="BindPropertyInfo"/> class.
        /// </summary>
        /// <param name="memberInfo">
        /// Reference to the member information for this <see cref="BindPropertyInfo"/> instance (both <see cref="PropertyInfo"/> and <see cref="MethodInfo"/> are supported).
        /// </param>
        public BindPropertyInfo(MemberInfo memberInfo)
        {
            this.memberInfo = memberInfo;
            PropertyInfo = memberInfo as PropertyInfo;
            // A member that is neither a property nor a method, such as a field, leaves both
            // references null.
            methodInfo = memberInfo as MethodInfo;

            Initialize();
        }

        /// <summary>
        /// Provides the type of <see cref="System.Reflection.MemberInfo"/> instance this <see cref="BindPropertyInfo"/> instance wraps.
        /// </summary>
        /// <returns>Either <see cref="System.Reflection.MemberTypes.Method"/> or <see cref="System.Reflection.MemberTypes.Property"/>.</returns>
        public override MemberTypes MemberType
        {
            get
            {
                // Any member that is not a property reports Method.
                return PropertyInfo != null ? MemberTypes.Property : MemberTypes.Method;
            }
        }

        /// <summary>
        /// When overridden in a derived class, returns the attributes associated with this property. 
        /// </summary>
        /// <returns>The attributes associated with this property.</returns>
        public override PropertyAttributes Attributes
        {
            get { return PropertyInfo.Attributes; }
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether the property can be read.
        /// </summary>
        /// <returns>true if this property can be read; otherwise, false.</returns>
        public override bool CanRead
        {
            get { return PropertyInfo.CanRead; }
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether the property can be written to.
        /// </summary>
        /// <returns>true if this property can be written to; otherwise, false.</returns>
        public override bool CanWrite
        {
            get { return PropertyInfo.CanWrite; }
        }

        /// <summary>
        /// When overridden in a derived class, gets the type of this property.
        /// </summary>
        /// <returns>The type of this property.</returns>
        public override Type PropertyType
        {
            get
            {
                // This is null for a method wrapper, so callers must check it before use.
                return PropertyInfo != null ? PropertyInfo.PropertyType : null;                
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets the class that declares this member.
        /// </summary>
        /// <returns>Returns the Class <see cref="System.Type"/> object for the class that declares the member that unaltered this instance of the MemberInfo class.</returns>
        public override Type DeclaringType
        {
            get { return memberInfo.DeclaringType; }
        }

        /// <summary>
        /// When overridden in a derived class, gets the name of the current member.
        /// </summary>
        /// <returns>A <see cref="string"/> containing the name of this member.</returns>
        public override string Name
        {
            get { return memberInfo.Name; }
        }

        /// <summary>
        /// When overridden in a derived class, gets the class object that was used to obtain this instance of MemberInfo.
        /// </summary>
        /// <returns>Returns the Class <see cref="System.Type"/> object only through which this instance of the <see cref="System.Reflection.MemberInfo"/>.</returns>
        public override Type ReflectedType
        {
            get { return memberInfo.ReflectedType; }
        }

        /// <summary>
        /// When overridden in a derived class, returns an array of all the index parameters for the property.
        /// </summary>
        /// <returns>An array of type <see cref="System.Reflection.ParameterInfo"/> containing the parameters for the indexes. If the property is not indexed, the array has 0 (zero) elements.</returns>
        public virtual ParameterInfo[] GetParameters()
        {
            return methodInfo.GetParameters();
        }

        /// <summary>
        /// When overridden in a derived class, invokes the underlying method represented by this <see cref="BindPropertyInfo"/> object using the supplied parameters.
        /// </summary>
        /// <param name="source">The object on which to invoke the property getter or setter.</param>
        /// <param name="parameters">
        /// An argument list for the invoked method. This is an array of objects with the same number, order, and type as the parameters of the method to be invoked.
        /// If there are no parameters, this should be null.
        /// </param>
        /// <returns>The return value of the invoked <see cref="MethodInfo"/>.</returns>
        public virtual object Invoke(object source, object[] parameters)
        {
            return methodInfo.Invoke(source, parameters);
        }

        /// <summary>
        /// Compare the current <see cref="BindPropertyInfo"/> instance with another <see cref="BindPropertyInfo"/>.
        /// </summary>
        /// <param name="other">A <see cref="BindPropertyInfo"/> to compare the current instance with.</param>
        /// <returns>An integer indicating the result of the comparasion.</returns>
        public int CompareTo(BindPropertyInfo other)
        {
            // other must not be null. The name comparison uses the current culture, so sort order
            // can differ between cultures.
            if (this.primaryRank != other.primaryRank)
                return this.primaryRank.CompareTo(other.primaryRank);
            if (this.secondaryRank != other.secondaryRank)
                return this.secondaryRank.CompareTo(other.secondaryRank);

            return Name.CompareTo(other.Name);
        }

        public override MethodInfo[] GetAccessors(bool nonPublic)
        {
            return PropertyInfo.GetAccessors(nonPublic);
        }

        public override MethodInfo GetGetMethod(bool nonPublic)
        {
            return PropertyInfo.GetGetMethod(nonPublic);
        }

        public override ParameterInfo[] GetIndexParameters()
        {
            return PropertyInfo.GetIndexParameters();
        }

        public override MethodInfo GetSetMethod(bool nonPublic)
        {
            return PropertyInfo.GetSetMethod(nonPublic);
        }

        public override object GetValue(object obj, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture)
        {
            return PropertyInfo.GetValue(obj, invokeAttr, binder, index, culture);
        }

        public override void SetValue(object obj, object value, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture)
        {
            try
            {
                // Any exception from the setter is discarded, so the caller gets no error and
                // cannot tell that the write failed.
                PropertyInfo.SetValue(obj, value, invokeAttr, binder, index, culture);
            }
            catch (Exception)
            {
            }
        }

        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return memberInfo.GetCustomAttributes(attributeType, inherit);
        }

        public override object[] GetCustomAttributes(bool inherit)
        {
            return memberInfo.GetCustomAttributes(inherit);
        }

        public override bool IsDefined(Type attributeType, bool inherit)
        {
            // Attribute.IsDefined searches a property's base declarations when inherit is true,
            // whereas GetCustomAttributes on a property ignores inherit, so the two can disagree.
            return Attribute.IsDefined(memberInfo, attributeType, inherit);
        }

        public override string ToString()
        {
            return memberInfo.Name;
        }

        private void Initialize()
        {
            // Method wrappers keep an empty format and zero decimals.
            if (PropertyInfo != null)
            {
                if (PropertyInfo.PropertyType == typeof(int))
                {
                    format = "F0";
                }
                else if (PropertyInfo.PropertyType == typeof(DateTime))
                {
                    format = "g";
                }
                else if (PropertyInfo.PropertyType == typeof(double))
                {
                    format = "F10";
                }
                else
                {
                    format = "";
                }
            }

            // The format letter is checked regardless of case. The digits after it give decimals,
            // and a failed parse leaves 0.
            if (format.ToLower().StartsWith("f") || format.ToLower().StartsWith("g"))
            {
                if (format.Length > 1)
                {
                    int.TryParse(format.Substring(1), out decimals);
                }
            }
        }
    }
}
