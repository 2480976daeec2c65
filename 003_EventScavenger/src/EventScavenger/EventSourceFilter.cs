namespace EventScavenger
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Picks event sources from those the data access object has seen.
    /// </summary>
    public class EventSourceFilter : Form
    {
        private CheckedListBox lstSources;
        private Panel panel1;
        private Button cmdOK;
        private Button cmdCancel;

        public EventSourceFilter()
        {
            this.InitializeComponent();
        }

        public List<string> SelectedSources { get; set; } = new List<string>();

        public bool AllowNone { get; set; }

        private void InitializeComponent()
        {
            this.lstSources = new CheckedListBox();
            this.panel1 = new Panel();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.lstSources.CheckOnClick = true;
            this.lstSources.Dock = DockStyle.Fill;
            this.lstSources.Name = "lstSources";
            this.lstSources.ItemCheck += new ItemCheckEventHandler(this.lstSources_ItemCheck);
            this.cmdOK.Location = new Point(0x8c, 6);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(0x4b, 0x17);
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new Point(0xdd, 6);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(0x4b, 0x17);
            this.cmdCancel.Text = "Cancel";
            this.panel1.Controls.Add(this.cmdOK);
            this.panel1.Controls.Add(this.cmdCancel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Size = new Size(0x12c, 40);
            base.AcceptButton = this.cmdOK;
            base.CancelButton = this.cmdCancel;
            base.ClientSize = new Size(0x12c, 0x13e);
            base.Controls.Add(this.lstSources);
            base.Controls.Add(this.panel1);
            base.Name = "EventSourceFilter";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Event source filter";
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            this.SelectedSources = this.lstSources.CheckedItems.Cast<string>().ToList();
            base.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void lstSources_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The event comes before the check changes, so the new state is counted by hand.
            this.cmdOK.Enabled = this.AllowNone || (this.lstSources.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1) > 0);
        }

        public DialogResult Show(EventScavengerDAL sqlEventSource)
        {
            foreach (string source in sqlEventSource.AvailableSources)
            {
                this.lstSources.Items.Add(source, this.SelectedSources.Contains(source));
            }
            this.cmdOK.Enabled = this.AllowNone || (this.lstSources.CheckedItems.Count > 0);
            return this.ShowDialog();
        }
    }
}
