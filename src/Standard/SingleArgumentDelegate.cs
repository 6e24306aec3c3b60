/*
 * Delegate type for a void callback that takes one argument of reference type.
 */
namespace Quarovan.WTIStability.Data.Standard
{
    public delegate void SingleArgumentDelegate<T>(T argument) where T : class;
}
