using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RetroCalendar.Controls
{
    public partial class MonthView : UserControl
    {
        private Calendar _cal = null;
        private DateTime _cd;

        /// <summary>
        /// Raised only when the user picks a day, after CurrentDate is set to it.
        /// </summary>
        public event EventHandler DateChanged;

        public Calendar CurrentCalendar
        {
            get
            {
                return _cal;
            }
            set
            {
                _cal = value;
                RefreshView();
            }
        }

        public DateTime CurrentDate
        {
            get
            {
                return _cd;
            }
            set
            {
                _cd = value;
                RefreshView();
            }
        }

        public MonthView()
        {
            InitializeComponent();
            _cd = DateTime.Now;
        }

        public void RefreshView()
        {
            monthCalendar.SetDate(_cd);
            if (_cal != null)
            {
                // Only days that hold an event or a pad can be marked.
                List<DateTime> marked = new List<DateTime>();
                foreach (CalEvent ce in _cal.Events)
                {
                    if (_cal.DayHasEventOrPad(ce.Time))
                        marked.Add(ce.Time.Date);
                }
                foreach (CalDayPad cp in _cal.Pads)
                {
                    if (_cal.DayHasEventOrPad(cp.Date))
                        marked.Add(cp.Date);
                }
                monthCalendar.BoldedDates = marked.ToArray();
            }
        }

        private void MonthView_ParentChanged(object sender, EventArgs e)
        {
            // CalView puts the view in its panel to show it; events and notes may have changed
            // in the day view since the last refresh.
            if (Parent != null)
                RefreshView();
        }

        private void monthCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            _cd = e.Start;
            if (DateChanged != null)
                DateChanged(this, EventArgs.Empty);
        }
    }
}
