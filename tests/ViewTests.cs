/*
 * End-to-end tests that drive the real MainForm as a user would. Session opens the form on a
 * temporary calendar file, pumps the message loop so Load runs, and looks up the inner controls by
 * name. Clicks are sent straight to a control's WndProc, and menu items are found by their visible
 * text. Disposing a Session closes the form and so goes through the save-on-close path. The tests
 * then check what the calendar holds, what the grid, note box, picker and month calendar show, and
 * what the file on disk looks like afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RetroCalendar.Controls;
using Xunit;

namespace RetroCalendar.Tests
{
    /// <summary>
    /// The main window as Program creates it on a calendar file, shown, with the controls a user
    /// reaches; closing it is the user's close.
    /// </summary>
    sealed class Session : IDisposable
    {
        public readonly MainForm Form;
        public readonly CalView View;
        /// <summary>
        /// Find searches nested children, so these fields reach the controls inside CalView's
        /// views.
        /// </summary>
        public readonly DataGridView Grid;
        public readonly TextBox Pad;
        public readonly DateTimePicker Picker;

        public Session(string path)
        {
            Form = new MainForm(path);
            Form.Show();
            // Pumping lets Load and the views' own handlers run before the controls are looked up.
            Pump();
            View = Find<CalView>("calView");
            Grid = Find<DataGridView>("dgvEvents");
            Pad = Find<TextBox>("txtDayPad");
            Picker = Find<DateTimePicker>("dateTimePicker");
        }

        public Calendar Cal { get { return View.CurrentCalendar; } }

        public T Find<T>(string name) where T : Control
        {
            // With true, Controls.Find searches all descendants; indexing the first match throws
            // when the name is absent, so a renamed control fails the test at once.
            return (T)Form.Controls.Find(name, true)[0];
        }

        public static void Pump()
        {
            // Ten rounds of DoEvents with short sleeps give timers and posted messages time to be
            // handled.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>A left click as the X server delivers it, through the control's own message handling.</summary>
        public static void Click(Control c, Point p)
        {
            // WndProc is protected, so it is called by reflection on the control itself.
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (int msg in new[] { 0x201, 0x202 })
                wndProc.Invoke(c, new object[] { Message.Create(c.Handle, msg, (IntPtr)(0x202 - msg), (IntPtr)((p.Y << 16) | p.X)) });
            Pump();
        }

        public void ClickCell(int row, string column)
        {
            // The cell's centre is clicked; the row must be on screen, otherwise the display
            // rectangle is empty.
            Rectangle r = Grid.GetCellDisplayRectangle(Grid.Columns[column].Index, row, false);
            Click(Grid, new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
        }

        public void ClickScrollArrow(bool right)
        {
            HScrollBar bar = Find<HScrollBar>("scrollDate");
            // Four pixels from either end are taken to land on the scroll bar's arrow buttons.
            Click(bar, new Point(right ? bar.Width - 4 : 4, bar.Height / 2));
        }

        public ToolStripMenuItem Menu(string top, string item)
        {
            // Ampersands marking access keys are stripped before comparing, so the text &File
            // matches File.
            ToolStripMenuItem menu = Form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(m => m.Text.Replace("&", "") == top);
            // Opening and closing the drop-down raises DropDownOpening, so the Edit handler sets
            // Cut and Copy before Enabled is read.
            menu.ShowDropDown();
            menu.HideDropDown();
            return menu.DropDownItems.OfType<ToolStripMenuItem>().First(m => m.Text.Replace("&", "") == item);
        }

        public void Dispose()
        {
            // Closing goes through FormClosing, which saves a changed calendar and disposes it.
            Form.Close();
            Pump();
        }
    }

    public class ViewTests
    {
        static readonly DateTime Day = CalendarTests.Day;
        static readonly DateTime Today = DateTime.Today;

        [Fact]
        public void StartOpensTheFileOrANewCalendarInTheDayViewOfToday()
        {
            string path = CalendarTests.TempPath();
            using (Session s = new Session(path))
            {
                // The defaults of a new Calendar.
                Assert.Equal(new object[] { "7:00 AM", 12, 60, 0, true },
                    new object[] { s.Cal.StartTime, s.Cal.HourFormat, s.Cal.TimeInterval, s.Cal.EarlyRing, s.Cal.Sound });
                Assert.Equal(Today, s.View.CurrentDate.Date);
                // With 60-minute slots there are 24 rows, one per hour, so 7:00 AM is row 7 and
                // the grid starts on that start-time row.
                Assert.Equal(24, s.Grid.Rows.Count);
                Assert.Equal("7:00 AM", s.Grid.Rows[7].Cells["Time"].FormattedValue);
                Assert.Equal(7, s.Grid.CurrentCell.RowIndex);
            }
            // Nothing changed, so closing did not create the file.
            Assert.False(File.Exists(path));

            Calendar cal = new Calendar();
            cal.AddEvent(Day.AddHours(9)).Content = "Dentist";
            cal.AddDayPad(Day).Content = "Pack";
            cal.Save(path);
            using (Session s = new Session(path))
            {
                s.View.CurrentDate = Day;
                // The 9:00 event appears in hour row 9 once the view moves to Day.
                Assert.Equal("Dentist", s.Grid.Rows[9].Cells["Content"].Value);
                Assert.Equal("Pack", s.Pad.Text);
            }
            File.Delete(path);
        }

        [Fact]
        public void DaySlotsFollowTheSettingsAndEnteringGoesToTheStartRow()
        {
            string path = CalendarTests.TempPath();
            Calendar cal = new Calendar { HourFormat = 24, TimeInterval = 30, StartTime = "9:30 AM" };
            cal.AddEvent(Day.AddHours(9.75)).Content = "Standup";
            cal.Save(path);
            using (Session s = new Session(path))
            {
                s.View.CurrentDate = Day;
                // Half-hour slots give 48 rows, plus one for the 9:45 event between slots, making
                // 49; 9:30 is row 19 (9 times 2 plus 1), and the 9:45 row follows at 20 in 24-hour
                // format.
                Assert.Equal(49, s.Grid.Rows.Count);
                Assert.Equal("09:30", s.Grid.Rows[19].Cells["Time"].FormattedValue);
                Assert.Equal("09:45", s.Grid.Rows[20].Cells["Time"].FormattedValue);
                Assert.Equal("Standup", s.Grid.Rows[20].Cells["Content"].Value);

                // Focus leaving the grid and coming back moves the current cell to the start-time
                // row 19.
                s.Pad.Focus();
                s.Grid.Focus();
                Session.Pump();
                Assert.Equal(19, s.Grid.CurrentCell.RowIndex);
            }
            File.Delete(path);

            // A day view shown before it has a calendar loads its columns and takes the settings when one comes.
            using (Form host = new Form())
            {
                // The view is shown before it has a calendar; the calendar given afterwards must
                // still set up the columns and the default 12-hour time format.
                DayView dv = new DayView();
                host.Controls.Add(dv);
                host.Show();
                dv.CurrentCalendar = new Calendar();
                Session.Pump();
                DataGridView grid = (DataGridView)dv.Controls[0];
                Assert.Equal(new[] { "Alarm", "Time", "Content" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                Assert.Equal("h:mm tt", grid.Columns["Time"].DefaultCellStyle.Format);
            }
        }

        [Fact]
        public void TextTypedIntoASlotIsStoredAndShownAgain()
        {
            string path = CalendarTests.TempPath();
            using (Session s = new Session(path))
            {
                // Typing into the editing control and clicking another cell ends the edit, which
                // stores the text as the 9:00 event and marks the calendar changed.
                s.ClickCell(9, "Content");
                s.Grid.EditingControl.Text = "Dentist";
                s.ClickCell(10, "Content");
                Assert.Equal("Dentist", s.Cal.FetchEvent(Today.AddHours(9)).Content);
                Assert.True(s.Cal.Changed);

                // In the day view the right arrow moves one day; the next day shows its own empty
                // slot, and going back shows the stored text again.
                s.ClickScrollArrow(true);
                Assert.Equal(Today.AddDays(1), s.View.CurrentDate.Date);
                Assert.Equal("", s.Grid.Rows[9].Cells["Content"].Value);
                s.ClickScrollArrow(false);
                Assert.Equal("Dentist", s.Grid.Rows[9].Cells["Content"].Value);
            }
            File.Delete(path);
        }

        [Fact]
        public void ClickingTheAlarmCellTogglesTheAlarmAndItsIcon()
        {
            string path = CalendarTests.TempPath();
            using (Session s = new Session(path))
            {
                s.ClickCell(11, "Alarm");
                Assert.True(s.Cal.FetchEvent(Today.AddHours(11)).Alarm);
                // An alarmed slot shows an 18-pixel-wide icon, other slots a 1-pixel image.
                Assert.Equal(18, ((Image)s.Grid.Rows[11].Cells["Alarm"].FormattedValue).Width);
                Assert.Equal(1, ((Image)s.Grid.Rows[12].Cells["Alarm"].FormattedValue).Width);

                s.ClickCell(11, "Alarm");
                Assert.False(s.Cal.FetchEvent(Today.AddHours(11)).Alarm);
                Assert.Equal(1, ((Image)s.Grid.Rows[11].Cells["Alarm"].FormattedValue).Width);
            }
            File.Delete(path);
        }

        [Fact]
        public void EachDayKeepsItsNoteAndTheDateMovesByArrowPickerAndClock()
        {
            string path = CalendarTests.TempPath();
            using (Session s = new Session(path))
            {
                // Clicking the picker or the note box must take focus from a content cell being
                // edited.
                s.ClickCell(9, "Content");
                Session.Click(s.Picker, new Point(5, 5));
                Assert.True(s.Picker.Focused);
                s.ClickCell(9, "Content");
                Session.Click(s.Pad, new Point(5, 5));
                Assert.True(s.Pad.Focused);
                // SelectedText inserts as typing does; notes are held per day, so the next day
                // shows an empty note and the first day's note comes back.
                s.Pad.SelectedText = "first";
                s.ClickScrollArrow(true);
                Assert.Equal("", s.Pad.Text);
                s.Pad.Text = "second";
                s.ClickScrollArrow(false);
                Assert.Equal("first", s.Pad.Text);
                Assert.Equal("second", s.Cal.FetchDayPad(Today.AddDays(1)).Content);
                // Replacing the calendar clears the note shown for the current day.
                s.View.CurrentCalendar = new Calendar();
                Assert.Equal("", s.Pad.Text);

                // Setting the picker moves CurrentDate; in the month view the right arrow moves a
                // whole month and the picker follows.
                s.Picker.Value = Day;
                Assert.Equal(Day, s.View.CurrentDate);
                s.Menu("View", "Month").PerformClick();
                s.ClickScrollArrow(true);
                Assert.Equal(Day.AddMonths(1), s.View.CurrentDate);
                Assert.Equal(Day.AddMonths(1), s.Picker.Value);

                string clock = s.Find<Label>("lblClock").Text;
                // The clock is compared with the current and the previous minute in case the
                // minute turns during the test.
                Assert.Contains(clock, new[] { DateTime.Now, DateTime.Now.AddMinutes(-1) }.Select(t => t.ToString("h:mm tt")));
            }
            File.Delete(path);
        }

        [Fact]
        public void PickingADayInTheMonthViewMakesItTheCurrentDate()
        {
            string path = CalendarTests.TempPath();
            // Three days back after the 15th and forward otherwise keeps the target in the current
            // month, visible without navigating.
            DateTime target = Today.AddDays(Today.Day > 15 ? -3 : 3);
            Calendar cal = new Calendar();
            cal.AddEvent(target.AddHours(9)).Content = "Dentist";
            cal.AddDayPad(target).Content = "Pack";
            cal.Save(path);
            using (Session s = new Session(path))
            {
                // Today's typed note must count once the month view is shown, since showing it
                // refreshes the bolded dates.
                s.Pad.Text = "Today";
                s.Menu("View", "Month").PerformClick();
                MonthCalendar month = s.Find<MonthCalendar>("monthCalendar");
                Assert.Contains(target, month.BoldedDates);
                Assert.Contains(Today, month.BoldedDates);
                // A day with neither an event nor a note is not bolded.
                Assert.DoesNotContain(target.AddDays(1), month.BoldedDates);

                // Every pixel is hit-tested, row by row, to find the first point on the target's
                // date cell.
                Point p = Enumerable.Range(0, month.Width * month.Height).Select(i => new Point(i % month.Width, i / month.Width))
                    .First(pt => month.HitTest(pt).HitArea == MonthCalendar.HitArea.Date && month.HitTest(pt).Time.Date == target);
                // Picking the day raises DateChanged, and the picker and note follow to that date.
                Session.Click(month, p);
                Assert.Equal(target, s.View.CurrentDate.Date);
                Assert.Equal(target, s.Picker.Value.Date);
                Assert.Equal("Pack", s.Pad.Text);

                s.Menu("View", "Day").PerformClick();
                Assert.Equal("Dentist", s.Grid.Rows[9].Cells["Content"].Value);
            }
            File.Delete(path);
        }

        [Fact]
        public void EditMenuCutsCopiesAndPastesThePadOrTheEditedCell()
        {
            string path = CalendarTests.TempPath();
            using (Session s = new Session(path))
            {
                ToolStripMenuItem cut = s.Menu("Edit", "Cut"), copy = s.Menu("Edit", "Copy");
                // With no selection anywhere, Cut and Copy are disabled when the Edit menu opens.
                Assert.False(cut.Enabled || copy.Enabled);

                s.ClickCell(9, "Content");
                s.Grid.EditingControl.Text = "Dentist at nine";
                ((TextBox)s.Grid.EditingControl).Select(7, 8);
                s.Menu("Edit", "Cut").PerformClick();
                Assert.Equal("Dentist", s.Grid.EditingControl.Text);
                s.Menu("Edit", "Paste").PerformClick();
                s.ClickCell(10, "Content");
                Assert.Equal("Dentist at nine", s.Cal.FetchEvent(Today.AddHours(9)).Content);

                Session.Click(s.Pad, new Point(5, 5));
                s.Pad.Text = "hello world";
                s.Pad.Select(0, 5);
                Assert.True(s.Menu("Edit", "Copy").Enabled);
                // copy is the same item object fetched earlier, so it now copies the pad's
                // selection, hello.
                copy.PerformClick();
                // The caret at index 11, the end, makes Paste append.
                s.Pad.Select(11, 0);
                s.Menu("Edit", "Paste").PerformClick();
                Assert.Equal("hello worldhello", s.Pad.Text);

                s.Menu("View", "Month").PerformClick();
                // In the month view Paste goes to the current day's note, appending hello again.
                s.Menu("Edit", "Paste").PerformClick();
                Assert.Equal("hello worldhellohello", s.Cal.FetchDayPad(Today).Content);
            }
            File.Delete(path);
        }

        [Fact]
        public void SaveAndCloseWriteTheFileOnlyWhenSomethingChanged()
        {
            string path = CalendarTests.TempPath();
            using (Session s = new Session(path))
            {
                // The trailing spaces are expected to be trimmed on save.
                s.Pad.Text = "saved by menu  ";
                s.Menu("File", "Save").PerformClick();
                Assert.False(s.Cal.Changed);
            }
            using (Session s = new Session(path))
            {
                Assert.Equal("saved by menu", s.Pad.Text);
                // Clicking the alarm cell changes the calendar, so this session's close saves it.
                s.ClickCell(9, "Alarm");
            }
            // The file's time is set back to Day; the third session changes nothing, so its close
            // must not rewrite the file.
            File.SetLastWriteTime(path, Day);
            using (Session s = new Session(path))
                Assert.True(s.Cal.FetchEvent(Today.AddHours(9)).Alarm);
            Assert.Equal(Day, File.GetLastWriteTime(path));
            File.Delete(path);
        }

        [Fact]
        public void AnAlarmedEventRingsOnceAtItsTimeLessEarlyRing()
        {
            string path = CalendarTests.TempPath();
            DateTime next = DateTime.Now.AddSeconds(65);
            // Sixty-five seconds ahead, cut to the minute, gives the start of a minute between 5
            // and 65 seconds away.
            next = next.Date.AddHours(next.Hour).AddMinutes(next.Minute);
            Calendar cal = new Calendar { EarlyRing = 1 };
            // The event is one minute after next and EarlyRing is 1, so its alarm is due exactly
            // at next.
            CalEvent ev = cal.AddEvent(next.AddMinutes(1));
            ev.Content = "Call the plumber";
            ev.Alarm = true;
            cal.Save(path);

            List<string> shown = new List<string>();
            // A forms timer still ticks inside the message box's modal loop, while the test's own
            // code is blocked there.
            System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
            // Runs inside the message box's own loop: notes the box and closes it as the user does.
            watch.Tick += (o, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Text == "RetroCalendar Alarm").ToList())
                {
                    // The box's text is read from its private msgbox_text field by reflection.
                    shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.Close();
                }
            };
            watch.Start();
            using (Session s = new Session(path))
            {
                // The program is busy across the minute's second zero: that second gets no tick.
                while (DateTime.Now < next.AddMilliseconds(-500))
                    Session.Pump();
                // The sleep keeps the thread busy from half a second before next until 1.5 seconds
                // after, and the alarm is expected to ring anyway once pumping resumes.
                Thread.Sleep(next.AddMilliseconds(1500) - DateTime.Now);
                // Pumping on until three seconds past next shows whether it rings more than once.
                while (DateTime.Now < next.AddSeconds(3))
                    Session.Pump();
            }
            watch.Dispose();
            File.Delete(path);
            // Exactly one box, naming the event's time and ending with its content.
            Assert.Single(shown);
            Assert.Contains(next.AddMinutes(1).ToShortTimeString(), shown[0]);
            Assert.EndsWith("Call the plumber", shown[0]);
        }
    }
}
