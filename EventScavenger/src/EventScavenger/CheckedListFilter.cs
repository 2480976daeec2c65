/*
 * A modal dialog base that lists items with check boxes. Subclasses call ShowItems with the
 * choices and the current selection, then read CheckedItems once it returns OK. Unless AllowNone
 * is set, OK stays disabled while nothing is checked.
 */
namespace EventScavenger
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The dialog of EventIDFilter and EventSourceFilter: checks items of a list.
    /// </summary>
    public class CheckedListFilter : Form
    {
        private CheckedListBox lstItems;
        private Panel panel1;
        private Button cmdOK;
        private Button cmdCancel;

        /// <summary>
        /// Width sets the client width, and the OK and Cancel buttons are placed from its right
        /// edge.
        /// </summary>
        protected CheckedListFilter(string name, string text, int width)
        {
            this.InitializeComponent(width);
            base.Name = name;
            this.Text = text;
        }

        public bool AllowNone { get; set; }

        protected IList CheckedItems
        {
            get { return this.lstItems.CheckedItems; }
        }

        private void InitializeComponent(int width)
        {
            this.lstItems = new CheckedListBox();
            this.panel1 = new Panel();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.lstItems.CheckOnClick = true;
            this.lstItems.Dock = DockStyle.Fill;
            this.lstItems.Name = "lstItems";
            this.lstItems.ItemCheck += new ItemCheckEventHandler(this.lstItems_ItemCheck);
            this.cmdOK.Location = new Point(width - 168, 6);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new Point(width - 87, 6);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.Text = "Cancel";
            this.panel1.Controls.Add(this.cmdOK);
            this.panel1.Controls.Add(this.cmdCancel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Size = new Size(width, 40);
            base.AcceptButton = this.cmdOK;
            base.CancelButton = this.cmdCancel;
            base.ClientSize = new Size(width, 318);
            base.Controls.Add(this.lstItems);
            base.Controls.Add(this.panel1);
            base.StartPosition = FormStartPosition.CenterScreen;
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            base.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// For example, with one item checked and being unchecked the count is 1 - 1 = 0, so OK is
        /// disabled unless AllowNone is set.
        /// </summary>
        private void lstItems_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The event comes before the check changes, so the new state is counted by hand.
            this.cmdOK.Enabled = this.AllowNone || (this.lstItems.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1) > 0);
        }

        /// <summary>
        /// Lists the items, those selected checked, and shows the dialog.
        /// </summary>
        protected DialogResult ShowItems(IEnumerable items, IList selected)
        {
            foreach (object item in items)
            {
                this.lstItems.Items.Add(item, selected.Contains(item));
            }
            // OK's first state follows the preselection: with nothing preselected and AllowNone
            // false, the user must check an item first.
            this.cmdOK.Enabled = this.AllowNone || (this.lstItems.CheckedItems.Count > 0);
            return this.ShowDialog();
        }
    }
}
