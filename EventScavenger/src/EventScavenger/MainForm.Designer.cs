using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EventReader.Controls;
using ZalsaVel.Controls;


namespace EventScavenger
{
    partial class MainForm
    {
        private IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.exportAllToolStripMenuItem = new ToolStripMenuItem();
            this.exportSelectedToolStripMenuItem = new ToolStripMenuItem();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.findToolStripMenuItem = new ToolStripMenuItem();
            this.searchFullTextToolStripMenuItem = new ToolStripMenuItem();
            this.viewToolStripMenuItem = new ToolStripMenuItem();
            this.viewHideFiltersToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.groupByToolStripMenuItem = new ToolStripMenuItem();
            this.groupByNoneToolStripMenuItem = new ToolStripMenuItem();
            this.groupByMachineToolStripMenuItem = new ToolStripMenuItem();
            this.groupByLogToolStripMenuItem = new ToolStripMenuItem();
            this.groupByTypeToolStripMenuItem = new ToolStripMenuItem();
            this.groupBySourceToolStripMenuItem = new ToolStripMenuItem();
            this.groupByEventIDToolStripMenuItem = new ToolStripMenuItem();
            this.groupByDateToolStripMenuItem = new ToolStripMenuItem();
            this.groupByHourToolStripMenuItem = new ToolStripMenuItem();
            this.groupByMonthToolStripMenuItem = new ToolStripMenuItem();
            this.groupBySummaryToolStripMenuItem = new ToolStripMenuItem();
            this.expandAllToolStripMenuItem = new ToolStripMenuItem();
            this.collapseAllToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.pieChartsToolStripMenuItem = new ToolStripMenuItem();
            this.perMachineToolStripMenuItem = new ToolStripMenuItem();
            this.perEventlogToolStripMenuItem = new ToolStripMenuItem();
            this.perTypeToolStripMenuItem = new ToolStripMenuItem();
            this.perDateToolStripMenuItem = new ToolStripMenuItem();
            this.perHourToolStripMenuItem = new ToolStripMenuItem();
            this.perDateHourToolStripMenuItem = new ToolStripMenuItem();
            this.perSourceToolStripMenuItem = new ToolStripMenuItem();
            this.perEventIDToolStripMenuItem = new ToolStripMenuItem();
            this.machineLogsToolStripMenuItem = new ToolStripMenuItem();
            this.addMachineLogToolStripMenuItem = new ToolStripMenuItem();
            this.editMachineLogToolStripMenuItem = new ToolStripMenuItem();
            this.setImportDatabaseToolStripMenuItem = new ToolStripMenuItem();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonAutoUpdate = new ToolStripButton();
            this.toolStripLabel1 = new ToolStripLabel();
            this.rateToolStripComboBox = new ToolStripComboBox();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripButtonHighLightMachineLogs = new ToolStripButton();
            this.toolStripButtonHighLightEventIDs = new ToolStripButton();
            this.toolStripButtonHighLightSources = new ToolStripButton();
            this.panFilters = new Panel();
            this.cmdFilterPanelSizeToggle = new Button();
            this.lblFilterSummary = new Label();
            this.cmdFilterPanelSizeToggle2 = new Button();
            this.panFilterDetails = new Panel();
            this.label1 = new Label();
            this.cboTypeFilter = new ComboBox();
            this.label2 = new Label();
            this.cboMaxEntriesFilter = new ComboBox();
            this.label3 = new Label();
            this.txtTextSearch = new TextBox();
            this.cmdApplyQuickFilter = new Button();
            this.label4 = new Label();
            this.fromDateTimeChooser = new DateTimeChooser();
            this.label5 = new Label();
            this.toDateTimeChooser = new DateTimeChooser();
            this.chkStayUpToDate = new CheckBox();
            this.label6 = new Label();
            this.listTextBoxMLE = new ListTextBox();
            this.label7 = new Label();
            this.listTextBoxSource = new ListTextBox();
            this.label8 = new Label();
            this.listTextBoxEventID = new ListTextBox();
            this.label9 = new Label();
            this.cboViews = new ComboBox();
            this.lvwProfiles = new ListView();
            this.contextMenuStripProfiles = new ContextMenuStrip(this.components);
            this.applyFilterProfileToolStripMenuItem = new ToolStripMenuItem();
            this.splitContainer1 = new SplitContainer();
            this.lvwEvents = new ListViewEx();
            this.columnHeaderMachine = new ColumnHeader();
            this.columnHeaderLog = new ColumnHeader();
            this.columnHeaderType = new ColumnHeader();
            this.columnHeaderDate = new ColumnHeader();
            this.columnHeaderTime = new ColumnHeader();
            this.columnHeaderSource = new ColumnHeader();
            this.columnHeaderEventID = new ColumnHeader();
            this.columnHeaderSummary = new ColumnHeader();
            this.rtxtEntryDetail = new RichTextBox();
            this.contextMenuStripDetails = new ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.selectAllToolStripMenuItem1 = new ToolStripMenuItem();
            this.showDetailsForAllSelectedItemsToolStripMenuItem = new ToolStripMenuItem();
            this.lblDetailSummary = new Label();
            this.eventTimer = new System.Windows.Forms.Timer(this.components);
            this.RefreshEventTimer = new System.Windows.Forms.Timer(this.components);
            this.timerSelectItem = new System.Windows.Forms.Timer(this.components);
            this.saveTXTFileDialog = new SaveFileDialog();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panFilters.SuspendLayout();
            this.panFilterDetails.SuspendLayout();
            this.contextMenuStripProfiles.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStripDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.machineLogsToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.exportAllToolStripMenuItem,
            this.exportSelectedToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // exportAllToolStripMenuItem
            // 
            this.exportAllToolStripMenuItem.Name = "exportAllToolStripMenuItem";
            this.exportAllToolStripMenuItem.Text = "Export all entries...";
            this.exportAllToolStripMenuItem.Click += new EventHandler(this.exportAllToolStripMenuItem_Click);
            // 
            // exportSelectedToolStripMenuItem
            // 
            this.exportSelectedToolStripMenuItem.Name = "exportSelectedToolStripMenuItem";
            this.exportSelectedToolStripMenuItem.Text = "Export selected entries...";
            this.exportSelectedToolStripMenuItem.Click += new EventHandler(this.exportSelectedToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.findToolStripMenuItem,
            this.searchFullTextToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.F;
            this.findToolStripMenuItem.Text = "Find...";
            this.findToolStripMenuItem.Click += new EventHandler(this.findToolStripMenuItem_Click);
            // 
            // searchFullTextToolStripMenuItem
            // 
            this.searchFullTextToolStripMenuItem.CheckOnClick = true;
            this.searchFullTextToolStripMenuItem.Name = "searchFullTextToolStripMenuItem";
            this.searchFullTextToolStripMenuItem.Text = "Search full text";
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.viewHideFiltersToolStripMenuItem,
            this.toolStripSeparator1,
            this.groupByToolStripMenuItem,
            this.expandAllToolStripMenuItem,
            this.collapseAllToolStripMenuItem,
            this.toolStripSeparator2,
            this.pieChartsToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // viewHideFiltersToolStripMenuItem
            // 
            this.viewHideFiltersToolStripMenuItem.Checked = true;
            this.viewHideFiltersToolStripMenuItem.Name = "viewHideFiltersToolStripMenuItem";
            this.viewHideFiltersToolStripMenuItem.ShortcutKeys = Keys.F6;
            this.viewHideFiltersToolStripMenuItem.Text = "View/Hide filters";
            this.viewHideFiltersToolStripMenuItem.Click += new EventHandler(this.cmdFilterPanelSizeToggle2_Click);
            // 
            // groupByToolStripMenuItem
            // 
            this.groupByToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.groupByNoneToolStripMenuItem,
            this.groupByMachineToolStripMenuItem,
            this.groupByLogToolStripMenuItem,
            this.groupByTypeToolStripMenuItem,
            this.groupBySourceToolStripMenuItem,
            this.groupByEventIDToolStripMenuItem,
            this.groupByDateToolStripMenuItem,
            this.groupByHourToolStripMenuItem,
            this.groupByMonthToolStripMenuItem,
            this.groupBySummaryToolStripMenuItem});
            this.groupByToolStripMenuItem.Name = "groupByToolStripMenuItem";
            this.groupByToolStripMenuItem.Text = "Group by";
            // 
            // groupByNoneToolStripMenuItem
            // 
            this.groupByNoneToolStripMenuItem.Name = "groupByNoneToolStripMenuItem";
            this.groupByNoneToolStripMenuItem.Text = "None";
            this.groupByNoneToolStripMenuItem.Click += new EventHandler(this.groupByNoneToolStripMenuItem_Click);
            // 
            // groupByMachineToolStripMenuItem
            // 
            this.groupByMachineToolStripMenuItem.Name = "groupByMachineToolStripMenuItem";
            this.groupByMachineToolStripMenuItem.Text = "Machine";
            this.groupByMachineToolStripMenuItem.Click += new EventHandler(this.groupByMachineToolStripMenuItem_Click);
            // 
            // groupByLogToolStripMenuItem
            // 
            this.groupByLogToolStripMenuItem.Name = "groupByLogToolStripMenuItem";
            this.groupByLogToolStripMenuItem.Text = "Log";
            this.groupByLogToolStripMenuItem.Click += new EventHandler(this.groupByLogToolStripMenuItem_Click);
            // 
            // groupByTypeToolStripMenuItem
            // 
            this.groupByTypeToolStripMenuItem.Name = "groupByTypeToolStripMenuItem";
            this.groupByTypeToolStripMenuItem.Text = "Type";
            this.groupByTypeToolStripMenuItem.Click += new EventHandler(this.groupByTypeToolStripMenuItem_Click);
            // 
            // groupBySourceToolStripMenuItem
            // 
            this.groupBySourceToolStripMenuItem.Name = "groupBySourceToolStripMenuItem";
            this.groupBySourceToolStripMenuItem.Text = "Source";
            this.groupBySourceToolStripMenuItem.Click += new EventHandler(this.groupBySourceToolStripMenuItem_Click);
            // 
            // groupByEventIDToolStripMenuItem
            // 
            this.groupByEventIDToolStripMenuItem.Name = "groupByEventIDToolStripMenuItem";
            this.groupByEventIDToolStripMenuItem.Text = "Event ID";
            this.groupByEventIDToolStripMenuItem.Click += new EventHandler(this.groupByEventIDToolStripMenuItem_Click);
            // 
            // groupByDateToolStripMenuItem
            // 
            this.groupByDateToolStripMenuItem.Name = "groupByDateToolStripMenuItem";
            this.groupByDateToolStripMenuItem.Text = "Date";
            this.groupByDateToolStripMenuItem.Click += new EventHandler(this.groupByDateToolStripMenuItem_Click);
            // 
            // groupByHourToolStripMenuItem
            // 
            this.groupByHourToolStripMenuItem.Name = "groupByHourToolStripMenuItem";
            this.groupByHourToolStripMenuItem.Text = "Hour";
            this.groupByHourToolStripMenuItem.Click += new EventHandler(this.groupByHourToolStripMenuItem_Click);
            // 
            // groupByMonthToolStripMenuItem
            // 
            this.groupByMonthToolStripMenuItem.Name = "groupByMonthToolStripMenuItem";
            this.groupByMonthToolStripMenuItem.Text = "Month";
            this.groupByMonthToolStripMenuItem.Click += new EventHandler(this.groupByMonthToolStripMenuItem_Click);
            // 
            // groupBySummaryToolStripMenuItem
            // 
            this.groupBySummaryToolStripMenuItem.Name = "groupBySummaryToolStripMenuItem";
            this.groupBySummaryToolStripMenuItem.Text = "Summary";
            this.groupBySummaryToolStripMenuItem.Click += new EventHandler(this.groupBySummaryToolStripMenuItem_Click);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            this.expandAllToolStripMenuItem.Text = "Expand all";
            this.expandAllToolStripMenuItem.Click += new EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // collapseAllToolStripMenuItem
            // 
            this.collapseAllToolStripMenuItem.Name = "collapseAllToolStripMenuItem";
            this.collapseAllToolStripMenuItem.Text = "Collapse all";
            this.collapseAllToolStripMenuItem.Click += new EventHandler(this.collapseAllToolStripMenuItem_Click);
            // 
            // pieChartsToolStripMenuItem
            // 
            this.pieChartsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.perMachineToolStripMenuItem,
            this.perEventlogToolStripMenuItem,
            this.perTypeToolStripMenuItem,
            this.perDateToolStripMenuItem,
            this.perHourToolStripMenuItem,
            this.perDateHourToolStripMenuItem,
            this.perSourceToolStripMenuItem,
            this.perEventIDToolStripMenuItem});
            this.pieChartsToolStripMenuItem.Name = "pieChartsToolStripMenuItem";
            this.pieChartsToolStripMenuItem.Text = "Pie charts";
            // 
            // perMachineToolStripMenuItem
            // 
            this.perMachineToolStripMenuItem.Name = "perMachineToolStripMenuItem";
            this.perMachineToolStripMenuItem.Text = "Per machine";
            this.perMachineToolStripMenuItem.Click += new EventHandler(this.perMachineToolStripMenuItem_Click);
            // 
            // perEventlogToolStripMenuItem
            // 
            this.perEventlogToolStripMenuItem.Name = "perEventlogToolStripMenuItem";
            this.perEventlogToolStripMenuItem.Text = "Per event log";
            this.perEventlogToolStripMenuItem.Click += new EventHandler(this.perEventlogToolStripMenuItem_Click);
            // 
            // perTypeToolStripMenuItem
            // 
            this.perTypeToolStripMenuItem.Name = "perTypeToolStripMenuItem";
            this.perTypeToolStripMenuItem.Text = "Per type";
            this.perTypeToolStripMenuItem.Click += new EventHandler(this.perTypeToolStripMenuItem_Click);
            // 
            // perDateToolStripMenuItem
            // 
            this.perDateToolStripMenuItem.Name = "perDateToolStripMenuItem";
            this.perDateToolStripMenuItem.Text = "Per date";
            this.perDateToolStripMenuItem.Click += new EventHandler(this.perDateToolStripMenuItem_Click);
            // 
            // perHourToolStripMenuItem
            // 
            this.perHourToolStripMenuItem.Name = "perHourToolStripMenuItem";
            this.perHourToolStripMenuItem.Text = "Per hour";
            this.perHourToolStripMenuItem.Click += new EventHandler(this.perHourToolStripMenuItem_Click);
            // 
            // perDateHourToolStripMenuItem
            // 
            this.perDateHourToolStripMenuItem.Name = "perDateHourToolStripMenuItem";
            this.perDateHourToolStripMenuItem.Text = "Per date + hour";
            this.perDateHourToolStripMenuItem.Click += new EventHandler(this.perDateHourToolStripMenuItem_Click);
            // 
            // perSourceToolStripMenuItem
            // 
            this.perSourceToolStripMenuItem.Name = "perSourceToolStripMenuItem";
            this.perSourceToolStripMenuItem.Text = "Per source";
            this.perSourceToolStripMenuItem.Click += new EventHandler(this.perSourceToolStripMenuItem_Click);
            // 
            // perEventIDToolStripMenuItem
            // 
            this.perEventIDToolStripMenuItem.Name = "perEventIDToolStripMenuItem";
            this.perEventIDToolStripMenuItem.Text = "Per event ID";
            this.perEventIDToolStripMenuItem.Click += new EventHandler(this.perEventIDToolStripMenuItem_Click);
            // 
            // machineLogsToolStripMenuItem
            // 
            this.machineLogsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.addMachineLogToolStripMenuItem,
            this.editMachineLogToolStripMenuItem,
            this.setImportDatabaseToolStripMenuItem});
            this.machineLogsToolStripMenuItem.Name = "machineLogsToolStripMenuItem";
            this.machineLogsToolStripMenuItem.Text = "&Machine logs";
            // 
            // addMachineLogToolStripMenuItem
            // 
            this.addMachineLogToolStripMenuItem.Name = "addMachineLogToolStripMenuItem";
            this.addMachineLogToolStripMenuItem.Text = "Add machine log...";
            this.addMachineLogToolStripMenuItem.Click += new EventHandler(this.addMachineLogToolStripMenuItem_Click);
            // 
            // editMachineLogToolStripMenuItem
            // 
            this.editMachineLogToolStripMenuItem.Name = "editMachineLogToolStripMenuItem";
            this.editMachineLogToolStripMenuItem.Text = "Edit machine log...";
            this.editMachineLogToolStripMenuItem.Click += new EventHandler(this.editMachineLogToolStripMenuItem_Click);
            // 
            // setImportDatabaseToolStripMenuItem
            // 
            this.setImportDatabaseToolStripMenuItem.Name = "setImportDatabaseToolStripMenuItem";
            this.setImportDatabaseToolStripMenuItem.Text = "Set logs to import database...";
            this.setImportDatabaseToolStripMenuItem.Click += new EventHandler(this.setImportDatabaseToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonAutoUpdate,
            this.toolStripLabel1,
            this.rateToolStripComboBox,
            this.toolStripSeparator3,
            this.toolStripButtonHighLightMachineLogs,
            this.toolStripButtonHighLightEventIDs,
            this.toolStripButtonHighLightSources});
            this.toolStrip1.Location = new Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(1000, 25);
            this.toolStrip1.TabIndex = 1;
            // 
            // toolStripButtonAutoUpdate
            // 
            this.toolStripButtonAutoUpdate.Image = global::EventScavenger.Properties.Resources.Stop2;
            this.toolStripButtonAutoUpdate.Name = "toolStripButtonAutoUpdate";
            this.toolStripButtonAutoUpdate.Text = "Auto update";
            this.toolStripButtonAutoUpdate.Click += new EventHandler(this.toolStripButtonAutoUpdate_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Text = "Rate (sec)";
            // 
            // rateToolStripComboBox
            // 
            this.rateToolStripComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.rateToolStripComboBox.Items.AddRange(new object[] {
            "5",
            "10",
            "30",
            "60",
            "300"});
            this.rateToolStripComboBox.Name = "rateToolStripComboBox";
            this.rateToolStripComboBox.Size = new Size(60, 25);
            this.rateToolStripComboBox.SelectedIndexChanged += new EventHandler(this.rateToolStripComboBox_SelectedIndexChanged);
            // 
            // toolStripButtonHighLightMachineLogs
            // 
            this.toolStripButtonHighLightMachineLogs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonHighLightMachineLogs.Name = "toolStripButtonHighLightMachineLogs";
            this.toolStripButtonHighLightMachineLogs.Text = "Highlight machine logs";
            this.toolStripButtonHighLightMachineLogs.Click += new EventHandler(this.toolStripButtonHighLightMachineLogs_Click);
            // 
            // toolStripButtonHighLightEventIDs
            // 
            this.toolStripButtonHighLightEventIDs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonHighLightEventIDs.Name = "toolStripButtonHighLightEventIDs";
            this.toolStripButtonHighLightEventIDs.Text = "Highlight event IDs";
            this.toolStripButtonHighLightEventIDs.Click += new EventHandler(this.toolStripButtonHighLightEventIDs_Click);
            // 
            // toolStripButtonHighLightSources
            // 
            this.toolStripButtonHighLightSources.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonHighLightSources.Name = "toolStripButtonHighLightSources";
            this.toolStripButtonHighLightSources.Text = "Highlight sources";
            this.toolStripButtonHighLightSources.Click += new EventHandler(this.toolStripButtonHighLightSources_Click);
            // 
            // panFilters
            // 
            this.panFilters.Controls.Add(this.panFilterDetails);
            this.panFilters.Controls.Add(this.cmdFilterPanelSizeToggle2);
            this.panFilters.Controls.Add(this.lblFilterSummary);
            this.panFilters.Controls.Add(this.cmdFilterPanelSizeToggle);
            this.panFilters.Dock = DockStyle.Top;
            this.panFilters.Location = new Point(0, 49);
            this.panFilters.Name = "panFilters";
            this.panFilters.Size = new Size(1000, 116);
            this.panFilters.TabIndex = 2;
            // 
            // cmdFilterPanelSizeToggle
            // 
            this.cmdFilterPanelSizeToggle.FlatStyle = FlatStyle.Popup;
            this.cmdFilterPanelSizeToggle.Location = new Point(2, 2);
            this.cmdFilterPanelSizeToggle.Name = "cmdFilterPanelSizeToggle";
            this.cmdFilterPanelSizeToggle.Size = new Size(60, 22);
            this.cmdFilterPanelSizeToggle.TabIndex = 0;
            this.cmdFilterPanelSizeToggle.Text = "Filters";
            this.cmdFilterPanelSizeToggle.Click += new EventHandler(this.cmdFilterPanelSizeToggle_Click);
            // 
            // lblFilterSummary
            // 
            this.lblFilterSummary.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblFilterSummary.AutoEllipsis = true;
            this.lblFilterSummary.Location = new Point(68, 6);
            this.lblFilterSummary.Name = "lblFilterSummary";
            this.lblFilterSummary.Size = new Size(900, 16);
            this.lblFilterSummary.TabIndex = 1;
            this.lblFilterSummary.Text = "[Filters - F6]";
            // 
            // cmdFilterPanelSizeToggle2
            // 
            this.cmdFilterPanelSizeToggle2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdFilterPanelSizeToggle2.FlatStyle = FlatStyle.Popup;
            this.cmdFilterPanelSizeToggle2.Image = global::EventScavenger.Properties.Resources.UpBtn;
            this.cmdFilterPanelSizeToggle2.Location = new Point(974, 2);
            this.cmdFilterPanelSizeToggle2.Name = "cmdFilterPanelSizeToggle2";
            this.cmdFilterPanelSizeToggle2.Size = new Size(22, 22);
            this.cmdFilterPanelSizeToggle2.TabIndex = 2;
            this.cmdFilterPanelSizeToggle2.Click += new EventHandler(this.cmdFilterPanelSizeToggle2_Click);
            // 
            // panFilterDetails
            // 
            this.panFilterDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panFilterDetails.Controls.Add(this.label1);
            this.panFilterDetails.Controls.Add(this.cboTypeFilter);
            this.panFilterDetails.Controls.Add(this.label2);
            this.panFilterDetails.Controls.Add(this.cboMaxEntriesFilter);
            this.panFilterDetails.Controls.Add(this.label3);
            this.panFilterDetails.Controls.Add(this.txtTextSearch);
            this.panFilterDetails.Controls.Add(this.cmdApplyQuickFilter);
            this.panFilterDetails.Controls.Add(this.label4);
            this.panFilterDetails.Controls.Add(this.fromDateTimeChooser);
            this.panFilterDetails.Controls.Add(this.label5);
            this.panFilterDetails.Controls.Add(this.toDateTimeChooser);
            this.panFilterDetails.Controls.Add(this.chkStayUpToDate);
            this.panFilterDetails.Controls.Add(this.label6);
            this.panFilterDetails.Controls.Add(this.listTextBoxMLE);
            this.panFilterDetails.Controls.Add(this.label7);
            this.panFilterDetails.Controls.Add(this.listTextBoxSource);
            this.panFilterDetails.Controls.Add(this.label8);
            this.panFilterDetails.Controls.Add(this.listTextBoxEventID);
            this.panFilterDetails.Controls.Add(this.label9);
            this.panFilterDetails.Controls.Add(this.cboViews);
            this.panFilterDetails.Controls.Add(this.lvwProfiles);
            this.panFilterDetails.Location = new Point(0, 26);
            this.panFilterDetails.Name = "panFilterDetails";
            this.panFilterDetails.Size = new Size(1000, 90);
            this.panFilterDetails.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Text = "Type";
            // 
            // cboTypeFilter
            // 
            this.cboTypeFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboTypeFilter.Items.AddRange(new object[] {
            "All",
            "Error",
            "Warning",
            "Information",
            "SuccessAudit",
            "FailureAudit"});
            this.cboTypeFilter.Location = new Point(84, 6);
            this.cboTypeFilter.Name = "cboTypeFilter";
            this.cboTypeFilter.Size = new Size(110, 21);
            this.cboTypeFilter.TabIndex = 0;
            this.cboTypeFilter.SelectedIndexChanged += new EventHandler(this.filterControl_Changed);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(204, 9);
            this.label2.Name = "label2";
            this.label2.Text = "Max entries";
            // 
            // cboMaxEntriesFilter
            // 
            this.cboMaxEntriesFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboMaxEntriesFilter.Items.AddRange(new object[] {
            "100",
            "500",
            "1000",
            "5000",
            "10000",
            "All"});
            this.cboMaxEntriesFilter.Location = new Point(276, 6);
            this.cboMaxEntriesFilter.Name = "cboMaxEntriesFilter";
            this.cboMaxEntriesFilter.Size = new Size(70, 21);
            this.cboMaxEntriesFilter.TabIndex = 1;
            this.cboMaxEntriesFilter.SelectedIndexChanged += new EventHandler(this.filterControl_Changed);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(356, 9);
            this.label3.Name = "label3";
            this.label3.Text = "Text";
            // 
            // txtTextSearch
            // 
            this.txtTextSearch.Location = new Point(392, 6);
            this.txtTextSearch.Name = "txtTextSearch";
            this.txtTextSearch.Size = new Size(230, 20);
            this.txtTextSearch.TabIndex = 2;
            this.txtTextSearch.KeyDown += new KeyEventHandler(this.txtTextSearch_KeyDown);
            // 
            // cmdApplyQuickFilter
            // 
            this.cmdApplyQuickFilter.FlatStyle = FlatStyle.Popup;
            this.cmdApplyQuickFilter.Location = new Point(630, 5);
            this.cmdApplyQuickFilter.Name = "cmdApplyQuickFilter";
            this.cmdApplyQuickFilter.Size = new Size(75, 23);
            this.cmdApplyQuickFilter.TabIndex = 3;
            this.cmdApplyQuickFilter.Text = "Apply";
            this.cmdApplyQuickFilter.Click += new EventHandler(this.cmdApplyQuickFilter_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(6, 37);
            this.label4.Name = "label4";
            this.label4.Text = "From";
            // 
            // fromDateTimeChooser
            // 
            this.fromDateTimeChooser.Location = new Point(84, 34);
            this.fromDateTimeChooser.Name = "fromDateTimeChooser";
            this.fromDateTimeChooser.Size = new Size(150, 20);
            this.fromDateTimeChooser.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(244, 37);
            this.label5.Name = "label5";
            this.label5.Text = "Until";
            // 
            // toDateTimeChooser
            // 
            this.toDateTimeChooser.Enabled = false;
            this.toDateTimeChooser.Location = new Point(280, 34);
            this.toDateTimeChooser.Name = "toDateTimeChooser";
            this.toDateTimeChooser.Size = new Size(150, 20);
            this.toDateTimeChooser.TabIndex = 5;
            // 
            // chkStayUpToDate
            // 
            this.chkStayUpToDate.AutoSize = true;
            this.chkStayUpToDate.Checked = true;
            this.chkStayUpToDate.Location = new Point(440, 36);
            this.chkStayUpToDate.Name = "chkStayUpToDate";
            this.chkStayUpToDate.TabIndex = 6;
            this.chkStayUpToDate.Text = "Stay up to date";
            this.chkStayUpToDate.CheckedChanged += new EventHandler(this.filterControl_Changed);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(6, 65);
            this.label6.Name = "label6";
            this.label6.Text = "Machine logs";
            // 
            // listTextBoxMLE
            // 
            this.listTextBoxMLE.Location = new Point(84, 62);
            this.listTextBoxMLE.Name = "listTextBoxMLE";
            this.listTextBoxMLE.Size = new Size(250, 20);
            this.listTextBoxMLE.TabIndex = 7;
            this.listTextBoxMLE.PrepareInput += new PrepareInputDelegate(this.listTextBoxMLE_PrepareInput);
            this.listTextBoxMLE.ParseOutput += new ParseOutputDelegate(this.listTextBoxMLE_ParseOutput);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(344, 65);
            this.label7.Name = "label7";
            this.label7.Text = "Sources";
            // 
            // listTextBoxSource
            // 
            this.listTextBoxSource.Location = new Point(396, 62);
            this.listTextBoxSource.Name = "listTextBoxSource";
            this.listTextBoxSource.Size = new Size(200, 20);
            this.listTextBoxSource.TabIndex = 8;
            this.listTextBoxSource.PrepareInput += new PrepareInputDelegate(this.listTextBoxSource_PrepareInput);
            this.listTextBoxSource.ParseOutput += new ParseOutputDelegate(this.listTextBoxSource_ParseOutput);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(606, 65);
            this.label8.Name = "label8";
            this.label8.Text = "Event IDs";
            // 
            // listTextBoxEventID
            // 
            this.listTextBoxEventID.Location = new Point(664, 62);
            this.listTextBoxEventID.Name = "listTextBoxEventID";
            this.listTextBoxEventID.Size = new Size(110, 20);
            this.listTextBoxEventID.TabIndex = 9;
            this.listTextBoxEventID.PrepareInput += new PrepareInputDelegate(this.listTextBoxEventID_PrepareInput);
            this.listTextBoxEventID.ParseOutput += new ParseOutputDelegate(this.listTextBoxEventID_ParseOutput);
            // 
            // label9
            // 
            this.label9.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(786, 9);
            this.label9.Name = "label9";
            this.label9.Text = "Views";
            // 
            // cboViews
            // 
            this.cboViews.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cboViews.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboViews.Location = new Point(830, 6);
            this.cboViews.Name = "cboViews";
            this.cboViews.Size = new Size(164, 21);
            this.cboViews.TabIndex = 10;
            this.cboViews.SelectedIndexChanged += new EventHandler(this.cboViews_SelectedIndexChanged);
            // 
            // lvwProfiles
            // 
            this.lvwProfiles.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lvwProfiles.ContextMenuStrip = this.contextMenuStripProfiles;
            this.lvwProfiles.Location = new Point(786, 34);
            this.lvwProfiles.MultiSelect = false;
            this.lvwProfiles.Name = "lvwProfiles";
            this.lvwProfiles.Size = new Size(208, 50);
            this.lvwProfiles.TabIndex = 11;
            this.lvwProfiles.UseCompatibleStateImageBehavior = false;
            this.lvwProfiles.View = View.List;
            this.lvwProfiles.DoubleClick += new EventHandler(this.applyFilterProfileToolStripMenuItem_Click);
            // 
            // contextMenuStripProfiles
            // 
            this.contextMenuStripProfiles.Items.AddRange(new ToolStripItem[] {
            this.applyFilterProfileToolStripMenuItem});
            this.contextMenuStripProfiles.Name = "contextMenuStripProfiles";
            // 
            // applyFilterProfileToolStripMenuItem
            // 
            this.applyFilterProfileToolStripMenuItem.Name = "applyFilterProfileToolStripMenuItem";
            this.applyFilterProfileToolStripMenuItem.Text = "Apply filter profile";
            this.applyFilterProfileToolStripMenuItem.Click += new EventHandler(this.applyFilterProfileToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 165);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lvwEvents);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.rtxtEntryDetail);
            this.splitContainer1.Panel2.Controls.Add(this.lblDetailSummary);
            this.splitContainer1.Size = new Size(1000, 535);
            this.splitContainer1.SplitterDistance = 330;
            this.splitContainer1.TabIndex = 3;
            // 
            // lvwEvents
            // 
            this.lvwEvents.Columns.AddRange(new ColumnHeader[] {
            this.columnHeaderMachine,
            this.columnHeaderLog,
            this.columnHeaderType,
            this.columnHeaderDate,
            this.columnHeaderTime,
            this.columnHeaderSource,
            this.columnHeaderEventID,
            this.columnHeaderSummary});
            this.lvwEvents.Dock = DockStyle.Fill;
            this.lvwEvents.FullRowSelect = true;
            this.lvwEvents.HideSelection = false;
            this.lvwEvents.Location = new Point(0, 0);
            this.lvwEvents.Name = "lvwEvents";
            this.lvwEvents.Size = new Size(1000, 330);
            this.lvwEvents.TabIndex = 0;
            this.lvwEvents.UseCompatibleStateImageBehavior = false;
            this.lvwEvents.View = View.Details;
            this.lvwEvents.SelectedIndexChanged += new EventHandler(this.lvwEvents_SelectedIndexChanged);
            // 
            // columnHeaderMachine
            // 
            this.columnHeaderMachine.Text = "Machine";
            this.columnHeaderMachine.Width = 100;
            // 
            // columnHeaderLog
            // 
            this.columnHeaderLog.Text = "Log";
            this.columnHeaderLog.Width = 90;
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = "Type";
            this.columnHeaderType.Width = 80;
            // 
            // columnHeaderDate
            // 
            this.columnHeaderDate.Text = "Date";
            this.columnHeaderDate.Width = 75;
            // 
            // columnHeaderTime
            // 
            this.columnHeaderTime.Text = "Time";
            this.columnHeaderTime.Width = 60;
            // 
            // columnHeaderSource
            // 
            this.columnHeaderSource.Text = "Source";
            this.columnHeaderSource.Width = 130;
            // 
            // columnHeaderEventID
            // 
            this.columnHeaderEventID.Text = "Event ID";
            this.columnHeaderEventID.TextAlign = HorizontalAlignment.Right;
            // 
            // columnHeaderSummary
            // 
            this.columnHeaderSummary.Text = "Summary";
            this.columnHeaderSummary.Width = 380;
            // 
            // rtxtEntryDetail
            // 
            this.rtxtEntryDetail.BackColor = SystemColors.Window;
            this.rtxtEntryDetail.ContextMenuStrip = this.contextMenuStripDetails;
            this.rtxtEntryDetail.Dock = DockStyle.Fill;
            this.rtxtEntryDetail.Location = new Point(0, 18);
            this.rtxtEntryDetail.Name = "rtxtEntryDetail";
            this.rtxtEntryDetail.ReadOnly = true;
            this.rtxtEntryDetail.Size = new Size(1000, 183);
            this.rtxtEntryDetail.TabIndex = 1;
            this.rtxtEntryDetail.Text = "";
            // 
            // contextMenuStripDetails
            // 
            this.contextMenuStripDetails.Items.AddRange(new ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.selectAllToolStripMenuItem1,
            this.showDetailsForAllSelectedItemsToolStripMenuItem});
            this.contextMenuStripDetails.Name = "contextMenuStripDetails";
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem1
            // 
            this.selectAllToolStripMenuItem1.Name = "selectAllToolStripMenuItem1";
            this.selectAllToolStripMenuItem1.Text = "Select all";
            this.selectAllToolStripMenuItem1.Click += new EventHandler(this.selectAllToolStripMenuItem1_Click);
            // 
            // showDetailsForAllSelectedItemsToolStripMenuItem
            // 
            this.showDetailsForAllSelectedItemsToolStripMenuItem.Name = "showDetailsForAllSelectedItemsToolStripMenuItem";
            this.showDetailsForAllSelectedItemsToolStripMenuItem.Text = "Show details for all selected items";
            this.showDetailsForAllSelectedItemsToolStripMenuItem.Click += new EventHandler(this.showDetailsForAllSelectedItemsToolStripMenuItem_Click);
            // 
            // lblDetailSummary
            // 
            this.lblDetailSummary.Dock = DockStyle.Top;
            this.lblDetailSummary.Location = new Point(0, 0);
            this.lblDetailSummary.Name = "lblDetailSummary";
            this.lblDetailSummary.Size = new Size(1000, 18);
            this.lblDetailSummary.TabIndex = 0;
            // 
            // eventTimer
            // 
            this.eventTimer.Interval = 10000;
            this.eventTimer.Tick += new EventHandler(this.eventTimer_Tick);
            // 
            // RefreshEventTimer
            // 
            this.RefreshEventTimer.Enabled = true;
            this.RefreshEventTimer.Interval = 200;
            this.RefreshEventTimer.Tick += new EventHandler(this.RefreshEventTimer_Tick);
            // 
            // timerSelectItem
            // 
            this.timerSelectItem.Interval = 200;
            this.timerSelectItem.Tick += new EventHandler(this.timerSelectItem_Tick);
            // 
            // saveTXTFileDialog
            // 
            this.saveTXTFileDialog.DefaultExt = "csv";
            this.saveTXTFileDialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            this.saveTXTFileDialog.Title = "Export entries";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panFilters);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Event Scavenger";
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panFilters.ResumeLayout(false);
            this.panFilterDetails.ResumeLayout(false);
            this.panFilterDetails.PerformLayout();
            this.contextMenuStripProfiles.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStripDetails.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exportAllToolStripMenuItem;
        private ToolStripMenuItem exportSelectedToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem findToolStripMenuItem;
        private ToolStripMenuItem searchFullTextToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem viewHideFiltersToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem groupByToolStripMenuItem;
        private ToolStripMenuItem groupByNoneToolStripMenuItem;
        private ToolStripMenuItem groupByMachineToolStripMenuItem;
        private ToolStripMenuItem groupByLogToolStripMenuItem;
        private ToolStripMenuItem groupByTypeToolStripMenuItem;
        private ToolStripMenuItem groupBySourceToolStripMenuItem;
        private ToolStripMenuItem groupByEventIDToolStripMenuItem;
        private ToolStripMenuItem groupByDateToolStripMenuItem;
        private ToolStripMenuItem groupByHourToolStripMenuItem;
        private ToolStripMenuItem groupByMonthToolStripMenuItem;
        private ToolStripMenuItem groupBySummaryToolStripMenuItem;
        private ToolStripMenuItem expandAllToolStripMenuItem;
        private ToolStripMenuItem collapseAllToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem pieChartsToolStripMenuItem;
        private ToolStripMenuItem perMachineToolStripMenuItem;
        private ToolStripMenuItem perEventlogToolStripMenuItem;
        private ToolStripMenuItem perTypeToolStripMenuItem;
        private ToolStripMenuItem perDateToolStripMenuItem;
        private ToolStripMenuItem perHourToolStripMenuItem;
        private ToolStripMenuItem perDateHourToolStripMenuItem;
        private ToolStripMenuItem perSourceToolStripMenuItem;
        private ToolStripMenuItem perEventIDToolStripMenuItem;
        private ToolStripMenuItem machineLogsToolStripMenuItem;
        private ToolStripMenuItem addMachineLogToolStripMenuItem;
        private ToolStripMenuItem editMachineLogToolStripMenuItem;
        private ToolStripMenuItem setImportDatabaseToolStripMenuItem;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonAutoUpdate;
        private ToolStripLabel toolStripLabel1;
        private ToolStripComboBox rateToolStripComboBox;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButtonHighLightMachineLogs;
        private ToolStripButton toolStripButtonHighLightEventIDs;
        private ToolStripButton toolStripButtonHighLightSources;
        private Panel panFilters;
        private Button cmdFilterPanelSizeToggle;
        private Label lblFilterSummary;
        private Button cmdFilterPanelSizeToggle2;
        private Panel panFilterDetails;
        private Label label1;
        private ComboBox cboTypeFilter;
        private Label label2;
        private ComboBox cboMaxEntriesFilter;
        private Label label3;
        private TextBox txtTextSearch;
        private Button cmdApplyQuickFilter;
        private Label label4;
        private DateTimeChooser fromDateTimeChooser;
        private Label label5;
        private DateTimeChooser toDateTimeChooser;
        private CheckBox chkStayUpToDate;
        private Label label6;
        private ListTextBox listTextBoxMLE;
        private Label label7;
        private ListTextBox listTextBoxSource;
        private Label label8;
        private ListTextBox listTextBoxEventID;
        private Label label9;
        private ComboBox cboViews;
        private ListView lvwProfiles;
        private ContextMenuStrip contextMenuStripProfiles;
        private ToolStripMenuItem applyFilterProfileToolStripMenuItem;
        private SplitContainer splitContainer1;
        private ListViewEx lvwEvents;
        private ColumnHeader columnHeaderMachine;
        private ColumnHeader columnHeaderLog;
        private ColumnHeader columnHeaderType;
        private ColumnHeader columnHeaderDate;
        private ColumnHeader columnHeaderTime;
        private ColumnHeader columnHeaderSource;
        private ColumnHeader columnHeaderEventID;
        private ColumnHeader columnHeaderSummary;
        private RichTextBox rtxtEntryDetail;
        private ContextMenuStrip contextMenuStripDetails;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem selectAllToolStripMenuItem1;
        private ToolStripMenuItem showDetailsForAllSelectedItemsToolStripMenuItem;
        private Label lblDetailSummary;
        private System.Windows.Forms.Timer eventTimer;
        private System.Windows.Forms.Timer RefreshEventTimer;
        private System.Windows.Forms.Timer timerSelectItem;
        private SaveFileDialog saveTXTFileDialog;
    }
}
