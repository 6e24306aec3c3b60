/*
 * Selects whether validation covers the phreatic line, the head lines, or both.
 */
namespace Quarovan.WTIStability.Data.Geo
{
    public enum ValidationType 
    {
        PhreaticLine,
        HeadLine,
        Both,
    };
}
