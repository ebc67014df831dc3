using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace B4pTests
{
  /// <summary>The menus and taps of the main window: mission, time, panel, analog, chart, About.</summary>
  [Collection("ui")]
  public class MenuTests
  {
    /// <summary>
    /// Invariant culture, so that parsing and formatting don't depend on the machine's settings.
    /// </summary>
    static readonly CultureInfo cul = CultureInfo.InvariantCulture;

    /// <summary>A tap on a control: Windows Forms raises Click with the mouse's place.</summary>
    static void Tap(object control)
    {
      Raise(control, "OnClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
    }

    /// <summary>An event of a control or form, raised as Windows Forms raises it.</summary>
    static void Raise(object control, string method, EventArgs e)
    {
      // Calls a protected On… method of Control through reflection. Callers run it on the UI
      // thread.
      typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
    }

    /// <summary>
    /// Compares against a grey whose red, green and blue are all the same value.
    /// </summary>
    static bool Near(Color c, int grey)
    {
      return ProgramRun.Near(c, Color.FromArgb(grey, grey, grey));
    }

    [Fact]
    public void MissionMenuAndPictureTapChooseTheSite()
    {
      using (ProgramRun p = new ProgramRun())
      {
        // Both the menu and the picture tap follow the order SPIRIT, OPPORTUNITY, PHOENIX and back
        // to SPIRIT.
        p.Click("_mnuspirit");
        Assert.Equal("SPIRIT", p.Text("_labmis"));
        Assert.Equal("Long: 184.52150°W\r\nLat: -14.75420°N", p.Text("_labrover"));
        // Chart and Weather are enabled only for PHOENIX.
        Assert.False(p.Ui(() => ((MenuItem)ProgramRun.Field(p.Host, "_mnuchart")).Enabled || ((MenuItem)ProgramRun.Field(p.Host, "_mnuweather")).Enabled));
        p.Ui(() => Tap(ProgramRun.Field(p.Host, "_image1")));
        Assert.Equal("OPPORTUNITY", p.Text("_labmis"));
        Assert.Equal("Long: 5.52580°W\r\nLat: -1.94830°N", p.Text("_labrover"));
        p.Ui(() => Tap(ProgramRun.Field(p.Host, "_image1")));
        Assert.Equal("PHOENIX", p.Text("_labmis"));
        Assert.True(p.Ui(() => ((MenuItem)ProgramRun.Field(p.Host, "_mnuchart")).Enabled && ((MenuItem)ProgramRun.Field(p.Host, "_mnuweather")).Enabled));
        p.Ui(() => Tap(ProgramRun.Field(p.Host, "_image1")));
        Assert.Equal("SPIRIT", p.Text("_labmis"));
      }
    }

    [Fact]
    public void TimeMenuChoosesTheTimeInTheBigBox()
    {
      using (ProgramRun p = new ProgramRun())
      {
        // The offset is shown as decimal hours. For example +5.5 h gives "+05.50" and -3 h gives
        // "-03.00".
        Assert.Equal("Device ZT: " + TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours.ToString("+00.00;-00.00", cul) + "H", p.Text("_mnuzt"));
        // Each row holds the menu item, the name shown in the small box, and the field holding
        // that time in hours.
        string[,] times = { { "_mnumtc", " MTC", "var_mtc" }, { "_mnulmzt", "LMZT", "var_lmzt" }, { "_mnulmst", "LMST", "var_lmst" }, { "_mnultst", "LTST", "var_ltst" }, { "_mnumission", "MSNT", "var_rmst" } };
        for (int i = 0; i < times.GetLength(0); i++)
        {
          string name = times[i, 1], field = times[i, 2];
          p.Click(times[i, 0]);
          // The small box changes on a tick, so the test waits up to 2.5 s for it.
          ProgramRun.WaitUntil(() => p.Text("_imgbutttime") == name, 2500);
          // The box and the hour value are read in one go on the UI thread, between two ticks.
          string[] shown = p.Ui(() => new[] { ((Control)ProgramRun.Field(p.Host, "_imgbuttmt")).Text, (string)ProgramRun.Field(p.Host, field) });
          // Hours × 36,000,000,000 ticks (3600 s × 10^7) gives a time of day. For example 13.5
          // becomes 13:30:00.
          Assert.Equal(new DateTime((long)(double.Parse(shown[1], cul) * 36000000000)).ToString("HH:mm:ss", cul), shown[0]);
        }
      }
    }

    [Fact]
    public void HalfHourZoneIsTakenOffLocalTimeAsHalfAnHour()
    {
      // The old TZ value is kept so that it can be put back for the later tests.
      string tz = Environment.GetEnvironmentVariable("TZ");
      Environment.SetEnvironmentVariable("TZ", "Asia/Kolkata");
      // Without this, TimeZoneInfo.Local keeps the zone it read before TZ was changed.
      TimeZoneInfo.ClearCachedData();
      try
      {
        using (ProgramRun p = new ProgramRun())
        {
          // India's +5:30 is shown as 05.50 hours, not 05.30.
          Assert.Equal("Device ZT: +05.50H", p.Text("_mnuzt"));
          // The Julian date must be that of UT: 0.2 h off is 0.0083 day.
          Assert.InRange(double.Parse(p.Get<string>("var_jd"), cul) - (DateTime.UtcNow.Ticks / 864000000000d + 1721425.5), -0.0005, 0.0005);
        }
      }
      finally
      {
        Environment.SetEnvironmentVariable("TZ", tz);
        TimeZoneInfo.ClearCachedData();
      }
    }

    [Fact]
    public void PanelTapSwitchesBetweenTimesAndSunAndEarth()
    {
      using (ProgramRun p = new ProgramRun())
      {
        // The first tap shows Sun and Earth and the second tap brings the times back.
        p.Ui(() => Tap(ProgramRun.Field(p.Host, "_lab")));
        string panel = p.Text("_lab");
        Assert.StartsWith("Sun longitude: ", panel);
        Assert.Contains("\r\nEarth azimuth: ", panel);
        p.Ui(() => Tap(ProgramRun.Field(p.Host, "_lab")));
        Assert.StartsWith("Time on Mars : ", p.Text("_lab"));
      }
    }

    [Fact]
    public void AnalogDrawsTheGaugesAndTheDialTapSwapsSunAndEarth()
    {
      using (ProgramRun p = new ProgramRun())
      {
        p.Click("_mnuanalog");
        Assert.True(p.Ui(() => ((MenuItem)ProgramRun.Field(p.Host, "_mnuanalog")).Checked));
        Assert.False(p.Ui(() => ((Control)ProgramRun.Field(p.Host, "_imgbuttmt")).Visible || ((Control)ProgramRun.Field(p.Host, "_lab")).Visible));
        Assert.True(Near(p.Pixel("_frmmain", 140, 20), 64));   // gauge background
        Assert.True(Near(p.Pixel("_frmmain", 230, 31), 160));  // the 55×55 dial in 227,28–282,83
        // Read, tap and read again in one go, so that the 15 s swap cannot come between.
        string[] subsun = p.Ui(() =>
        {
          string before = (string)ProgramRun.Field(p.Host, "var_subsun");
          // The point 250,50 lies inside the dial, so this press swaps Sun and Earth.
          Raise(p.Main, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 250, 50, 0));
          return new[] { before, (string)ProgramRun.Field(p.Host, "var_subsun") };
        });
        Assert.NotEqual(subsun[0], subsun[1]);
        p.Click("_mnuanalog");
        Assert.False(p.Ui(() => ((MenuItem)ProgramRun.Field(p.Host, "_mnuanalog")).Checked));
        Assert.True(p.Ui(() => ((Control)ProgramRun.Field(p.Host, "_imgbuttmt")).Visible && ((Control)ProgramRun.Field(p.Host, "_lab")).Visible));
        // With analog off, nothing is drawn at the dial's spot any more.
        Assert.Equal(Color.Black.ToArgb(), p.Pixel("_frmmain", 230, 31).ToArgb());
      }
    }

    [Fact]
    public void ChartShowsTheMapWithTheSiteAndATapHidesIt()
    {
      using (ProgramRun p = new ProgramRun())
      {
        p.Click("_mnuchart");
        // The same form object is used again after it is hidden, so a tap hides it without
        // disposing it.
        Form full = (Form)ProgramRun.Field(p.Host, "_frmfull");
        Assert.True(p.Ui(() => full.Visible));
        // Phoenix, 125.75155°W 68.21878°N: 66.8 px from the centre (110, 116) of the map.
        Assert.Equal(Color.Red.ToArgb(), p.Pixel("_frmfull", 55, 76).ToArgb());
        Assert.Equal(Color.White.ToArgb(), p.Pixel("_frmfull", 55, 69).ToArgb());
        Assert.True(Near(p.Pixel("_frmfull", 300, 200), 128));
        // A mouse-down anywhere on the chart hides it.
        p.Ui(() => Raise(full, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0)));
        Assert.False(p.Ui(() => full.Visible));
        p.Click("_mnuchart");
        Assert.True(p.Ui(() => full.Visible));
      }
    }

    [Fact]
    public void AboutShowsTheVersionsAndPicture()
    {
      using (ProgramRun p = new ProgramRun())
      {
        p.Click("_mnuabout");
        Form about = (Form)ProgramRun.Field(p.Host, "_frmabout");
        Assert.True(p.Ui(() => about.Visible));
        string text = p.Text("_lababout");
        Assert.StartsWith("Mission Clock for Windows\r\nVer 1.09 (provided as-is)", text);
        // The .NET version in the text is the runtime's own Environment.Version.
        Assert.Contains(".NET Ver " + Environment.Version, text);
        Assert.True(Near(p.Pixel("_frmabout", 25, 25), 128));
        // Closing About only hides it. It is not disposed, so the same form shows again.
        p.Ui(() => about.Close());
        Assert.False(p.Ui(() => about.Visible || about.IsDisposed));
        p.Click("_mnuabout");
        Assert.True(p.Ui(() => about.Visible));
      }
    }
  }
}
