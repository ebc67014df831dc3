/*
 * Starts the program through ProgramRun, one run at a time in the shared "ui" collection, and
 * checks its main window. It checks the fixed texts shown at start and that the clock moves. It
 * checks that the equation of time keeps its sign. It also checks that closing the main window
 * ends the program's thread and empties its control table.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace B4pTests
{
  [Collection("ui")]
  public class StartTests
  {
    [Fact]
    public void StartShowsPhoenixAndTheTimeMoves()
    {
      using (ProgramRun p = new ProgramRun())
      {
        Assert.Equal("Mission Clock 1.09", p.Ui(() => p.Main.Text));
        Assert.Equal("PHOENIX", p.Text("_labmis"));
        Assert.Equal("Long: 125.75155°W\r\nLat: 68.21878°N", p.Text("_labrover"));
        Assert.Matches(new Regex(@"^SOL \d{4}$"), p.Text("_imgbuttsol"));
        Assert.Equal("MSNT", p.Text("_imgbutttime"));
        Assert.StartsWith("Time on Mars", p.Text("_lab"));
        string time = p.Text("_imgbuttmt");
        Assert.Matches(new Regex(@"^\d\d:\d\d:\d\d$"), time);
        // The clock text must change from the value read above within 2.5 seconds; WaitUntil polls
        // every 50 ms and fails the test once the time is up.
        ProgramRun.WaitUntil(() => p.Text("_imgbuttmt") != time, 2500);
      }
    }

    /// <summary>An equation of time below zero is shown with its sign, not as an error.</summary>
    [Theory]
    [InlineData("-0.25", "EOT: -15:00 min")]
    [InlineData("0.25", "EOT: 15:00 min")]
    public void EquationOfTimeKeepsItsSign(string eot, string line)
    {
      using (ProgramRun p = new ProgramRun())
      {
        // Run on the UI thread without waiting on it, so that an error dialog cannot hang the test.
        IAsyncResult shown = p.Main.BeginInvoke((Func<string>)(() =>
        {
          // The field holds text, so the case value is set as given; _digitaldisplay then rebuilds
          // the label from it, and the cases expect 0.25 to read as 15:00 min.
          typeof(Telnorel.b4p).GetField("var_eot", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(p.Host, eot);
          typeof(Telnorel.b4p).GetMethod("_digitaldisplay", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.Host, null);
          return ((Control)ProgramRun.Field(p.Host, "_lab")).Text;
        }));
        // EndInvoke below is reached only after the call has finished, so it returns the label
        // text without blocking.
        Assert.True(shown.AsyncWaitHandle.WaitOne(5000));
        // The line is framed by CRLF on both sides, so it must stand as a whole line of the label.
        Assert.Contains("\r\n" + line + "\r\n", (string)p.Main.EndInvoke(shown));
      }
    }

    [Fact]
    public void ClosingTheMainWindowEndsTheProgram()
    {
      // No using block here: the test closes the window itself and reads Host after the program's
      // thread has ended.
      ProgramRun p = new ProgramRun();
      p.Ui(() => p.Main.Close());
      Assert.True(p.Thread.Join(10000));
      // Read directly rather than through Ui, since the UI thread is gone once Join has succeeded.
      Assert.Empty((Hashtable)ProgramRun.Field(p.Host, "htControls"));
    }
  }
}
