namespace EventScavenger
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Picks event IDs from those the data access object has seen.
    /// </summary>
    public class EventIDFilter : Form
    {
        private CheckedListBox lstEventIDs;
        private Panel panel1;
        private Button cmdOK;
        private Button cmdCancel;

        public EventIDFilter()
        {
            this.InitializeComponent();
        }

        public List<int> SelectedIds { get; set; } = new List<int>();

        public bool AllowNone { get; set; }

        private void InitializeComponent()
        {
            this.lstEventIDs = new CheckedListBox();
            this.panel1 = new Panel();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.lstEventIDs.CheckOnClick = true;
            this.lstEventIDs.Dock = DockStyle.Fill;
            this.lstEventIDs.Name = "lstEventIDs";
            this.lstEventIDs.ItemCheck += new ItemCheckEventHandler(this.lstEventIDs_ItemCheck);
            this.cmdOK.Location = new Point(0x3b, 6);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(0x4b, 0x17);
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new Point(0x8c, 6);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(0x4b, 0x17);
            this.cmdCancel.Text = "Cancel";
            this.panel1.Controls.Add(this.cmdOK);
            this.panel1.Controls.Add(this.cmdCancel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Size = new Size(0xe3, 40);
            base.AcceptButton = this.cmdOK;
            base.CancelButton = this.cmdCancel;
            base.ClientSize = new Size(0xe3, 0x13e);
            base.Controls.Add(this.lstEventIDs);
            base.Controls.Add(this.panel1);
            base.Name = "EventIDFilter";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Event ID filter";
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            this.SelectedIds = this.lstEventIDs.CheckedItems.Cast<int>().ToList();
            base.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void lstEventIDs_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The event comes before the check changes, so the new state is counted by hand.
            this.cmdOK.Enabled = this.AllowNone || (this.lstEventIDs.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1) > 0);
        }

        public DialogResult Show(EventScavengerDAL sqlEventSource)
        {
            foreach (int id in sqlEventSource.AvailableEventIDs)
            {
                this.lstEventIDs.Items.Add(id, this.SelectedIds.Contains(id));
            }
            this.cmdOK.Enabled = this.AllowNone || (this.lstEventIDs.CheckedItems.Count > 0);
            return this.ShowDialog();
        }
    }
}
