/*
 * Runs a Mars mission clock from one class. The constructor builds every form, image list, timer
 * and menu in initialize, fills the constants in _globals, and then _app_start sets up the device
 * helpers, fills the three-row site table, selects mission 2 and starts both timers. Every number
 * is kept as en-US text in a var_ field and read back with the pattern x == "" ? 0 :
 * double.Parse(x, cul), so an empty field counts as zero. Each second _timer1_tick runs
 * _subearthdata and then _compute, which turn the clock into Julian date, Mars times and Sun and
 * Earth positions for the chosen site, and then redraws either the digital or the analog view.
 * Every 15 seconds _timer2_tick refreshes the distance, daylight and sol text, while menu clicks,
 * hard keys and taps change var_mission, var_seltime, var_analog, var_subsun or var_addtime and
 * redraw. Every sub catches its own exceptions, reports them through ShowError and returns an
 * empty string.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using Telnorel.EnhancedControls;
using HTTP;

namespace Telnorel
{
  public class b4p
  {
    public CaseInsensitiveComparer caseNotCompare;
    public Comparer caseCompare;
    public CCompareNumbers numbersCompare;
    /// <summary>
    /// Helper built in the constructor with this instance. The subs use it to load embedded
    /// bitmaps, parse dates into tick counts, take substrings and start other programs.
    /// </summary>
    private Other Other;

    /// <summary>
    /// ShowError closes mainForm when the user chooses to stop. The constructor runs the message
    /// loop on shownForm, and CloseProgram sets shownForm back to null.
    /// </summary>
    public CEnhancedForm mainForm = null,
                shownForm = null;

    public Color transColor = Color.Violet;
    public SolidBrush foreBrush = new SolidBrush(Color.Violet);

    public CEnhancedObject CEnhancedObject = null;

    /// <summary>
    /// timeFormat is shared scratch state: _gettimezone, _analogdisplay and _digitaldisplay each
    /// assign it before they format, so its value at any moment is whatever the last of them set.
    /// </summary>
    public string dateFormat = "MM/dd/yyyy",
                  timeFormat = "HH:mm";
    /// <summary>
    /// Set by ShowError when the user answers No, and by CloseProgram. Once it is true, ShowError
    /// returns at once without a dialog.
    /// </summary>
    public bool quitFlag = false;
    /// <summary>
    /// htSubs maps each sub name to its delegate, and htControls maps each control or library
    /// object name to the object. Hashtable.Add throws on a duplicate key, which is why _app_start
    /// removes a name before adding it again.
    /// </summary>
    public Hashtable htSubs = new Hashtable(),
                    htControls = new Hashtable();
    public System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
    public string sender = "";
    /// <summary>
    /// Every value must implement IStream, because CloseProgram casts each one in order to close it
    /// before the table is cleared.
    /// </summary>
    public Hashtable htStreams = new Hashtable();
    /// <summary>
    /// Directory of the running assembly, set in the constructor. The weather cache folder and its
    /// file names are built from it.
    /// </summary>
    public string b4pdir;
    private string[] var_args;
    /// <summary>
    /// Every number written to or read from a var_ field goes through this culture, so the decimal
    /// separator is always "." whatever the device culture is.
    /// </summary>
    public static CultureInfo cul = new CultureInfo("en-US", false);
    /// <summary>
    /// Holds the locals of _getweatherimage across its retry: [0] the page text, [1] the image name
    /// and [2] the cache file name.
    /// </summary>
    private string[] localVars = null;
    private Random rnd = new Random();

    /// <summary>
    /// Every sub returns a string and takes zero to three string arguments. initialize wraps each
    /// one in the delegate that matches its argument count.
    /// </summary>
    public delegate string del0();
    public delegate string del1(string a);
    public delegate string del2(string a, string b);
    public delegate string del3(string a, string b, string c);

    /// <summary>
    /// The text "true" or "false", set in the constructor. It chooses the About text, full-screen
    /// mode and whether the notify icon is created and removed.
    /// </summary>
    private string cPPC;
    /// <summary>
    /// The thread that ran the constructor, which is also the thread that runs the message loop.
    /// </summary>
    public System.Threading.Thread tdRunning;
    /// <summary>
    /// Set only by the retry path of _getweatherimage, to the exception that sent it offline.
    /// </summary>
    public Exception lastError;

    /// <summary>
    /// Forms, labels, images, timers and menus. Each is created once in initialize and also stored
    /// in htControls under the same name.
    /// </summary>
    private CEnhancedForm _frmfull = null;
    private CEnhancedForm _frmabout = null;
    private CEnhancedLabel _lababout = null;
    private CEnhancedForm _frmmain = null;
    private ArrayList _imagelist2 = null;
    private CEnhancedImage _imgweather = null;
    private ArrayList _imagelist1 = null;
    private CEnhancedImageButton _imgbuttsol = null;
    private CEnhancedImageButton _imgbutttime = null;
    private CEnhancedImageButton _lab = null;
    private CEnhancedImageButton _imgbuttmt = null;
    private CEnhancedLabel _lablight = null;
    private CEnhancedLabel _labrover = null;
    private CEnhancedImage _image1 = null;
    private CEnhancedTimer _timer2 = null;
    private CEnhancedTimer _timer1 = null;
    private CEnhancedLabel _lab1 = null;
    private CEnhancedLabel _labmis = null;
    private CEnhancedMenu _mnuprogram = null;
    private CEnhancedMenu _mnuabout = null;
    private CEnhancedMenu _mnuupdate = null;
    private CEnhancedMenu _mnusep0 = null;
    private CEnhancedMenu _mnuchart = null;
    private CEnhancedMenu _mnuweather = null;
    private CEnhancedMenu _mnusep1 = null;
    private CEnhancedMenu _mnuspirit = null;
    private CEnhancedMenu _mnuopportunity = null;
    private CEnhancedMenu _mnuphoenix = null;
    private CEnhancedMenu _mnusep2 = null;
    private CEnhancedMenu _mnubacklight = null;
    private CEnhancedMenu _mnuminimize = null;
    private CEnhancedMenu _mnutime = null;
    private CEnhancedMenu _mnuzt = null;
    private CEnhancedMenu _mnusep3 = null;
    private CEnhancedMenu _mnuanalog = null;
    private CEnhancedMenu _mnusep4 = null;
    private CEnhancedMenu _mnumtc = null;
    private CEnhancedMenu _mnumission = null;
    private CEnhancedMenu _mnulmzt = null;
    private CEnhancedMenu _mnulmst = null;
    private CEnhancedMenu _mnultst = null;
    /// <summary>
    /// Library objects, which stay null until _app_start creates them. _request and _response are
    /// replaced on every weather download.
    /// </summary>
    private Door.Object _obj = null;
    private ImageLibEx.ImageLibEx _img = null;
    private HTTP.WebResponse _response = null;
    private FormLib.FormLib _flb = null;
    private System.HardKeys _hk = null;
    private System.Hardware _hard = null;
    private Door.ObjectArray _args = null;
    private FormLib.FormLib _flb1 = null;
    private HTTP.WebRequest _request = null;
    private NotifyIconNS.NotifyIcon _ni = null;

    /// <summary>
    /// var_tim is a string[5] of display labels indexed by var_seltime. var_site is a string[3,7]
    /// table with one row per mission, and its columns are read by _setmission.
    /// </summary>
    private object var_tim = null;
    private object var_site = null;
    /// <summary>
    /// Device offset from UTC in signed decimal hours, such as "+02.00", from _gettimezone. It is
    /// subtracted when the clock is turned into a Julian date.
    /// </summary>
    private string var_zt = "";
    private string var_da = "";
    /// <summary>
    /// This field holds two meanings in turn: _terrestialtime stores Julian centuries in it, and
    /// each run of _compute overwrites it with days since JD 2451545.
    /// </summary>
    private string var_t = "";
    private string var_pi2 = "";
    private string var_l_sun = "";
    /// <summary>
    /// Set once in _app_start from _terrestialtime, in days. _sunlongitude and _marslongitude add
    /// it to var_jd, and no timer sub recomputes it.
    /// </summary>
    private string var_tt = "";
    private string var_lon = "";
    private string var_mz = "";
    private string var_eha = "";
    private string var_lt = "";
    private string var_sun_lon = "";
    private string var_eda = "";
    private string var_edn = "";
    private string var_pbs = "";
    private string var_dez = "";
    private string var_dst = "";
    private string var_ep = "";
    private string var_rmst = "";
    private string var_ver = "";
    private string var_backlight = "";
    private string var_msd = "";
    private string var_eot = "";
    /// <summary>
    /// Julian date of the current moment in UT. _app_start sets it once and _compute sets it again
    /// on every tick, so _subearthdata, which runs before _compute, always works from the previous
    /// value.
    /// </summary>
    private string var_jd = "";
    private string var_dn = "";
    private string var_lmst = "";
    private string var_sun_lat = "";
    private string var_mission_start = "";
    private string var_l_p = "";
    private string var_ys = "";
    /// <summary>
    /// Chooses the displayed time system from "0" to "4": MTC, mission time, LMZT, LMST or LTST. It
    /// also indexes var_tim, so any other value makes that lookup throw.
    /// </summary>
    private string var_seltime = "";
    private string var_off = "";
    private string var_zs = "";
    private string var_eme = "";
    /// <summary>
    /// Set by _ecliptic2equator and passed to _physephem as var_r. _physephem declares a local of
    /// the same name, so that local never changes this field.
    /// </summary>
    private string var_raz = "";
    private string var_rm = "";
    private string var_r_p = "";
    /// <summary>
    /// "true" makes the analog view show Sun data and "false" makes it show Earth data.
    /// _timer2_tick flips it every 15 seconds while the analog view is on.
    /// </summary>
    private string var_subsun = "";
    private string var_mtc = "";
    private string var_au = "";
    private string var_pi = "";
    private string var_sol = "";
    private string var_ls = "";
    private string var_xs = "";
    private string var_fms = "";
    private string var_mlt = "";
    /// <summary>
    /// Row index "0", "1" or "2" into var_site and into the first three entries of _imagelist1.
    /// </summary>
    private string var_mission = "";
    private string var_re = "";
    private string var_cm = "";
    private string var_b_p = "";
    private string var_ltst = "";
    /// <summary>
    /// "true" makes the _lab panel list times, distance and light time, and "false" makes it list
    /// Sun and Earth angles.
    /// </summary>
    private string var_addtime = "";
    private string var_lmzt = "";
    private string var_analog = "";
    private string var_pde = "";
    private string var_me = "";
    private string var_ha = "";
    private string var_r_sun = "";
    /// <summary>
    /// Degrees per radian. Dividing degrees by it gives radians and multiplying by it goes back, so
    /// 90 / 57.2958 = 1.5708.
    /// </summary>
    private string var_rad = "";
    private string var_lat = "";
    private string var_landed_on_mars = "";
    private string var_ma = "";
    private string var_v_m = "";

    /// <summary>
    /// All the work, including the message loop, happens inside the constructor, so Main returns
    /// only when the program has finished.
    /// </summary>
    private static void Main(string[] args)
    {
      new b4p(args);
    }
    /// <summary>
    /// Controls that implement IEnhancedControl register the event themselves. Any other object,
    /// including a null for a name that is not in htControls, is handed with its name to
    /// CEnhancedObject.
    /// </summary>
    private void AddRuntimeEvent(string name, string eventName, string subName)
    {
      if (htControls[name] is IEnhancedControl)
        ((IEnhancedControl)htControls[name]).AddRunTimeEvent(eventName, subName);
      else
        CEnhancedObject.AddRunTimeEvent(htControls[name], name, eventName, subName);
    }
    /// <summary>
    /// Matches the empty-as-zero rule used for the var_ fields, so "" and "0" count as equal. Any
    /// other pair is compared as text, so "1.0" and "1" are not equal.
    /// </summary>
    public bool CompareEqual(string rSide, string lSide)
    {
      if ((lSide == "" && rSide == "0") || (lSide == "0" && rSide == "") || lSide == rSide)
        return true;
      else
        return false;
    }
    /// <summary>
    /// Every sub calls this from its catch block. It returns true when the program is stopping or
    /// the user chose to stop, and false when the program should go on.
    /// </summary>
    public bool ShowError(Exception ex, string subName)
    {
      // A failing sub may have left the wait cursor showing, as _getweatherimage does, so the
      // cursor is reset before the dialog appears.
      Cursor.Current = Cursors.Default;

      // During shutdown an error is swallowed without a dialog, so several failing subs cannot
      // stack up message boxes.
      if (quitFlag)
        return true;

      // Running timers are paused so their ticks cannot raise more error dialogs while this one is
      // open. Only timers that were running are recorded, so timers that were off stay off.
      ArrayList arrTimers = new ArrayList();
      foreach (DictionaryEntry de in htControls)
      {
        object o = de.Value;
        if (o is Timer && ((Timer)o).Enabled)
        {
          ((Timer)o).Enabled = false;
          arrTimers.Add(o);
        }
      }

      // Answering No stops the program by closing mainForm. Answering Yes falls through and
      // restarts the paused timers.
      if (MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?",
                   "Basic4ppc", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1) == DialogResult.No)
      {
        quitFlag = true;
        if (mainForm != null)
          mainForm.Close();
        return true;
      }

      foreach (Timer tmr in arrTimers)
        tmr.Enabled = true;
      return false;
    }
    /// <summary>
    /// Shuts down in this order: the flag is set first so errors raised during cleanup stay silent,
    /// then streams are closed, then controls are closed, stopped and disposed, and finally both
    /// tables are cleared.
    /// </summary>
    public void CloseProgram()
    {
      quitFlag = true;
      shownForm = null;
      if (CEnhancedObject.htShemotAzamim != null) CEnhancedObject.htShemotAzamim.Clear();
      // Every stream is closed before the tables are emptied, because Clear only drops the
      // references.
      foreach (DictionaryEntry de in htStreams)
        ((IStream)de.Value).Close();
      htStreams.Clear();

      foreach (DictionaryEntry de in htControls)
      {
        object o = de.Value;
        // mainForm is left out here and only the other forms are closed. Timers are switched off
        // before they are disposed so they cannot tick again during cleanup.
        if (o is CEnhancedForm && o != mainForm)
        {
          ((CEnhancedForm)o).Close();
        }
        else
          if (o is System.Windows.Forms.Timer)
          {
            ((System.Windows.Forms.Timer)o).Enabled = false;
          }
        // An exception from one Dispose is swallowed so that a single failing control does not
        // stop the cleanup of the rest.
        try
        {
          if (o != null && o is IDisposable)
            ((IDisposable)o).Dispose();
        }
        catch
        {
        }
      }

      htControls.Clear();
      GC.Collect();
      System.Windows.Forms.Cursor.Current = Cursors.Default;
    }
    /// <summary>
    /// Runs once per instance, from the constructor. Every name is added to a Hashtable, so a
    /// second run would throw on the first duplicate key.
    /// </summary>
    private void initialize()
    {
      // Each sub is registered under its own name. Event subs follow the pattern of control name
      // plus event, for example _timer1 with _timer1_tick.
      htSubs.Add("_pai", new del1(_pai));
      htSubs.Add("_digitaldisplay", new del0(_digitaldisplay));
      htSubs.Add("_mnultst_click", new del0(_mnultst_click));
      htSubs.Add("_lightavailability", new del2(_lightavailability));
      htSubs.Add("_getweatherimage", new del0(_getweatherimage));
      htSubs.Add("_maxelevation", new del2(_maxelevation));
      htSubs.Add("_frmfull_mousedown", new del2(_frmfull_mousedown));
      htSubs.Add("_mnuminimize_click", new del0(_mnuminimize_click));
      htSubs.Add("_frmmain_mousedown", new del2(_frmmain_mousedown));
      htSubs.Add("_mnuphoenix_click", new del0(_mnuphoenix_click));
      htSubs.Add("_maxelevationearth", new del2(_maxelevationearth));
      htSubs.Add("_mnuanalog_click", new del0(_mnuanalog_click));
      htSubs.Add("_mnuopportunity_click", new del0(_mnuopportunity_click));
      htSubs.Add("_getzone", new del1(_getzone));
      htSubs.Add("_timer1_tick", new del0(_timer1_tick));
      htSubs.Add("_analogdisplay", new del0(_analogdisplay));
      htSubs.Add("_mnumission_click", new del0(_mnumission_click));
      htSubs.Add("_mnulmst_click", new del0(_mnulmst_click));
      htSubs.Add("_gettimezone", new del0(_gettimezone));
      htSubs.Add("_mnubacklight_click", new del0(_mnubacklight_click));
      htSubs.Add("_mnuupdate_click", new del0(_mnuupdate_click));
      htSubs.Add("_ang", new del1(_ang));
      htSubs.Add("_mnumtc_click", new del0(_mnumtc_click));
      htSubs.Add("_subearthdata", new del0(_subearthdata));
      htSubs.Add("_atnq", new del2(_atnq));
      htSubs.Add("_timer2_tick", new del0(_timer2_tick));
      htSubs.Add("_compute", new del0(_compute));
      htSubs.Add("_ni_click", new del0(_ni_click));
      htSubs.Add("_sunlongitude", new del0(_sunlongitude));
      htSubs.Add("_frmmain_close", new del0(_frmmain_close));
      htSubs.Add("_setmission", new del0(_setmission));
      htSubs.Add("_hk_hardkeypressed", new del0(_hk_hardkeypressed));
      htSubs.Add("_image1_click", new del0(_image1_click));
      htSubs.Add("_mnuweather_click", new del0(_mnuweather_click));
      htSubs.Add("_flb1_resize", new del0(_flb1_resize));
      htSubs.Add("_mnuchart_click", new del0(_mnuchart_click));
      htSubs.Add("_imgweather_click", new del0(_imgweather_click));
      htSubs.Add("_hrs", new del1(_hrs));
      htSubs.Add("_getsection", new del3(_getsection));
      htSubs.Add("_lab_click", new del0(_lab_click));
      htSubs.Add("_marslongitude", new del0(_marslongitude));
      htSubs.Add("_mnulmzt_click", new del0(_mnulmzt_click));
      htSubs.Add("_ecliptic2equator", new del2(_ecliptic2equator));
      htSubs.Add("_app_start", new del0(_app_start));
      htSubs.Add("_terrestialtime", new del0(_terrestialtime));
      htSubs.Add("_mnuabout_click", new del0(_mnuabout_click));
      htSubs.Add("_physephem", new del2(_physephem));
      htSubs.Add("_mnuspirit_click", new del0(_mnuspirit_click));
      htSubs.Add("_globals", new del0(_globals));
      // Each form fills its whole drawing surface with its back colour at creation, so later
      // drawImage and drawString calls paint over a solid background.
      _frmfull = new CEnhancedForm(this);
      _frmfull.name = "_frmfull";
      _frmfull.Text = "";
      _frmfull.BackColor = Color.FromArgb(-2302756);
      _frmfull.graphics.FillRectangle(new SolidBrush(_frmfull.BackColor), 0, 0, _frmfull.Width, _frmfull.Height);
      _frmfull.AddEvents();
      htControls.Add("_frmfull", _frmfull);
      _frmabout = new CEnhancedForm(this);
      _frmabout.name = "_frmabout";
      _frmabout.Text = "";
      _frmabout.BackColor = Color.FromArgb(-2302756);
      _frmabout.graphics.FillRectangle(new SolidBrush(_frmabout.BackColor), 0, 0, _frmabout.Width, _frmabout.Height);
      _frmabout.AddEvents();
      htControls.Add("_frmabout", _frmabout);
      _lababout = new CEnhancedLabel(this);
      _lababout.name = "_lababout";
      _lababout.Left = 65;
      _lababout.Top = 20;
      _lababout.Width = 250;
      _lababout.Height = 160;
      _lababout.Text = "";
      _lababout.BackColor = Color.FromArgb(-2302756);
      _lababout.ForeColor = Color.FromArgb(-16777216);
      _lababout.Enabled = true;
      _lababout.Visible = true;
      _lababout.Font = new Font(_lababout.Font.Name, 9f, _lababout.Font.Style);
      _frmabout.Controls.Add(_lababout);
      htControls.Add("_lababout", _lababout);
      _frmmain = new CEnhancedForm(this);
      _frmmain.name = "_frmmain";
      _frmmain.Text = "";
      _frmmain.BackColor = Color.FromArgb(-16777216);
      _frmmain.graphics.FillRectangle(new SolidBrush(_frmmain.BackColor), 0, 0, _frmmain.Width, _frmmain.Height);
      _frmmain.AddEvents();
      htControls.Add("_frmmain", _frmmain);
      // 36 frames numbered 0 to 35. _analogdisplay picks one of them from a longitude rounded to
      // the nearest 10 degrees.
      _imagelist2 = new System.Collections.ArrayList();
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\0.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\1.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\2.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\3.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\4.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\5.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\6.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\7.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\8.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\9.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\10.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\11.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\12.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\13.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\14.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\15.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\16.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\17.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\18.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\19.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\20.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\21.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\22.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\23.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\24.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\25.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\26.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\27.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\28.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\29.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\30.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\31.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\32.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\33.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\34.jpg"));
      _imagelist2.Add(this.Other.GetBitmapFromResource("b4p.embed\\size55\\35.jpg"));
      htControls.Add("_imagelist2", _imagelist2);
      // Stays hidden until _getweatherimage shows it, and tapping it hides it again. _app_start
      // moves it after the main form is shown.
      _imgweather = new CEnhancedImage(this);
      _imgweather.name = "_imgweather";
      _imgweather.Left = 30;
      _imgweather.Top = 35;
      _imgweather.Width = 265;
      _imgweather.Height = 135;
      _imgweather.BackColor = Color.FromArgb(-16777216);
      _imgweather.Enabled = true;
      _imgweather.Visible = false;
      _imgweather.MyImageMode = "cStretchImage";
      _imgweather.AddEvents();
      _frmmain.Controls.Add(_imgweather);
      htControls.Add("_imgweather", _imgweather);
      // Eight images: entries 0 to 2 are the mission pictures chosen by var_mission, 3 to 6 are
      // the four analog gauge backgrounds, and 7 is drawn in the About box.
      _imagelist1 = new System.Collections.ArrayList();
      _imagelist1.Add(this.Other.GetBitmapFromResource("b4p.mera.jpg"));
      _imagelist1.Add(this.Other.GetBitmapFromResource("b4p.merb.jpg"));
      _imagelist1.Add(this.Other.GetBitmapFromResource("b4p.phx.jpg"));
      _imagelist1.Add(this.Other.GetBitmapFromResource("b4p.embed\\gauge1.gif"));
      _imagelist1.Add(this.Other.GetBitmapFromResource("b4p.embed\\gauge2.gif"));
      _imagelist1.Add(this.Other.GetBitmapFromResource("b4p.embed\\gauge3.gif"));
      _imagelist1.Add(this.Other.GetBitmapFromResource("b4p.embed\\gauge4.gif"));
      _imagelist1.Add(this.Other.GetBitmapFromResource("b4p.embed\\phoenix.gif"));
      htControls.Add("_imagelist1", _imagelist1);
      // The placeholder text is replaced with "SOL " plus the sol number on every _timer2_tick.
      _imgbuttsol = new CEnhancedImageButton(this);
      _imgbuttsol.name = "_imgbuttsol";
      _imgbuttsol.Left = 7;
      _imgbuttsol.Top = 100;
      _imgbuttsol.Width = 100;
      _imgbuttsol.Height = 20;
      _imgbuttsol.Text = "Sol 0000";
      _imgbuttsol.BackColor = Color.FromArgb(-2830136);
      _imgbuttsol.ForeColor = Color.FromArgb(-1);
      _imgbuttsol.imageMode = "cCenterImage";
      _imgbuttsol.Transparent = true;
      _imgbuttsol.Enabled = true;
      _imgbuttsol.Visible = true;
      _imgbuttsol.Font = new Font(_imgbuttsol.Font.Name, 14f, _imgbuttsol.Font.Style);
      _imgbuttsol.AddEvents();
      _frmmain.Controls.Add(_imgbuttsol);
      htControls.Add("_imgbuttsol", _imgbuttsol);
      // Shows the var_tim label for the selected time system. _mnuanalog_click hides it while the
      // analog view is on.
      _imgbutttime = new CEnhancedImageButton(this);
      _imgbutttime.name = "_imgbutttime";
      _imgbutttime.Left = 255;
      _imgbutttime.Top = 35;
      _imgbutttime.Width = 45;
      _imgbutttime.Height = 16;
      _imgbutttime.Text = "PLMT";
      _imgbutttime.BackColor = Color.FromArgb(-2830136);
      _imgbutttime.ForeColor = Color.FromArgb(-1);
      _imgbutttime.imageMode = "cCenterImage";
      _imgbutttime.Transparent = true;
      _imgbutttime.Enabled = true;
      _imgbutttime.Visible = true;
      _imgbutttime.Font = new Font(_imgbutttime.Font.Name, 8f, _imgbutttime.Font.Style);
      _imgbutttime.AddEvents();
      _frmmain.Controls.Add(_imgbutttime);
      htControls.Add("_imgbutttime", _imgbutttime);
      // The multi-line info panel. _digitaldisplay writes its text, and a tap on it, or the Down
      // key, switches between the two lists.
      _lab = new CEnhancedImageButton(this);
      _lab.name = "_lab";
      _lab.Left = 135;
      _lab.Top = 50;
      _lab.Width = 175;
      _lab.Height = 135;
      _lab.Text = "";
      _lab.BackColor = Color.FromArgb(-2830136);
      _lab.ForeColor = Color.FromArgb(-1);
      _lab.imageMode = "cCenterImage";
      _lab.Transparent = true;
      _lab.Enabled = true;
      _lab.Visible = true;
      _lab.Font = new Font(_lab.Font.Name, 8f, _lab.Font.Style);
      _lab.AddEvents();
      _frmmain.Controls.Add(_lab);
      htControls.Add("_lab", _lab);
      // Disabled so that it only displays. It shows the selected Mars time in large type on a
      // stretched bar image.
      _imgbuttmt = new CEnhancedImageButton(this);
      _imgbuttmt.name = "_imgbuttmt";
      _imgbuttmt.Left = 135;
      _imgbuttmt.Top = 0;
      _imgbuttmt.Width = 165;
      _imgbuttmt.Height = 35;
      _imgbuttmt.Text = "";
      _imgbuttmt.BackColor = Color.FromArgb(-2830136);
      _imgbuttmt.ForeColor = Color.FromArgb(-16711936);
      _imgbuttmt.imageMode = "cStretchImage";
      _imgbuttmt.Transparent = false;
      _imgbuttmt.Enabled = false;
      _imgbuttmt.Visible = true;
      _imgbuttmt.MyBitmap = this.Other.GetBitmapFromResource("b4p.bar.gif");
      _imgbuttmt.Font = new Font(_imgbuttmt.Font.Name, 24f, _imgbuttmt.Font.Style);
      _imgbuttmt.AddEvents();
      _frmmain.Controls.Add(_imgbuttmt);
      htControls.Add("_imgbuttmt", _imgbuttmt);
      // Shows the maximum Sun elevation and daylight hours that _timer2_tick gets from
      // _lightavailability.
      _lablight = new CEnhancedLabel(this);
      _lablight.name = "_lablight";
      _lablight.Left = 10;
      _lablight.Top = 152;
      _lablight.Width = 120;
      _lablight.Height = 30;
      _lablight.Text = "";
      _lablight.BackColor = Color.FromArgb(-16777216);
      _lablight.ForeColor = Color.FromArgb(-256);
      _lablight.Enabled = true;
      _lablight.Visible = true;
      _lablight.Font = new Font(_lablight.Font.Name, 9f, _lablight.Font.Style);
      _frmmain.Controls.Add(_lablight);
      htControls.Add("_lablight", _lablight);
      // Shows the site longitude and latitude written by _setmission.
      _labrover = new CEnhancedLabel(this);
      _labrover.name = "_labrover";
      _labrover.Left = 10;
      _labrover.Top = 122;
      _labrover.Width = 120;
      _labrover.Height = 30;
      _labrover.Text = "";
      _labrover.BackColor = Color.FromArgb(-16777216);
      _labrover.ForeColor = Color.FromArgb(-32768);
      _labrover.Enabled = true;
      _labrover.Visible = true;
      _labrover.Font = new Font(_labrover.Font.Name, 9f, _labrover.Font.Style);
      _frmmain.Controls.Add(_labrover);
      htControls.Add("_labrover", _labrover);
      // Shows the picture of the current mission. A tap cycles var_mission through 0, 1 and 2.
      _image1 = new CEnhancedImage(this);
      _image1.name = "_image1";
      _image1.Left = 10;
      _image1.Top = 0;
      _image1.Width = 100;
      _image1.Height = 100;
      _image1.BackColor = Color.FromArgb(-657956);
      _image1.Enabled = true;
      _image1.Visible = true;
      _image1.MyImageMode = "cStretchImage";
      _image1.AddEvents();
      _frmmain.Controls.Add(_image1);
      htControls.Add("_image1", _image1);
      // Both timers start disabled, and _app_start switches them on after the site data has been
      // loaded. _timer2 runs every 15 seconds and _timer1 every second.
      _timer2 = new CEnhancedTimer(this);
      _timer2.name = "_timer2";
      _timer2.Enabled = false;
      _timer2.Interval = 15000;
      _timer2.AddEvents();
      htControls.Add("_timer2", _timer2);
      _timer1 = new CEnhancedTimer(this);
      _timer1.name = "_timer1";
      _timer1.Enabled = false;
      _timer1.Interval = 1000;
      _timer1.AddEvents();
      htControls.Add("_timer1", _timer1);
      _lab1 = new CEnhancedLabel(this);
      _lab1.name = "_lab1";
      _lab1.Left = 145;
      _lab1.Top = 140;
      _lab1.Width = 170;
      _lab1.Height = 147;
      _lab1.Text = "";
      _lab1.BackColor = Color.FromArgb(-16777216);
      _lab1.ForeColor = Color.FromArgb(-1);
      _lab1.Enabled = true;
      _lab1.Visible = false;
      _lab1.Font = new Font(_lab1.Font.Name, 8f, _lab1.Font.Style);
      _frmmain.Controls.Add(_lab1);
      htControls.Add("_lab1", _lab1);
      // Its text is replaced by column 6 of the selected var_site row.
      _labmis = new CEnhancedLabel(this);
      _labmis.name = "_labmis";
      _labmis.Left = 135;
      _labmis.Top = 37;
      _labmis.Width = 115;
      _labmis.Height = 16;
      _labmis.Text = "PHOENIX";
      _labmis.BackColor = Color.FromArgb(-16777216);
      _labmis.ForeColor = Color.FromArgb(-1);
      _labmis.Enabled = true;
      _labmis.Visible = true;
      _labmis.Font = new Font(_labmis.Font.Name, 8f, _labmis.Font.Style);
      _frmmain.Controls.Add(_labmis);
      htControls.Add("_labmis", _labmis);
      // Each parent is created and registered in htControls before any child names it in
      // AddToObject, and the main form is registered earlier still.
      _mnuprogram = new CEnhancedMenu(this);
      _mnuprogram.name = "_mnuprogram";
      _mnuprogram.Text = "Program";
      _mnuprogram.Enabled = true;
      _mnuprogram.Checked = false;
      _mnuprogram.AddToObject("_frmmain");
      _mnuprogram.AddEvents();
      htControls.Add("_mnuprogram", _mnuprogram);
      _mnuabout = new CEnhancedMenu(this);
      _mnuabout.name = "_mnuabout";
      _mnuabout.Text = "&About";
      _mnuabout.Enabled = true;
      _mnuabout.Checked = false;
      _mnuabout.AddToObject("_mnuprogram");
      _mnuabout.AddEvents();
      htControls.Add("_mnuabout", _mnuabout);
      _mnuupdate = new CEnhancedMenu(this);
      _mnuupdate.name = "_mnuupdate";
      _mnuupdate.Text = "&Download CAB";
      _mnuupdate.Enabled = true;
      _mnuupdate.Checked = false;
      _mnuupdate.AddToObject("_mnuprogram");
      _mnuupdate.AddEvents();
      htControls.Add("_mnuupdate", _mnuupdate);
      _mnusep0 = new CEnhancedMenu(this);
      _mnusep0.name = "_mnusep0";
      _mnusep0.Text = "-";
      _mnusep0.Enabled = true;
      _mnusep0.Checked = false;
      _mnusep0.AddToObject("_mnuprogram");
      _mnusep0.AddEvents();
      htControls.Add("_mnusep0", _mnusep0);
      _mnuchart = new CEnhancedMenu(this);
      _mnuchart.name = "_mnuchart";
      _mnuchart.Text = "&Chart";
      _mnuchart.Enabled = true;
      _mnuchart.Checked = false;
      _mnuchart.AddToObject("_mnuprogram");
      _mnuchart.AddEvents();
      htControls.Add("_mnuchart", _mnuchart);
      _mnuweather = new CEnhancedMenu(this);
      _mnuweather.name = "_mnuweather";
      _mnuweather.Text = "&Weather";
      _mnuweather.Enabled = true;
      _mnuweather.Checked = false;
      _mnuweather.AddToObject("_mnuprogram");
      _mnuweather.AddEvents();
      htControls.Add("_mnuweather", _mnuweather);
      _mnusep1 = new CEnhancedMenu(this);
      _mnusep1.name = "_mnusep1";
      _mnusep1.Text = "-";
      _mnusep1.Enabled = true;
      _mnusep1.Checked = false;
      _mnusep1.AddToObject("_mnuprogram");
      _mnusep1.AddEvents();
      htControls.Add("_mnusep1", _mnusep1);
      _mnuspirit = new CEnhancedMenu(this);
      _mnuspirit.name = "_mnuspirit";
      _mnuspirit.Text = "&Spirit";
      _mnuspirit.Enabled = true;
      _mnuspirit.Checked = false;
      _mnuspirit.AddToObject("_mnuprogram");
      _mnuspirit.AddEvents();
      htControls.Add("_mnuspirit", _mnuspirit);
      _mnuopportunity = new CEnhancedMenu(this);
      _mnuopportunity.name = "_mnuopportunity";
      _mnuopportunity.Text = "&Opportunity";
      _mnuopportunity.Enabled = true;
      _mnuopportunity.Checked = false;
      _mnuopportunity.AddToObject("_mnuprogram");
      _mnuopportunity.AddEvents();
      htControls.Add("_mnuopportunity", _mnuopportunity);
      _mnuphoenix = new CEnhancedMenu(this);
      _mnuphoenix.name = "_mnuphoenix";
      _mnuphoenix.Text = "&Phoenix";
      _mnuphoenix.Enabled = true;
      _mnuphoenix.Checked = false;
      _mnuphoenix.AddToObject("_mnuprogram");
      _mnuphoenix.AddEvents();
      htControls.Add("_mnuphoenix", _mnuphoenix);
      _mnusep2 = new CEnhancedMenu(this);
      _mnusep2.name = "_mnusep2";
      _mnusep2.Text = "-";
      _mnusep2.Enabled = true;
      _mnusep2.Checked = false;
      _mnusep2.AddToObject("_mnuprogram");
      _mnusep2.AddEvents();
      htControls.Add("_mnusep2", _mnusep2);
      _mnubacklight = new CEnhancedMenu(this);
      _mnubacklight.name = "_mnubacklight";
      _mnubacklight.Text = "Force &Backlight ON";
      _mnubacklight.Enabled = true;
      _mnubacklight.Checked = false;
      _mnubacklight.AddToObject("_mnuprogram");
      _mnubacklight.AddEvents();
      htControls.Add("_mnubacklight", _mnubacklight);
      _mnuminimize = new CEnhancedMenu(this);
      _mnuminimize.name = "_mnuminimize";
      _mnuminimize.Text = "&Minimize";
      _mnuminimize.Enabled = true;
      _mnuminimize.Checked = false;
      _mnuminimize.AddToObject("_mnuprogram");
      _mnuminimize.AddEvents();
      htControls.Add("_mnuminimize", _mnuminimize);
      // The second top-level menu. Its entries set var_seltime and do not redraw, so the display
      // changes on the next one-second tick.
      _mnutime = new CEnhancedMenu(this);
      _mnutime.name = "_mnutime";
      _mnutime.Text = "Time";
      _mnutime.Enabled = true;
      _mnutime.Checked = false;
      _mnutime.AddToObject("_frmmain");
      _mnutime.AddEvents();
      htControls.Add("_mnutime", _mnutime);
      // Disabled so that it only displays. _app_start sets its text to the device time zone.
      _mnuzt = new CEnhancedMenu(this);
      _mnuzt.name = "_mnuzt";
      _mnuzt.Text = "";
      _mnuzt.Enabled = false;
      _mnuzt.Checked = false;
      _mnuzt.AddToObject("_mnutime");
      _mnuzt.AddEvents();
      htControls.Add("_mnuzt", _mnuzt);
      _mnusep3 = new CEnhancedMenu(this);
      _mnusep3.name = "_mnusep3";
      _mnusep3.Text = "-";
      _mnusep3.Enabled = true;
      _mnusep3.Checked = false;
      _mnusep3.AddToObject("_mnutime");
      _mnusep3.AddEvents();
      htControls.Add("_mnusep3", _mnusep3);
      _mnuanalog = new CEnhancedMenu(this);
      _mnuanalog.name = "_mnuanalog";
      _mnuanalog.Text = "&Analog";
      _mnuanalog.Enabled = true;
      _mnuanalog.Checked = false;
      _mnuanalog.AddToObject("_mnutime");
      _mnuanalog.AddEvents();
      htControls.Add("_mnuanalog", _mnuanalog);
      _mnusep4 = new CEnhancedMenu(this);
      _mnusep4.name = "_mnusep4";
      _mnusep4.Text = "-";
      _mnusep4.Enabled = true;
      _mnusep4.Checked = false;
      _mnusep4.AddToObject("_mnutime");
      _mnusep4.AddEvents();
      htControls.Add("_mnusep4", _mnusep4);
      // The four time-system entries below set var_seltime to 0, 1, 2, 3 and 4 in turn: MTC,
      // mission time, LMZT, LMST and LTST.
      _mnumtc = new CEnhancedMenu(this);
      _mnumtc.name = "_mnumtc";
      _mnumtc.Text = "&Coordinated Mars Time";
      _mnumtc.Enabled = true;
      _mnumtc.Checked = false;
      _mnumtc.AddToObject("_mnutime");
      _mnumtc.AddEvents();
      htControls.Add("_mnumtc", _mnumtc);
      _mnumission = new CEnhancedMenu(this);
      _mnumission.name = "_mnumission";
      _mnumission.Text = "&Mission Time";
      _mnumission.Enabled = true;
      _mnumission.Checked = false;
      _mnumission.AddToObject("_mnutime");
      _mnumission.AddEvents();
      htControls.Add("_mnumission", _mnumission);
      _mnulmzt = new CEnhancedMenu(this);
      _mnulmzt.name = "_mnulmzt";
      _mnulmzt.Text = "Local Mean &Zonal Time";
      _mnulmzt.Enabled = true;
      _mnulmzt.Checked = false;
      _mnulmzt.AddToObject("_mnutime");
      _mnulmzt.AddEvents();
      htControls.Add("_mnulmzt", _mnulmzt);
      _mnulmst = new CEnhancedMenu(this);
      _mnulmst.name = "_mnulmst";
      _mnulmst.Text = "Local Mean &Solar Time";
      _mnulmst.Enabled = true;
      _mnulmst.Checked = false;
      _mnulmst.AddToObject("_mnutime");
      _mnulmst.AddEvents();
      htControls.Add("_mnulmst", _mnulmst);
      _mnultst = new CEnhancedMenu(this);
      _mnultst.name = "_mnultst";
      _mnultst.Text = "Local &True Solar Time";
      _mnultst.Enabled = true;
      _mnultst.Checked = false;
      _mnultst.AddToObject("_mnutime");
      _mnultst.AddEvents();
      htControls.Add("_mnultst", _mnultst);
    }
    public b4p(String[] args)
    {
      try
      {
        // Other and CEnhancedObject receive this instance, so both exist before initialize starts
        // building controls.
        var_args = args;
        CEnhancedObject = new CEnhancedObject(this);
        Other = new Other(this);

        tdRunning = System.Threading.Thread.CurrentThread;

        // CodeBase is a URI-like path. After GetDirectoryName the prefix "file:\" (under Mono
        // "file:/") is left on the front, and it is cut off below, keeping Mono's "/" as the root.
        // For example, "file:\\Program Files\\App" becomes "\\Program Files\\App", and
        // "file:/opt/app" becomes "/opt/app".
        b4pdir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
        // The default is "true". It becomes "false" only when the path had a file prefix and the
        // platform is not Windows CE.
        cPPC = "true";
        if (b4pdir.StartsWith(@"file:\") || b4pdir.StartsWith("file:/"))
        {
          // b4pdir[5] is the character just after "file:". A '/' means the Mono form, where only 5
          // characters are cut so the leading "/" stays; otherwise 6 are cut.
          b4pdir = b4pdir.Remove(0, b4pdir[5] == '/' ? 5 : 6);
          if (Environment.OSVersion.Platform != PlatformID.WinCE)
            cPPC = "false";
        }

        // The order matters: _app_start writes into controls built by initialize and into the
        // arrays that _globals allocates.
        initialize();
        _globals();

        _app_start();

        // The message loop starts only if something set shownForm during start-up. If it is still
        // null, the constructor returns and Main ends.
        if (shownForm != null)
          Application.Run(shownForm);
      }
      catch (Exception e)
      {
        // Only errors that escape the subs' own handlers reach this point, and the program then
        // ends without a message loop.
        MessageBox.Show("Error loading program.\n" + e.Message, "Basic4ppc", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
      }
    }
    /// <summary>
    /// Sets the program-wide constants and defaults. It must run before _app_start, which fills
    /// var_tim and var_site.
    /// </summary>
    private String _globals()
    {
      try
      {
        var_ver = "1.09" + "";
        var_au = "149597870.691" + "";
        var_rad = (57.29577951308238).ToString(cul) + "";
        var_pi = "3.14159265358979" + "";
        var_pi2 = (6.28318530717958).ToString(cul) + "";
        // Extra hours added to var_zt wherever the zone is removed from local time. It stays 0 in
        // the shown code.
        var_dst = "0" + "";
        // The program starts on mission time, label "MSNT", in the digital view with the time list
        // in the info panel.
        var_seltime = "1" + "";
        var_addtime = "true" + "";
        var_analog = "false" + "";
        var_subsun = "false" + "";
        var_backlight = "false" + "";
        // These are only allocated here. _app_start fills every cell of var_tim and every cell of
        // var_site.
        var_tim = new String[5];
        var_site = new String[3, 7];
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_globals");
        return "";
      }
    }

    /// <summary>
    /// Selects row 0 of var_site and reloads the mission state through _setmission.
    /// </summary>
    private System.String _mnuspirit_click()
    {
      try
      {
        {
          var_mission = "0" + "";
          _setmission();
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnuspirit_click");
        return "";
      }
    }

    /// <summary>
    /// Takes equatorial coordinates in radians. From them it sets var_pde, a latitude in radians,
    /// and var_cm, a longitude in degrees from 0 to 360, which _compute and the displays read
    /// later.
    /// </summary>
    private System.String _physephem(System.String var_r, System.String var_d)
    {
      System.String var_raz = "";
      System.String var_bp = "";
      System.String var_centuries = "";
      System.String var_de = "";
      System.String var_ra = "";
      System.String var_ra0 = "";
      System.String var_t = "";
      System.String var_xcm = "";
      System.String var_ycm = "";

      try
      {
        {
          // Here var_t is days since JD 2451545, a local that hides the field of the same name, and
          // var_centuries is Julian centuries (days / 36525).
          var_t = ((var_jd == "" ? 0 : double.Parse(var_jd, cul)) - 2451545).ToString(cul) + "";
          var_centuries = (((var_t == "" ? 0 : double.Parse(var_t, cul)) / 36525)).ToString(cul) + "";
          // Each angle is built in degrees, wrapped by _ang into 0 to 360, and divided by var_rad
          // to give radians.
          var_ra = ((double.Parse(_ang(((176.655 + 350.891983 * (var_t == "" ? 0 : double.Parse(var_t, cul))) + 0.62 * (var_centuries == "" ? 0 : double.Parse(var_centuries, cul))).ToString(cul)), cul) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_ra0 = ((double.Parse(_ang(((317.681 - 0.108 * (var_centuries == "" ? 0 : double.Parse(var_centuries, cul))) + 0.786 * (var_centuries == "" ? 0 : double.Parse(var_centuries, cul))).ToString(cul)), cul) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_de = ((double.Parse(_ang(((52.886 - 0.061 * (var_centuries == "" ? 0 : double.Parse(var_centuries, cul))) + 0.413 * (var_centuries == "" ? 0 : double.Parse(var_centuries, cul))).ToString(cul)), cul) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          // var_bp is a sine value; Math.Asin on the next line turns it back into an angle in
          // radians.
          var_bp = (-Math.Sin((var_de == "" ? 0 : double.Parse(var_de, cul))) * Math.Sin((var_d == "" ? 0 : double.Parse(var_d, cul))) - Math.Cos((var_de == "" ? 0 : double.Parse(var_de, cul))) * Math.Cos((var_d == "" ? 0 : double.Parse(var_d, cul))) * Math.Cos(((var_ra0 == "" ? 0 : double.Parse(var_ra0, cul)) - (var_r == "" ? 0 : double.Parse(var_r, cul))))).ToString(cul) + "";
          // var_ls comes from the previous _compute. On the very first call it is still "", so it
          // reads as 0 and the sine term drops out.
          var_pde = ((Math.Asin((var_bp == "" ? 0 : double.Parse(var_bp, cul))) + 0.25 / (var_rad == "" ? 0 : double.Parse(var_rad, cul)) * Math.Sin((var_ls == "" ? 0 : double.Parse(var_ls, cul))))).ToString(cul) + "";
          var_ycm = (-Math.Cos((var_de == "" ? 0 : double.Parse(var_de, cul))) * Math.Sin((var_d == "" ? 0 : double.Parse(var_d, cul))) + Math.Sin((var_de == "" ? 0 : double.Parse(var_de, cul))) * Math.Cos((var_d == "" ? 0 : double.Parse(var_d, cul))) * Math.Cos(((var_ra0 == "" ? 0 : double.Parse(var_ra0, cul)) - (var_r == "" ? 0 : double.Parse(var_r, cul))))).ToString(cul) + "";
          var_xcm = ((Math.Cos((var_d == "" ? 0 : double.Parse(var_d, cul))) * Math.Sin(((var_ra0 == "" ? 0 : double.Parse(var_ra0, cul)) - (var_r == "" ? 0 : double.Parse(var_r, cul)))))).ToString(cul) + "";
          // The arguments go in the order numerator then denominator, so the result is an angle
          // from 0 to 2π.
          var_raz = _atnq(var_ycm, var_xcm) + "";
          // _pai wraps the difference into 0 to 2π and var_rad turns it into degrees. For example,
          // -0.1 rad becomes 6.1832 rad and then 354.27°.
          var_cm = ((double.Parse(_pai(((var_ra == "" ? 0 : double.Parse(var_ra, cul)) - (var_raz == "" ? 0 : double.Parse(var_raz, cul))).ToString(cul)), cul) * (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_physephem");
        return "";
      }
    }

    /// <summary>
    /// Builds the About text, draws _imagelist1 entry 7 onto the About form at 20,20 and shows it.
    /// _hard must already exist, because its .NET version goes into the text.
    /// </summary>
    private System.String _mnuabout_click()
    {
      System.String var_msg = "";

      try
      {
        {
          // cPPC picks the first line of the text, so the device and the desktop show different
          // titles.
          if ((cPPC == "true"))
          {
            var_msg = "Mission Clock for the Pocket PC" + "\r\n";
          }
          else
          {
            var_msg = "Mission Clock for Windows" + "\r\n";
          }
          var_msg = (var_msg) + ("Ver " + var_ver + " (provided as-is)") + "\r\n";
          var_msg = (var_msg) + ("Alex Sample") + "\r\n";
          var_msg = (var_msg) + ("www.mission-clock.example/") + "\r\n";
          var_msg = (var_msg) + ("author@mission-clock.example") + "\r\n";
          var_msg = (var_msg) + ("\r\n");
          var_msg = (var_msg) + ("Basic4PPC Ver 6.30 .NET Ver " + _hard.NetVersion + "") + "\r\n";
          var_msg = (var_msg) + ("\r\n");
          var_msg = (var_msg) + ("Special thanks to") + "\r\n";
          var_msg = (var_msg) + ("Jordan Example, NASA GISS,") + "\r\n";
          var_msg = (var_msg) + ("for his invaluable Mars24 Sunclock") + "\r\n";
          _frmabout.drawImage(_frmabout.graphics, Other.GetBitmapFromString(_imagelist1[7]), 20, 20);
          _lababout.Text = var_msg + "";
          _frmabout.show();
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnuabout_click");
        return "";
      }

    }

    /// <summary>
    /// Sets var_t and var_ep and returns a correction in days. _app_start calls it once, before the
    /// timers start.
    /// </summary>
    private System.String _terrestialtime()
    {
      System.String var_dm = "";

      try
      {
        {
          // Here var_t is in centuries. _compute later overwrites the same field with days, so
          // only the next two lines read it as centuries.
          var_t = ((((var_jd == "" ? 0 : double.Parse(var_jd, cul)) - 2451545) / 36525)).ToString(cul) + "";
          var_dm = ((64.184 + 59 * (var_t == "" ? 0 : double.Parse(var_t, cul)) - 51.2 * ((var_t == "" ? 0 : double.Parse(var_t, cul)) * new DDouble(2d)) - 67.1 * ((var_t == "" ? 0 : double.Parse(var_t, cul)) * new DDouble(3d)) - 16.4 * ((var_t == "" ? 0 : double.Parse(var_t, cul)) * new DDouble(4d)))).ToString(cul) + "";
          // A polynomial in degrees turned into radians. _ecliptic2equator uses it as its rotation
          // angle, so this must run before the first _subearthdata.
          var_ep = (((23.4392911 - 0.0130041 * (var_t == "" ? 0 : double.Parse(var_t, cul)) - 0.000000163888 * (var_t == "" ? 0 : double.Parse(var_t, cul)) * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 0.000000503611 * (var_t == "" ? 0 : double.Parse(var_t, cul)) * (var_t == "" ? 0 : double.Parse(var_t, cul)) * (var_t == "" ? 0 : double.Parse(var_t, cul))) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          // var_dm is in seconds and dividing by 86400 gives days; for example, 86.4 s becomes
          // 0.001 day.
          return (((var_dm == "" ? 0 : double.Parse(var_dm, cul)) / 86400)).ToString(cul) + "";
        }
      }
      catch (Exception ex)
      {
        ShowError(ex, "_terrestialtime");
        return "";
      }

    }

    /// <summary>
    /// Start-up sequence: device and library objects first, then the label and site tables, the
    /// time zone and Julian date, then mission 2 and both timers, and finally the main form is
    /// shown.
    /// </summary>
    private System.String _app_start()
    {
      try
      {
        {
          _frmmain.Text = "Mission Clock " + var_ver + "";
          _frmabout.Text = "Mission Clock " + var_ver + "";
          // Each library object goes through the same steps. Its old name is removed from
          // htControls so Add cannot throw, and it is added to htShemotAzamim, keyed by the
          // object, only if it is not already there.
          htControls.Remove("_hard");
          _hard = new Hardware();
          htControls.Add("_hard", _hard);
          if (!(CEnhancedObject.htShemotAzamim.Contains(_hard))) CEnhancedObject.htShemotAzamim.Add(_hard, "_hard");
          _hard.GCCollect();

          htControls.Remove("_hk");
          _hk = new HardKeys((Form)CEnhancedObject.GetControlStringOrRef("frmMain"), bool.Parse("true".ToLower(cul)), bool.Parse("false".ToLower(cul)), bool.Parse("true".ToLower(cul)));
          htControls.Add("_hk", _hk);
          if (!(CEnhancedObject.htShemotAzamim.Contains(_hk))) CEnhancedObject.htShemotAzamim.Add(_hk, "_hk");
          // HardKeyPressed, the Resize of _flb1 and the Click of _ni all go to the same
          // CEnhancedObject handler.
          _hk.HardKeyPressed += new EventHandler(CEnhancedObject.MetapelEruim);

          htControls.Remove("_flb1");
          _flb1 = new FormLib.FormLib((Form)CEnhancedObject.GetControlStringOrRef("frmMain"), this);
          htControls.Add("_flb1", _flb1);
          if (!(CEnhancedObject.htShemotAzamim.Contains(_flb1))) CEnhancedObject.htShemotAzamim.Add(_flb1, "_flb1");
          _flb1.Resize += new EventHandler(CEnhancedObject.MetapelEruim);

          htControls.Remove("_flb");
          _flb = new FormLib.FormLib((Form)CEnhancedObject.GetControlStringOrRef("frmFull"), this);
          htControls.Add("_flb", _flb);
          if (!(CEnhancedObject.htShemotAzamim.Contains(_flb))) CEnhancedObject.htShemotAzamim.Add(_flb, "_flb");
          // Full-screen mode is switched on for the chart form only when cPPC is "true".
          _flb.FullScreen(bool.Parse(cPPC.ToLower(cul)));

          htControls.Remove("_obj");
          _obj = new Door.Object(bool.Parse("false".ToLower(cul)));
          htControls.Add("_obj", _obj);
          if (!(CEnhancedObject.htShemotAzamim.Contains(_obj))) CEnhancedObject.htShemotAzamim.Add(_obj, "_obj");
          htControls.Remove("_args");
          // A one-slot argument array. _getweatherimage puts the response stream in slot 0 so it
          // can be passed to the Bitmap constructor.
          _args = new Door.ObjectArray(1);
          htControls.Add("_args", _args);
          if (!(CEnhancedObject.htShemotAzamim.Contains(_args))) CEnhancedObject.htShemotAzamim.Add(_args, "_args");
          htControls.Remove("_img");
          _img = new ImageLibEx.ImageLibEx();
          htControls.Add("_img", _img);
          if (!(CEnhancedObject.htShemotAzamim.Contains(_img))) CEnhancedObject.htShemotAzamim.Add(_img, "_img");
          // The tray icon exists only on the device. _frmmain_close removes it under the same
          // test.
          if ((cPPC.ToLower(cul) == "true"))
          {
            htControls.Remove("_ni");
            _ni = new NotifyIconNS.NotifyIcon();
            htControls.Add("_ni", _ni);
            if (!(CEnhancedObject.htShemotAzamim.Contains(_ni))) CEnhancedObject.htShemotAzamim.Add(_ni, "_ni");
            _ni.Click += new EventHandler(CEnhancedObject.MetapelEruim);
            _ni.Add();
          }
          ((System.String[])var_tim)[0] = " MTC" + "";
          ((System.String[])var_tim)[1] = "MSNT" + "";
          ((System.String[])var_tim)[2] = "LMZT" + "";
          ((System.String[])var_tim)[3] = "LMST" + "";
          ((System.String[])var_tim)[4] = "LTST" + "";
          ((System.String[,])var_site)[0, 0] = "184.5215" + "";
          ((System.String[,])var_site)[0, 1] = ((-14.7542)).ToString(cul) + "";
          ((System.String[,])var_site)[0, 2] = "46215" + "";
          ((System.String[,])var_site)[0, 3] = "12" + "";
          ((System.String[,])var_site)[0, 4] = "42" + "";
          ((System.String[,])var_site)[1, 0] = "5.5258" + "";
          ((System.String[,])var_site)[1, 1] = ((-1.9483)).ToString(cul) + "";
          ((System.String[,])var_site)[1, 2] = "46235" + "";
          ((System.String[,])var_site)[1, 3] = "0" + "";
          ((System.String[,])var_site)[1, 4] = "39" + "";
          ((System.String[,])var_site)[2, 0] = "125.75155" + "";
          ((System.String[,])var_site)[2, 1] = "68.21878" + "";
          ((System.String[,])var_site)[2, 2] = "47776" + "";
          ((System.String[,])var_site)[2, 3] = ((-8d)).ToString(cul) + "";
          ((System.String[,])var_site)[2, 4] = "3.62" + "";
          // The zone comes back in decimal hours. This field must be set before var_jd below and
          // before the display subs subtract it from local time.
          var_zt = _gettimezone() + "";
          // For example, a zone of "+02.00" makes the menu text "Device ZT: +02.00H".
          _mnuzt.Text = "Device ZT: " + var_zt + "H";
          // Lower case followed by m to M turns "dd/mm/yyyy" into "dd/MM/yyyy", so the landing
          // dates below are read day first.
          dateFormat = ("dd/mm/yyyy").ToLower(cul).Replace("m", "M");
          ((System.String[,])var_site)[0, 5] = ((Other.DateTimeParse("04/01/2004", dateFormat)) + (Other.DateTimeParse("04:35:00", timeFormat) % TimeSpan.TicksPerDay + TimeSpan.TicksPerDay)).ToString(cul) + "";
          ((System.String[,])var_site)[1, 5] = ((Other.DateTimeParse("25/01/2004", dateFormat)) + (Other.DateTimeParse("05:05:00", timeFormat) % TimeSpan.TicksPerDay + TimeSpan.TicksPerDay)).ToString(cul) + "";
          ((System.String[,])var_site)[2, 5] = ((Other.DateTimeParse("25/05/2008", dateFormat)) + (Other.DateTimeParse("23:53:36", timeFormat) % TimeSpan.TicksPerDay + TimeSpan.TicksPerDay)).ToString(cul) + "";
          ((System.String[,])var_site)[0, 6] = "SPIRIT" + "";
          ((System.String[,])var_site)[1, 6] = "OPPORTUNITY" + "";
          ((System.String[,])var_site)[2, 6] = "PHOENIX" + "";
          // Ticks are 100 ns units counted from 0001-01-01, so Ticks / TicksPerDay gives days.
          // Adding 1721425.5 gives the Julian date of that epoch, and subtracting the zone hours /
          // 24 moves local time to UT. For example, zone +2 takes 0.0833 day off.
          var_jd = ((System.DateTime.Now.Ticks / (double)TimeSpan.TicksPerDay + 1721425.5 - ((var_zt == "" ? 0 : double.Parse(var_zt, cul)) + (var_dst == "" ? 0 : double.Parse(var_dst, cul))) / 24)).ToString(cul) + "";
          // This is the only place var_tt is set, so the same correction is used for the whole
          // run.
          var_tt = _terrestialtime() + "";
          // _setmission runs both tick subs once. They are run again after the timers are enabled
          // so both views are filled before the form is shown.
          var_mission = "2" + "";
          _setmission();
          _timer1.Enabled = bool.Parse("true".ToLower(cul));
          _timer1_tick();
          _timer2.Enabled = bool.Parse("true".ToLower(cul));
          _timer2_tick();
          _frmmain.show();

          _imgweather.Top = 35;
          _imgweather.Left = 25;

          // Creates the cache folder for _getweatherimage. CreateDirectory does nothing when the
          // folder already exists.
          System.IO.Directory.CreateDirectory(System.IO.Path.Combine(b4pdir, b4pdir + @"\weather"));
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_app_start");
        return "";
      }

    }

    /// <summary>
    /// Takes longitude and latitude in radians and writes the fields var_raz (0 to 2π) and var_dez
    /// (-π/2 to π/2) without returning them. _subearthdata reads both right after the call.
    /// </summary>
    private System.String _ecliptic2equator(System.String var_elg, System.String var_ebg)
    {
      System.String var_xcm = "";
      System.String var_ycm = "";
      System.String var_zcm = "";

      try
      {
        {
          // Builds the unit vector for the input angles and turns it about the x axis by var_ep. x
          // is not changed by that turn.
          var_xcm = (Math.Cos((var_ebg == "" ? 0 : double.Parse(var_ebg, cul))) * Math.Cos((var_elg == "" ? 0 : double.Parse(var_elg, cul)))).ToString(cul) + "";
          var_ycm = (Math.Cos((var_ebg == "" ? 0 : double.Parse(var_ebg, cul))) * Math.Sin((var_elg == "" ? 0 : double.Parse(var_elg, cul))) * Math.Cos((var_ep == "" ? 0 : double.Parse(var_ep, cul))) - Math.Sin((var_ebg == "" ? 0 : double.Parse(var_ebg, cul))) * Math.Sin((var_ep == "" ? 0 : double.Parse(var_ep, cul)))).ToString(cul) + "";
          var_zcm = (Math.Cos((var_ebg == "" ? 0 : double.Parse(var_ebg, cul))) * Math.Sin((var_elg == "" ? 0 : double.Parse(var_elg, cul))) * Math.Sin((var_ep == "" ? 0 : double.Parse(var_ep, cul))) + Math.Sin((var_ebg == "" ? 0 : double.Parse(var_ebg, cul))) * Math.Cos((var_ep == "" ? 0 : double.Parse(var_ep, cul)))).ToString(cul) + "";
          var_raz = _atnq(var_ycm, var_xcm) + "";
          // Elevation from the vector. For example, elg = 0 and ebg = 0 give x = 1, y = 0, z = 0,
          // so var_raz = 0 and var_dez = 0.
          var_dez = Math.Atan((var_zcm == "" ? 0 : double.Parse(var_zcm, cul)) / Math.Sqrt((var_xcm == "" ? 0 : double.Parse(var_xcm, cul)) * (var_xcm == "" ? 0 : double.Parse(var_xcm, cul)) + (var_ycm == "" ? 0 : double.Parse(var_ycm, cul)) * (var_ycm == "" ? 0 : double.Parse(var_ycm, cul)))).ToString(cul) + "";
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_ecliptic2equator");
        return "";
      }

    }

    /// <summary>
    /// Like the other time menus, this only selects LMZT, and the display follows on the next
    /// _timer1 tick.
    /// </summary>
    private System.String _mnulmzt_click()
    {
      try
      {
        {
          var_seltime = "2" + "";
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnulmzt_click");
        return "";
      }

    }

    /// <summary>
    /// Heliocentric place of Mars. It sets var_l_p (ecliptic longitude, radians, 0..2π), var_b_p
    /// (latitude, radians) and var_r_p (distance, with the same scaling as var_r_sun). The local
    /// var_ma hides the field of the same name.
    /// </summary>
    private System.String _marslongitude()
    {
      System.String var_es = "";
      System.String var_ma = "";
      System.String var_tp = "";

      try
      {
        {
          // Years counted from JD 2442412.5, with var_tt in days added first. Every term below
          // uses this one variable.
          var_tp = (((((var_jd == "" ? 0 : double.Parse(var_jd, cul)) - 2442412.5 + (var_tt == "" ? 0 : double.Parse(var_tt, cul))) / 365.25)).ToString(cul)) + "";
          // var_es is a sum of sine terms in degrees, and each term's angle is turned into radians
          // by dividing by var_rad.
          var_es = ((10.6886 - 0.0001 * (var_tp == "" ? 0 : double.Parse(var_tp, cul))) * Math.Sin((191.399 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 273.768) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.6225 * Math.Sin((382.797 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 187.54) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0503 * Math.Sin((574.196 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 101.31) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0146 * Math.Sin((0.198 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 62.31) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0071 * Math.Sin((161.05 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 71.8) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0061 * Math.Sin((130.71 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 230.2) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0046 * Math.Sin((765.59 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 15.1) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0045 * Math.Sin((322.11 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 147.5) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0039 * Math.Sin((-22.81 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 279.3) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0024 * Math.Sin((168.59 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 207.7) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.002 * Math.Sin((145.78 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 140.1) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0018 * Math.Sin((10.98 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 224.7) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0014 * Math.Sin((-45.62 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 221.8) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.001 * Math.Sin((-30.34 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 91.4) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0009 * Math.Sin((100.4 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 268) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0009 * Math.Sin((352.5 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 343) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0007 * Math.Sin((123 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 71) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0007 * Math.Sin((291.8 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 203) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0006 * Math.Sin((513.5 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 62) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0005 * Math.Sin((957 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 289) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0005 * Math.Sin((167 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 13) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0004 * Math.Sin((-60.7 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 318) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0004 * Math.Sin((179.2 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 318) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0004 * Math.Sin((8.9 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 85) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0004 * Math.Sin((483.2 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 57) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0004 * Math.Sin((-214.2 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 7) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_es = ((var_es == "" ? 0 : double.Parse(var_es, cul)) + 0.0003 * Math.Sin((100.2 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 1) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          // This var_ma is the local, a mean angle in degrees that grows linearly with var_tp.
          // Three small sine corrections follow, and then _ang wraps it.
          var_ma = ((249.3542 + 191.41696 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)))).ToString(cul) + "";
          var_ma = ((var_ma == "" ? 0 : double.Parse(var_ma, cul)) - 0.0149 * Math.Sin((382.819 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 2 * (var_es == "" ? 0 : double.Parse(var_es, cul)) + 40.01) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_ma = ((var_ma == "" ? 0 : double.Parse(var_ma, cul)) - 0.0048 * Math.Sin((-19.34 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 248.6) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_ma = ((var_ma == "" ? 0 : double.Parse(var_ma, cul)) - 0.0004 * Math.Sin((720 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 198) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_ma = (_ang(var_ma)) + "";
          // The longitude is var_es plus var_ma, wrapped into 0 to 360 degrees and then turned
          // into radians.
          var_l_p = (((var_es == "" ? 0 : double.Parse(var_es, cul)) + (var_ma == "" ? 0 : double.Parse(var_ma, cul)))).ToString(cul) + "";
          var_l_p = ((double.Parse(_ang((var_l_p)), cul) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          if (((var_l_p == "" ? 0 : double.Parse(var_l_p, cul)) < 0))
          {
            var_l_p = ((var_l_p == "" ? 0 : double.Parse(var_l_p, cul)) + (var_pi2 == "" ? 0 : double.Parse(var_pi2, cul))).ToString(cul) + "";
          }
          // The sine of the latitude is built first, and Math.Asin on the next line turns it into
          // radians.
          var_b_p = ((0.03227 * Math.Sin((191.409 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + (var_es == "" ? 0 : double.Parse(var_es, cul)) + 200) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))))).ToString(cul) + "";
          var_b_p = (Math.Asin((var_b_p == "" ? 0 : double.Parse(var_b_p, cul)))).ToString(cul) + "";
          // The distance is built from a constant and a series of cosine terms.
          var_r_p = ((-(3.9E-7 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 0.040421) * Math.Cos((191.399 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 273.768) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))))).ToString(cul) + "";
          var_r_p = ((var_r_p == "" ? 0 : double.Parse(var_r_p, cul)) + 0.183844 - 0.002825 * Math.Cos((382.797 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 187.54) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_r_p = ((var_r_p == "" ? 0 : double.Parse(var_r_p, cul)) - 0.000249 * Math.Cos((574.196 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 101.31) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_r_p = ((var_r_p == "" ? 0 : double.Parse(var_r_p, cul)) - 0.000024 * Math.Cos((765.59 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 15.1) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_r_p = ((var_r_p == "" ? 0 : double.Parse(var_r_p, cul)) - 0.000023 * Math.Cos((161.05 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 251.7) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_r_p = ((var_r_p == "" ? 0 : double.Parse(var_r_p, cul)) - 0.000022 * Math.Cos((322.11 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 327.6) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_r_p = ((var_r_p == "" ? 0 : double.Parse(var_r_p, cul)) - 0.000017 * Math.Cos((130.71 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 50.2) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_r_p = ((var_r_p == "" ? 0 : double.Parse(var_r_p, cul)) - 0.000007 * Math.Cos((168.6 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 27) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_r_p = ((var_r_p == "" ? 0 : double.Parse(var_r_p, cul)) - 0.000006 * Math.Cos((145.8 * (var_tp == "" ? 0 : double.Parse(var_tp, cul)) + 320) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_r_p = ((10 * new DDouble(var_r_p == "" ? 0 : double.Parse(var_r_p, cul)))).ToString(cul) + "";
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_marslongitude");
        return "";
      }

    }

    /// <summary>
    /// Flips the info panel between the time list and the Sun and Earth list, and redraws it at
    /// once, without waiting for the next tick.
    /// </summary>
    private System.String _lab_click()
    {
      try
      {
        {
          var_addtime = (!(var_addtime.ToLower(cul) == "true")).ToString(cul).ToLower(cul) + "";
          _digitaldisplay();
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_lab_click");
        return "";
      }

    }

    /// <summary>
    /// Returns the text between the first var_t1 in var_x and the next var_t2 after it, or "" when
    /// either marker is missing. For example, x = "a/x-123.jpg", t1 = "x-", t2 = ".jpg" returns
    /// "123".
    /// </summary>
    private System.String _getsection(System.String var_x, System.String var_t1, System.String var_t2)
    {
      System.String var_p = "";
      System.String var_p2 = "";
      System.String var_n = "";

      try
      {
        {
          var_p = ((var_t1.Length)).ToString(cul) + "";
          var_n = ((var_x.IndexOf(var_t1, 0))).ToString(cul) + "";
          if (((var_n == "" ? 0 : double.Parse(var_n, cul)) > -1))
          {
            // The search for var_t2 starts just after var_t1, so a var_t2 that appears earlier in
            // the text is ignored.
            var_p2 = (var_x.IndexOf(var_t2, (int)((var_n == "" ? 0 : double.Parse(var_n, cul)) + (var_p == "" ? 0 : double.Parse(var_p, cul)))).ToString(cul)) + "";
            // IndexOf returns -1 when var_t2 is not found, so the test fails and the sub returns
            // "".
            if (((var_p2 == "" ? 0 : double.Parse(var_p2, cul)) > 0))
            {
              // The start is n + p and the length is p2 - n - p. In the example, n = 2, p = 2, p2
              // = 7, so the start is 4 and the length is 3.
              return Other.SubString(var_x, (int)((var_n == "" ? 0 : double.Parse(var_n, cul)) + (var_p == "" ? 0 : double.Parse(var_p, cul))), (int)((var_p2 == "" ? 0 : double.Parse(var_p2, cul)) - (var_n == "" ? 0 : double.Parse(var_n, cul)) - (var_p == "" ? 0 : double.Parse(var_p, cul))));
            }
          }
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_getsection");
        return "";
      }

    }

    /// <summary>
    /// Wraps hours into 0 to 24, rounding down even for negative input. For example, 26.5 gives 2.5
    /// and -1 gives 23.
    /// </summary>
    private System.String _hrs(System.String var_x)
    {
      try
      {
        return (((var_x == "" ? 0 : double.Parse(var_x, cul)) - Math.Floor((double.Parse(((var_x == "" ? 0 : double.Parse(var_x, cul)) / 24).ToString(cul), cul))) * 24)).ToString(cul) + "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_hrs");
        return "";
      }

    }

    /// <summary>
    /// A tap hides the weather picture. The next weather request shows it again.
    /// </summary>
    private System.String _imgweather_click()
    {
      try
      {
        {
          _imgweather.Visible = bool.Parse("false".ToLower(cul));
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_imgweather_click");
        return "";
      }

    }

    /// <summary>
    /// Draws the polar map and marks the site of row 2 on it. The radius is (90 - latitude) × 92 /
    /// 30 pixels from a centre at 110,116, so a latitude of 60 gives 92 px.
    /// </summary>
    private System.String _mnuchart_click()
    {
      System.String var_y = "";
      System.String var_x = "";
      System.String var_h = "";
      System.String var_psd = "";

      try
      {
        {
          var_psd = (90).ToString(cul) + "";
          var_h = ((var_psd == "" ? 0 : double.Parse(var_psd, cul)) - (((System.String[,])var_site)[2, 1] == "" ? 0 : double.Parse(((System.String[,])var_site)[2, 1], cul))).ToString(cul) + "";
          var_h = (((var_h == "" ? 0 : double.Parse(var_h, cul)) * 92 / 30)).ToString(cul) + "";
          // The longitude sets the direction: x moves left by sin(lon) × h and y moves down by
          // cos(lon) × h.
          var_x = ((110 - Math.Sin(((((System.String[,])var_site)[2, 0] == "" ? 0 : double.Parse(((System.String[,])var_site)[2, 0], cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))) * (var_h == "" ? 0 : double.Parse(var_h, cul)))).ToString(cul) + "";
          var_y = ((116 + Math.Cos(((((System.String[,])var_site)[2, 0] == "" ? 0 : double.Parse(((System.String[,])var_site)[2, 0], cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))) * (var_h == "" ? 0 : double.Parse(var_h, cul)))).ToString(cul) + "";
          _frmfull.drawImage(_frmfull.graphics, Other.GetBitmapFromString("arctic240.jpg"), 0, 0, 320, 240);
          // A white ring of radius 7 with a filled red dot of radius 2 marks the site. A tap on
          // the chart form closes it.
          _frmfull.circle(_frmfull.graphics, (int)(var_x == "" ? 0 : double.Parse(var_x, cul)), (int)(var_y == "" ? 0 : double.Parse(var_y, cul)), 7, Color.FromArgb(-1), false);
          _frmfull.circle(_frmfull.graphics, (int)(var_x == "" ? 0 : double.Parse(var_x, cul)), (int)(var_y == "" ? 0 : double.Parse(var_y, cul)), 2, Color.FromArgb(-65536), true);
          _frmfull.show();
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnuchart_click");
        return "";
      }

    }

    /// <summary>
    /// Repaints the main form after FormLib reports a resize.
    /// </summary>
    private System.String _flb1_resize()
    {
      try
      {
        {
          _frmmain.Refresh();
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_flb1_resize");
        return "";
      }

    }

    private System.String _mnuweather_click()
    {
      try
      {
        {
          _getweatherimage();
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnuweather_click");
        return "";
      }

    }

    /// <summary>
    /// Steps var_mission 0 → 1 → 2 → 0. An empty var_mission counts as 0 and becomes 1.
    /// </summary>
    private System.String _image1_click()
    {
      try
      {
        {
          var_mission = (((var_mission == "" ? 0 : double.Parse(var_mission, cul)) + 1) % 3).ToString(cul) + "";
          _setmission();
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_image1_click");
        return "";
      }

    }
    /// <summary>
    /// 0 in normal running. _getweatherimage stores the step that failed here before it calls
    /// itself again, and clears it on re-entry.
    /// </summary>
    private System.Int32 err_getweatherimage = 0;

    /// <summary>
    /// Handles hard keys. Left cycles the time system and redraws, Right shows the Today screen, Up
    /// cycles the mission, Down switches the info panel and Enter switches the analog view.
    /// </summary>
    private System.String _hk_hardkeypressed()
    {
      System.String var_kp = "";

      try
      {
        {
          bool bExit = false;
          var_kp = (_hk.KeyPressed.ToString(cul)) + "";
          // The loop runs at most twice. A non-empty key that matches nothing ends it with no
          // action, and an empty key is replaced by "0" and tried once more.
          while (true)
          {
            if ((var_kp == _hk.KeyLeft.ToString(cul)))
            {
              // Cycles var_seltime from 0 to 4 and back to 0, and puts the matching var_tim label
              // on the time button.
              var_seltime = (((var_seltime == "" ? 0 : double.Parse(var_seltime, cul)) + 1) % 5).ToString(cul) + "";
              _imgbutttime.Text = (((System.String[])var_tim)[(int)(var_seltime == "" ? 0 : double.Parse(var_seltime, cul))]) + "";
              if ((var_analog.ToLower(cul) == "true"))
              {
                _analogdisplay();
              }
              else
              {
                _digitaldisplay();
              }
              bExit = true;
            }
            else
            {
              if ((var_kp == _hk.KeyRight.ToString(cul)))
              {
                _hard.ShowTodayScreen();
                bExit = true;
              }
              else
              {
                if ((var_kp == _hk.KeyUp.ToString(cul)))
                {
                  var_mission = (((var_mission == "" ? 0 : double.Parse(var_mission, cul)) + 1) % 3).ToString(cul) + "";
                  _setmission();
                  bExit = true;
                }
                else
                {
                  if ((var_kp == _hk.KeyDown.ToString(cul)))
                  {
                    _lab_click();
                    bExit = true;
                  }
                  else
                  {
                    if ((var_kp == _hk.KeyEnter.ToString(cul)))
                    {
                      _mnuanalog_click();
                      bExit = true;
                    }
                  }
                }
              }
            }
            if (bExit || (var_kp != "")) break;
            else
              var_kp = "0" + "";
          }
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_hk_hardkeypressed");
        return "";
      }

    }

    /// <summary>
    /// Switches every piece of site-dependent state to row var_mission of var_site and refreshes
    /// both timers' output at once.
    /// </summary>
    private System.String _setmission()
    {
      System.String var_sz = "";
      System.String var_x = "";
      System.String var_y = "";

      try
      {
        {
          bool bExit = false;
          var_sz = (var_mission) + "";
          while (true)
          {
            // Rows 0 and 1 switch off the chart and weather menus and row 2 switches them on. Any
            // other non-empty value leaves them unchanged, and the array lookups below then throw.
            if ((var_sz == "0") || (var_sz == "1"))
            {
              _mnuchart.Enabled = bool.Parse("false".ToLower(cul));
              _mnuweather.Enabled = bool.Parse("false".ToLower(cul));
              bExit = true;
            }
            else
            {
              if ((var_sz == "2"))
              {
                _mnuchart.Enabled = bool.Parse("true".ToLower(cul));
                _mnuweather.Enabled = bool.Parse("true".ToLower(cul));
                bExit = true;
              }
            }
            if (bExit || (var_sz != "")) break;
            else
              var_sz = "0" + "";
          }
          // The first three entries of _imagelist1 are the mission pictures, in the same order as
          // the var_site rows.
          _image1.MyBitmap = Other.GetBitmapFromString(_imagelist1[(int)(var_mission == "" ? 0 : double.Parse(var_mission, cul))]);
          var_x = (((System.String[,])var_site)[(int)(var_mission == "" ? 0 : double.Parse(var_mission, cul)), 0]) + "";
          var_lon = (var_x) + "";
          var_y = (((System.String[,])var_site)[(int)(var_mission == "" ? 0 : double.Parse(var_mission, cul)), 1]) + "";
          var_lat = (var_y) + "";
          var_sz = (((System.String[,])var_site)[(int)(var_mission == "" ? 0 : double.Parse(var_mission, cul)), 2]) + "";
          var_mission_start = (var_sz) + "";
          var_sz = (((System.String[,])var_site)[(int)(var_mission == "" ? 0 : double.Parse(var_mission, cul)), 3]) + "";
          var_mz = (var_sz) + "";
          var_sz = (((System.String[,])var_site)[(int)(var_mission == "" ? 0 : double.Parse(var_mission, cul)), 4]) + "";
          var_off = (var_sz) + "";
          var_sz = (((System.String[,])var_site)[(int)(var_mission == "" ? 0 : double.Parse(var_mission, cul)), 5]) + "";
          var_landed_on_mars = (var_sz) + "";
          var_sz = (((System.String[,])var_site)[(int)(var_mission == "" ? 0 : double.Parse(var_mission, cul)), 6]) + "";
          _labmis.Text = (var_sz) + "";
          // The format "n5" gives five decimals with group separators. The "W" and "N" suffixes
          // are added whatever the sign of the value.
          var_x = ("Long: ") + ((var_lon == "" ? 0 : double.Parse(var_lon, cul)).ToString("N5".ToLower(cul), cul)) + ("°".ToString(cul)) + ("W") + ("\r\n");
          var_x = (var_x) + ("Lat: ") + ((var_lat == "" ? 0 : double.Parse(var_lat, cul)).ToString("N5".ToLower(cul), cul)) + ("°".ToString(cul)) + ("N");
          _labrover.Text = (var_x) + "";
          // Both tick subs run here so the new site shows at once, without waiting up to 15
          // seconds.
          _timer1_tick();
          _timer2_tick();
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_setmission");
        return "";
      }

    }
    /// <summary>
    /// Removes the tray icon under the same cPPC test that created it, then asks the hardware
    /// helper to collect garbage.
    /// </summary>
    private System.String _frmmain_close()
    {
      try
      {
        {
          if ((cPPC.ToLower(cul) == "true"))
          {
            _ni.Remove();
          }
          _hard.GCCollect();
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_frmmain_close");
        return "";
      }

    }

    /// <summary>
    /// Sets var_l_sun (radians, 0 to 2π) and var_r_sun. The local var_t hides the field and counts
    /// years from JD 2451545 with var_tt added.
    /// </summary>
    private System.String _sunlongitude()
    {
      System.String var_t = "";

      try
      {
        {
          var_t = (((((var_jd == "" ? 0 : double.Parse(var_jd, cul)) - 2451545 + (var_tt == "" ? 0 : double.Parse(var_tt, cul))) / 365.25)).ToString(cul)) + "";
          // A linear term in degrees plus a series of sine terms. Each term's angle, in degrees,
          // is divided by var_rad before Math.Sin.
          var_l_sun = ((280.4603 + 360.00769 * (var_t == "" ? 0 : double.Parse(var_t, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + (1.9146 - 0.00005 * (var_t == "" ? 0 : double.Parse(var_t, cul))) * Math.Sin((359.991 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 357.538) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.02 * Math.Sin((719.981 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 355.05) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0048 * Math.Sin((19.341 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 234.95) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.002 * Math.Sin((329.64 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 247.1) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0018 * Math.Sin((4452.67 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 297.8) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0018 * Math.Sin((0.2 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 251.3) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0015 * Math.Sin((450.37 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 343.2) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0013 * Math.Sin((225.18 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 81.4) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0008 * Math.Sin((659.29 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 132.5) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0007 * Math.Sin((90.38 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 153.3) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0007 * Math.Sin((30.35 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 206.8) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0006 * Math.Sin((337.18 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 29.8) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0005 * Math.Sin((1.5 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 207.4) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0005 * Math.Sin((22.81 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 291.2) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0004 * Math.Sin((315.56 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 234.9) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0004 * Math.Sin((299.3 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 157.3) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0004 * Math.Sin((720.02 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 21.1) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0003 * Math.Sin((1079.97 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 352.5) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + 0.0003 * Math.Sin((44.43 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 329.7) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          // _ang wraps the sum into 0 to 360 and var_rad turns it into radians.
          var_l_sun = ((double.Parse(_ang((var_l_sun)), cul) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          if (((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) < 0))
          {
            var_l_sun = ((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)) + (var_pi2 == "" ? 0 : double.Parse(var_pi2, cul))).ToString(cul) + "";
          }
          var_r_sun = (((0.007256 - 0.0000002 * (var_t == "" ? 0 : double.Parse(var_t, cul))) * Math.Sin((359.991 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 267.54) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))))).ToString(cul) + "";
          var_r_sun = ((var_r_sun == "" ? 0 : double.Parse(var_r_sun, cul)) + 0.000091 * Math.Sin((719.98 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 265.1) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          // This angle does not depend on time: sin(90°) is 1, so this line always adds 0.00003.
          var_r_sun = ((var_r_sun == "" ? 0 : double.Parse(var_r_sun, cul)) + 0.00003 * Math.Sin((90) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_r_sun = ((var_r_sun == "" ? 0 : double.Parse(var_r_sun, cul)) + 0.000013 * Math.Sin((4452.67 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 27.8) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_r_sun = ((var_r_sun == "" ? 0 : double.Parse(var_r_sun, cul)) + 0.000007 * Math.Sin((450.4 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 254) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_r_sun = ((var_r_sun == "" ? 0 : double.Parse(var_r_sun, cul)) + 0.000007 * Math.Sin((329.6 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 156) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_r_sun = ((10 * new DDouble(var_r_sun == "" ? 0 : double.Parse(var_r_sun, cul)))).ToString(cul) + "";
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_sunlongitude");
        return "";
      }

    }

    /// <summary>
    /// A tap on the tray icon brings the main form back.
    /// </summary>
    private System.String _ni_click()
    {
      try
      {
        {
          _frmmain.show();
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_ni_click");
        return "";
      }

    }

    /// <summary>
    /// Runs every second after _subearthdata. It updates var_jd and from it the Mars date, the five
    /// times, the sol count and the Sun and Earth elevation and azimuth at the current site.
    /// </summary>
    private System.String _compute()
    {
      System.String var_tem = "";

      try
      {
        {
          // Recomputed from the clock on each tick in the same way as in _app_start, using the
          // var_zt that was read at start-up.
          var_jd = ((System.DateTime.Now.Ticks / (double)TimeSpan.TicksPerDay + 1721425.5 - ((var_zt == "" ? 0 : double.Parse(var_zt, cul)) + (var_dst == "" ? 0 : double.Parse(var_dst, cul))) / 24)).ToString(cul) + "";
          // The field var_t now holds days since JD 2451545, replacing the centuries that
          // _terrestialtime left in it.
          var_t = ((var_jd == "" ? 0 : double.Parse(var_jd, cul)) - 2451545).ToString(cul) + "";
          // This is the field var_ma, in radians. It is linear in days, wrapped by _ang and then
          // converted.
          var_ma = ((double.Parse(_ang((19.387 + 0.52402075 * (var_t == "" ? 0 : double.Parse(var_t, cul))).ToString(cul)), cul) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          // var_fms stays in degrees, 0 to 360, until it is added to var_v_m below.
          var_fms = _ang((270.3863 + 0.5240384 * (var_t == "" ? 0 : double.Parse(var_t, cul))).ToString(cul)) + "";
          // var_tem is a daily rate in radians. Each var_pbs term uses the angle var_tem × var_t /
          // period + phase, with the phase in radians.
          var_tem = ((0.985626 / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_pbs = ((0.0071 * Math.Cos((var_tem == "" ? 0 : double.Parse(var_tem, cul)) * (var_t == "" ? 0 : double.Parse(var_t, cul)) / 2.2353 + 49.409 / (var_rad == "" ? 0 : double.Parse(var_rad, cul))))).ToString(cul) + "";
          var_pbs = ((var_pbs == "" ? 0 : double.Parse(var_pbs, cul)) + 0.0057 * Math.Cos((var_tem == "" ? 0 : double.Parse(var_tem, cul)) * (var_t == "" ? 0 : double.Parse(var_t, cul)) / 2.7543 + 168.173 / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_pbs = ((var_pbs == "" ? 0 : double.Parse(var_pbs, cul)) + 0.0039 * Math.Cos((var_tem == "" ? 0 : double.Parse(var_tem, cul)) * (var_t == "" ? 0 : double.Parse(var_t, cul)) / 1.1177 + 191.837 / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_pbs = ((var_pbs == "" ? 0 : double.Parse(var_pbs, cul)) + 0.0037 * Math.Cos((var_tem == "" ? 0 : double.Parse(var_tem, cul)) * (var_t == "" ? 0 : double.Parse(var_t, cul)) / 15.7866 + 21.736 / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_pbs = ((var_pbs == "" ? 0 : double.Parse(var_pbs, cul)) + 0.0021 * Math.Cos((var_tem == "" ? 0 : double.Parse(var_tem, cul)) * (var_t == "" ? 0 : double.Parse(var_t, cul)) / 2.1354 + 15.704 / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_pbs = ((var_pbs == "" ? 0 : double.Parse(var_pbs, cul)) + 0.002 * Math.Cos((var_tem == "" ? 0 : double.Parse(var_tem, cul)) * (var_t == "" ? 0 : double.Parse(var_t, cul)) / 2.4694 + 95.528 / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          var_pbs = ((var_pbs == "" ? 0 : double.Parse(var_pbs, cul)) + 0.0018 * Math.Cos((var_tem == "" ? 0 : double.Parse(var_tem, cul)) * (var_t == "" ? 0 : double.Parse(var_t, cul)) / 32.8493 + 49.095 / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          // A sine series in multiples of var_ma plus var_pbs. The result is in degrees.
          var_v_m = (((10.691 + 0.000003 * (var_t == "" ? 0 : double.Parse(var_t, cul))) * Math.Sin(var_ma == "" ? 0 : double.Parse(var_ma, cul)) + 0.623 * Math.Sin(2 * (var_ma == "" ? 0 : double.Parse(var_ma, cul))) + 0.05 * Math.Sin(3 * (var_ma == "" ? 0 : double.Parse(var_ma, cul))) + 0.005 * Math.Sin(4 * (var_ma == "" ? 0 : double.Parse(var_ma, cul))) + 0.0005 * Math.Sin(5 * (var_ma == "" ? 0 : double.Parse(var_ma, cul))) + (var_pbs == "" ? 0 : double.Parse(var_pbs, cul)))).ToString(cul) + "";
          // var_ls is var_fms plus var_v_m, wrapped into 0 to 360 and then turned into radians.
          // _physephem reads it on the next tick.
          var_ls = ((double.Parse(_ang(((var_fms == "" ? 0 : double.Parse(var_fms, cul)) + (var_v_m == "" ? 0 : double.Parse(var_v_m, cul))).ToString(cul)), cul) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          // A combination in degrees divided by 15 gives hours. The displays show it in minutes
          // and seconds.
          var_eot = ((2.861 * Math.Sin(2 * (var_ls == "" ? 0 : double.Parse(var_ls, cul))) - 0.071 * Math.Sin(4 * (var_ls == "" ? 0 : double.Parse(var_ls, cul))) + 0.002 * Math.Sin(6 * (var_ls == "" ? 0 : double.Parse(var_ls, cul))) - (var_v_m == "" ? 0 : double.Parse(var_v_m, cul))) / 15).ToString(cul) + "";
          // A linear function of the Julian date. For example, var_jd = 2451549.5 gives var_msd =
          // 44795.9998.
          var_msd = (((var_jd == "" ? 0 : double.Parse(var_jd, cul)) - 2451549.5) / 1.027491252 + 44795.9998).ToString(cul) + "";
          // Longitudes below 180 move the date back by lon/360, and others move it forward by (360
          // - lon)/360. For example, lon 100 subtracts 0.2778 and lon 300 adds 0.1667, and in both
          // cases off/1440 is then subtracted.
          if (((var_lon == "" ? 0 : double.Parse(var_lon, cul)) < 180))
          {
            var_mlt = ((var_msd == "" ? 0 : double.Parse(var_msd, cul)) - (var_lon == "" ? 0 : double.Parse(var_lon, cul)) / 360 - (var_off == "" ? 0 : double.Parse(var_off, cul)) / 1440).ToString(cul) + "";
          }
          else
          {
            var_mlt = ((var_msd == "" ? 0 : double.Parse(var_msd, cul)) + (360 - (var_lon == "" ? 0 : double.Parse(var_lon, cul))) / 360 - (var_off == "" ? 0 : double.Parse(var_off, cul)) / 1440).ToString(cul) + "";
          }
          // Whole days since the mission start, zero-padded by "d4". For example, 123.7 becomes
          // "0123".
          var_sol = ((int)Math.Floor(((var_mlt == "" ? 0 : double.Parse(var_mlt, cul)) - (var_mission_start == "" ? 0 : double.Parse(var_mission_start, cul))))).ToString(("D4").ToLower(cul), cul) + "";
          // The fractional part of var_msd in hours. For example, var_msd = 44795.5 gives 1075092
          // % 24 = 12.
          var_mtc = ((double.Parse(((var_msd == "" ? 0 : double.Parse(var_msd, cul)) * 24 % 24).ToString(cul), cul))).ToString(cul) + "";
          // _hrs keeps each time from 0 to 24. For example, var_mtc = 22 with var_mz = 3 gives 1.
          var_lmzt = _hrs((((var_mtc == "" ? 0 : double.Parse(var_mtc, cul)) + (var_mz == "" ? 0 : double.Parse(var_mz, cul)))).ToString(cul)) + "";
          // Longitude over 15 gives hours. For example, lon 90 gives var_mtc - 6.
          var_lmst = _hrs((((var_mtc == "" ? 0 : double.Parse(var_mtc, cul)) - (var_lon == "" ? 0 : double.Parse(var_lon, cul)) / 15)).ToString(cul)) + "";
          // var_off is treated as minutes both here (/60) and in var_mlt (/1440). This value is
          // what the display labels mission time.
          var_rmst = _hrs((((var_lmst == "" ? 0 : double.Parse(var_lmst, cul)) - (var_off == "" ? 0 : double.Parse(var_off, cul)) / 60)).ToString(cul)) + "";
          var_ltst = _hrs((((var_lmst == "" ? 0 : double.Parse(var_lmst, cul)) + (var_eot == "" ? 0 : double.Parse(var_eot, cul)))).ToString(cul)) + "";
          // Sun longitude in degrees from 0 to 360. var_mtc and var_eot are in hours, so × 15
          // turns them into degrees.
          var_sun_lon = _ang(((((var_mtc == "" ? 0 : double.Parse(var_mtc, cul))) * 15 + (var_eot == "" ? 0 : double.Parse(var_eot, cul)) * 15 + 180)).ToString(cul)) + "";
          // Sun latitude in radians, from var_ls.
          var_sun_lat = ((Math.Asin(0.42565 * Math.Sin((var_ls == "" ? 0 : double.Parse(var_ls, cul)))) + 0.25 / (var_rad == "" ? 0 : double.Parse(var_rad, cul)) * Math.Sin((var_ls == "" ? 0 : double.Parse(var_ls, cul))))).ToString(cul) + "";
          var_ha = (((((var_lon == "" ? 0 : double.Parse(var_lon, cul)) - (var_sun_lon == "" ? 0 : double.Parse(var_sun_lon, cul))) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))))).ToString(cul) + "";
          // Elevation in degrees: 90 minus the angle between the Sun and the local vertical. A
          // negative value means the Sun is below the horizon.
          var_dn = (90 - Math.Acos(Math.Sin((var_sun_lat == "" ? 0 : double.Parse(var_sun_lat, cul))) * Math.Sin((var_lat == "" ? 0 : double.Parse(var_lat, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))) + Math.Cos((var_sun_lat == "" ? 0 : double.Parse(var_sun_lat, cul))) * Math.Cos((var_lat == "" ? 0 : double.Parse(var_lat, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))) * Math.Cos((var_ha == "" ? 0 : double.Parse(var_ha, cul)))) * (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul) + "";
          // Azimuth in degrees, 0 to 360, through _atnq. The analog view colours its bar by
          // whether this is 180 or more.
          var_da = ((double.Parse(_atnq(Math.Sin((var_ha == "" ? 0 : double.Parse(var_ha, cul))).ToString(cul), (Math.Cos((var_lat == "" ? 0 : double.Parse(var_lat, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))) * Math.Tan((var_sun_lat == "" ? 0 : double.Parse(var_sun_lat, cul))) - Math.Sin((var_lat == "" ? 0 : double.Parse(var_lat, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))) * Math.Cos((var_ha == "" ? 0 : double.Parse(var_ha, cul)))).ToString(cul)), cul) * (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
          // The same three steps for Earth, using var_cm and var_pde from the _physephem call of
          // this tick's _subearthdata.
          var_eha = (((var_lon == "" ? 0 : double.Parse(var_lon, cul)) - (var_cm == "" ? 0 : double.Parse(var_cm, cul))) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul) + "";
          var_edn = (90 - Math.Acos(Math.Sin((var_pde == "" ? 0 : double.Parse(var_pde, cul))) * Math.Sin((var_lat == "" ? 0 : double.Parse(var_lat, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))) + Math.Cos((var_pde == "" ? 0 : double.Parse(var_pde, cul))) * Math.Cos((var_lat == "" ? 0 : double.Parse(var_lat, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))) * Math.Cos((var_eha == "" ? 0 : double.Parse(var_eha, cul)))) * (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul) + "";
          var_eda = ((double.Parse(_atnq(Math.Sin((var_eha == "" ? 0 : double.Parse(var_eha, cul))).ToString(cul), (Math.Cos((var_lat == "" ? 0 : double.Parse(var_lat, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))) * Math.Tan((var_pde == "" ? 0 : double.Parse(var_pde, cul))) - Math.Sin((var_lat == "" ? 0 : double.Parse(var_lat, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))) * Math.Cos((var_eha == "" ? 0 : double.Parse(var_eha, cul)))).ToString(cul)), cul) * (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul) + "";
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_compute");
        return "";
      }

    }

    /// <summary>
    /// Runs every 15 seconds and on mission changes. It updates var_lt, the daylight text, var_eme
    /// and the sol button.
    /// </summary>
    private System.String _timer2_tick()
    {
      try
      {
        {
          _subearthdata();
          // var_lt is an angle that the displays turn into time as var_lt × var_rad / 15 hours.
          // For example, var_re = 1 gives 0.0363 rad, 0.1386 h, which is about 8.3 minutes.
          var_lt = ((var_re == "" ? 0 : double.Parse(var_re, cul)) / 173.14463348442 * (var_pi2 == "" ? 0 : double.Parse(var_pi2, cul))).ToString(cul) + "";
          // The latitude is turned into radians here, while var_sun_lat already is in radians.
          _lablight.Text = _lightavailability(((var_lat == "" ? 0 : double.Parse(var_lat, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul), var_sun_lat) + "";
          _maxelevationearth(var_lat, ((var_pde == "" ? 0 : double.Parse(var_pde, cul)) * (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul));
          _imgbuttsol.Text = ("SOL ") + (var_sol) + "";
          if ((var_analog.ToLower(cul) == "true"))
          {
            // In the analog view this switches between Sun and Earth data every 15 seconds.
            var_subsun = (!(var_subsun.ToLower(cul) == "true")).ToString(cul).ToLower(cul) + "";
          }
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_timer2_tick");
        return "";
      }

    }

    /// <summary>
    /// Arctangent of var_x / var_y placed into 0 to 2π. For example, x = 1, y = -1 gives atan(-1) =
    /// -π/4, and since y &lt; 0, π is added, giving 3π/4.
    /// </summary>
    private System.String _atnq(System.String var_x, System.String var_y)
    {
      System.String var_i = "";

      try
      {
        {
          var_i = Math.Atan((var_x == "" ? 0 : double.Parse(var_x, cul)) / (var_y == "" ? 0 : double.Parse(var_y, cul))).ToString(cul) + "";
          // When var_y is negative the angle lies in the left half, so π is added.
          if (((var_y == "" ? 0 : double.Parse(var_y, cul)) < 0))
          {
            var_i = ((var_i == "" ? 0 : double.Parse(var_i, cul)) + (var_pi == "" ? 0 : double.Parse(var_pi, cul))).ToString(cul) + "";
          }
          // When var_y is positive and var_x negative the angle is below 0, so 2π is added to
          // bring it into range.
          if (((var_y == "" ? 0 : double.Parse(var_y, cul)) > 0) && ((var_x == "" ? 0 : double.Parse(var_x, cul)) < 0))
          {
            var_i = ((var_i == "" ? 0 : double.Parse(var_i, cul)) + (var_pi2 == "" ? 0 : double.Parse(var_pi2, cul))).ToString(cul) + "";
          }
          return var_i;
        }
      }
      catch (Exception ex)
      {
        ShowError(ex, "_atnq");
        return "";
      }

    }

    /// <summary>
    /// Refreshes the Sun and Mars positions, adds them into one vector, stores its length in
    /// var_re, and passes its direction through _ecliptic2equator into _physephem. It reads var_jd
    /// before _compute updates it.
    /// </summary>
    private System.String _subearthdata()
    {
      try
      {
        {
          _sunlongitude();
          _marslongitude();
          // Each component is the Mars vector from _marslongitude plus the vector from
          // _sunlongitude.
          var_xs = ((var_r_p == "" ? 0 : double.Parse(var_r_p, cul)) * Math.Cos((var_b_p == "" ? 0 : double.Parse(var_b_p, cul))) * Math.Cos((var_l_p == "" ? 0 : double.Parse(var_l_p, cul))) + (var_r_sun == "" ? 0 : double.Parse(var_r_sun, cul)) * Math.Cos((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)))).ToString(cul) + "";
          var_ys = ((var_r_p == "" ? 0 : double.Parse(var_r_p, cul)) * Math.Cos((var_b_p == "" ? 0 : double.Parse(var_b_p, cul))) * Math.Sin((var_l_p == "" ? 0 : double.Parse(var_l_p, cul))) + (var_r_sun == "" ? 0 : double.Parse(var_r_sun, cul)) * Math.Sin((var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul)))).ToString(cul) + "";
          var_zs = ((var_r_p == "" ? 0 : double.Parse(var_r_p, cul)) * Math.Sin((var_b_p == "" ? 0 : double.Parse(var_b_p, cul)))).ToString(cul) + "";
          var_re = (Math.Sqrt((var_xs == "" ? 0 : double.Parse(var_xs, cul)) * (var_xs == "" ? 0 : double.Parse(var_xs, cul)) + (var_ys == "" ? 0 : double.Parse(var_ys, cul)) * (var_ys == "" ? 0 : double.Parse(var_ys, cul)) + (var_zs == "" ? 0 : double.Parse(var_zs, cul)) * (var_zs == "" ? 0 : double.Parse(var_zs, cul)))).ToString(cul) + "";
          // The longitude comes from _atnq and the latitude from asin(z / length), both in
          // radians.
          _ecliptic2equator(_atnq((var_ys), (var_xs)), Math.Asin(((var_zs == "" ? 0 : double.Parse(var_zs, cul)) / (var_re == "" ? 0 : double.Parse(var_re, cul)))).ToString(cul));
          _physephem(var_raz, var_dez);
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_subearthdata");
        return "";
      }

    }

    private System.String _mnumtc_click()
    {
      try
      {
        {
          var_seltime = "0" + "";
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnumtc_click");
        return "";
      }

    }

    /// <summary>
    /// Wraps degrees into 0 to 360, rounding down so negatives wrap too. For example, -30 gives -30
    /// - (-1 × 360) = 330, and 725 gives 5.
    /// </summary>
    private System.String _ang(System.String var_x)
    {
      try
      {
        return ((var_x == "" ? 0 : double.Parse(var_x, cul)) - Math.Floor(((var_x == "" ? 0 : double.Parse(var_x, cul)) / 360)) * 360).ToString(cul) + "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_ang");
        return "";
      }

    }

    /// <summary>
    /// Hands a download address to the device browser through Other.Shell.
    /// </summary>
    private System.String _mnuupdate_click()
    {
      try
      {
        {
          Other.Shell(@"\windows\iexplore.exe", "http://downloads.mission-clock.example/phoenix/phoenix.cab");
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnuupdate_click");
        return "";
      }

    }

    /// <summary>
    /// Flips var_backlight, sets the backlight to match, and keeps the menu check mark in step with
    /// it.
    /// </summary>
    private System.String _mnubacklight_click()
    {
      try
      {
        {
          var_backlight = (!(var_backlight.ToLower(cul) == "true")).ToString(cul).ToLower(cul) + "";
          if ((var_backlight.ToLower(cul) == "true"))
          {
            _hard.BackLightOn();
          }
          else
          {
            _hard.BackLightNormal();
          }
          _mnubacklight.Checked = bool.Parse(var_backlight.ToLower(cul));
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnubacklight_click");
        return "";
      }

    }

    /// <summary>
    /// Reads the device UTC offset as signed decimal hours, "+hh.hh". timeFormat is switched to
    /// "zzz" only for this call and set back afterwards, because the display subs read it.
    /// </summary>
    private System.String _gettimezone()
    {
      try
      {
        {
          // The Replace calls leave "zzz" as it is. The format gives the offset, such as "+02:00"
          // or "-05:30".
          timeFormat = ("zzz").Replace("M", "m").Replace("S", "s").Replace("T", "t");
          // The minutes are turned into a fraction of an hour so the text parses as a number.
          // For example, "+05:30" becomes "+05.50", which is read as 5.5 hours.
          var_zt = (System.TimeSpan.Parse(System.DateTime.Now.ToString(timeFormat, cul).TrimStart('+'), cul).TotalHours).ToString("+00.00;-00.00", cul) + "";
          // The value set here is "HH:mm:ss", which _digitaldisplay also sets for itself before
          // formatting.
          timeFormat = ("HH:mm:ss").Replace("M", "m").Replace("S", "s").Replace("T", "t");
        }
        // The result is also left in the var_zt field. _app_start stores the returned copy there
        // as well.
        return var_zt;
      }
      catch (Exception ex)
      {
        ShowError(ex, "_gettimezone");
        return "";
      }

    }

    private System.String _mnulmst_click()
    {
      try
      {
        {
          var_seltime = "3" + "";
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnulmst_click");
        return "";
      }

    }

    private System.String _mnumission_click()
    {
      try
      {
        {
          var_seltime = "1" + "";
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnumission_click");
        return "";
      }

    }

    /// <summary>
    /// Paints the analog view onto the main form's graphics: four gauge backgrounds, a longitude
    /// frame, clock hands, an elevation bar and three short bars for the time correction, distance
    /// and light time.
    /// </summary>
    private System.String _analogdisplay()
    {
      System.String var_h = "";
      System.String var_color = "";
      System.String var_t = "";
      System.String var_tk = "";

      try
      {
        {
          _frmmain.drawImage(_frmmain.graphics, Other.GetBitmapFromString(_imagelist1[3]), 135, 15);
          _frmmain.drawImage(_frmmain.graphics, Other.GetBitmapFromString(_imagelist1[4]), 215, 15);
          if ((var_subsun.ToLower(cul) == "true"))
          {
            // Picks the frame nearest to the longitude in steps of 10 degrees. For example, 123°
            // gives floor(12.8) = 12, and 355° gives 36 % 36 = 0.
            _frmmain.drawImage(_frmmain.graphics, Other.GetBitmapFromString(_imagelist2[(int)(System.Math.Floor((double.Parse((((var_sun_lon == "" ? 0 : double.Parse(var_sun_lon, cul)) / 10 + 0.5)).ToString(cul), cul))) % 36D)]), 227, 28, 282, 83);
            _frmmain.drawString(_frmmain.graphics, ((var_sun_lon == "" ? 0 : double.Parse(var_sun_lon, cul)).ToString("N1".Replace("m", "M").ToLower(cul), cul)) + ("°".ToString(cul)), 8, 242, 50, 400, 400, Color.FromArgb(-1));
            _frmmain.drawString(_frmmain.graphics, "Sun CM", 7, 240, 78, 400, 400, Color.FromArgb(-3750970));
          }
          else
          {
            _frmmain.drawImage(_frmmain.graphics, Other.GetBitmapFromString(_imagelist2[(int)(System.Math.Floor((double.Parse((((var_cm == "" ? 0 : double.Parse(var_cm, cul)) / 10 + 0.5)).ToString(cul), cul))) % 36D)]), 227, 28, 282, 83);
            _frmmain.drawString(_frmmain.graphics, ((var_cm == "" ? 0 : double.Parse(var_cm, cul)).ToString("N1".Replace("m", "M").ToLower(cul), cul)) + ("°".ToString(cul)), 8, 242, 50, 400, 400, Color.FromArgb(-1));
            _frmmain.drawString(_frmmain.graphics, "Earth CM", 7, 238, 78, 400, 400, Color.FromArgb(-3750970));
          }
          _frmmain.drawImage(_frmmain.graphics, Other.GetBitmapFromString(_imagelist1[5]), 135, 95);
          _frmmain.drawImage(_frmmain.graphics, Other.GetBitmapFromString(_imagelist1[6]), 215, 95);
          bool bExit = false;
          var_h = (var_seltime) + "";
          // Chooses the hand time from var_seltime in the same order as var_tim. An empty value is
          // treated as "0", giving MTC.
          while (true)
          {
            if ((var_h == "0"))
            {
              var_tk = (var_mtc) + "";
              bExit = true;
            }
            else
            {
              if ((var_h == "1"))
              {
                var_tk = (var_rmst) + "";
                bExit = true;
              }
              else
              {
                if ((var_h == "2"))
                {
                  var_tk = (var_lmzt) + "";
                  bExit = true;
                }
                else
                {
                  if ((var_h == "3"))
                  {
                    var_tk = (var_lmst) + "";
                    bExit = true;
                  }
                  else
                  {
                    if ((var_h == "4"))
                    {
                      var_tk = (var_ltst) + "";
                      bExit = true;
                    }
                  }
                }
              }
            }
            if (bExit || (var_h != "")) break;
            else
              var_h = "0" + "";
          }
          var_h = (((System.String[])var_tim)[(int)(var_seltime == "" ? 0 : double.Parse(var_seltime, cul))]) + "";
          // "tt" prints the AM or PM marker of the hour value.
          timeFormat = ("tt").Replace("M", "m").Replace("S", "s").Replace("T", "t");
          // "tt" prints the AM/PM marker of the hour value, by building a DateTime from hours ×
          // TicksPerHour.
          _frmmain.drawString(_frmmain.graphics, new System.DateTime((long)((var_tk == "" ? 0 : double.Parse(var_tk, cul)) * TimeSpan.TicksPerHour)).ToString(timeFormat, cul) + "", 7, 167, 61, 400, 400, Color.FromArgb(-3750970));
          _frmmain.drawString(_frmmain.graphics, (var_h) + "", 7, 164, 40, 400, 400, Color.FromArgb(-3750970));
          // The short hand turns 0.524 rad per hour, so 3 hours gives 1.572 rad, close to a
          // quarter turn.
          var_h = ((((var_tk == "" ? 0 : double.Parse(var_tk, cul))) * 0.524)).ToString(cul) + "";
          // The middle hand is the fraction of the hour times 2π. The long hand, 60 times that
          // angle, turns once per minute.
          var_t = ((((var_tk == "" ? 0 : double.Parse(var_tk, cul))) - Math.Floor((var_tk == "" ? 0 : double.Parse(var_tk, cul)))) * (var_pi2 == "" ? 0 : double.Parse(var_pi2, cul))).ToString(cul) + "";
          var_tk = (((var_t == "" ? 0 : double.Parse(var_t, cul))) * 60).ToString(cul) + "";
          _frmmain.line(_frmmain.graphics, 175, 55, (int)(175 + Math.Sin((var_tk == "" ? 0 : double.Parse(var_tk, cul))) * 29), (int)(55 - Math.Cos((var_tk == "" ? 0 : double.Parse(var_tk, cul))) * 29), Color.FromArgb(-3750970), false, false);
          _frmmain.line(_frmmain.graphics, 175, 55, (int)(175 + Math.Sin((var_t == "" ? 0 : double.Parse(var_t, cul))) * 25), (int)(55 - Math.Cos((var_t == "" ? 0 : double.Parse(var_t, cul))) * 25), Color.FromArgb(-1), false, false);
          _frmmain.line(_frmmain.graphics, 175, 55, (int)(175 + Math.Sin((var_h == "" ? 0 : double.Parse(var_h, cul))) * 20), (int)(55 - Math.Cos((var_h == "" ? 0 : double.Parse(var_h, cul))) * 20), Color.FromArgb(-1), false, false);
          if ((var_subsun.ToLower(cul) == "true"))
          {
            // The bar is red when the azimuth is 180 or more, and blue otherwise. The colour is
            // stored as its ARGB integer in text and read back with the same cast.
            if (((var_da == "" ? 0 : double.Parse(var_da, cul)) >= 180))
            {
              var_color = (Color.FromArgb(255, 0, 0).ToArgb().ToString(cul)) + "";
            }
            else
            {
              var_color = (Color.FromArgb(0, 127, 255).ToArgb().ToString(cul)) + "";
            }
            // The bar grows up from y = 155 at 0.556 px per degree of var_me. The current
            // elevation gets a dot only when it is above 0.
            _frmmain.line(_frmmain.graphics, 175, 155, 175, (int)(155 - (var_me == "" ? 0 : double.Parse(var_me, cul)) * 0.556), Color.FromArgb((int)(var_color == "" ? 0 : double.Parse(var_color, cul))), false, false);
            _frmmain.line(_frmmain.graphics, 165, (int)(155 - (var_me == "" ? 0 : double.Parse(var_me, cul)) * 0.556), 185, (int)(155 - (var_me == "" ? 0 : double.Parse(var_me, cul)) * 0.556), Color.FromArgb(-1), false, false);
            if (((var_dn == "" ? 0 : double.Parse(var_dn, cul)) > 0))
            {
              _frmmain.circle(_frmmain.graphics, 175, (int)(155 - (var_dn == "" ? 0 : double.Parse(var_dn, cul)) * 0.556), 4, Color.FromArgb(-256), true);
            }
            _frmmain.drawString(_frmmain.graphics, (((int)(var_da == "" ? 0 : double.Parse(var_da, cul))).ToString("D3".ToLower(cul), cul)) + ("°".ToString(cul)), 7, 168, 158, 400, 400, Color.FromArgb(-1));
          }
          else
          {
            if (((var_eda == "" ? 0 : double.Parse(var_eda, cul)) >= 180))
            {
              var_color = (Color.FromArgb(255, 0, 0).ToArgb().ToString(cul)) + "";
            }
            else
            {
              var_color = (Color.FromArgb(0, 127, 255).ToArgb().ToString(cul)) + "";
            }
            _frmmain.line(_frmmain.graphics, 175, 155, 175, (int)(155 - (var_eme == "" ? 0 : double.Parse(var_eme, cul)) * 0.556), Color.FromArgb((int)(var_color == "" ? 0 : double.Parse(var_color, cul))), false, false);
            _frmmain.line(_frmmain.graphics, 165, (int)(155 - (var_eme == "" ? 0 : double.Parse(var_eme, cul)) * 0.556), 185, (int)(155 - (var_eme == "" ? 0 : double.Parse(var_eme, cul)) * 0.556), Color.FromArgb(-1), false, false);
            if (((var_edn == "" ? 0 : double.Parse(var_edn, cul)) > 0))
            {
              _frmmain.circle(_frmmain.graphics, 175, (int)(155 - (var_edn == "" ? 0 : double.Parse(var_edn, cul)) * 0.556), 4, Color.FromArgb(-16711681), true);
            }
            _frmmain.drawString(_frmmain.graphics, (((int)(var_eda == "" ? 0 : double.Parse(var_eda, cul))).ToString("D3".ToLower(cul), cul)) + ("°".ToString(cul)), 7, 168, 158, 400, 400, Color.FromArgb(-1));
          }
          // The correction bar starts at x = 255 and moves 30 px per hour of var_eot, to the left
          // when the value is negative.
          _frmmain.line(_frmmain.graphics, 255, 115, (int)(255 + (var_eot == "" ? 0 : double.Parse(var_eot, cul)) * 30), 115, Color.FromArgb(-16711681), false, false);
          _frmmain.circle(_frmmain.graphics, (int)(255 + (var_eot == "" ? 0 : double.Parse(var_eot, cul)) * 30), 115, 2, Color.FromArgb(-16711681), true);
          _frmmain.line(_frmmain.graphics, 230, 141, (int)(230 + (var_r_p == "" ? 0 : double.Parse(var_r_p, cul)) * 52 / 1.666), 141, Color.FromArgb(-65536), false, false);
          _frmmain.circle(_frmmain.graphics, (int)(230 + (var_r_p == "" ? 0 : double.Parse(var_r_p, cul)) * 52 / 1.666), 141, 2, Color.FromArgb(-65536), true);
          // Converted to hours as in the text panel, then scaled by 60 / 15 × 47 / 22 px.
          _frmmain.line(_frmmain.graphics, 235, 159, (int)(235 + (var_lt == "" ? 0 : double.Parse(var_lt, cul)) * (var_rad == "" ? 0 : double.Parse(var_rad, cul)) * 60 / 15 * 47 / 22), 159, Color.FromArgb(-256), false, false);
          _frmmain.circle(_frmmain.graphics, (int)(235 + (var_lt == "" ? 0 : double.Parse(var_lt, cul)) * (var_rad == "" ? 0 : double.Parse(var_rad, cul)) * 60 / 15 * 47 / 22), 159, 2, Color.FromArgb(-256), true);
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_analogdisplay");
        return "";
      }

    }

    /// <summary>
    /// _subearthdata has to run before _compute, because _compute reads var_cm and var_pde from it.
    /// The selected view is then redrawn.
    /// </summary>
    private System.String _timer1_tick()
    {
      try
      {
        {
          _subearthdata();
          _compute();
          if ((var_analog.ToLower(cul) == "true"))
          {
            _analogdisplay();
          }
          else
          {
            _digitaldisplay();
          }
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_timer1_tick");
        return "";
      }

    }

    /// <summary>
    /// Maps a longitude in degrees to a whole-hour zone. For example, 200 gives floor(11.17) = 11,
    /// and 100 gives floor(17.83) - 24 = -7.
    /// </summary>
    private System.String _getzone(System.String var_x)
    {
      try
      {
        if (((var_x == "" ? 0 : double.Parse(var_x, cul)) > 180))
        {
          return Math.Floor((double.Parse((((367.5 - (var_x == "" ? 0 : double.Parse(var_x, cul))) / 15)).ToString(cul), cul))).ToString(cul) + "";
        }
        return ((Math.Floor((double.Parse((((367.5 - (var_x == "" ? 0 : double.Parse(var_x, cul))) / 15)).ToString(cul), cul))) - 24)).ToString(cul) + "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_getzone");
        return "";
      }

    }

    /// <summary>
    /// Selects row 1 of var_site and reloads the mission state.
    /// </summary>
    private System.String _mnuopportunity_click()
    {
      try
      {
        {
          var_mission = "1" + "";
          _setmission();
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnuopportunity_click");
        return "";
      }

    }

    /// <summary>
    /// Flips var_analog and shows or hides the four digital controls to match, then draws the
    /// selected view at once.
    /// </summary>
    private System.String _mnuanalog_click()
    {
      try
      {
        {
          var_analog = (!(var_analog.ToLower(cul) == "true")).ToString(cul).ToLower(cul) + "";
          _imgbuttmt.Visible = bool.Parse((!(var_analog.ToLower(cul) == "true")).ToString(cul).ToLower(cul).ToLower(cul));
          _imgbutttime.Visible = bool.Parse((!(var_analog.ToLower(cul) == "true")).ToString(cul).ToLower(cul).ToLower(cul));
          _lab.Visible = bool.Parse((!(var_analog.ToLower(cul) == "true")).ToString(cul).ToLower(cul).ToLower(cul));
          _labmis.Visible = bool.Parse((!(var_analog.ToLower(cul) == "true")).ToString(cul).ToLower(cul).ToLower(cul));
          _mnuanalog.Checked = bool.Parse(var_analog.ToLower(cul));
          if ((var_analog.ToLower(cul) == "true"))
          {
            _analogdisplay();
          }
          else
          {
            // The form's own colour is assigned back to it before the digital view is drawn again.
            _frmmain.BackColor = Color.FromArgb(_frmmain.BackColor.ToArgb());
            _digitaldisplay();
          }
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnuanalog_click");
        return "";
      }

    }

    /// <summary>
    /// Writes var_eme in degrees and returns "". Both inputs are in degrees. For example, a
    /// latitude of 68 and a ssp of 10 give 90 - 68 + 10 = 32.
    /// </summary>
    private System.String _maxelevationearth(System.String var_mlat, System.String var_ssp)
    {
      try
      {
        if (((var_mlat == "" ? 0 : double.Parse(var_mlat, cul)) > 0))
        {
          var_eme = ((90 - (var_mlat == "" ? 0 : double.Parse(var_mlat, cul)) + (var_ssp == "" ? 0 : double.Parse(var_ssp, cul)))).ToString(cul) + "";
        }
        else
        {
          var_eme = ((90 + (var_mlat == "" ? 0 : double.Parse(var_mlat, cul)) - (var_ssp == "" ? 0 : double.Parse(var_ssp, cul)))).ToString(cul) + "";
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_maxelevationearth");
        return "";
      }

    }

    /// <summary>
    /// Selects row 2 of var_site, which switches on the chart and weather menus.
    /// </summary>
    private System.String _mnuphoenix_click()
    {
      try
      {
        {
          var_mission = "2" + "";
          _setmission();
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnuphoenix_click");
        return "";
      }

    }

    /// <summary>
    /// Works only in the analog view. A tap inside x 215 to 295, y 15 to 95, the longitude gauge,
    /// switches between Sun and Earth data and redraws.
    /// </summary>
    private System.String _frmmain_mousedown(System.String var_x, System.String var_y)
    {
      try
      {
        {
          if (!(var_analog.ToLower(cul) == "true"))
          {
            return "";
          }
          if (((var_x == "" ? 0 : double.Parse(var_x, cul)) > 215) && ((var_x == "" ? 0 : double.Parse(var_x, cul)) < 295) && ((var_y == "" ? 0 : double.Parse(var_y, cul)) < 95 && (var_y == "" ? 0 : double.Parse(var_y, cul)) > 15))
          {
            var_subsun = (!(var_subsun.ToLower(cul) == "true")).ToString(cul).ToLower(cul) + "";
            _analogdisplay();
          }
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_frmmain_mousedown");
        return "";
      }

    }

    /// <summary>
    /// Shows the device Today screen and leaves the program running.
    /// </summary>
    private System.String _mnuminimize_click()
    {
      try
      {
        {
          _hard.ShowTodayScreen();
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnuminimize_click");
        return "";
      }

    }

    /// <summary>
    /// Any tap on the chart form closes it.
    /// </summary>
    private System.String _frmfull_mousedown(System.String var_x, System.String var_y)
    {
      try
      {
        {
          _frmfull.close();
          _frmfull.BackColor = Color.FromArgb(_frmfull.BackColor.ToArgb());
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_frmfull_mousedown");
        return "";
      }

    }

    /// <summary>
    /// Same rule as _maxelevationearth, writing var_me. _lightavailability turns its radian inputs
    /// into degrees before it calls this.
    /// </summary>
    private System.String _maxelevation(System.String var_mlat, System.String var_ssp)
    {
      try
      {
        if (((var_mlat == "" ? 0 : double.Parse(var_mlat, cul)) > 0))
        {
          var_me = ((90 - (var_mlat == "" ? 0 : double.Parse(var_mlat, cul)) + (var_ssp == "" ? 0 : double.Parse(var_ssp, cul)))).ToString(cul) + "";
        }
        else
        {
          var_me = ((90 + (var_mlat == "" ? 0 : double.Parse(var_mlat, cul)) - (var_ssp == "" ? 0 : double.Parse(var_ssp, cul)))).ToString(cul) + "";
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_maxelevation");
        return "";
      }

    }

    /// <summary>
    /// Downloads a page, finds the current image name in it, downloads and shows that image and
    /// caches it as a file. On failure it retries once through the offline path, which shows a
    /// message and loads the cached file if there is one.
    /// </summary>
    private System.String _getweatherimage()
    {
      System.String var_rs = "";
      System.String var_p2 = "";
      System.String var_fn = "";
      int nLocalStep = 0;
      bool bOffline = false;

      try
      {
        {
          // A value above 0 means this is the retry call, so the saved locals are restored.
          if (err_getweatherimage > 0)
          {
            var_fn = localVars[2];
            var_p2 = localVars[1];
            var_rs = localVars[0];
            // nLocalStep is only ever set to 1, so a retry always clears the counter and takes the
            // offline path, and the recursion stops there.
            if (err_getweatherimage == 1)
            {
              err_getweatherimage = 0;
              bOffline = true;
            }
          }
          if (!bOffline)
          {
            _imgweather.Visible = bool.Parse("true".ToLower(cul));
            // Lets the image control paint before the download blocks the thread.
            Application.DoEvents();
            // From this point on, any failure takes the retry path instead of going straight to
            // ShowError.
            nLocalStep = 1;
            Cursor.Current = bool.Parse("true".ToLower(cul)) ? Cursors.WaitCursor : Cursors.Default;
            htControls.Remove("_request");
            _request = new WebRequest("http://www.space.gc.ca/asc/eng/exploration/phoenix_weather1.asp");
            htControls.Add("_request", _request);
            if (!(CEnhancedObject.htShemotAzamim.Contains(_request))) CEnhancedObject.htShemotAzamim.Add(_request, "_request");
            htControls.Remove("_response");
            _response = new WebResponse();
            htControls.Add("_response", _response);
            if (!(CEnhancedObject.htShemotAzamim.Contains(_response))) CEnhancedObject.htShemotAzamim.Add(_response, "_response");
            _response.Value = _request.GetResponse();
            var_rs = (_response.GetString()) + "";
            _response.Close();
            var_p2 = (_getsection((var_rs), "/asc/img/phoenix_weather-", ".jpg")) + "";
            // The name becomes part of a file path and of the next request. One with a separator,
            // a colon or ".." throws, which leads to the offline path.
            if (var_p2.IndexOfAny(new char[] { '\\', '/', ':' }) >= 0 || var_p2.IndexOf("..") >= 0)
            {
              throw new ArgumentException("Unexpected weather image name: " + var_p2);
            }
            // The page text is no longer needed once the name has been taken from it.
            var_rs = ("") + "";
            var_fn = (b4pdir + @"\weather\weather-sol" + var_p2 + ".bmp") + "";
            htControls.Remove("_request");
            _request = new WebRequest("http://www.space.gc.ca/asc/img/phoenix_weather-" + var_p2 + "_t.jpg");
            htControls.Add("_request", _request);
            if (!(CEnhancedObject.htShemotAzamim.Contains(_request)))
              CEnhancedObject.htShemotAzamim.Add(_request, "_request");
            htControls.Remove("_response");
            _response = new WebResponse();
            htControls.Add("_response", _response);
            if (!(CEnhancedObject.htShemotAzamim.Contains(_response)))
              CEnhancedObject.htShemotAzamim.Add(_response, "_response");
            _response.Value = _request.GetResponse();
            // Slot 0 carries the response stream into the Bitmap constructor, and the response is
            // closed only after the bitmap has been built.
            _args.SetObject(0, _response.GetStream());
            _obj.CreateNew("System.Drawing.Bitmap" + Door.Object.System_Drawing, _args.Value);
            _response.Close();
            _imgweather.MyBitmap = Other.GetBitmapFromString(_obj.Value);
            // Saves the picture under var_fn so the offline path can show it later.
            _img.SaveImage(_imgweather.MyBitmap, var_fn);
            Cursor.Current = bool.Parse("false".ToLower(cul)) ? Cursors.WaitCursor : Cursors.Default;
            // Returns here after a successful download so the offline message is skipped.
            return "";
          }
          Cursor.Current = bool.Parse("false".ToLower(cul)) ? Cursors.WaitCursor : Cursors.Default;
          MessageBox.Show((("Device is offline or service or current weather image not currently available.").Replace("/n", "\n")), ((" PMC").Replace("/n", "\n")), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
          // If the failure came before var_fn was set, var_fn is empty, the path is just the
          // directory, and File.Exists is false, so no picture is loaded.
          if ((File.Exists(Path.Combine(b4pdir, var_fn)).ToString(cul).ToLower(cul) == "true"))
          {
            _imgweather.MyBitmap = Other.GetBitmapFromString(var_fn);
          }
        }
        return "";
      }
      catch (Exception ex)
      {
        // Step 0 errors go to ShowError. Later errors close any open response, save the locals and
        // call the sub again, which then takes the offline path; an error on that path has step 0
        // and goes to ShowError.
        if (nLocalStep > 0)
        {
          // A response that was open when the step failed is closed before the retry.
          if (_response != null && _response.Value != null) _response.Close();
          lastError = ex;
          err_getweatherimage = nLocalStep;
          localVars = new string[] {
          var_rs,
          var_p2,
          var_fn
      };
          return _getweatherimage();
        }
        else
        {
          ShowError(ex, "_getweatherimage");
          return "";
        }
      }

    }

    /// <summary>
    /// Both inputs are in radians. Returns two lines of text: the maximum Sun elevation, computed
    /// through _maxelevation into var_me, and the daylight hours.
    /// </summary>
    private System.String _lightavailability(System.String var_mlat, System.String var_ssp)
    {
      System.String var_de = "";
      System.String var_rs = "";

      try
      {
        {
          _maxelevation(((var_mlat == "" ? 0 : double.Parse(var_mlat, cul)) * (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul), ((var_ssp == "" ? 0 : double.Parse(var_ssp, cul)) * (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul));
          var_de = (("Max. Sun Elv: ") + ((var_me == "" ? 0 : double.Parse(var_me, cul)).ToString("N1".ToLower(cul), cul)) + ("°".ToString(cul))) + ("\r\n") + "";
          // -tan(lat) × tan(dec) below -1 means the Sun never sets, giving "24 H". Above 1 it
          // never rises, giving "0 H".
          if (((0 - Math.Tan((var_mlat == "" ? 0 : double.Parse(var_mlat, cul))) * Math.Tan((var_ssp == "" ? 0 : double.Parse(var_ssp, cul)))) < -1))
          {
            var_rs = ("24 H") + "";
          }
          else
          {
            if (((0 - Math.Tan((var_mlat == "" ? 0 : double.Parse(var_mlat, cul))) * Math.Tan((var_ssp == "" ? 0 : double.Parse(var_ssp, cul)))) > 1))
            {
              var_rs = ("0 H") + "";
            }
            else
            {
              // 2 × acos(value) gives the day length as an angle, and var_rad / 15 turns it into
              // hours. For example, at 0 latitude and 0 declination, acos(0) = π/2, which gives
              // 180° and then 12.0 H.
              var_rs = Math.Round((2 * Math.Acos((0 - Math.Tan((var_mlat == "" ? 0 : double.Parse(var_mlat, cul))) * Math.Tan((var_ssp == "" ? 0 : double.Parse(var_ssp, cul))))) * (var_rad == "" ? 0 : double.Parse(var_rad, cul)) / 15), 1).ToString(cul) + " H" + "";
            }
          }
          return (var_de) + ("Daylight: ") + (var_rs) + "";
        }
      }
      catch (Exception ex)
      {
        ShowError(ex, "_lightavailability");
        return "";
      }

    }

    /// <summary>
    /// Selects LTST, which the display shows on the next tick.
    /// </summary>
    private System.String _mnultst_click()
    {
      try
      {
        {
          var_seltime = "4" + "";
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_mnultst_click");
        return "";
      }

    }

    /// <summary>
    /// Puts the selected Mars time on the large button and fills the _lab panel with either the
    /// time list or the Sun and Earth list.
    /// </summary>
    private System.String _digitaldisplay()
    {
      System.String var_s = "";
      System.String var_tem = "";

      try
      {
        {
          _imgbutttime.Text = (((System.String[])var_tim)[(int)(var_seltime == "" ? 0 : double.Parse(var_seltime, cul))]) + "";
          timeFormat = ("HH:mm:ss").Replace("M", "m").Replace("S", "s").Replace("T", "t");
          bool bExit = false;
          string sz_0 = (var_seltime) + "";
          // Same choice as in _analogdisplay. Hours × TicksPerHour builds a DateTime on the first
          // day, so 13.5 is shown as "13:30:00".
          while (true)
          {
            if ((sz_0 == "0"))
            {
              _imgbuttmt.Text = ((new System.DateTime((long)((var_mtc == "" ? 0 : double.Parse(var_mtc, cul)) * TimeSpan.TicksPerHour)).ToString(timeFormat, cul))) + "";
              bExit = true;
            }
            else
            {
              if ((sz_0 == "1"))
              {
                _imgbuttmt.Text = ((new System.DateTime((long)((var_rmst == "" ? 0 : double.Parse(var_rmst, cul)) * TimeSpan.TicksPerHour)).ToString(timeFormat, cul))) + "";
                bExit = true;
              }
              else
              {
                if ((sz_0 == "2"))
                {
                  _imgbuttmt.Text = ((new System.DateTime((long)((var_lmzt == "" ? 0 : double.Parse(var_lmzt, cul)) * TimeSpan.TicksPerHour)).ToString(timeFormat, cul))) + "";
                  bExit = true;
                }
                else
                {
                  if ((sz_0 == "3"))
                  {
                    _imgbuttmt.Text = ((new System.DateTime((long)((var_lmst == "" ? 0 : double.Parse(var_lmst, cul)) * TimeSpan.TicksPerHour)).ToString(timeFormat, cul))) + "";
                    bExit = true;
                  }
                  else
                  {
                    if ((sz_0 == "4"))
                    {
                      _imgbuttmt.Text = ((new System.DateTime((long)((var_ltst == "" ? 0 : double.Parse(var_ltst, cul)) * TimeSpan.TicksPerHour)).ToString(timeFormat, cul))) + "";
                      bExit = true;
                    }
                  }
                }
              }
            }
            if (bExit || (sz_0 != "")) break;
            else
              sz_0 = "0" + "";
          }
          if ((var_addtime.ToLower(cul) == "true"))
          {
            timeFormat = ("HH:mm:ss").Replace("M", "m").Replace("S", "s").Replace("T", "t");
            // Days since landing in UT. The extra day stored in column 5 is cancelled by the + 1
            // here, and the day count comes from Math.Floor.
            var_s = ((System.DateTime.Now.Ticks - ((var_zt == "" ? 0 : double.Parse(var_zt, cul)) + (var_dst == "" ? 0 : double.Parse(var_dst, cul))) * TimeSpan.TicksPerHour - (var_landed_on_mars == "" ? 0 : double.Parse(var_landed_on_mars, cul))) / TimeSpan.TicksPerDay + 1).ToString(cul) + "";
            // The time part uses the same tick difference without the + 1. A whole-day shift does
            // not change the HH:mm:ss it shows.
            var_tem = (var_tem) + ("Time on Mars : ") + (Math.Floor((var_s == "" ? 0 : double.Parse(var_s, cul))).ToString(cul)) + ("D ") + ((new System.DateTime((long)(System.DateTime.Now.Ticks - ((var_zt == "" ? 0 : double.Parse(var_zt, cul)) + (var_dst == "" ? 0 : double.Parse(var_dst, cul))) * TimeSpan.TicksPerHour - (var_landed_on_mars == "" ? 0 : double.Parse(var_landed_on_mars, cul)))).ToString(timeFormat, cul))) + ("\r\n") + "";
            var_tem = (var_tem) + ("MSD: ") + ((var_msd == "" ? 0 : double.Parse(var_msd, cul)).ToString("F5".Replace("m", "M").ToLower(cul), cul)) + "\r\n";
            var_tem = (var_tem) + ("MTC: ") + ((var_mtc == "" ? 0 : double.Parse(var_mtc, cul)).ToString("N5".Replace("m", "M").ToLower(cul), cul)) + (" = ") + ((new System.DateTime((long)((var_mtc == "" ? 0 : double.Parse(var_mtc, cul)) * TimeSpan.TicksPerHour)).ToString(timeFormat, cul))) + ("\r\n");
            var_tem = (var_tem) + ("LMZT: ") + ((var_lmzt == "" ? 0 : double.Parse(var_lmzt, cul)).ToString("N5".Replace("m", "M").ToLower(cul), cul)) + (" = ") + ((new System.DateTime((long)((var_lmzt == "" ? 0 : double.Parse(var_lmzt, cul)) * TimeSpan.TicksPerHour)).ToString(timeFormat, cul))) + ("\r\n");
            var_tem = (var_tem) + ("LMST: ") + ((var_lmst == "" ? 0 : double.Parse(var_lmst, cul)).ToString("N5".Replace("m", "M").ToLower(cul), cul)) + (" = ") + ((new System.DateTime((long)((var_lmst == "" ? 0 : double.Parse(var_lmst, cul)) * TimeSpan.TicksPerHour)).ToString(timeFormat, cul))) + ("\r\n");
            var_tem = (var_tem) + ("LTST: ") + ((var_ltst == "" ? 0 : double.Parse(var_ltst, cul)).ToString("N5".Replace("m", "M").ToLower(cul), cul)) + (" = ") + ((new System.DateTime((long)((var_ltst == "" ? 0 : double.Parse(var_ltst, cul)) * TimeSpan.TicksPerHour)).ToString(timeFormat, cul))) + ("\r\n");
            // mm:ss is used for EOT and light time, which are shown in minutes. A value of an hour
            // or more would wrap in this format. EOT is often negative, so its size is formatted and
            // its sign put in front.
            timeFormat = ("mm:ss").Replace("M", "m").Replace("S", "s").Replace("T", "t");
            var_tem = (var_tem) + ("Ls: ") + (((var_ls == "" ? 0 : double.Parse(var_ls, cul)) * (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString("N4".Replace("m", "M").ToLower(cul), cul)) + ("°".ToString(cul)) + ("\r\n");
            var_tem = (var_tem) + ("EOT: ") + ((var_eot.StartsWith("-") ? "-" : "") + (new System.DateTime((long)(Math.Abs(var_eot == "" ? 0 : double.Parse(var_eot, cul)) * TimeSpan.TicksPerHour)).ToString(timeFormat, cul))) + (" min") + ("\r\n");
            // var_lt in radians × var_rad / 15 gives hours, which are then shown as mm:ss with the
            // label "min".
            var_tem = (var_tem) + ("OWLT: ") + ((new System.DateTime((long)((var_lt == "" ? 0 : double.Parse(var_lt, cul)) * (var_rad == "" ? 0 : double.Parse(var_rad, cul)) / 15 * TimeSpan.TicksPerHour)).ToString(timeFormat, cul))) + (" min") + ("\r\n");
            var_tem = (var_tem) + ("Distance: ") + ((var_re == "" ? 0 : double.Parse(var_re, cul)).ToString("N5".Replace("m", "M").ToLower(cul), cul)) + (" AU") + ("\r\n");
          }
          else
          {
            // Angles kept in radians, such as var_sun_lat and var_pde, are multiplied by var_rad
            // so every line shows degrees.
            var_tem = (var_tem) + ("Sun longitude: ") + ((var_sun_lon == "" ? 0 : double.Parse(var_sun_lon, cul)).ToString("N2".ToLower(cul), cul)) + ("°".ToString(cul)) + ("\r\n");
            var_tem = (var_tem) + ("Sun latitude: ") + (((var_sun_lat == "" ? 0 : double.Parse(var_sun_lat, cul)) * (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString("N2".ToLower(cul), cul)) + ("°".ToString(cul)) + ("\r\n");
            var_tem = (var_tem) + ("Sun elevation: ") + ((var_dn == "" ? 0 : double.Parse(var_dn, cul)).ToString("N2".ToLower(cul), cul)) + ("°".ToString(cul)) + ("\r\n");
            var_tem = (var_tem) + ("Sun azimuth: ") + ((var_da == "" ? 0 : double.Parse(var_da, cul)).ToString("N2".ToLower(cul), cul)) + ("°".ToString(cul)) + ("\r\n") + ("\r\n");
            var_tem = (var_tem) + ("Earth longitude: ") + ((var_cm == "" ? 0 : double.Parse(var_cm, cul)).ToString("N2".ToLower(cul), cul)) + ("°".ToString(cul)) + ("\r\n");
            var_tem = (var_tem) + ("Earth latitude: ") + (((var_pde == "" ? 0 : double.Parse(var_pde, cul)) * (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString("N2".ToLower(cul), cul)) + ("°".ToString(cul)) + ("\r\n");
            var_tem = (var_tem) + ("Earth elevation: ") + ((var_edn == "" ? 0 : double.Parse(var_edn, cul)).ToString("N2".ToLower(cul), cul)) + ("°".ToString(cul)) + ("\r\n");
            var_tem = (var_tem) + ("Earth azimuth: ") + ((var_eda == "" ? 0 : double.Parse(var_eda, cul)).ToString("N2".ToLower(cul), cul)) + ("°".ToString(cul));
          }
          _lab.Text = (var_tem) + "";
        }
        return "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_digitaldisplay");
        return "";
      }

    }

    /// <summary>
    /// Wraps radians into 0 to 2π. For example, -1 gives -1 + 6.2832 = 5.2832 and 7 gives 0.7168.
    /// </summary>
    private System.String _pai(System.String var_x)
    {
      try
      {
        return ((var_x == "" ? 0 : double.Parse(var_x, cul)) - Math.Floor((double.Parse(((var_x == "" ? 0 : double.Parse(var_x, cul)) / (var_pi2 == "" ? 0 : double.Parse(var_pi2, cul))).ToString(cul), cul))) * (var_pi2 == "" ? 0 : double.Parse(var_pi2, cul))).ToString(cul) + "";
      }
      catch (Exception ex)
      {
        ShowError(ex, "_pai");
        return "";
      }
    
    }
  }
}
