/*
 * Groups the event list view by sub-item text and charts how many list items fall under each value
 * of one column. The two grouping helpers assign every item in lvwEvents to a group keyed on
 * column text, label each group with its item count, then queue SetListViewGroupStateDefault
 * through DelayExecute to rewrite those labels and mark the groups collapsible. Each pie menu
 * handler counts the current list items per value of one column, sorts the keys as text and hands
 * the pairs to ShowPieGraph. ShowPieGraph folds slices at or below minPieRestPerc into one "Other"
 * slice and opens a PieGraphView.
 */
using System;
using System.Linq;
using System.Timers;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using EventReader.Controls;
using EventReader.Forms;

namespace EventScavenger
{
    public partial class MainForm : Form
    {
        #region [Event Handlers]

        #region [Main Menu Event Handlers]

        private void groupBySummaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // While the initializing flag is set, the click changes nothing, so the menu checks,
            // the list and the saved ItemsGroupBy setting are left as they are.
            if (!initializing)
            {
                SetGroupByToolStripChecks(ItemsGroupBy.Summary);
                RefreshList();
                // The enum is stored as its int value, so the setting holds a number rather than a
                // name.
                Properties.Settings.Default.ItemsGroupBy = (int)ItemsGroupBy.Summary;
            }
        }

        /// <summary>
        /// Builds each group key from two sub-item texts, each cut to a maximum length, and merges
        /// them with the caller's format string; items whose cut texts match share one group.
        /// </summary>
        private void SetListViewGroupOptionsCombo(string groupDesc, int subitemIndex1, int subitemIndex2, SortOrder sortOrder, string format, int length1, int length2)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                lvwEvents.ShowGroups = true;
                lvwEvents.GroupDescription = groupDesc;

                lvwEvents.BeginUpdate();

                // These hold how many characters to keep. A text shorter than the limit is kept
                // whole, so Substring never reads past its end.
                int subLength1;
                int subLength2;
                foreach (ListViewItem item in lvwEvents.Items)
                {
                    // Example: with length1 = 5 and the text "SERVER01", subLength1 is 5 and
                    // "SERVE" is used. With the text "DB1", subLength1 is 3 and all of "DB1" is
                    // kept.
                    subLength1 = (item.SubItems[subitemIndex1].Text.Length > length1 ? length1 : item.SubItems[subitemIndex1].Text.Length);
                    subLength2 = (item.SubItems[subitemIndex2].Text.Length > length2 ? length2 : item.SubItems[subitemIndex2].Text.Length);

                    // Example: with the format "{0} / {1}" and cut texts "SERVE" and "Error", the
                    // item is assigned the group that GetCreateGroup returns for "SERVE / Error".
                    item.Group = lvwEvents.GetCreateGroup(string.Format(format, item.SubItems[subitemIndex1].Text.Substring(0, subLength1), item.SubItems[subitemIndex2].Text.Substring(0, subLength2)));
                }

                lvwEvents.EndUpdate();

                // Footers are set only after EndUpdate, when every item has its group, so each
                // count covers all of that group's items.
                foreach (ListViewGroup lvwGroup in lvwEvents.Groups)
                {
                    lvwEvents.SetGroupFooter(lvwGroup, string.Format("  {0} item(s)", lvwGroup.Items.Count));
                }

                // The deferred call sets the footers again and makes the groups collapsible once
                // the 200 delay given to DelayExecute has passed.
                DelayExecute.Execute(this, 200, new DelayExecuteDelegate(SetListViewGroupStateDefault));
            }
            catch (Exception exc)
            {
                // Any failure while grouping is shown to the user in a message box, and the
                // finally block still restores the cursor.
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Single-column version of SetListViewGroupOptionsCombo: the group key is the full, uncut
        /// text of one sub-item, so each distinct text gets its own group.
        /// </summary>
        private void SetListViewGroupOptions(string groupDesc, int subitemIndex, SortOrder sortOrder)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                lvwEvents.ShowGroups = true;
                lvwEvents.GroupDescription = groupDesc;

                lvwEvents.BeginUpdate();

                foreach (ListViewItem item in lvwEvents.Items)
                {
                    item.Group = lvwEvents.GetCreateGroup(item.SubItems[subitemIndex].Text);
                }

                lvwEvents.EndUpdate();

                foreach (ListViewGroup lvwGroup in lvwEvents.Groups)
                {
                    lvwEvents.SetGroupFooter(lvwGroup, string.Format("  {0} item(s)", lvwGroup.Items.Count));
                }

                DelayExecute.Execute(this, 200, new DelayExecuteDelegate(SetListViewGroupStateDefault));
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs later through DelayExecute. It sets the count footers on every current group and
        /// then makes the groups collapsible, all inside one BeginUpdate/EndUpdate pair.
        /// </summary>
        private void SetListViewGroupStateDefault()
        {
            lvwEvents.BeginUpdate();

            foreach (ListViewGroup lvwGroup in lvwEvents.Groups)
            {
                lvwEvents.SetGroupFooter(lvwGroup, string.Format("  {0} item(s)", lvwGroup.Items.Count));
            }

            lvwEvents.SetGroupState(ListViewGroupState.Collapsible);
            lvwEvents.EndUpdate();
        }

        /// <summary>
        /// Counts list items per distinct text in sub-item 0. Keys are compared and sorted as plain
        /// strings, and every group holds at least one item, so every count is 1 or more.
        /// </summary>
        private void perMachineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<System.Collections.DictionaryEntry> pieList =
                (from ListViewItem r in lvwEvents.Items
                 group r by r.SubItems[0].Text into g
                 orderby g.Key
                 select new System.Collections.DictionaryEntry
                 {
                     Key = g.Key,
                     Value = g.Count(),
                 }).ToList();

            ShowPieGraph("Machines", pieList);
        }

        /// <summary>
        /// Same count as the handler above, taken over sub-item 1.
        /// </summary>
        private void perEventlogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<System.Collections.DictionaryEntry> pieList =
                (from ListViewItem r in lvwEvents.Items
                 group r by r.SubItems[1].Text into g
                 orderby g.Key
                 select new System.Collections.DictionaryEntry
                 {
                     Key = g.Key,
                     Value = g.Count(),
                 }).ToList();

            ShowPieGraph("Eventlog", pieList);
        }

        /// <summary>
        /// Same count as the handler above, taken over sub-item 2.
        /// </summary>
        private void perTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<System.Collections.DictionaryEntry> pieList =
                (from ListViewItem r in lvwEvents.Items
                 group r by r.SubItems[2].Text into g
                 orderby g.Key
                 select new System.Collections.DictionaryEntry
                 {
                     Key = g.Key,
                     Value = g.Count(),
                 }).ToList();

            ShowPieGraph("Type", pieList);
        }

        /// <summary>
        /// Groups on sub-item 3 exactly as written. Keys are sorted as text, so the slices come out
        /// in date order only if the date string sorts that way.
        /// </summary>
        private void perDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<System.Collections.DictionaryEntry> pieList =
                (from ListViewItem r in lvwEvents.Items
                 group r by r.SubItems[3].Text into g
                 orderby g.Key
                 select new System.Collections.DictionaryEntry
                 {
                     Key = g.Key,
                     Value = g.Count(),
                 }).ToList();

            ShowPieGraph("Date", pieList);
        }

        /// <summary>
        /// Keeps only the first two characters of sub-item 4 and appends ":00", so "14:35:10" is
        /// counted under "14:00". The time text must have at least two characters.
        /// </summary>
        private void perHourToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<System.Collections.DictionaryEntry> pieList =
                (from ListViewItem r in lvwEvents.Items
                 group r by r.SubItems[4].Text.Substring(0, 2) + ":00" into g
                 orderby g.Key
                 select new System.Collections.DictionaryEntry
                 {
                     Key = g.Key,
                     Value = g.Count(),
                 }).ToList();

            ShowPieGraph("Hour", pieList);
        }

        /// <summary>
        /// Joins the sub-item 3 text with the hour bucket built as above, so every date and hour
        /// pair gets its own slice, for example "&lt;date&gt; 14:00".
        /// </summary>
        private void perDateHourToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<System.Collections.DictionaryEntry> pieList =
                (from ListViewItem r in lvwEvents.Items
                 group r by r.SubItems[3].Text + " " + r.SubItems[4].Text.Substring(0, 2) + ":00" into g
                 orderby g.Key
                 select new System.Collections.DictionaryEntry
                 {
                     Key = g.Key,
                     Value = g.Count(),
                 }).ToList();

            ShowPieGraph("Date + Hour", pieList);
        }

        /// <summary>
        /// Same count as the machine handler, taken over sub-item 5.
        /// </summary>
        private void perSourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<System.Collections.DictionaryEntry> pieList =
                (from ListViewItem r in lvwEvents.Items
                 group r by r.SubItems[5].Text into g
                 orderby g.Key
                 select new System.Collections.DictionaryEntry
                 {
                     Key = g.Key,
                     Value = g.Count(),
                 }).ToList();

            ShowPieGraph("Source", pieList);
        }

        /// <summary>
        /// Same count as the machine handler, taken over sub-item 6. The IDs are sorted as text, so
        /// "100" comes before "20".
        /// </summary>
        private void perEventIDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<System.Collections.DictionaryEntry> pieList =
                (from ListViewItem r in lvwEvents.Items
                 group r by r.SubItems[6].Text into g
                 orderby g.Key
                 select new System.Collections.DictionaryEntry
                 {
                     Key = g.Key,
                     Value = g.Count(),
                 }).ToList();

            ShowPieGraph("Event ID", pieList);
        }

        /// <summary>
        /// Turns key and count pairs into four parallel arrays (values, offsets, labels, legend),
        /// where index i describes one slice in all four. An empty list shows nothing.
        /// </summary>
        private void ShowPieGraph(string caption, List<System.Collections.DictionaryEntry> pieList)
        {
            try
            {
                if (pieList.Count > 0)
                {
                    System.Collections.ArrayList pieValues = new System.Collections.ArrayList();
                    System.Collections.ArrayList pieOffsets = new System.Collections.ArrayList();
                    System.Collections.ArrayList pieLabels = new System.Collections.ArrayList();
                    System.Collections.ArrayList legendText = new System.Collections.ArrayList();

                    long pieTotal = 0L;
                    long pieRest = 0L;

                    foreach (System.Collections.DictionaryEntry entry in pieList)
                    {
                        // Each Value is converted to text and parsed back as a long, so counts
                        // stored as int or long both work.
                        pieTotal += Int64.Parse(entry.Value.ToString());
                    }

                    // Protects the percentage divisions below from a zero total. Counts from the
                    // handlers are always 1 or more, so this return is reached only with other
                    // input.
                    if (pieTotal == 0)
                    {
                        return;
                    }

                    long itemCount;
                    double itemPercentage;
                    string graphItem;

                    foreach (System.Collections.DictionaryEntry entry in pieList)
                    {
                        itemCount = Int64.Parse(entry.Value.ToString());

                        // The comparison is strict, so a slice exactly at minPieRestPerc goes to
                        // Other. Example: with counts 90, 6 and 4 and a threshold of 5, the first
                        // two get their own slices, "(90.0%)" and "(6.0%)", and the 4 is added to
                        // pieRest.
                        if (((100.0d * itemCount) / pieTotal) > minPieRestPerc)
                        {
                            pieValues.Add((decimal)(itemCount));

                            itemPercentage = ((100.0d * itemCount) / pieTotal);
                            // Every offset is 0f. One offset is still added per value so that the
                            // four lists stay the same length.
                            pieOffsets.Add(0f);

                            graphItem = string.Format("{0} ({1}%)", entry.Key.ToString(), itemPercentage.ToString("0.0"));

                            pieLabels.Add(graphItem);
                            legendText.Add(graphItem);
                        }
                        else
                        {
                            pieRest += itemCount;
                        }
                    }

                    // The "Other" slice is added last, and only when at least one entry fell at or
                    // below the threshold. In the example above it reads "Other (4.0%)".
                    if (pieRest > 0)
                    {
                        pieValues.Add((decimal)(pieRest));

                        itemPercentage = ((100.0d * pieRest) / pieTotal);
                        pieOffsets.Add(0f);

                        graphItem = string.Format("Other ({0}%)", itemPercentage.ToString("0.0"));

                        pieLabels.Add(graphItem);
                        legendText.Add(graphItem);
                    }

                    // ArrayList.ToArray with an element type builds typed arrays, so the casts
                    // succeed only because each list holds just that one type.
                    decimal[] pieValues_ = (decimal[])(pieValues.ToArray(typeof(decimal)));
                    float[] pieOffsets_ = (float[])(pieOffsets.ToArray(typeof(float)));
                    string[] pieLabels_ = (string[])(pieLabels.ToArray(typeof(string)));
                    string[] legendText_ = (string[])(legendText.ToArray(typeof(string)));

                    PieGraphView pieForm = new PieGraphView();
                    pieForm.ShowPieChart(caption, pieLabels_, legendText_, pieValues_, pieOffsets_);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region [Misc Event Handlers]

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Follows the standard Form pattern: components are disposed only on an explicit
            // dispose, while the base class is called in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #endregion
    }
}
