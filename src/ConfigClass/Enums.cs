/*
 * Text alignment choices, nested in a static Enums class.
 */
namespace PrineLin.ConfigClass
{
    public static class Enums
    {
        public enum TextAligns
        {
            Left,
            Center,
            Right
        }
    }
}
