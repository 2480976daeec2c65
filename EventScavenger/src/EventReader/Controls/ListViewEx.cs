using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Linq;

namespace EventReader.Controls
{
    /// <summary>
    /// Group collapse state and footers are written with LVM_SETGROUPINFO sent straight to the
    /// native list view.
    /// </summary>
    public class ListViewEx : ListView
    {
        #region Interop Members
        // P/Invoke declarations
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        [Description("Sends the specified message to a window or windows. The SendMessage function calls the " +
        "window procedure for the specified window and does not return until the window procedure has processed " +
        "the message. To send a message and return immediately, use the SendMessageCallback or SendNotifyMessage " +
        "function. To post a message to a thread's message queue and return immediately, use the PostMessage or " +
        "PostThreadMessage function.")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, ref LVGROUP lParam);

        // Constants
        private const int LVM_FIRST = 0x1000;
        /// <summary>
        /// LVM_FIRST + 147 is the list-view message that writes the group fields named in the
        /// structure's Mask. The target group is given in both wParam and IGroupId.
        /// </summary>
        private const int LVM_SETGROUPINFO = (LVM_FIRST + 147);
        private const int WM_LBUTTONUP = 0x0202;

        #endregion 

        private delegate void CallBackSetGroupState(ListViewGroup lstvwgrp, ListViewGroupState state);
        private delegate void CallbackSetGroupString(ListViewGroup lstvwgrp, string value);

        public ListViewEx()
        :base()
        {
            //reduce flicker while painting
            this.DoubleBuffered = true;

            //Force the view to be details so the group stuff work
            this.View = View.Details;
        }

        #region Bulk Load Members
        /// <summary>
        /// Bulkloads the list
        /// </summary>
        /// <param name="items"></param>
        public void BulkLoadListViewItems(ListViewItem[] items)
        {
            // BeginUpdate suppresses repainting while the whole array is added in one call.
            this.BeginUpdate();
            Items.AddRange(items);
            this.EndUpdate();
        }

        public void BulkLoadListViewItems(List<ListViewItem> items)
        {
            this.BulkLoadListViewItems(items.ToArray());
        }

        #endregion 

        #region Group Accessor Methods

        /// <summary>
        /// Reads the group's non-public ID by reflection, because the native group is keyed by that
        /// ID rather than by its position in Groups. Returns null when the property is missing or
        /// not an int, and callers then fall back to the index.
        /// </summary>
        private static int? GetGroupID(ListViewGroup lstvwgrp)
        {
            int? value = null;
            Type lvgType = lstvwgrp.GetType();
            if (lvgType != null)
            {
                PropertyInfo pInfoID = lvgType.GetProperty("ID", BindingFlags.Instance | BindingFlags.NonPublic);
                if (pInfoID != null)
                {
                    object val = pInfoID.GetValue(lstvwgrp, null);
                    if (val != null)
                    {
                        value = val as int?;
                    }
                }
            }
            return value;
        }

        private static void setGrpState(ListViewGroup lstvwgrp, ListViewGroupState state)
        {
            // No need if XP.
            if (Environment.OSVersion.Version.Major < 6)
            {
                // Group messages are sent only on major version 6 or later. Earlier systems return
                // without any change.
                return;
            }

            if (lstvwgrp == null
                || lstvwgrp.ListView == null)
            {
                return;
            }

            // The native control must be messaged from its owning thread, so the call re-enters
            // itself there through Invoke, which blocks until it completes.
            if (lstvwgrp.ListView.InvokeRequired)
            {
                //callback on GUI thread
                lstvwgrp.ListView.Invoke(new CallBackSetGroupState(setGrpState),
                    new object[] { lstvwgrp, state });

                return;
            }

            ///3/21/2012  Added support for sorted listviews because the ListViewItem.GroupID property 
            ///            references the Group.ID property and not the Group Index
            int? groupID = ListViewEx.GetGroupID(lstvwgrp);
            int grpIndex = lstvwgrp.ListView.Groups.IndexOf(lstvwgrp);

            LVGROUP groupInfo = new LVGROUP();
            // CbSize must hold the structure size before sending, because the native control uses
            // it to read the structure.
            groupInfo.CbSize = Marshal.SizeOf(groupInfo);
            groupInfo.State = state;
            // Mask names only State, so the other fields of groupInfo are not applied.
            groupInfo.Mask = ListViewGroupMask.State;

            if (groupID != null)
            {
                groupInfo.IGroupId = (int)groupID;
                SendMessage(lstvwgrp.ListView.Handle, ListViewEx.LVM_SETGROUPINFO, (int)groupID, ref groupInfo);
                SendMessage(lstvwgrp.ListView.Handle, ListViewEx.LVM_SETGROUPINFO, (int)groupID, ref groupInfo);
            }
            else
            {
                groupInfo.IGroupId = grpIndex;
                SendMessage(lstvwgrp.ListView.Handle, ListViewEx.LVM_SETGROUPINFO, grpIndex, ref groupInfo);
                SendMessage(lstvwgrp.ListView.Handle, ListViewEx.LVM_SETGROUPINFO, grpIndex, ref groupInfo);
            }

            // Refresh repaints so the new state shows at once. The footer setter does not refresh.
            lstvwgrp.ListView.Refresh();
        }

        private static void setGrpFooter(ListViewGroup lstvwgrp, string footer)
        {
            // No need if XP.
            if (Environment.OSVersion.Version.Major < 6)
            {
                return;
            }

            if (lstvwgrp == null
                || lstvwgrp.ListView == null)
            {
                return;
            }

            if (lstvwgrp.ListView.InvokeRequired)
            {
                //callback on GUI thread
                lstvwgrp.ListView.Invoke(new CallbackSetGroupString(setGrpFooter),
                    new object[] { lstvwgrp, footer });

                return;
            }

            ///3/21/2012  Added support for sorted listviews because the ListViewItem.GroupID property 
            ///            references the Group.ID property and not the Group Index
            int? groupID = ListViewEx.GetGroupID(lstvwgrp);
            int grpIndex = lstvwgrp.ListView.Groups.IndexOf(lstvwgrp);

            LVGROUP groupInfo = new LVGROUP();
            groupInfo.CbSize = Marshal.SizeOf(groupInfo);
            groupInfo.PszFooter = footer;
            // Mask limits the update to the footer text.
            groupInfo.Mask = ListViewGroupMask.Footer;

            if (groupID != null)
            {
                groupInfo.IGroupId = (int)groupID;
                SendMessage(lstvwgrp.ListView.Handle, ListViewEx.LVM_SETGROUPINFO, (int)groupID, ref groupInfo);
            }
            else
            {
                groupInfo.IGroupId = grpIndex;
                SendMessage(lstvwgrp.ListView.Handle, ListViewEx.LVM_SETGROUPINFO, grpIndex, ref groupInfo);
            }
        }

        #endregion 

        #region Group State Rendering Members
        /// <summary>
        /// Sets the group to be collapsed or expanded (not the same as the Collpasible and
        /// Hidden members which display the XP style expander buttons for the groups)
        /// </summary>
        /// <param name="lvg"></param>
        /// <param name="state"></param>
        public void SetGroupState(ListViewGroup lvg, ListViewGroupState state)
        {
            setGrpState(lvg, state);
        }

        /// <summary>
        /// Applies to every group in Groups. Each call refreshes the control separately.
        /// </summary>
        public void SetGroupState(ListViewGroupState state)
        {
            foreach (ListViewGroup lvg in Groups)
            {
                setGrpState(lvg, state);
            }
        }
        #endregion 

        public void SetGroupFooter(ListViewGroup lvg, string footerText)
        {
            setGrpFooter(lvg, footerText);
        }

        #region overrides
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONUP)
            {
                //ensure that the default button clicking still works normally
                base.DefWndProc(ref m);
            }

            //call the inherited WndProc
            base.WndProc(ref m);
        }
        #endregion 

        #region Group Formatting
        #region Group Value Formatting Members
        /// <summary>
        /// Specifies the string format to be applied to the group header append value
        /// </summary>
        [Description("Specifies how the group header should be formatted")]
        public string GroupFormat
        {
            get
            {
                return this.groupFormatString;
            }
            set
            {
                this.groupFormatString = value;
            }
        }

        /// <summary>
        /// Index 0 is the truncated group value and index 1 the description. With the defaults,
        /// value "Application" and an empty description give " : Application".
        /// </summary>
        private string groupFormatString = "{1} : {0}";

        /// <summary>
        /// Specifies the maximum number of characters that should be appended to the
        /// group header when formatting
        /// </summary>
        [Description("Specifies the maximum length allowed for the group header when formatting")]
        public int GroupDescriptionMaxLength
        {
            get
            {
                return this.maxGroupDescription;
            }
            set
            {
                this.maxGroupDescription = value;
            }
        }

        /// <summary>
        /// Limits only the value before formatting, so the header can be longer. Must not be
        /// negative: with a negative limit, Substring throws for any value.
        /// </summary>
        private int maxGroupDescription = 50;

        /// <summary>
        /// Specifies a description for the group header of the form:
        /// GroupDescription:  GroupString
        /// with the GroupDescription included when the GetCreateGroup method is called without a description.
        /// </summary>
        [Description("Specifies a description that is used during formatting for the group header")]
        public string GroupDescription
        {
            get
            {
                return this.groupDesc;
            }
            set
            {
                this.groupDesc = value;
            }
        }

        private string groupDesc = "";
        #endregion 

        /// <summary>
        /// This method will search for the group with a given groupDesc/appendedvalue
        /// combination. 
        /// </summary>
        /// <param name="groupValue"></param>
        /// <returns></returns>
        public ListViewGroup GetCreateGroup(string groupValue)
        {
            return this.GetCreateGroup(this.groupDesc, groupValue);
        }

        /// <summary>
        /// This method will search for the group with a given groupDesc/appendedvalue
        /// combination. 
        /// </summary>
        /// <param name="groupDesc"></param>
        /// <param name="groupValue"></param>
        /// <returns></returns>
        public ListViewGroup GetCreateGroup(string groupDesc, string groupValue)
        {
            //format the value based on the groupFormatString, groupDesc, and groupValue
            if (groupValue.Length > this.maxGroupDescription)
            {
                groupValue = groupValue.Substring(0, this.maxGroupDescription);
            }
            // For example, with description "Source" and a 60 character value, the first 50
            // characters are kept and the header is "Source : " followed by them.
            groupValue = string.Format(this.groupFormatString, groupValue, groupDesc);

            //determine if the formatted value already exists
            foreach (ListViewGroup lvg in this.Groups)
            {
                // Headers match ignoring case, so values that differ only in case, or are equal
                // after truncation, share one group.
                if (lvg.Header.ToUpper() == groupValue.ToUpper())
                {
                    return lvg;
                }
            }

            ListViewGroup newGrp = new ListViewGroup(groupValue);
            // New groups go to the end of Groups, so display order follows call order.
            this.Groups.Add(newGrp);

            return newGrp;
        }

        /// <summary>
        /// Bulk loads a list of unique values into groups based on those unique
        /// values
        /// </summary>
        /// <param name="groupValues"></param>
        public void GroupBulkLoad(List<string>  groupValues)
        {
            this.GroupBulkLoad(this.groupDesc, groupValues, SortOrder.Ascending);
        }

        /// <summary>
        /// Bulk loads a list of unique values into groups based on those unique
        /// values
        /// </summary>
        /// <param name="groupValues"></param>
        /// <param name="sortOrder"></param>
        public void GroupBulkLoad(List<string> groupValues, SortOrder sortOrder)
        {
            this.GroupBulkLoad(this.groupDesc, groupValues, sortOrder);
        }

        /// <summary>
        /// Bulk loads a list of unique values into groups based on those unique
        /// values
        /// </summary>
        /// <param name="groupDesc"></param>
        /// <param name="groupValues"></param>
        /// <param name="sortOrder"></param>
        public void GroupBulkLoad(string groupDesc, List<string> groupValues, SortOrder sortOrder)
        {
            //turn off paining to increase performance
            this.BeginUpdate();
            
            //clear all of the existing groups
            this.Groups.Clear();

            // Sorts the caller's list in place, and a null list throws here. Existing groups were
            // cleared above. Ordering uses raw values, before truncation and formatting.
            groupValues.Sort();
            if (sortOrder == SortOrder.Ascending)
            {
                foreach (string s in from n in groupValues
                                     orderby n ascending
                                     select n)
                {
                    this.GetCreateGroup(groupDesc, s);
                }
            }
            else
            {
                foreach (string s in from n in groupValues
                                     orderby n descending
                                     select n)
                {
                    this.GetCreateGroup(groupDesc, s);
                }
            }

            //allow paining
            this.EndUpdate();
        }
        #endregion 
    }
}
