/*
 * Checks ImageHelper's resizing, cropping, JPEG encoding and file saving on solid-colour pictures
 * built in memory, and two Helper utilities. Each resize call gets a fresh picture decoded from
 * Images.Png, so no assertion shares a bitmap with another. The file test works in its own
 * temporary folder, relies on each save returning the name it actually used, and deletes the
 * folder at the end.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

/// <summary>ImageHelper on pictures and files of the tests' own.</summary>
public class ImageHelperTests
{
    /// <summary>
    /// Decodes the PNG bytes from Images.Png, so each picture is a new solid-coloured bitmap of the
    /// given size.
    /// </summary>
    static Bitmap Picture(int width, int height) { return new Bitmap(new MemoryStream(Images.Png(width, height))); }

    [Fact]
    public void ResizesKeepTheirProportionsAndRules()
    {
        // Fitting 800x600 into 200x200 scales by the smaller ratio, 200/800 = 0.25, giving
        // 200x150. The portrait case mirrors it, and 40x20 into 400x400 scales up by 10.
        Assert.Equal(new Size(200, 150), ImageHelper.ResizeBitmap(Picture(800, 600), 200, 200).Size);
        Assert.Equal(new Size(150, 200), ImageHelper.ResizeBitmap(Picture(600, 800), 200, 200).Size);
        Assert.Equal(new Size(400, 200), ImageHelper.ResizeBitmap(Picture(40, 20), 400, 400).Size);
        var small = Picture(40, 20);
        // When the picture already fits the box, the no-enlarge variant is expected to hand back
        // the very same object rather than a copy.
        Assert.Same(small, ImageHelper.ResizeBitmapDontEnlarge(small, 400, 400));
        Assert.Equal(new Size(300, 150), ImageHelper.ResizeBitmapDontEnlarge(Picture(1000, 500), 300, 300).Size);
        Assert.Equal(new Size(64, 64), ImageHelper.ResizeBitmapSquare(Picture(800, 600), 64).Size);
        // resizeImage fits 200x100 into 50x50 by the ratio 0.25, giving 50x25.
        Assert.Equal(new Size(50, 25), new ImageHelper().resizeImage(Picture(200, 100), new Size(50, 50)).Size);
        // Only the first two bytes are checked, and FF D8 is the marker a JPEG stream opens with.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(ImageHelper.BitmapToBlob(Picture(10, 10)).ToArray(), 2)));
    }

    [Fact]
    public void SquareTakesTheCentreOfTheLongerSide()
    {
        // A 30x10 red picture with a blue band over columns 10 to 19, so only the middle third is
        // blue.
        var picture = new Bitmap(30, 10);
        using (var g = Graphics.FromImage(picture))
        {
            g.Clear(Color.Red);
            g.FillRectangle(Brushes.Blue, 10, 0, 10, 10);
        }
        // A square taken from the centre of the 30-wide side covers columns 10 to 19, so its
        // middle pixel is blue.
        Assert.Equal(Color.Blue.ToArgb(), ImageHelper.ResizeBitmapSquare(picture, 10).GetPixel(5, 5).ToArgb());
        var crop = new ImageHelper().cropImage(picture, new Rectangle(10, 0, 10, 10));
        Assert.Equal(Color.Blue.ToArgb(), crop.GetPixel(0, 0).ToArgb());
        // Columns 25 to 34 run past the 30-pixel width, and the crop is expected to throw.
        Assert.ThrowsAny<Exception>(() => new ImageHelper().cropImage(picture, new Rectangle(25, 0, 10, 10)));
    }

    [Fact]
    public void FilesAreSavedUnderFreeNamesReadAndDeleted()
    {
        // The trailing slash matters because the test builds paths below as folder plus file name.
        string folder = Path.Combine(Path.GetTempPath(), "imagehelper-" + Guid.NewGuid().ToString("N")) + "/";
        Directory.CreateDirectory(folder);
        var helper = new ImageHelper();
        Assert.Equal("a.jpeg", helper.saveJpeg(Picture(20, 10), "a.jpeg", folder, 90));
        // Saving under a taken name adds _1 before the extension and returns that name, which is
        // why each return value is checked.
        Assert.Equal("a_1.jpeg", helper.saveJpeg(Picture(20, 10), "a.jpeg", folder, 90));
        Assert.Equal("b.png", helper.savePNG(Picture(20, 10), "b.png", folder, 90));
        Assert.Equal("b_1.png", helper.savePNG(Picture(20, 10), "b.png", folder, 90));
        Assert.Equal("d.jpg", helper.saveJpeg(Picture(20, 10), "d.jpg", folder, 90));
        Assert.Equal("d_1.jpg", helper.saveJpeg(Picture(20, 10), "d.jpg", folder, 90));
        Assert.Equal("e.PNG", helper.savePNG(Picture(20, 10), "e.PNG", folder, 90));
        // Given a full path, only its file name is expected to be used: the later save of c.png
        // lands on c_1.png, which needs c.png to exist already.
        helper.SaveImage(Picture(20, 10), @"C:\photos\c.png", folder);
        helper.SaveImage(Picture(20, 10), "c.png", folder);
        Assert.True(File.Exists(folder + "c_1.png"));
        Assert.Equal(new Size(20, 10), helper.ImageFromFile(folder + "a_1.jpeg").Size);
        // A missing file gives null rather than an exception.
        Assert.Null(helper.ImageFromFile(folder + "missing.png"));
        Assert.Equal(new Size(5, 4), helper.Crop(folder + "b.png", 2, 2, 5, 4).Size);
        helper.deleteFile("a.jpeg", folder);
        Assert.False(File.Exists(folder + "a.jpeg"));
        // Deleting a file that is already gone must not throw, or the test fails here.
        helper.deleteFile("a.jpeg", folder);
        Directory.Delete(folder, true);
    }
}

public class HelperTests
{
    [Fact]
    public void GuidsAreRecognised()
    {
        // IsGuid takes both the bare hyphenated form and the braced upper-case form, and rejects a
        // string one digit short as well as null.
        Assert.True(Helper.Helper.IsGuid("0f8fad5b-d9cb-469f-a165-70867728950e"));
        Assert.True(Helper.Helper.IsGuid("{0F8FAD5B-D9CB-469F-A165-70867728950E}"));
        Assert.False(Helper.Helper.IsGuid("0f8fad5b-d9cb-469f-a165-70867728950"));
        Assert.False(Helper.Helper.IsGuid(null));
        // The code is wrapped in a document-ready block, one line per part joined with
        // Environment.NewLine and ending in a newline.
        Assert.Equal(string.Join(Environment.NewLine, "$(document).ready(function() {", "run();", " });", ""), Helper.Javascript.getjQueryCode("run();", null));
    }
}
