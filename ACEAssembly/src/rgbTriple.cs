/*
 * Holds one colour as red, green and blue bytes, plus a reserved fourth byte.
 */
namespace ACEAssembly
{
    public struct rgbTriple
    {
        public byte rgbtRed;
        public byte rgbtGreen;
        public byte rgbtBlue;
        public byte reserved;
    }
}
