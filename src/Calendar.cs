/*
 * Holds a calendar's display settings, its timed events and its per-day text pads, and writes them
 * to or reads them from an XML file with XmlSerializer. Events are keyed by their time cut to the
 * whole minute and pads by their calendar date. AddEvent and AddDayPad look up an existing entry
 * through FetchEvent and FetchDayPad first, so they never add a second entry for the same minute
 * or day. Save trims text, drops empty entries and sorts both lists before writing. Load returns
 * null when the file does not exist.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using System.Xml.Serialization;

namespace RetroCalendar
{
    /// <summary>
    /// Free text tied to one calendar day; lookups compare only Date.Date, so any time part of Date
    /// is ignored.
    /// </summary>
    [Serializable]
    public class CalDayPad
    {
        public DateTime Date;
        public string Content;

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            str.Append("Date: ");
            // The short date follows the current culture's format.
            str.Append(this.Date.ToShortDateString());
            str.Append(Environment.NewLine);
            str.Append("Content: ");
            str.Append(this.Content);
            str.Append(Environment.NewLine);
            return str.ToString();
        }
    }

    /// <summary>
    /// XmlSerializer needs public members and a parameterless constructor, so each public field
    /// here becomes an element in the saved file.
    /// </summary>
    [Serializable]
    public class Calendar: IDisposable
    {
        public string StartTime;
        public int HourFormat;
        public int TimeInterval;
        public int EarlyRing;
        public bool Sound;
        [XmlArray()]
        public List<CalEvent> Events;
        [XmlArray()]
        public List<CalDayPad> Pads;

        /// <summary>
        /// Kept out of the XML, so it is false after Load; no member of this class sets it.
        /// </summary>
        [XmlIgnore()]
        public bool Changed;
        /// <summary>
        /// XmlSerializer runs this constructor before filling in fields from the file, so these
        /// defaults remain for any setting the file lacks.
        /// </summary>
        public Calendar()
        {
            this.HourFormat = 12;
            this.StartTime = "7:00 AM";
            this.TimeInterval = 60;
            this.EarlyRing = 0;
            this.Sound = true;
            this.Events = new List<CalEvent>();
            this.Pads = new List<CalDayPad>();
        }
        /// <summary>
        /// After this, any member that reads Events or Pads throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            for (int i=0;i<Events.Count();i++)
            {
                this.Events[i] = null;
            }
            this.Events = null;
            for (int i = 0; i < Pads.Count(); i++)
            {
                this.Pads[i] = null;
            }
            this.Pads = null;
        }
        public CalEvent FetchEvent(DateTime time)
        {
            CalEvent ev = null;
            // Drops seconds and milliseconds, so a query for 9:30:45 matches an event stored at
            // 9:30:00, which is how AddEvent stores times.
            DateTime evnTime = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0);
            // Linear scan that returns the first match, or null if no event has that minute.
            foreach (CalEvent ce in this.Events)
            {
                if (ce.Time == evnTime)
                {
                    ev = ce;
                    break;
                }
            }
            return ev;
        }

        public IList<CalEvent> FetchEventsForDay(DateTime day)
        {
            IList<CalEvent> events = new List<CalEvent>();
            foreach (CalEvent ce in this.Events)
            {
                // Comparing Date alone ignores the time of day, so an event at 23:59 still falls
                // on that day.
                if (ce.Time.Date == day.Date)
                    events.Add(ce);
            }
            // OrderBy builds a new list, so callers can reorder or shrink it without touching
            // Events, though the items are the same objects.
            events = events.OrderBy(x => x.Time).ToList();
            return events;
        }

        public IList<CalEvent> FetchEventsForRange(DateTime start, DateTime end)
        {
            IList<CalEvent> events = new List<CalEvent>();
            foreach (CalEvent ce in this.Events)
            {
                // Both end days are inclusive; if start is after end, the result is empty.
                if ((ce.Time.Date >= start.Date) && (ce.Time.Date <= end.Date))
                    events.Add(ce);
            }
            events = events.OrderBy(x => x.Time).ToList();
            return events;
        }

        public bool DayHasEventOrPad(DateTime day)
        {
            bool eventOrPad = false;
            foreach (CalEvent ce in this.Events)
            {
                if (ce.Time.Date == day.Date)
                {
                    // A Special flag alone does not mark the day; a null Content does, because
                    // null differs from "".
                    if ((ce.Content != "") || (ce.Alarm == true))
                    {
                        eventOrPad = true;
                        break;
                    }
                }
            }
            if (!eventOrPad)
            {
                // Pads are checked only when no event has already marked the day.
                CalDayPad pad = this.FetchDayPad(day);
                if (pad != null)
                {
                    // A pad without Content (null after Load) does not mark the day.
                    if (!string.IsNullOrEmpty(pad.Content))
                        eventOrPad = true;
                }
            }
            return eventOrPad;
        }

        public CalDayPad FetchDayPad(DateTime day)
        {
            CalDayPad pad = null;
            foreach (CalDayPad cp in this.Pads)
            {
                if (cp.Date.Date == day.Date)
                {
                    pad = cp;
                    break;
                }
            }
            return pad;
        }

        public CalEvent AddEvent(DateTime time)
        {
            // Uses the same minute truncation as FetchEvent, so adding and fetching agree on the
            // key.
            DateTime eventTime = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0);
            CalEvent ev = this.FetchEvent(eventTime);
            // An existing event is returned unchanged, so calling this twice for one minute yields
            // one shared object.
            if (ev == null)
            {
                ev = new CalEvent();
                ev.Time = eventTime;
                // If the caller leaves the new event blank like this, the next Save removes it.
                ev.Alarm = false;
                ev.Special = false;
                ev.Content = "";
                this.Events.Add(ev);
            }
            return ev;
        }

        public CalDayPad AddDayPad(DateTime day)
        {
            CalDayPad dp = this.FetchDayPad(day);
            if (dp == null)
            {
                dp = new CalDayPad();
                // Stores midnight of the given day.
                dp.Date = day.Date;
                dp.Content = "";
                this.Pads.Add(dp);
            }
            return dp;
        }

        public void DeleteEvents(DateTime from, DateTime to)
        {
            // Iterating a snapshot lets the loop remove from Events; removing from the list being
            // enumerated would throw InvalidOperationException.
            foreach (CalEvent ce in this.Events.ToArray())
            {
                if (ce.Time.Date >= from.Date && ce.Time.Date <= to.Date)
                    this.Events.Remove(ce);
            }
        }

        public void DeleteEvent(CalEvent ev)
        {
            // Does nothing if ev is not in the list.
            this.Events.Remove(ev);
        }

        public void Save(string path)
        {
            // clean up
            foreach (CalEvent ce in this.Events.ToArray())
            {
                // Trimming trailing whitespace means content made only of spaces or newlines
                // counts as empty below.
                if (ce.Content == null)
                    ce.Content = "";
                else
                    ce.Content = ce.Content.TrimEnd();

                // An alarm or special event is kept even with no text.
                if (!ce.Alarm && !ce.Special && ce.Content == "")
                    this.Events.Remove(ce);
            }
            // The file then lists events in time order, and Events becomes a new list.
            this.Events = this.Events.OrderBy(x => x.Time).ToList();
            foreach (CalDayPad cp in this.Pads.ToArray())
            {
                // Null content is normalised to "" as for events, so such a pad is dropped.
                if (cp.Content == null)
                    cp.Content = "";
                else
                    cp.Content = cp.Content.TrimEnd();
                if (cp.Content == "")
                    this.Pads.Remove(cp);
            }
            this.Pads = this.Pads.OrderBy(x => x.Date).ToList();
            // FileMode.Create overwrites an existing file. The cleanup above has already changed
            // the in-memory lists even if writing fails.
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                // The serializer is built from the runtime type, while Load uses typeof(Calendar).
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                serializer.Serialize(fs, this);
            }
        }

        public static Calendar Load(string path)
        {
            Calendar cal;
            // A missing file gives null instead of an exception, so callers must check. Malformed
            // XML still makes Deserialize throw.
            if (File.Exists(path))
            {
                using (FileStream fs = new FileStream(path, FileMode.Open))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Calendar));
                    cal = (Calendar)serializer.Deserialize(fs);
                }
            }
            else return null;
            return cal;
        }

        /// <summary>
        /// Writes every setting, Changed, and each event and pad in current list order, which is
        /// sorted only after a Save.
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            str.Append("Calendar");
            str.Append(Environment.NewLine);
            str.Append(Environment.NewLine);
            str.Append("StartTime: ");
            str.Append(this.StartTime);
            str.Append(Environment.NewLine);
            str.Append("HourFormat: ");
            str.Append(this.HourFormat);
            str.Append(Environment.NewLine);
            str.Append("TimeInterval: ");
            str.Append(this.TimeInterval);
            str.Append(Environment.NewLine);
            str.Append("EarlyRing: ");
            str.Append(this.EarlyRing);
            str.Append(Environment.NewLine);
            str.Append("Sound: ");
            str.Append(this.Sound.ToString());
            str.Append(Environment.NewLine);
            str.Append(Environment.NewLine);
            str.Append("Changed: ");
            str.Append(this.Changed.ToString());
            str.Append(Environment.NewLine);
            str.Append(Environment.NewLine);
            str.Append("Events");
            str.Append(Environment.NewLine);
            foreach (CalEvent ce in this.Events)
            {
                str.Append(ce.ToString());
            }
            str.Append(Environment.NewLine);
            str.Append("Pads");
            str.Append(Environment.NewLine);
            foreach (CalDayPad cp in this.Pads)
            {
                str.Append(cp.ToString());
            }
            return str.ToString();
        }
    }
}
