using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Telnorel;
using Xunit;

namespace B4pTests
{
  /// <summary>Download CAB and the error dialog, backlight, minimize, hard keys and resize.</summary>
  [Collection("ui")]
  public class DeviceTests
  {
    /// <summary>
    /// Raises the form's protected OnKeyDown on the UI thread, as a pressed hard key would.
    /// </summary>
    static void KeyDown(ProgramRun p, Keys key)
    {
      p.Ui(() => typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.Main, new object[] { new KeyEventArgs(key) }));
    }

    /// <summary>
    /// True only when both timers run. One running timer still counts as paused.
    /// </summary>
    static bool TimersOn(ProgramRun p)
    {
      return p.Ui(() => ((Timer)ProgramRun.Field(p.Host, "_timer1")).Enabled && ((Timer)ProgramRun.Field(p.Host, "_timer2")).Enabled);
    }

    [Fact]
    public void DownloadCabWithoutTheBrowserAsksToContinueWithTheTimersPaused()
    {
      using (ProgramRun p = new ProgramRun())
      {
        // The click runs until the dialog is answered, so it is not waited for.
        p.Main.BeginInvoke((Action)(() => ((MenuItem)ProgramRun.Field(p.Host, "_mnuupdate")).PerformClick()));
        // The message box is found by its type name, and only once it is visible.
        ProgramRun.WaitFor(() => Array.Find(ProgramRun.OpenForms(), f => f.GetType().Name == "MessageBoxForm" && f.Visible));
        // Both timers must be off while the error dialog waits for an answer.
        Assert.False(p.Ui(() => ((Timer)ProgramRun.Field(p.Host, "_timer1")).Enabled || ((Timer)ProgramRun.Field(p.Host, "_timer2")).Enabled));
        // "Yes" goes on with the program. The text returned is the message the dialog showed.
        string message = ProgramRun.Answer("Yes");
        Assert.StartsWith("An error occurred on sub _mnuupdate_click.", message);
        Assert.Contains("/windows/iexplore.exe", message);
        Assert.Contains("http://downloads.mission-clock.example/phoenix/phoenix.cab", message);
        // Once the dialog is answered the timers start again, and the Mars time must move within
        // 2.5 s.
        ProgramRun.WaitUntil(() => TimersOn(p));
        string time = p.Text("_imgbuttmt");
        ProgramRun.WaitUntil(() => p.Text("_imgbuttmt") != time, 2500);
      }
    }

    [Fact]
    public void AnsweringNoToTheErrorEndsTheProgram()
    {
      // Not in a using block, because answering "No" ends the program by itself.
      ProgramRun p = new ProgramRun();
      p.Main.BeginInvoke((Action)(() => ((MenuItem)ProgramRun.Field(p.Host, "_mnuupdate")).PerformClick()));
      ProgramRun.Answer("No");
      // The program's thread has to end within 10 s. Otherwise the run never finished.
      Assert.True(p.Thread.Join(10000));
      // An ended program leaves no controls registered.
      Assert.Empty((Hashtable)ProgramRun.Field(p.Host, "htControls"));
    }

    [Fact]
    public void BacklightMenuTogglesTheBacklightAndItsCheck()
    {
      using (ProgramRun p = new ProgramRun())
      {
        // The hardware object is read once. Its backLightOn field must follow the menu check each
        // time.
        object hardware = ProgramRun.Field(p.Host, "_hard");
        p.Click("_mnubacklight");
        Assert.True(p.Ui(() => ((MenuItem)ProgramRun.Field(p.Host, "_mnubacklight")).Checked && (bool)ProgramRun.Field(hardware, "backLightOn")));
        p.Click("_mnubacklight");
        Assert.False(p.Ui(() => ((MenuItem)ProgramRun.Field(p.Host, "_mnubacklight")).Checked || (bool)ProgramRun.Field(hardware, "backLightOn")));
      }
    }

    /// <summary>Minimizing needs a window manager: openbox runs for this test.</summary>
    [Fact]
    public void MinimizeMenuAndRightKeyMinimizeTheWindows()
    {
      // Started directly as a child process so that the test can kill it.
      using (Process wm = Process.Start(new ProcessStartInfo("openbox") { UseShellExecute = false }))
      {
        try
        {
          // Gives the window manager a second to take over before the main window is made.
          System.Threading.Thread.Sleep(1000);
          using (ProgramRun p = new ProgramRun())
          {
            p.Click("_mnuminimize");
            ProgramRun.WaitUntil(() => p.Ui(() => p.Main.WindowState) == FormWindowState.Minimized);
            // The window is restored first, so that the second minimize comes from the Right key
            // alone.
            p.Ui(() => p.Main.WindowState = FormWindowState.Normal);
            ProgramRun.WaitUntil(() => p.Ui(() => p.Main.WindowState) == FormWindowState.Normal);
            KeyDown(p, Keys.Right);
            ProgramRun.WaitUntil(() => p.Ui(() => p.Main.WindowState) == FormWindowState.Minimized);
          }
        }
        finally
        {
          // The window manager may already have quit, and then there is nothing to kill.
          if (!wm.HasExited)
            wm.Kill();
        }
      }
    }

    [Fact]
    public void HardKeysCycleTimeAndMissionAndTogglePanelAndAnalog()
    {
      using (ProgramRun p = new ProgramRun())
      {
        // From the starting MSNT, Left steps the time kind to LMZT.
        KeyDown(p, Keys.Left);
        Assert.Equal("LMZT", p.Text("_imgbutttime"));
        // Up steps the mission from PHOENIX to SPIRIT.
        KeyDown(p, Keys.Up);
        Assert.Equal("SPIRIT", p.Text("_labmis"));
        // Down swaps the panel from times to Sun and Earth.
        KeyDown(p, Keys.Down);
        Assert.StartsWith("Sun longitude: ", p.Text("_lab"));
        KeyDown(p, Keys.Enter);
        Assert.True(p.Ui(() => ((MenuItem)ProgramRun.Field(p.Host, "_mnuanalog")).Checked));
      }
    }

    [Fact]
    public void ResizingTheMainWindowRunsTheResizeSub()
    {
      using (ProgramRun p = new ProgramRun())
      {
        // The registered resize sub is wrapped in a counter that still calls it. A single width
        // change must run it exactly once.
        Hashtable subs = (Hashtable)ProgramRun.Field(p.Host, "htSubs");
        Delegate resize = (Delegate)subs["_flb1_resize"];
        int runs = 0;
        p.Ui(() => subs["_flb1_resize"] = new b4p.del0(() => { runs++; return (string)resize.DynamicInvoke(); }));
        // The width is changed on the UI thread, so Resize has been raised before the count is
        // read.
        p.Ui(() => p.Main.Width += 40);
        Assert.Equal(1, runs);
      }
    }
  }
}
