/*
 * Sizing modes, and sample-size presets whose values double from 128 to 2048.
 */
namespace PrineLin.ImageBox
{
    public enum ImageBoxSizeMode
    {
        Fit,
        Fill,
        Center
    }

    public enum ImageBoxSampleImageSize
    {
        Tiny = 128,
        Small = 256,
        Medium = 512,
        Large = 1024,
        Huge = 2048
    }
}
