/*
 * Defines validation severity levels and an item tying a bound property to its unit and validation
 * attribute.
 */
using Quarovan.WTIStability.Data.Standard.Reflection;

namespace Quarovan.WTIStability.Data.Standard
{
	/// <summary>
	/// Members take implicit values 0 to 3 in declared order, Debug lowest and Error highest.
	/// </summary>
	public enum ValidationResultType
	{
		Debug,
		Info,
		Warning,
		Error,
	}
	
	public struct ValidationItem 
	{
		public BindPropertyInfo PropertyInfo;
		/// <summary>
		/// In a default ValidationItem this field is None.
		/// </summary>
		public UnitType UnitType;
		public ValidationAttribute ValidationAttribute;
	}
}
