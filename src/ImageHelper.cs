/*
 * Resizes, crops, loads and saves System.Drawing images. The static methods return new bitmaps
 * scaled to fit a box or cut to a centered square, or JPEG bytes at quality 90 as a LINQ Binary.
 * The instance methods crop from a file, fit a bitmap to a Size, load a file into memory, and
 * write images under a folder, appending _1, _2 and so on to the name until it is free. Folder and
 * file name are joined by plain concatenation, so the folder needs its trailing separator.
 * Encoders are picked by exact MIME type from the installed GDI+ encoders.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

public class ImageHelper
{
    /// <summary>
    /// Encodes the bitmap as JPEG at quality 90 into memory; the byte array becomes a Binary by
    /// implicit conversion.
    /// </summary>
    public static System.Data.Linq.Binary BitmapToBlob(Bitmap bmp)
    {
        System.Drawing.Imaging.EncoderParameters encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
        encoderParameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 90L);

        MemoryStream stream = new MemoryStream();
        bmp.Save(stream, GetEncoderInfo("image/jpeg"), encoderParameters);

        return stream.ToArray();
    }

    /// <summary>
    /// Fits the image inside nWidth by nHeight keeping its aspect ratio, enlarging small images
    /// too. Example: 800x600 into 200x200 compares 1.0 with 1.33, so height becomes 200/800*600 =
    /// 150 and the result is 200x150; 600x800 takes the other branch and gives 150x200. Sizes are
    /// truncated to whole pixels.
    /// </summary>
    public static Bitmap ResizeBitmap(System.Drawing.Image btm, int nWidth, int nHeight)
    {
        // keep proportions
        if ((double)nWidth / (double)nHeight < (double)btm.Width / (double)btm.Height)
        {
            nHeight = (int)((double)nWidth / (double)btm.Width * (double)btm.Height);
        }
        else
        {
            nWidth = (int)((double)nHeight / (double)btm.Height * (double)btm.Width);
        }

        Bitmap result = new Bitmap(nWidth, nHeight);
        using (Graphics g = Graphics.FromImage(result))
        {
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(btm, new Rectangle(0, 0, nWidth, nHeight), 0, 0, btm.Width, btm.Height, GraphicsUnit.Pixel);
        }

        return result;
    }

    /// <summary>
    /// Returns the input object itself when both sides are strictly smaller than the box, so the
    /// caller gets back the same instance it passed in. A 200x100 image in a 200x200 box is redrawn
    /// at 200x100 because its width is not smaller. The cast throws InvalidCastException for an
    /// Image that is not a Bitmap.
    /// </summary>
    public static Bitmap ResizeBitmapDontEnlarge(System.Drawing.Image btm, int nWidth, int nHeight)
    {
        // if well small
        if (btm.Width < nWidth && btm.Height < nHeight)
        {
            return (Bitmap)btm;
        }
        if ((double)nWidth / (double)nHeight < (double)btm.Width / (double)btm.Height)
        {
            nHeight = (int)((double)nWidth / (double)btm.Width * (double)btm.Height);
        }
        else
        {
            nWidth = (int)((double)nHeight / (double)btm.Height * (double)btm.Width);
        }

        Bitmap result = new Bitmap(nWidth, nHeight);
        using (Graphics g = Graphics.FromImage(result))
        {
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(btm, new Rectangle(0, 0, nWidth, nHeight), 0, 0, btm.Width, btm.Height, GraphicsUnit.Pixel);
        }

        return result;
    }

    /// <summary>
    /// Crops the largest centered square and scales it to destside. Example: 800x600 gives minside
    /// 600 and x = 100, so source columns 100 to 699 fill the output; an odd difference rounds the
    /// offset down.
    /// </summary>
    public static Bitmap ResizeBitmapSquare(System.Drawing.Image btm, int destside)
    {
        Bitmap result = new Bitmap(destside, destside);
        using (Graphics g = Graphics.FromImage(result))
        {
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            int minside = Math.Min(btm.Width, btm.Height);
            int x = 0;
            int y = 0;
            if (btm.Width > btm.Height)
            {
                x = (btm.Width - btm.Height) / 2;
            }
            else
            {
                y = (btm.Height - btm.Width) / 2;
            }
            g.DrawImage(btm, new Rectangle(0, 0, destside, destside), x, y, minside, minside, GraphicsUnit.Pixel);
        }

        return result;
    }

    //Crop image and return Bitmap object
    public Bitmap cropImage(System.Drawing.Image img, Rectangle cropArea)
    {
        // Create crop for image
        using (var bmpImage = new Bitmap(img))
        {
            // Clone throws OutOfMemoryException when cropArea is not inside the image.
            var bmpCrop = bmpImage.Clone(cropArea, bmpImage.PixelFormat);
            //Return bitmap 
            return bmpCrop;
        }
    }

    // Crop Image
    public Bitmap Crop(string img, int x, int y, int width, int height)
    {
        try
        {
            // The file stays locked until the image is disposed at the end of its using block; any
            // failure sends the exception by email and returns null.
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(img))
            {
                // The crop is drawn at its own size from (x, y), so no scaling happens. 24bpp has
                // no alpha channel, and SetResolution changes only the DPI metadata, not the pixel
                // size.
                Bitmap bmpCrop = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                bmpCrop.SetResolution(80, 60);
                using (Graphics g = Graphics.FromImage(bmpCrop))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    g.DrawImage(image, new Rectangle(0, 0, width, height), x, y, width, height, GraphicsUnit.Pixel);
                }

                return bmpCrop;
            }
        }
        catch (Exception ex)
        {
            userprofileservice.Sendemailwithexception(ex.Message, ex.StackTrace);
            return null;
        }
    }

    //Resize Image
    public Bitmap resizeImage(Bitmap imgToResize, Size size)
    {
        // Scales by the smaller of the width and height ratios so the result fits in size.
        // Example: 800x600 into 200x200 gives ratios 0.25 and 0.333, picks 0.25 and returns
        // 200x150.
        int sourceWidth = imgToResize.Width;
        int sourceHeight = imgToResize.Height;

        float nPercent = 0;
        float nPercentW = 0;
        float nPercentH = 0;

        nPercentW = ((float)size.Width / (float)sourceWidth);
        nPercentH = ((float)size.Height / (float)sourceHeight);
        if (nPercentH < nPercentW)
        {
            nPercent = nPercentH;
        }
        else
        {
            nPercent = nPercentW;
        }
        int destWidth = (int)(sourceWidth * nPercent);
        int destHeight = (int)(sourceHeight * nPercent);

        Bitmap b = new Bitmap(destWidth, destHeight);
        Graphics g = Graphics.FromImage(b);
        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

        g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
        g.Dispose();

        return b;
    }

    // Save non jpeg non png image wih same name
    public void SaveImage(System.Drawing.Image photo, string fileName, string ingestPath)
    {
        // Only the part after the last backslash of fileName is kept. The image is saved in its
        // own format when GDI+ has an encoder for it, else as PNG. Example: if a.gif and a_1.gif
        // exist, it writes a_2.gif.
        int slashIndex = fileName.LastIndexOf(@"\");
        if (fileName.IndexOf(@"\") != -1)
        {
            fileName = fileName.Substring(slashIndex + 1, fileName.Length - slashIndex - 1);
        }
        String path = ingestPath + fileName;
        String extension = Path.GetExtension(path);
        // temp is the name up to the last occurrence of the extension, the stem onto which the
        // numeric suffix goes.
        String temp = fileName.Substring(0, fileName.LastIndexOf(extension));
        int i = 1;

        while (File.Exists(path))
        {
            fileName = temp + "_" + i + extension;
            path = ingestPath + fileName;
            i = i + 1;
        }

        photo.Save(ingestPath + Path.GetFileName(fileName));
    }

    // save jpeg image with same image name
    public string saveJpeg(Bitmap img, String fileName, String path, long quality)
    {
        // Returns the name actually written, which differs from fileName when a suffix was needed,
        // or null when no JPEG encoder is installed; quality is the JPEG encoder's 0 to 100 scale.
        EncoderParameter qualityParam = new EncoderParameter(Encoder.Quality, quality);
        System.Drawing.Imaging.ImageCodecInfo jpegCodec = getEncoderInfo("image/jpeg");
        if (jpegCodec == null)
            return null;

        System.Drawing.Imaging.EncoderParameters encoderParams = new EncoderParameters(1);
        encoderParams.Param[0] = qualityParam;

        String tempPath = path + fileName;
        // The name keeps its own extension (".jpeg", ".jpg", ".JPG", ...) when a suffix is added.
        String extension = Path.GetExtension(fileName);
        String temp = fileName.Substring(0, fileName.LastIndexOf(extension));
        int i = 1;

        while (File.Exists(tempPath))
        {
            fileName = temp + "_" + i + extension;
            tempPath = path + fileName;
            i = i + 1;
        }
        img.Save(path + fileName, jpegCodec, encoderParams);
        return fileName;
    }

    // save png image with same image name
    public string savePNG(Bitmap img, String fileName, String path, long quality)
    {
        EncoderParameter qualityParam = new EncoderParameter(Encoder.Quality, quality);
        System.Drawing.Imaging.ImageCodecInfo pngCodec = getEncoderInfo("image/png");
        if (pngCodec == null)
            return null;

        System.Drawing.Imaging.EncoderParameters encoderParams = new EncoderParameters(1);
        encoderParams.Param[0] = qualityParam;

        String tempPath = path + fileName;
        String extension = Path.GetExtension(fileName);
        // The name keeps its own extension when a suffix is added. The quality parameter is built
        // but not passed, because Save uses the plain PNG format.
        String temp = fileName.Substring(0, fileName.LastIndexOf(extension));
        int i = 1;
        while (File.Exists(tempPath))
        {
            fileName = temp + "_" + i + extension;
            tempPath = path + fileName;
            i = i + 1;
        }
        img.Save(path + fileName, ImageFormat.Png);
        return fileName;
    }


    // delete image
    public void deleteFile(String fileName, String path)
    {
        // A missing file is not an error; the method just returns.
        String tempPath = path + fileName;
        if (File.Exists(tempPath))
        {
            File.Delete(path + fileName);
        }
    }

    // convert filestream to Image
    public System.Drawing.Image ImageFromFile(string fileName)
    {
        // The null check sits outside the try, so this ArgumentNullException reaches the caller
        // instead of turning into null.
        if (fileName == null)
            throw new System.ArgumentNullException("fileName");

        try
        {
            // GDI+ needs the stream to stay open for the image's lifetime, so the file is read into
            // a memory stream that the image keeps, and the file is not held. Any error returns null.
            return System.Drawing.Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(fileName)));
        }
        catch
        {
            return null;
        }
    }

    // return EncoderInfo
    private ImageCodecInfo getEncoderInfo(string mimeType)
    {
        // Linear scan with an exact, case-sensitive MIME type match; returns null when nothing
        // matches.
        ImageCodecInfo[] encoders;

        encoders = ImageCodecInfo.GetImageEncoders();

        for (int j = 0; j < encoders.Length; j++)
        {
            if (encoders[j].MimeType == mimeType)
                return encoders[j];
        }
        return null;
    }

    /// <summary>
    /// The static methods' lookup stops at the first encoder with the same MIME type and gives null
    /// if none has it.
    /// </summary>
    private static ImageCodecInfo GetEncoderInfo(string MimeType)
    {
        ImageCodecInfo res = null;
        ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
        for (int i = 0; res == null && i < encoders.Length; i++)
            if (encoders[i].MimeType == MimeType)
                res = encoders[i];
        return res;
    }
}
