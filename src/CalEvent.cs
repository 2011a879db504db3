/*
 * Holds one calendar entry: its moment, its text and two flags. The day grid and the minute alarm
 * check read and write these public fields directly, and ToString renders them as four labelled
 * lines.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RetroCalendar
{
    [Serializable]
    public class CalEvent
    {
        /// <summary>
        /// DayView puts an event in a slot row only when this value is exactly equal to the slot's
        /// time.
        /// </summary>
        public DateTime Time;
        public string Content;
        public bool Alarm;
        public bool Special;

        /// <summary>
        /// Each field goes on its own line, each line ending with a newline, including the last.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("Time: ");
            sb.Append(this.Time.ToShortDateString());
            sb.Append(" ");
            sb.Append(this.Time.ToShortTimeString());
            sb.Append(Environment.NewLine);
            sb.Append("Content: ");
            sb.Append(this.Content);
            sb.Append(Environment.NewLine);
            sb.Append("Alarm: ");
            sb.Append(this.Alarm.ToString());
            sb.Append(Environment.NewLine);
            sb.Append("Special: ");
            sb.Append(this.Special.ToString());
            sb.Append(Environment.NewLine);

            return sb.ToString();
        }
    }
}
