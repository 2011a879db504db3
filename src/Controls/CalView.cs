/*
 * Shows the calendar screen: a date picker and scroll arrows pick the day, a panel shows either
 * the day grid or the month view, and a text box holds free notes for that day. Setting
 * CurrentDate moves the picker, then both views and the day's note. The picker's own change event
 * leads back into CurrentDate. The views are created only in Load, so calls that reach them need
 * Load to have run. A one-second timer refreshes the clock and checks alarms once a minute.
 */
using System;
using System.IO;
using System.Media;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace RetroCalendar.Controls
{
    public partial class CalView : UserControl
    {
        /// <summary>
        /// Stays null until a calendar is assigned; UpdateView and the timer do nothing with the
        /// calendar while it is null.
        /// </summary>
        private Calendar _cal = null;
        /// <summary>
        /// Backing date; _mv_DateChanged writes it directly instead of going through CurrentDate.
        /// </summary>
        private DateTime _cd;
        private DayView _dv;
        private MonthView _mv;

        public enum CurrentViews
        {
            Day = 0,
            Month = 1
        }
        /// <summary>
        /// Defaults to Day (0) until SetMonthView runs. It decides whether the scroll arrows step
        /// by days or by months, and where the clipboard calls go.
        /// </summary>
        public CurrentViews CurrentView;

        public Calendar CurrentCalendar
        {
            get
            {
                return _cal;
            }
            // Hands the calendar to whichever views exist and resyncs the picker before the note
            // is reloaded.
            set
            {
                _cal = value;
                if (_mv != null){_mv.CurrentCalendar = _cal;}
                if (_dv != null){_dv.CurrentCalendar = _cal;}
                UpdateDate();
                // The picker raises no change for the same date, so the new calendar's pad is
                // loaded here.
                if (_cal != null){LoadDayPad();}
            }
        }

        public DateTime CurrentDate
        {
            get
            {
                return _cd;
            }

            // UpdateDate moves the picker; if the picker's value changes, its change event
            // re-enters this setter with the same date, and that inner pass raises no further
            // event.
            set
            {
                _cd = value;
                UpdateDate();
                UpdateView();
            }
        }

        public string DayPad
        {
            get
            {
                return txtDayPad.Text;
            }
            set
            {
                txtDayPad.Text = value;
            }
        }

        /// <summary>
        /// Time of the last event that rang, so the same event found on a later minute is not
        /// announced again.
        /// </summary>
        private DateTime? _lastalarm = null;
        /// <summary>
        /// Starts at -1, which never equals a real minute, so the first tick always does the
        /// minute's work.
        /// </summary>
        private int _lastminute = -1;

        public CalView()
        {
            InitializeComponent();
            // Mono's Select focuses a control only when it is already its container's
            // ActiveControl, so after a cell edit a click here could leave nothing focused.
            dateTimePicker.MouseDown += (s, e) => dateTimePicker.Focus();
            txtDayPad.MouseDown += (s, e) => txtDayPad.Focus();
            // Runs with no calendar and no views yet, so only the picker is updated here.
            CurrentDate = DateTime.Now;
        }

        private void CalView_Load(object sender, EventArgs e)
        {
            CurrentDate = DateTime.Now;
            UpdateTime();
            UpdateDate();
            // Called directly so the clock and alarm check run at load instead of after the first
            // interval.
            timer1_Tick(this, EventArgs.Empty);
            timer1.Interval = 1000;
            timer1.Enabled = true;

            // Both views are created here and sized to the panel, but neither is shown until
            // SetDayView or SetMonthView adds it.
            _dv = new DayView();
            _dv.Width = panelView.Width;
            _dv.Height = panelView.Height;
            // The views are built after the date was set, so they are given it here.
            _dv.CurrentDate = CurrentDate;

            _mv = new MonthView();
            _mv.Width = panelView.Width;
            _mv.Height = panelView.Height;
            _mv.CurrentDate = CurrentDate;
            _mv.DateChanged += _mv_DateChanged;
        }

        void _mv_DateChanged(object sender, EventArgs e)
        {
            // UpdateDate moves the picker, and if the date differs, its change event routes
            // through CurrentDate, so UpdateView refreshes the day grid and the note.
            _cd = _mv.CurrentDate;
            UpdateDate();
        }

        private void scrollDate_Scroll(object sender, ScrollEventArgs e)
        {
            DateTime newDate = CurrentDate;

            // Only the small arrow steps move the date; any other scroll type leaves newDate
            // unchanged, so nothing happens. AddMonths clamps the day, so stepping forward from
            // day 31 into a 30-day month lands on day 30.
            if (e.Type == ScrollEventType.SmallDecrement)
            {
                if (CurrentView == CurrentViews.Day)
                {
                    newDate = newDate.AddDays(-1);
                }
                else
                {
                    newDate = newDate.AddMonths(-1);
                }
            }

            if (e.Type == ScrollEventType.SmallIncrement)
            {
                if (CurrentView == CurrentViews.Day)
                {
                    newDate = newDate.AddDays(1);
                }
                else
                {
                    newDate = newDate.AddMonths(1);
                }
            }

            if (newDate != CurrentDate)
            {
                CurrentDate = newDate;
            }
        }

        public void Commit()
        {
            _dv.Commit();
        }

        /// <summary>
        /// The pad gets the text when it has focus, and always in month view, where no grid is
        /// shown.
        /// </summary>
        public void PasteText(string text)
        {
            if (txtDayPad.Focused || CurrentView == CurrentViews.Month)
            {
                // A selection is replaced; otherwise the text is appended at the end whatever the
                // caret position.
                if ( txtDayPad.SelectedText.Length > 0 )
                {
                    txtDayPad.SelectedText = text;
                }
                else
                {
                    txtDayPad.Text = txtDayPad.Text + text;
                }
            }
            else if (CurrentView == CurrentViews.Day)
            {
                _dv.PasteText(text);
            }
        }

        /// <summary>
        /// In month view this returns an empty string.
        /// </summary>
        public string SelectedText()
        {
            string result = "";

            if(CurrentView == CurrentViews.Day)
            {
                if (txtDayPad.SelectedText.Length>0)
                {
                    result = txtDayPad.SelectedText;
                }
                else
                {
                    result = _dv.SelectedText();
                }
            }

            return result;
        }

        public void CopyText()
        {
            if (CurrentView == CurrentViews.Day)
            {
                if (txtDayPad.SelectedText.Length > 0)
                {
                    Clipboard.SetText(txtDayPad.SelectedText);
                    // Clearing the selection after the copy leaves the text itself untouched.
                    txtDayPad.SelectionLength = 0;
                }
                else
                {
                    _dv.CopyText();
                }
            }
        }

        public void CutText()
        {
            if (CurrentView == CurrentViews.Day)
            {
                if (txtDayPad.SelectedText.Length > 0)
                {
                    Clipboard.SetText(txtDayPad.SelectedText);
                    txtDayPad.SelectedText = "";
                }
                else
                {
                    _dv.CutText();
                }
            }
        }

        private void UpdateDate()
        {
            dateTimePicker.Value = CurrentDate;
        }

        public void UpdateView()
        {
            // LoadDayPad reads from the calendar, so without one nothing is refreshed.
            if (_cal != null)
            {
                if (_dv != null){ _dv.CurrentDate = CurrentDate;}
                if (_mv != null) { _mv.CurrentDate = CurrentDate; }

                LoadDayPad();
            }
        }

        private void UpdateTime()
        {
            lblClock.Text = DateTime.Now.ToString("h:mm tt");
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;

            // The timer ticks every second but the work runs only on the first tick of a new
            // minute, which may come after second zero when a tick is late, so the clock and
            // alarm check run once per minute.
            if(now.Minute != _lastminute)
            {
                _lastminute = now.Minute;
                UpdateTime();

                if(_cal != null)
                {
                    // Looks ahead by EarlyRing minutes: with EarlyRing 10, a check at 9:50 looks
                    // up 10:00 plus the tick's seconds.
                    DateTime threshold = now.AddMinutes(_cal.EarlyRing);

                    CalEvent futureEvent = _cal.FetchEvent(threshold);

                    if (futureEvent != null && futureEvent.Alarm)
                    {
                        // The time comparison stops an event that is still returned on the next
                        // minute from ringing twice.
                        if ( !_lastalarm.HasValue || (_lastalarm.HasValue && (futureEvent.Time != _lastalarm.Value) ))
                        {
                            _lastalarm = futureEvent.Time;

                            if(_cal.Sound)
                            {
                                // PlaySync blocks until the sound ends, so it runs on a pool
                                // thread and the clock and message box are not held up.
                                ThreadPool.QueueUserWorkItem(ignoredState =>
                                {
                                    Assembly assembly = Assembly.GetExecutingAssembly();
                                    using (Stream stream = assembly.GetManifestResourceStream("RetroCalendar.electronic_alarm_clock.wav"))
                                    using (SoundPlayer player = new SoundPlayer(stream))
                                    {
                                        player.PlaySync();
                                    }
                                });
                            }

                            string msg = "Alarm at: " + futureEvent.Time.ToLongDateString() + " " + futureEvent.Time.ToShortTimeString() + Environment.NewLine + Environment.NewLine + futureEvent.Content;
                            // Invoke runs the box on the control's own thread and waits for it to
                            // close.
                            this.Invoke(new Action(()=>
                            {
                                MessageBox.Show(this, msg, "RetroCalendar Alarm");
                            })); 
                        }
                    }
                }
            }
        }

        private void txtDayPad_TextChanged(object sender, EventArgs e)
        {
            // Any change marks the calendar changed. A day gets a pad entry only on the first edit
            // of its text.
            _cal.Changed = true;
            CalDayPad cdp = _cal.FetchDayPad(CurrentDate);
            if(cdp == null)
            {
                cdp = _cal.AddDayPad(CurrentDate);
            }
            cdp.Content = txtDayPad.Text;
        }

        public void SetDayView()
        {
            // Before Load the views do not exist, so this does nothing.
            if( _dv != null )
            {
                panelView.Controls.Clear();
                panelView.Invalidate();
                // LoadDayPad reads the calendar, so it must be assigned before the view is
                // switched.
                LoadDayPad();
                panelView.Controls.Add(_dv);
                _dv.Focus();
                CurrentView = CurrentViews.Day;
            }
        }

        public void SetMonthView()
        {
            if( _mv != null )
            {
                panelView.Controls.Clear();
                panelView.Invalidate();
                LoadDayPad();
                panelView.Controls.Add(_mv);
                _mv.Focus();
                CurrentView = CurrentViews.Month;
            }
        }

        private void LoadDayPad()
        {
            // The handler is detached so that loading stored text is not taken as a user edit,
            // which would mark the calendar changed and create empty pads.
            txtDayPad.TextChanged -= txtDayPad_TextChanged;
            txtDayPad.Text = "";
            CalDayPad cdp = _cal.FetchDayPad(CurrentDate);
            if(cdp != null)
            {
                txtDayPad.Text = cdp.Content;
            }
            txtDayPad.TextChanged += txtDayPad_TextChanged;
        }

        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            CurrentDate = dateTimePicker.Value;
        }
    }

}
