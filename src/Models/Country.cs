/*
 * Holds one country as a plain display name string.
 */
using System.Runtime.CompilerServices;

namespace QuaroTro.Models
{
    public class Country
    {
        public string Name { get; set; }
    }
}
