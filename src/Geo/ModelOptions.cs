/*
 * Lists five model options: Bishop, UpliftVan, UpliftSpencer, Spencer and Fellenius.
 */
namespace Quarovan.WTIStability.Data.Geo
{
    public enum ModelOptions
    {
        Bishop = 0,

        UpliftVan = 1,

        UpliftSpencer = 2,

        Spencer = 3,

        Fellenius = 4,
    }
}
