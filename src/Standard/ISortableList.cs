/*
 * Contract for a list that can sort its items and reverse their order.
 */
namespace Quarovan.WTIStability.Data.Standard
{
    public interface ISortableList
    {
        void Sort();
        void Reverse();
    }
}
