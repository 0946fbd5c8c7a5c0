// Stand-in for the DDSReader library, which no package serves: only what the parser calls.
// Decodes a DDS texture with Pfim and saves it as a PNG with StbImageWriteSharp.
using Pfim;
using StbImageWriteSharp;

namespace DDSReader;

public class DDSImage
{
    private readonly IImage image;

    public DDSImage(byte[] data)
    {
        image = Pfim.Pfim.FromStream(new MemoryStream(data));
        if (image.Compressed)
        {
            image.Decompress();
        }
    }

    /// <summary>
    /// Writes the image as a PNG. Pfim gives 24 or 32 bit pixels in BGR(A) order with a row
    /// stride; they are packed into RGB(A) rows first.
    /// </summary>
    public void Save(string path)
    {
        var channels = image.Format switch
        {
            ImageFormat.Rgb24 => 3,
            ImageFormat.Rgba32 => 4,
            _ => throw new NotSupportedException($"DDS pixel format {image.Format} is not supported"),
        };
        var pixels = new byte[image.Width * image.Height * channels];
        for (var y = 0; y < image.Height; y++)
        {
            for (var x = 0; x < image.Width; x++)
            {
                var source = y * image.Stride + x * channels;
                var target = (y * image.Width + x) * channels;
                Array.Copy(image.Data, source, pixels, target, channels);
                (pixels[target], pixels[target + 2]) = (pixels[target + 2], pixels[target]);
            }
        }

        using var file = File.Create(path);
        new ImageWriter().WritePng(pixels, image.Width, image.Height, channels == 3 ? ColorComponents.RedGreenBlue : ColorComponents.RedGreenBlueAlpha, file);
    }
}
