/*
 * Lazily created single instance, plus a static IsActive flag that is independent of whether the
 * instance exists.
 */
namespace QuaroTro.Models
{
    public sealed class TemporaryPassword
    {
        private static TemporaryPassword Instance;
        public static bool IsActive { get; set; }

        private TemporaryPassword() { }

        /// <summary>
        /// Creates the instance on the first read and returns that same instance afterwards.
        /// </summary>
        public static TemporaryPassword GetInstance
        {
            get
            {
                if (Instance == null)
                {
                    Instance = new TemporaryPassword();
                }
                return Instance;
            }
        }
    }
}
