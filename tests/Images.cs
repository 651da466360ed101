/*
 * Builds solid SteelBlue PNG pictures of a given size as bytes and reads back the size of any
 * encoded image, so tests can compare dimensions without holding bitmaps.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>Pictures of the tests' own.</summary>
public static class Images
{
    public static byte[] Png(int width, int height)
    {
        var png = new MemoryStream();
        using (var bitmap = new Bitmap(width, height))
        {
            using (var g = Graphics.FromImage(bitmap)) g.Clear(Color.SteelBlue);
            bitmap.Save(png, ImageFormat.Png);
        }
        return png.ToArray();
    }

    public static Size SizeOf(byte[] image)
    {
        using (var i = Image.FromStream(new MemoryStream(image))) return i.Size;
    }
}
