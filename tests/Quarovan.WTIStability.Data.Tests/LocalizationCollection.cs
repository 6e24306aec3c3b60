using Xunit;

namespace Quarovan.WTIStability.Data.Tests
{
    /// <summary>
    /// LocalizationManager keeps its language and tables in static fields, so every test that
    /// reads or changes them runs in this collection, one at a time and apart from the others.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class LocalizationCollection
    {
        /// <summary>
        /// The collection's name.
        /// </summary>
        public const string Name = "Localization";
    }
}
