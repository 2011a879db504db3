/*
 * Hosts the calendar view under a File, Edit and View menu and keeps the calendar file's path.
 * Load reads that file into a Calendar, or starts an empty one when Load returns null, then hands
 * it to the view and opens the day view. Saving first commits edits still open in the view,
 * creates the file's folder, writes the file and clears Changed. Closing saves only a changed
 * calendar and then disposes it. The Edit items forward to the view's text operations, and Cut and
 * Copy are enabled only while the view reports selected text.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace RetroCalendar
{
    public partial class MainForm : Form
    {
        private string _path;

        public MainForm(string path)
        {
            InitializeComponent();
            _path = path;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Runs after CalView's Load has created its views, so both get the calendar.
            Calendar cal = Calendar.Load(_path);
            if (cal == null)
            {
                cal = new Calendar();
            }
            calView.CurrentCalendar = cal;
            calView.SetDayView();
        }

        private void SaveCalendar()
        {
            calView.Commit();
            // GetFullPath gives a bare file name its folder, so CreateDirectory always receives a
            // directory; it does nothing when the folder exists.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
            calView.CurrentCalendar.Save(_path);
            calView.CurrentCalendar.Changed = false;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            calView.Commit();
            // Commit runs first so that text still being edited counts toward Changed; an
            // unchanged calendar leaves the file untouched, which the close test checks by the
            // file's timestamp.
            if (calView.CurrentCalendar.Changed)
            {
                SaveCalendar();
            }
            calView.CurrentCalendar.Dispose();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveCalendar();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void editToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            bool selected = calView.SelectedText() != "";
            cutToolStripMenuItem.Enabled = selected;
            copyToolStripMenuItem.Enabled = selected;
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            calView.CutText();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            calView.CopyText();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            calView.PasteText(Clipboard.GetText());
        }

        private void dayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            calView.SetDayView();
        }

        private void monthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            calView.SetMonthView();
        }
    }
}
