// Stand-in for the FormLib add-on library: a form's Resize event and full-screen mode. Written
// from the calls in src/b4p.cs.
using System;
using System.Windows.Forms;

namespace FormLib
{
  public class FormLib
  {
    private Form form;
    public event EventHandler Resize;

    public FormLib(Form form, Telnorel.b4p host)
    {
      this.form = form;
      form.Resize += (s, e) => { if (Resize != null) Resize(this, e); };
    }

    public void FullScreen(bool on)
    {
      form.FormBorderStyle = on ? FormBorderStyle.None : FormBorderStyle.Sizable;
      form.WindowState = on ? FormWindowState.Maximized : FormWindowState.Normal;
    }
  }
}
