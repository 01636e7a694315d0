/*
 * Fills a list of Country objects, one for each name in CountriesArray.Names and in the same
 * order, which is exposed through Countries.
 */
using System.Collections.Generic;
using QuaroTro.Models;

namespace QuaroTro.ViewModels
{
    internal class CountryViewModel
    {

        private List<Country> countries;
        public List<Country> Countries { get => countries; set => countries = value; }

        public CountryViewModel()
        {
            Countries = new List<Country>();

            foreach (string name in CountriesArray.Names)
            {
                Countries.Add(new Country { Name = name });
            }
        }

    }
}
