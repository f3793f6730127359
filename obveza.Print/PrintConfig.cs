/*
 * Holds a single static flag, Isx64, which defaults to false.
 */
namespace obveza.Print
{
    public static class PrintConfig
    {
        public static bool Isx64
        {
            get;
            set;
        }
    }
}
