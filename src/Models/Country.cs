using System.Runtime.CompilerServices;
using QuaroTro.Annotations;

namespace QuaroTro.Models
{
    /// <summary>
    /// Holds only a display name.
    /// </summary>
    public class Country
    {
        public string Name { get; set; }
    }
}
