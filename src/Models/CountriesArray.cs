using System.Globalization;
using System.Linq;

namespace QuaroTro.Models
{
    /// <summary>
    /// The countries and regions that entry can be approved or blocked for, by English name.
    /// </summary>
    public static class CountriesArray
    {
        public static readonly string[] Names = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
            .Select(culture => new RegionInfo(culture.Name).EnglishName)
            .Distinct()
            .OrderBy(name => name)
            .ToArray();
    }
}
