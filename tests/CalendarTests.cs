/*
 * Unit tests of the Calendar model alone, with no window: a save and load round trip, events keyed
 * to the minute, queries and deletes by whole days, and which days count as marked. The tests that
 * touch disk use a fresh temporary path and delete the file afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// The views share one X display and message loop: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RetroCalendar.Tests
{
    public class CalendarTests
    {
        /// <summary>
        /// Also used by ViewTests as the fixed day around which events and pads are placed.
        /// </summary>
        internal static readonly DateTime Day = new DateTime(2026, 3, 10);

        internal static string TempPath()
        {
            // GetTempFileName creates an empty file; deleting it leaves a unique path that does
            // not exist yet, which the missing-file and new-calendar cases need.
            string path = Path.GetTempFileName();
            File.Delete(path);
            return path;
        }

        [Fact]
        public void SaveThenLoadKeepsWhatCountsTrimmedAndSorted()
        {
            // Each setting differs from the new-calendar defaults asserted in ViewTests, so the
            // round trip shows that each one was written and read.
            Calendar cal = new Calendar { StartTime = "8:30 AM", HourFormat = 24, TimeInterval = 30, EarlyRing = 5, Sound = false };
            cal.AddEvent(Day.AddHours(15)).Content = "Late  ";
            cal.AddEvent(Day.AddHours(9)).Content = "Early";
            // Whitespace-only content with no flag is expected to be dropped on save, so only the
            // 9, 11, 12 and 15 o'clock events return, sorted; the 11 and 12 events survive through
            // their flags and load with empty content.
            cal.AddEvent(Day.AddHours(10)).Content = "   ";
            cal.AddEvent(Day.AddHours(11)).Alarm = true;
            cal.AddEvent(Day.AddHours(12)).Special = true;
            cal.AddDayPad(Day.AddDays(1)).Content = "Second\r\n";
            cal.AddDayPad(Day).Content = "First";
            // A blank pad is likewise dropped, the trailing line break of Second is trimmed, and
            // pads come back in date order though added out of order.
            cal.AddDayPad(Day.AddDays(2)).Content = " ";
            string path = TempPath();
            cal.Save(path);

            Calendar loaded = Calendar.Load(path);
            File.Delete(path);
            Assert.Equal(new[] { 9, 11, 12, 15 }, loaded.Events.Select(e => e.Time.Hour));
            Assert.Equal(new[] { "Early", "", "", "Late" }, loaded.Events.Select(e => e.Content));
            Assert.True(loaded.Events[1].Alarm);
            Assert.True(loaded.Events[2].Special);
            Assert.Equal(new[] { "First", "Second" }, loaded.Pads.Select(p => p.Content));
            Assert.Equal(new object[] { "8:30 AM", 24, 30, 5, false },
                new object[] { loaded.StartTime, loaded.HourFormat, loaded.TimeInterval, loaded.EarlyRing, loaded.Sound });
            // ToString is expected to list each event's fields on separate lines, with the
            // trailing spaces of Late already gone.
            Assert.Contains("Content: Late" + Environment.NewLine + "Alarm: False", loaded.ToString());
            // The file was deleted above, so a missing file must load as null, which MainForm_Load
            // relies on to start a new calendar.
            Assert.Null(Calendar.Load(path));
        }

        [Fact]
        public void PadWithoutContentNeitherMarksItsDayNorBreaksSave()
        {
            string path = TempPath();
            // A pad with a Date but no Content element.
            File.WriteAllText(path, "<Calendar><Pads><CalDayPad><Date>2026-03-10T00:00:00</Date></CalDayPad></Pads></Calendar>");
            Calendar cal = Calendar.Load(path);
            Assert.False(cal.DayHasEventOrPad(Day));
            cal.Save(path);
            Assert.Empty(Calendar.Load(path).Pads);
            File.Delete(path);
        }

        [Fact]
        public void EventsAreKeptToTheMinuteWithoutDuplicates()
        {
            Calendar cal = new Calendar();
            // 555.7 minutes is 9:15:42; the event is cut to 9:15, so 555.1 hits the same minute
            // and returns the same object, 555.99 fetches it and 556 (9:16) does not.
            CalEvent ev = cal.AddEvent(Day.AddMinutes(555.7));
            Assert.Same(ev, cal.AddEvent(Day.AddMinutes(555.1)));
            Assert.Single(cal.Events);
            Assert.Equal(Day.AddMinutes(555), ev.Time);
            Assert.Same(ev, cal.FetchEvent(Day.AddMinutes(555.99)));
            Assert.Null(cal.FetchEvent(Day.AddMinutes(556)));
        }

        [Fact]
        public void QueriesAreSortedAndInclusiveAndDeletesTakeWholeDays()
        {
            Calendar cal = new Calendar();
            foreach (DateTime t in new[] { Day.AddDays(2).AddHours(8), Day.AddHours(20), Day.AddHours(-1), Day.AddHours(6), Day.AddDays(3) })
                cal.AddEvent(t);
            // Any time within a day selects the whole day, and results come back in time order.
            Assert.Equal(new[] { Day.AddHours(6), Day.AddHours(20) }, cal.FetchEventsForDay(Day.AddHours(12)).Select(e => e.Time));
            // Range bounds are whole days whatever their time: 23:00 on Day still takes 6:00,
            // Day+2 takes its 8:00, and the day-before and Day+3 events fall outside.
            Assert.Equal(new[] { Day.AddHours(6), Day.AddHours(20), Day.AddDays(2).AddHours(8) },
                cal.FetchEventsForRange(Day.AddHours(23), Day.AddDays(2)).Select(e => e.Time));
            Assert.Empty(cal.FetchEventsForRange(Day.AddDays(1), Day));

            // Both bounds are noon, yet both events of Day are removed.
            cal.DeleteEvents(Day.AddHours(12), Day.AddHours(12));
            cal.DeleteEvent(cal.FetchEvent(Day.AddDays(3)));
            // In memory the list keeps insertion order, so Day+2 at 8:00 stays ahead of the event
            // on the day before.
            Assert.Equal(new[] { Day.AddDays(2).AddHours(8), Day.AddHours(-1) }, cal.Events.Select(e => e.Time));
        }

        [Fact]
        public void DayIsMarkedByTextAlarmOrNoteOnly()
        {
            Calendar cal = new Calendar();
            cal.AddEvent(Day).Special = true;
            cal.AddDayPad(Day);
            // A special flag alone and a pad without content do not mark a day.
            Assert.False(cal.DayHasEventOrPad(Day));

            cal.AddEvent(Day.AddDays(1)).Alarm = true;
            cal.AddEvent(Day.AddDays(2)).Content = "x";
            cal.AddDayPad(Day.AddDays(3).AddHours(5)).Content = "note";
            // AddDayPad on a day that already has a pad returns the existing one, and FetchDayPad
            // matches by date, ignoring the hour.
            Assert.Same(cal.AddDayPad(Day.AddDays(3)), cal.FetchDayPad(Day.AddDays(3).AddHours(9)));
            Assert.True(cal.DayHasEventOrPad(Day.AddDays(1)));
            Assert.True(cal.DayHasEventOrPad(Day.AddDays(2)));
            Assert.True(cal.DayHasEventOrPad(Day.AddDays(3)));
        }
    }
}
