// Stand-in for the ImageLibEx add-on library: saves an image as a bitmap file. Written from the
// call in src/b4p.cs.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ImageLibEx
{
  public class ImageLibEx
  {
    /// <summary>Written through a stream, so that MONO_IOMAP maps a path with backslashes.</summary>
    public void SaveImage(Image image, string path)
    {
      using (FileStream file = File.Create(path))
        image.Save(file, ImageFormat.Bmp);
    }
  }
}
