/*
 * The languages a text can be given in: English and Dutch.
 */
namespace Quarovan.WTIStability.Data.Standard
{
    public enum LanguageType
    {
        English,
        Dutch,
    }
}
