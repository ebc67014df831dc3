using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telnorel;
using Telnorel.EnhancedControls;
using Xunit;

namespace B4pTests
{
  /// <summary>UI tests share one collection so that two programs never run at once.</summary>
  [CollectionDefinition("ui", DisableParallelization = true)]
  public class UiCollection
  {
  }

  /// <summary>
  /// The program started through its own Main on a thread of its own, as a user's start would, and
  /// read through its private fields on the UI thread.
  /// </summary>
  public sealed class ProgramRun : IDisposable
  {
    public readonly Thread Thread;
    public readonly b4p Host;
    public readonly CEnhancedForm Main;

    public ProgramRun()
    {
      Thread = new Thread(() => typeof(b4p).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] }));
      Thread.SetApartmentState(ApartmentState.STA);
      Thread.IsBackground = true;
      Thread.Start();
      Main = WaitFor(() => Array.Find(OpenForms(), f => f is CEnhancedForm && f.Visible && ((CEnhancedForm)f).name == "_frmmain") as CEnhancedForm, 20000);
      Host = (b4p)Field(Main, "host");
    }

    public static Form[] OpenForms()
    {
      System.Collections.Generic.List<Form> forms = new System.Collections.Generic.List<Form>();
      foreach (Form f in Application.OpenForms)
        forms.Add(f);
      return forms.ToArray();
    }

    public static object Field(object o, string name)
    {
      return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    /// <summary>A field of the program, read on the UI thread.</summary>
    public T Get<T>(string name)
    {
      return Ui(() => (T)Field(Host, name));
    }

    public T Ui<T>(Func<T> f)
    {
      return (T)Main.Invoke(f);
    }

    public void Ui(Action a)
    {
      Main.Invoke(a);
    }

    public string Text(string control)
    {
      return Ui(() => Field(Host, control) is MenuItem ? ((MenuItem)Field(Host, control)).Text : ((Control)Field(Host, control)).Text);
    }

    public void Click(string menu)
    {
      Ui(() => ((MenuItem)Field(Host, menu)).PerformClick());
    }

    /// <summary>A pixel of a form's drawing layer.</summary>
    public Color Pixel(string form, int x, int y)
    {
      return Ui(() => ((Bitmap)Field(Field(Host, form), "layer")).GetPixel(x, y));
    }

    /// <summary>The same colour but for what a JPEG loses.</summary>
    public static bool Near(Color c, Color expected)
    {
      return Math.Abs(c.R - expected.R) < 8 && Math.Abs(c.G - expected.G) < 8 && Math.Abs(c.B - expected.B) < 8;
    }

    public static T WaitFor<T>(Func<T> f, int ms = 5000) where T : class
    {
      DateTime end = DateTime.Now.AddMilliseconds(ms);
      T value;
      while ((value = f()) == null && DateTime.Now < end)
        Thread.Sleep(50);
      Assert.NotNull(value);
      return value;
    }

    public static void WaitUntil(Func<bool> f, int ms = 5000)
    {
      WaitFor(() => f() ? "" : null, ms);
    }

    /// <summary>Answers the open message box with a button, as a user would; returns its message.</summary>
    public static string Answer(string button)
    {
      Form box = WaitFor(() => Array.Find(OpenForms(), f => f.GetType().Name == "MessageBoxForm" && f.Visible));
      return (string)box.Invoke((Func<string>)(() =>
      {
        foreach (Control c in box.Controls)
          if (c is Button && c.Text.Replace("&", "") == button)
            ((Button)c).PerformClick();
        return (string)Field(box, "msgbox_text");
      }));
    }

    public void Dispose()
    {
      if (Thread.IsAlive && !Main.IsDisposed)
        Ui(() => Main.Close());
      Thread.Join(10000);
    }
  }
}
