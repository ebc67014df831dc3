// Stand-in for the NotifyIcon add-on library: a tray icon through Windows Forms. Written from the
// calls in src/b4p.cs.
using System;
using System.Drawing;

namespace NotifyIconNS
{
  public class NotifyIcon
  {
    private System.Windows.Forms.NotifyIcon icon = new System.Windows.Forms.NotifyIcon();
    public event EventHandler Click;

    public NotifyIcon()
    {
      icon.Icon = SystemIcons.Application;
      icon.Click += (s, e) => { if (Click != null) Click(this, e); };
    }

    public void Add()
    {
      icon.Visible = true;
    }

    public void Remove()
    {
      icon.Visible = false;
    }
  }
}
