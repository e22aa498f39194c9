/*
 * Shares one parameter set through a static property read by camera and maintenance code.
 */
namespace SecureVision
{
    class clsGlobal
    {
        public static clsParametros Config { get; set; }
    }
}
