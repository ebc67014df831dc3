// Stand-in for the runtime that the compiled program expects (namespace Telnorel.EnhancedControls):
// event dispatch by name, the power operator and the helper object "Other". Written from the calls
// in src/b4p.cs; the controls and forms are in stubs/Controls.cs.
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Telnorel.EnhancedControls
{
  /// <summary>Implemented by the enhanced controls: ties one of their events to a sub.</summary>
  public interface IEnhancedControl
  {
    void AddRunTimeEvent(string eventName, string subName);
  }

  public interface IStream
  {
    void Close();
  }

  public class CCompareNumbers
  {
  }

  /// <summary>The compiled "^": x * new DDouble(y) is x to the power y.</summary>
  public struct DDouble
  {
    private double exponent;

    public DDouble(double exponent)
    {
      this.exponent = exponent;
    }

    public static double operator *(double x, DDouble y)
    {
      return Math.Pow(x, y.exponent);
    }
  }

  /// <summary>
  /// Event dispatch: an event of a control or library object runs the sub of htSubs named
  /// "_name_event" in lower case. htShemotAzamim maps each library object to its name.
  /// </summary>
  public class CEnhancedObject
  {
    private b4p host;
    public Hashtable htShemotAzamim = new Hashtable();

    public CEnhancedObject(b4p host)
    {
      this.host = host;
    }

    /// <summary>"frmMain" gives the control registered as "_frmmain"; an unknown name comes back as it is.</summary>
    public object GetControlStringOrRef(string name)
    {
      object o = host.htControls["_" + name.ToLower(b4p.cul)];
      return o != null ? o : name;
    }

    /// <summary>
    /// The one handler for library objects' events: the sub is the sender's name and the event of
    /// the sender that this handler is attached to.
    /// </summary>
    public void MetapelEruim(object sender, EventArgs e)
    {
      string name = (string)htShemotAzamim[sender];
      if (name == null)
        return;
      foreach (EventInfo ei in sender.GetType().GetEvents())
      {
        FieldInfo fi = sender.GetType().GetField(ei.Name, BindingFlags.Instance | BindingFlags.NonPublic);
        Delegate handlers = fi == null ? null : (Delegate)fi.GetValue(sender);
        if (handlers != null && Array.IndexOf(handlers.GetInvocationList(), new EventHandler(MetapelEruim)) >= 0)
        {
          Raise(name + "_" + ei.Name, e);
          return;
        }
      }
    }

    public void AddRunTimeEvent(object o, string name, string eventName, string subName)
    {
      EventHandler handler = (s, e) => Raise(subName, e);
      EventInfo ei = o.GetType().GetEvent(eventName);
      ei.AddEventHandler(o, Delegate.CreateDelegate(ei.EventHandlerType, handler.Target, handler.Method));
    }

    /// <summary>
    /// Runs the sub if the program has one. A sub with parameters (MouseDown) gets the mouse's x
    /// and y as strings; a click by mouse carries them too, but its sub takes none.
    /// </summary>
    internal void Raise(string subName, EventArgs e)
    {
      Delegate sub = (Delegate)host.htSubs[subName.ToLower(b4p.cul)];
      if (sub == null)
        return;
      MouseEventArgs m = e as MouseEventArgs;
      sub.DynamicInvoke(sub.Method.GetParameters().Length == 0 ? new object[0] : new object[] { m.X.ToString(b4p.cul), m.Y.ToString(b4p.cul) });
    }
  }

  /// <summary>Helpers for images, dates, strings and starting programs.</summary>
  public class Other
  {
    private b4p host;

    public Other(b4p host)
    {
      this.host = host;
    }

    public Bitmap GetBitmapFromResource(string name)
    {
      return new Bitmap(typeof(b4p).Assembly.GetManifestResourceStream(name));
    }

    /// <summary>A Bitmap comes back as it is; a string is a file, relative ones from the program folder.</summary>
    public Bitmap GetBitmapFromString(object image)
    {
      if (image is Bitmap)
        return (Bitmap)image;
      return new Bitmap(new MemoryStream(File.ReadAllBytes(Path.Combine(host.b4pdir, (string)image))));
    }

    /// <summary>The ticks of the date or time written in text.</summary>
    public long DateTimeParse(string text, string format)
    {
      return DateTime.ParseExact(text, format, CultureInfo.InvariantCulture).Ticks;
    }

    public string SubString(string text, int start, int length)
    {
      return text.Substring(start, length);
    }

    /// <summary>Starts a program; the path's backslashes become this system's separator.</summary>
    public void Shell(string file, string args)
    {
      Process.Start(new ProcessStartInfo(file.Replace('\\', Path.DirectorySeparatorChar), args) { UseShellExecute = false });
    }
  }
}
