/*
 * Maps each country's English name to its three-letter ISO region code, taken from the runtime's
 * specific cultures; names stay sorted, and a name keeps the first code found.
 */
using System.Collections.Generic;
using System.Globalization;

public class Countries
{
    //Basado en la siguiente clase SortedDictionary. Recordemos que no permite duplicar llaves.
    //https://msdn.microsoft.com/es-es/library/f7fta44c(v=vs.110).aspx
    public static SortedDictionary<string, string> GetCountries()
    {
        SortedDictionary<string, string> list = new SortedDictionary<string, string>();

        CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
        foreach (CultureInfo ci in cultures)
        {
            RegionInfo ri = null;

            try
            {
                // Names that RegionInfo rejects leave ri null and are skipped below.
                ri = new RegionInfo(ci.Name);
            }
            catch
            { }

            if (ri == null) continue;

            KeyValuePair<string, string> country = new KeyValuePair<string, string>(ri.EnglishName, ri.ThreeLetterISORegionName);
            // Many cultures share one region; Add would throw on a repeated name.
            if (!list.ContainsKey(ri.EnglishName))
                list.Add(country.Key, country.Value);
        }
        return list;
    }
}
