// Stand-in for the device library (namespace System): the Pocket PC's hard keys, Today screen and
// backlight, which a desktop does not have. The keyboard's arrow keys and Enter on the form are
// the hard keys; the Today screen minimizes the program's windows; the backlight is a state kept
// here. Written from the calls in src/b4p.cs.
using System.Windows.Forms;

namespace System
{
  public class HardKeys
  {
    public event EventHandler HardKeyPressed;
    public int KeyPressed;
    public readonly int KeyLeft = (int)Keys.Left, KeyRight = (int)Keys.Right, KeyUp = (int)Keys.Up,
                        KeyDown = (int)Keys.Down, KeyEnter = (int)Keys.Return;

    public HardKeys(Form form, bool unused1, bool unused2, bool unused3)
    {
      form.KeyPreview = true;
      form.KeyDown += (s, e) =>
      {
        int key = (int)e.KeyCode;
        if (key != KeyLeft && key != KeyRight && key != KeyUp && key != KeyDown && key != KeyEnter)
          return;
        KeyPressed = key;
        e.Handled = true;
        if (HardKeyPressed != null)
          HardKeyPressed(this, e);
      };
    }
  }

  public class Hardware
  {
    private bool backLightOn;

    public string NetVersion
    {
      get { return Environment.Version.ToString(); }
    }

    public void GCCollect()
    {
      GC.Collect();
    }

    public void ShowTodayScreen()
    {
      foreach (Form form in Application.OpenForms)
        if (form.Visible)
          form.WindowState = FormWindowState.Minimized;
    }

    public void BackLightOn()
    {
      backLightOn = true;
    }

    public void BackLightNormal()
    {
      backLightOn = false;
    }
  }
}
