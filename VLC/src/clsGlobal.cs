/*
 * Holds one application-wide clsParametros instance in the static Config property.
 */
namespace VLC
{
    internal class clsGlobal
    {
        public static clsParametros Config { get; set; }
    }
}
