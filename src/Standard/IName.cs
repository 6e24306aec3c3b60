/*
 * Gives an object a Name that can be read and written.
 */
namespace Quarovan.WTIStability.Data.Standard
{
    public interface IName
    {
        string Name { get; set; }
    }
}
