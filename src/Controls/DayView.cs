/*
 * Shows one day as a grid of time slots. RefreshView builds a row for each slot from midnight,
 * plus a row for each event that falls between slots, and binds the list through a BindingSource.
 * Grid row indices equal positions in _rows, and the edit handlers use them to find a row's time.
 * Ending a content edit or toggling an alarm writes back to the calendar, fetching or adding the
 * event at that time. A date or calendar change commits any open edit and rebuilds the rows; if
 * the grid has focus, it then returns to the start row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace RetroCalendar.Controls
{
    /// <summary>
    /// Bound by property name: TimeStamp feeds the Time column and Content and Alarm their own
    /// columns. Alarm is a bool that CellFormatting shows as an image.
    /// </summary>
    public class DayViewRow
    {
        public DateTime TimeStamp { get; set; }
        public string Content { get; set; }
        public bool Alarm { get; set; }

        public DayViewRow()
        { 
        }
    }

    public partial class DayView : UserControl
    {
        /// <summary>
        /// Rebuilt on every refresh; index i is grid row i.
        /// </summary>
        List<DayViewRow> _rows = new List<DayViewRow>();
        private BindingSource _bs = new BindingSource();
        private Calendar _cal = null;
        private DateTime _cd;
        /// <summary>
        /// Stays -1 until the first refresh with a calendar, then holds the index of the
        /// start-of-day row, or 0 when the start time is not on a slot.
        /// </summary>
        private int _focusrow = -1;
        Image _alarm_icon;
        /// <summary>
        /// A blank 1x1 image shown in alarm cells whose value is false.
        /// </summary>
        static readonly Image _no_icon = new Bitmap(1, 1);
        /// <summary>
        /// True from the grid's Enter until its Leave. Only then does a rebind move the cursor.
        /// </summary>
        private bool _enterFired = false;


        public Calendar CurrentCalendar
        {
            get
            {
                return _cal;
            }
            set
            {
                // Rebuilds the rows for the new calendar.
                _cal = value;
                DateChanged();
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
                DateChanged();
            }
        }

        public DayView()
        {
            InitializeComponent();
            // Until a date is set, the view shows today.
            _cd = DateTime.Now;
        }

        private void DayView_Load(object sender, EventArgs e)
        {
            // get embedded images
            _alarm_icon = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("RetroCalendar.alarm_18x18.png"));

            dgvEvents.Dock = DockStyle.Fill;

            dgvEvents.AllowUserToAddRows = false;
            dgvEvents.AllowUserToDeleteRows = false;
            dgvEvents.AllowUserToOrderColumns = false;
            dgvEvents.AllowUserToResizeColumns = false;
            dgvEvents.AllowUserToResizeRows = false;
            dgvEvents.MultiSelect = false;
            dgvEvents.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgvEvents.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dgvEvents.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            // Without this, binding to DayViewRow would add its own columns beside the three
            // defined below.
            dgvEvents.AutoGenerateColumns = false;
            dgvEvents.Font = new Font("Arial", 12, FontStyle.Bold);

            DataGridViewImageColumn imageCol = new DataGridViewImageColumn();
            imageCol.Name = "Alarm";
            imageCol.DataPropertyName = "Alarm";
            // Read-only blocks typing only; CellClick flips the value in code.
            imageCol.ReadOnly = true;
            imageCol.Width = 20;
            imageCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            imageCol.DefaultCellStyle.NullValue = null;
            dgvEvents.Columns.Add(imageCol);

            DataGridViewTextBoxColumn textCol = new DataGridViewTextBoxColumn();

            textCol.Name = "Time";
            textCol.DataPropertyName = "TimeStamp";
            textCol.ReadOnly = true;
            textCol.Width = 100;
            textCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Without a calendar yet, RefreshView sets the format once one is assigned.
            if (_cal != null)
                SetupTimeFormat(textCol);

            dgvEvents.Columns.Add(textCol);

            textCol = new DataGridViewTextBoxColumn();
            textCol.Name = "Content";
            textCol.DataPropertyName = "Content";
            // Content takes whatever width the 20-pixel alarm column and the 100-pixel time column
            // leave.
            textCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            textCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            dgvEvents.Columns.Add(textCol);

            dgvEvents.RowHeadersVisible = false;
            dgvEvents.ColumnHeadersVisible = false;
            dgvEvents.CellBorderStyle = DataGridViewCellBorderStyle.None;
            // The selected cell looks like any other; the open editor shows where the cursor is.
            dgvEvents.DefaultCellStyle.SelectionBackColor = Color.White;
            dgvEvents.DefaultCellStyle.SelectionForeColor = Color.Black;
            // Tab moves focus out of the grid instead of from cell to cell.
            dgvEvents.StandardTab = true;

            dgvEvents.DataSource = _bs;
        }

        private void DateChanged()
        {
            RefreshView();
        }

        /// <summary>
        /// HourFormat 12 shows 13:30 as "1:30 PM"; any other value shows "13:30". Needs a calendar
        /// assigned.
        /// </summary>
        public void SetupTimeFormat(DataGridViewColumn col)
        {
            if(_cal.HourFormat == 12)
            {
                col.DefaultCellStyle.Format = "h:mm tt";
            }
            else
            {
                col.DefaultCellStyle.Format = "HH:mm";
            }
        }

        public void RefreshView()
        {
            if(_cal != null)
            {
                // The open edit is committed while the old rows are still bound, so CellEndEdit
                // saves it against the day it was typed on.
                Commit();

                _rows = new List<DayViewRow>();

                DataGridViewColumn dgvc = dgvEvents.Columns["Time"];
                if (dgvc != null)
                {
                    SetupTimeFormat(dgvc);
                }

                // Slots run from midnight up to, but not including, midnight of the next day.
                DateTime current = new DateTime(_cd.Year, _cd.Month, _cd.Day, 0, 0, 0);
                DateTime end = new DateTime(_cd.Year, _cd.Month, _cd.Day, 23, 59, 59);

                // The parts are built month first, which the invariant culture reads in that
                // order. With StartTime "08:00" this gives 08:00 on the shown day.
                DateTime start = DateTime.Parse(_cd.Month + "/" + _cd.Day + "/" + _cd.Year + " " + _cal.StartTime, CultureInfo.InvariantCulture);

                IList<CalEvent> events = _cal.FetchEventsForDay(_cd);

                // Falls back to the first row when no slot matches the start time.
                _focusrow = 0;

                // With TimeInterval 30 this makes 48 slot rows, 00:00 to 23:30. An event at 09:10
                // gets its own row right after the 09:00 row.
                while (current < end)
                {
                    var row = new DayViewRow();
                    row.Alarm = false;
                    row.TimeStamp = current;
                    row.Content = "";

                    foreach (CalEvent e in events)
                    {
                        // A slot row takes its text and alarm from the first event at exactly its
                        // time.
                        if( e.Time == current )
                        {
                            row.Content = e.Content;
                            row.Alarm = e.Alarm;
                            break;
                        }
                    }

                    _rows.Add(row);

                    // Count-1 is used because off-slot rows added earlier shift the start row's
                    // index.
                    if( current == start )
                    {
                        _focusrow = _rows.Count-1;
                    }

                    DateTime future = current.AddMinutes(_cal.TimeInterval);
                    // Adds a row for each event strictly between this slot and the next. The break
                    // on the first later event finds all such events only if the list is in
                    // ascending time order.
                    foreach(CalEvent e in events)
                    {
                        if (e.Time > current && e.Time < future)
                        {
                            row = new DayViewRow();
                            row.Alarm = e.Alarm;
                            row.TimeStamp = e.Time;
                            row.Content = e.Content;
                            _rows.Add(row);
                        }
                        if(e.Time >= future)
                        {
                            break;
                        }
                    }

                    current = future;
                }

                _bs.DataSource = _rows;
                // Passing false tells the grid that only the data changed and not the schema; the
                // rebind then raises DataBindingComplete.
                _bs.ResetBindings(false);
            }
        }

        public void Commit()
        {
            dgvEvents.EndEdit();
        }

        public void PasteText(string text)
        {
            DataGridViewCell cell = dgvEvents.CurrentCell;
            // Mono's editing box keeps its old text over a new cell value and writes it back, so
            // the edit is ended before the value is set and begun again after.
            dgvEvents.EndEdit();
            // Appends at the end of the cell's value, not at the caret; a null value becomes just
            // the pasted text.
            cell.Value = cell.Value + text;
            dgvEvents.BeginEdit(false);
        }

        public string SelectedText()
        {
            string result = "";

            // EditingControl is null when no cell is being edited, and then the result stays
            // empty.
            DataGridViewTextBoxEditingControl cell = (DataGridViewTextBoxEditingControl)dgvEvents.EditingControl;
            if(cell != null)
            {
                if( cell.SelectedText.Length > 0 )
                {
                    result = cell.SelectedText;
                }
            }

            return result;
        }

        public void CopyText()
        {
            DataGridViewTextBoxEditingControl cell = (DataGridViewTextBoxEditingControl)dgvEvents.EditingControl;
            if(cell != null)
            {
                if( cell.SelectedText.Length > 0 )
                {
                    Clipboard.SetText(cell.SelectedText);
                    // Clearing the selection after the copy leaves the cell text unchanged.
                    cell.SelectionLength = 0;
                }
            }
        }

        public void CutText()
        {
            DataGridViewTextBoxEditingControl cell = (DataGridViewTextBoxEditingControl)dgvEvents.EditingControl;
            if(cell != null)
            {
                if( cell.SelectedText.Length > 0 )
                {
                    Clipboard.SetText(cell.SelectedText);
                    cell.SelectedText = "";
                }
            }
        }


        private void dgvEvents_SelectionChanged(object sender, EventArgs e)
        {
            // Indices are looked up by name on every call, so they follow the columns built in
            // Load.
            int alarmIndex = dgvEvents.Columns["Alarm"].Index;
            int timeIndex = dgvEvents.Columns["Time"].Index;
            int contentIndex = dgvEvents.Columns["Content"].Index;

            // Rebinding or an empty grid can leave no current cell.
            if (dgvEvents.CurrentCell == null || dgvEvents.CurrentCell.ColumnIndex == alarmIndex)
            {
                // do nothing
            }
            else
            {
                if(dgvEvents.CurrentCell.ColumnIndex == timeIndex)
                {
                    // A click on a time cell moves the cursor to the content cell of the same row.
                    dgvEvents.CurrentCell = dgvEvents.Rows[dgvEvents.CurrentRow.Index].Cells[contentIndex];
                }
                // The edit starts at once so typing goes straight into the cell.
                dgvEvents.BeginEdit(false);
            }
        }

        private void dgvEvents_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int alarmIndex = dgvEvents.Columns["Alarm"].Index;
            if(e.ColumnIndex == alarmIndex)
            {
                if( e.Value != null)
                {
                    // Only the displayed value changes to an image; the bound value stays a bool.
                    bool v = Convert.ToBoolean(e.Value);

                    if (! v)
                    {
                        // Mono paints a red "x" for a null image whatever NullValue says.
                        e.Value = _no_icon;
                    }
                    else
                    {
                        e.Value = _alarm_icon;
                    }
                }
            }
        }

        private void dgvEvents_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int alarmIndex = dgvEvents.Columns["Alarm"].Index;

            if(e.ColumnIndex == alarmIndex)
            {
                // Reads the stored bool and writes its opposite. This raises CellValueChanged,
                // which saves the alarm.
                bool c = Convert.ToBoolean(dgvEvents.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                dgvEvents.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = !c;
            }
        }

        private void dgvEvents_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int alarmIndex = dgvEvents.Columns["Alarm"].Index;
            if(e.ColumnIndex == alarmIndex )
            {
                if (_cal != null)
                {
                    _cal.Changed = true;
                    bool c = Convert.ToBoolean(dgvEvents.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                    // e.RowIndex indexes _rows directly because rows are bound in list order.
                    DayViewRow row = _rows[e.RowIndex];
                    CalEvent evt = _cal.FetchEvent(row.TimeStamp);
                    if (evt == null)
                    {
                        // A slot with no event gets one at the row's time, so the alarm has
                        // somewhere to live.
                        evt = _cal.AddEvent(row.TimeStamp);
                    }
                    // Both copies are set so the row and the calendar agree without a rebuild.
                    row.Alarm = c;
                    evt.Alarm = c;

                    int contentIndex = dgvEvents.Columns["Content"].Index;
                    // After a toggle the cursor returns to the content cell for typing.
                    dgvEvents.CurrentCell = dgvEvents.Rows[e.RowIndex].Cells[contentIndex];
                    dgvEvents.BeginEdit(false);
                }
            }
        }

        private void dgvEvents_Enter(object sender, EventArgs e)
        {
            // Mono's EndEdit removes the focused editing box, which enters the grid again while
            // EndEdit runs; an edit begun then is left without an editing control, so skip it.
            if (dgvEvents.EditingControl == null)
                FocusOnStartRow();
            // Later rebinds refocus the start row only while this is set.
            _enterFired = true;
        }

        private void dgvEvents_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Runs after each rebind, so a date change while the grid has focus jumps to the new
            // day's start row.
            if(_enterFired)
            {
                FocusOnStartRow();
            }
        }

        private void FocusOnStartRow()
        {
            // Before a calendar is assigned the grid has no rows and there is no start row.
            if (_focusrow < 0)
                return;
            // Scrolls so the start row is at the top before its content cell is put into edit.
            dgvEvents.FirstDisplayedScrollingRowIndex = _focusrow;
            int contentIndex = dgvEvents.Columns["Content"].Index;
            dgvEvents.CurrentCell = dgvEvents.Rows[_focusrow].Cells[contentIndex];
            dgvEvents.BeginEdit(false);
        }

        private void dgvEvents_Leave(object sender, EventArgs e)
        {
            _enterFired = false;
        }

        private void dgvEvents_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int contentIndex = dgvEvents.Columns["Content"].Index;
            if(e.ColumnIndex == contentIndex )
            {
                if (_cal != null)
                {
                    // Uses the current row, not e.RowIndex, to find which DayViewRow the edit
                    // belongs to.
                    DayViewRow row = _rows[dgvEvents.CurrentRow.Index];
                    CalEvent evt = _cal.FetchEvent(row.TimeStamp);
                    if (evt == null)
                    {
                        evt = _cal.AddEvent(row.TimeStamp);
                    }

                    // The calendar is marked changed only when the text actually differs from what
                    // is stored.
                    if(evt.Content != row.Content)
                    {
                        evt.Content = row.Content;
                        _cal.Changed = true;
                    }
                }
            }
        }
    }
}
