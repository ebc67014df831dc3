/*
 * Serves image files from a temporary folder through a local listener, which the program reaches
 * by way of http_proxy. The tests run Program > Weather and check which image is shown and what is
 * cached as weather-sol<N>.bmp under the program's weather folder. They also check the notice
 * given when the image can't be read or the service is stopped. Colours are compared with Near
 * because JPEG shifts them, and always at pixel (30, 20), the centre of the 60 by 40 images.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace B4pTests
{
  /// <summary>Program > Weather against the weather service stand-in, reached through http_proxy.</summary>
  [Collection("ui")]
  public class WeatherTests
  {
    /// <summary>
    /// The exact message text that Answer must return from the message box.
    /// </summary>
    const string Notice = "Device is offline or service or current weather image not currently available.";
    /// <summary>
    /// Set once, when the class is first used, and before the static constructor body reads it.
    /// </summary>
    static readonly int port = FreePort();

    /// <summary>The proxy setting is read once by the first request, so one port serves every test.</summary>
    static WeatherTests()
    {
      Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
    }

    static int FreePort()
    {
      // Port 0 lets the system pick a free loopback port, which is read and then released.
      TcpListener l = new TcpListener(IPAddress.Loopback, 0);
      l.Start();
      int free = ((IPEndPoint)l.LocalEndpoint).Port;
      l.Stop();
      return free;
    }

    static string Folder()
    {
      // A fresh GUID name gives every test its own empty folder of images.
      string folder = Path.Combine(Path.GetTempPath(), "b4p-weather-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(folder);
      return folder;
    }

    static void SaveImage(string file, Color color, ImageFormat format)
    {
      using (Bitmap b = new Bitmap(60, 40))
      {
        using (Graphics g = Graphics.FromImage(b))
          g.Clear(color);
        using (FileStream f = File.Create(file))
          b.Save(f, format);
      }
    }

    static Bitmap Load(string file)
    {
      // The bytes are read into memory so the Bitmap does not keep the file open.
      return new Bitmap(new MemoryStream(File.ReadAllBytes(file)));
    }

    static Color Shown(ProgramRun p)
    {
      // Gives Color.Empty when the picture box has no image, otherwise its centre pixel.
      return p.Ui(() => ((PictureBox)ProgramRun.Field(p.Host, "_imgweather")).Image == null ? Color.Empty : ((Bitmap)((PictureBox)ProgramRun.Field(p.Host, "_imgweather")).Image).GetPixel(30, 20));
    }

    static bool WeatherVisible(ProgramRun p)
    {
      return p.Ui(() => ((Control)ProgramRun.Field(p.Host, "_imgweather")).Visible);
    }

    /// <summary>Program > Weather; the click runs until a notice is answered, so it is not waited for.</summary>
    static void Weather(ProgramRun p)
    {
      // BeginInvoke returns at once, leaving the test free to answer the notice.
      p.Main.BeginInvoke((Action)(() => ((MenuItem)ProgramRun.Field(p.Host, "_mnuweather")).PerformClick()));
    }

    [Fact]
    public void WeatherShowsAndCachesTheNewestImage()
    {
      string folder = Folder();
      SaveImage(Path.Combine(folder, "phoenix_weather-200_t.jpg"), Color.Blue, ImageFormat.Jpeg);
      // Sol 200 is made a day older, so 201 is the newest both by number and by write time.
      File.SetLastWriteTimeUtc(Path.Combine(folder, "phoenix_weather-200_t.jpg"), DateTime.UtcNow.AddDays(-1));
      SaveImage(Path.Combine(folder, "phoenix_weather-201_t.jpg"), Color.FromArgb(200, 60, 40), ImageFormat.Jpeg);
      TcpListener service = WeatherService.WeatherService.Start(port, folder);
      try
      {
        using (ProgramRun p = new ProgramRun())
        {
          string cache = Path.Combine(p.Host.b4pdir, "weather", "weather-sol201.bmp");
          // Removing any earlier cache means the file loaded below was written by this run.
          File.Delete(cache);
          // Click waits on the UI thread, which is safe here because no notice is expected.
          p.Click("_mnuweather");
          Assert.True(WeatherVisible(p));
          Assert.True(ProgramRun.Near(Shown(p), Color.FromArgb(200, 60, 40)));
          using (Bitmap cached = Load(cache))
            Assert.True(cached.Size == new Size(60, 40) && ProgramRun.Near(cached.GetPixel(30, 20), Color.FromArgb(200, 60, 40)));
          // A left click at (5, 5) on the picture box is raised through Control.OnClick, which
          // should hide the image.
          p.Ui(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ProgramRun.Field(p.Host, "_imgweather"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) }));
          Assert.False(WeatherVisible(p));
        }
      }
      finally
      {
        // The listener is stopped even if an assert failed, so the next test can start its own on
        // the same port.
        service.Stop();
      }
    }

    /// <summary>
    /// An image that can't be read gives the notice and the cached file of that sol; with the
    /// service stopped the name is unknown, and the notice leaves the image that is shown.
    /// </summary>
    [Fact]
    public void WeatherWithoutTheImageShowsTheNoticeAndTheCachedImage()
    {
      string folder = Folder();
      // The file carries the expected name but holds text, so the download cannot be decoded as an
      // image.
      File.WriteAllText(Path.Combine(folder, "phoenix_weather-202_t.jpg"), "not an image");
      TcpListener service = WeatherService.WeatherService.Start(port, folder);
      try
      {
        using (ProgramRun p = new ProgramRun())
        {
          // Written after start, since the program's folder is known only through Host.
          SaveImage(Path.Combine(p.Host.b4pdir, "weather", "weather-sol202.bmp"), Color.FromArgb(40, 160, 60), ImageFormat.Bmp);
          Weather(p);
          Assert.Equal(Notice, ProgramRun.Answer("OK"));
          // The image is set only after the notice is answered, so the test polls for it.
          ProgramRun.WaitUntil(() => ProgramRun.Near(Shown(p), Color.FromArgb(40, 160, 60)));
          // With the listener gone, the second click can't learn the image name and must leave the
          // image shown before it.
          service.Stop();
          Weather(p);
          Assert.Equal(Notice, ProgramRun.Answer("OK"));
          Assert.True(WeatherVisible(p));
          Assert.True(ProgramRun.Near(Shown(p), Color.FromArgb(40, 160, 60)));
        }
      }
      finally
      {
        service.Stop();
      }
    }
  }
}
