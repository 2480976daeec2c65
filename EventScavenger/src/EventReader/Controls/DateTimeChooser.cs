/*
 * Wraps one DateTimePicker that fills the control and passes SelectedDateTime straight through to
 * the picker's Value, so a date and a time to the second can be read and set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EventReader.Controls
{
    /// <summary>
    /// Picks a date and a time to the second.
    /// </summary>
    public class DateTimeChooser : UserControl
    {
        private DateTimePicker dtpDateTime;

        public DateTimeChooser()
        {
            this.dtpDateTime = new DateTimePicker();
            // HH gives hours 0 to 23, but this format takes effect only once Format is set to
            // Custom on the next line.
            this.dtpDateTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dtpDateTime.Format = DateTimePickerFormat.Custom;
            this.dtpDateTime.Dock = DockStyle.Fill;
            this.Controls.Add(this.dtpDateTime);
            this.Size = new Size(150, 20);
        }

        public DateTime SelectedDateTime
        {
            get { return this.dtpDateTime.Value; }
            set { this.dtpDateTime.Value = value; }
        }
    }
}
