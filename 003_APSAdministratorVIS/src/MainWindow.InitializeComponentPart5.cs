using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using APS400nAdministrator.Core;

namespace APSAdministrator.VIS
{
    partial class MainWindow
    {
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            // 
            // ToolStripMenuItemSystem
            // 
            this.ToolStripMenuItemSystem.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemSystem.Image")));
            this.ToolStripMenuItemSystem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripMenuItemSystem.Name = "ToolStripMenuItemSystem";
            this.ToolStripMenuItemSystem.Size = new System.Drawing.Size(128, 22);
            this.ToolStripMenuItemSystem.Text = "System";
            // 
            // localSettingToolStripMenuItem
            // 
            this.localSettingToolStripMenuItem.Name = "localSettingToolStripMenuItem";
            this.localSettingToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.localSettingToolStripMenuItem.Text = "Local setting...";
            this.localSettingToolStripMenuItem.Click += new System.EventHandler(this.localSettingToolStripMenuItem_Click);
            // 
            // toolStripMenuItemSetting
            // 
            this.toolStripMenuItemSetting.Name = "toolStripMenuItemSetting";
            this.toolStripMenuItemSetting.Size = new System.Drawing.Size(196, 22);
            this.toolStripMenuItemSetting.Text = "Setting...";
            this.toolStripMenuItemSetting.Click += new System.EventHandler(this.toolStripMenuItemSetting_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(193, 6);
            // 
            // toolStripMenuItemChangeSQLServer
            // 
            this.toolStripMenuItemChangeSQLServer.Name = "toolStripMenuItemChangeSQLServer";
            this.toolStripMenuItemChangeSQLServer.Size = new System.Drawing.Size(196, 22);
            this.toolStripMenuItemChangeSQLServer.Text = "Change SQL server...";
            this.toolStripMenuItemChangeSQLServer.Click += new System.EventHandler(this.toolStripMenuItemChangeSQLServer_Click);
            // 
            // translateToolStripMenuItem1
            // 
            this.translateToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainWindowToolStripMenuItem1,
            this.standardMessagesAndDialogCaptionsToolStripMenuItem1,
            this.stadardMessagesAndDialogCaptionsIIchangingTechnologySorryForThisToolStripMenuItem,
            this.cardStatusesToolStripMenuItem,
            this.eHSStatusesToolStripMenuItem,
            this.antipassbackMonitorToolStripMenuItem});
            this.translateToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("translateToolStripMenuItem1.Image")));
            this.translateToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.translateToolStripMenuItem1.Name = "translateToolStripMenuItem1";
            this.translateToolStripMenuItem1.Size = new System.Drawing.Size(128, 22);
            this.translateToolStripMenuItem1.Text = "Translate";

            this.mainWindowToolStripMenuItem1.Name = "mainWindowToolStripMenuItem1";
            this.mainWindowToolStripMenuItem1.Size = new System.Drawing.Size(588, 22);
            this.mainWindowToolStripMenuItem1.Text = "Main window...";
            this.mainWindowToolStripMenuItem1.Click += new System.EventHandler(this.mainWindowToolStripMenuItem1_Click);
            this.standardMessagesAndDialogCaptionsToolStripMenuItem1.Name = "standardMessagesAndDialogCaptionsToolStripMenuItem1";
            this.standardMessagesAndDialogCaptionsToolStripMenuItem1.Size = new System.Drawing.Size(588, 22);
            this.standardMessagesAndDialogCaptionsToolStripMenuItem1.Text = "Standard messages and dialog captions...";
            this.standardMessagesAndDialogCaptionsToolStripMenuItem1.Click += new System.EventHandler(this.standardMessagesAndDialogCaptionsToolStripMenuItem1_Click);
            // 
            // stadardMessagesAndDialogCaptionsIIchangingTechnologySorryForThisToolStripMenuItem
            // 
            this.stadardMessagesAndDialogCaptionsIIchangingTechnologySorryForThisToolStripMenuItem.Name = "stadardMessagesAndDialogCaptionsIIchangingTechnologySorryForThisToolStripMenuItem";
            this.stadardMessagesAndDialogCaptionsIIchangingTechnologySorryForThisToolStripMenuItem.Size = new System.Drawing.Size(588, 22);
            this.stadardMessagesAndDialogCaptionsIIchangingTechnologySorryForThisToolStripMenuItem.Text = "Standard messages and dialog captions II (we are changing technology, sorry for this)...";
            this.stadardMessagesAndDialogCaptionsIIchangingTechnologySorryForThisToolStripMenuItem.Click += new System.EventHandler(this.stadardMessagesAndDialogCaptionsIIchangingTechnologySorryForThisToolStripMenuItem_Click);
            // 
            // cardStatusesToolStripMenuItem
            // 
            this.cardStatusesToolStripMenuItem.Name = "cardStatusesToolStripMenuItem";
            this.cardStatusesToolStripMenuItem.Size = new System.Drawing.Size(588, 22);
            this.cardStatusesToolStripMenuItem.Text = "Card statuses...";
            this.cardStatusesToolStripMenuItem.Click += new System.EventHandler(this.cardStatusesToolStripMenuItem_Click);
            // 
            // eHSStatusesToolStripMenuItem
            // 
            this.eHSStatusesToolStripMenuItem.Name = "eHSStatusesToolStripMenuItem";
            this.eHSStatusesToolStripMenuItem.Size = new System.Drawing.Size(588, 22);
            this.eHSStatusesToolStripMenuItem.Text = "EHS statuses...";
            this.eHSStatusesToolStripMenuItem.Click += new System.EventHandler(this.eHSStatusesToolStripMenuItem_Click);
            // 
            // antipassbackMonitorToolStripMenuItem
            // 
            this.antipassbackMonitorToolStripMenuItem.Name = "antipassbackMonitorToolStripMenuItem";
            this.antipassbackMonitorToolStripMenuItem.Size = new System.Drawing.Size(588, 22);
            this.antipassbackMonitorToolStripMenuItem.Text = "Antipassback monitor...";
            this.antipassbackMonitorToolStripMenuItem.Click += new System.EventHandler(this.antipassbackMonitorToolStripMenuItem_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 250;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timerClock
            // 
            this.timerClock.Enabled = true;
            this.timerClock.Tick += new System.EventHandler(this.timerClock_Tick);
            // 
            // toolTipSQLCommunication
            // 
            this.toolTipSQLCommunication.IsBalloon = true;
            // 
            // backgroundWorkerAssignedSpareCards
            // 
            this.backgroundWorkerAssignedSpareCards.WorkerReportsProgress = true;
            this.backgroundWorkerAssignedSpareCards.WorkerSupportsCancellation = true;
            this.backgroundWorkerAssignedSpareCards.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerAssignedSpareCards_DoWork);
            this.backgroundWorkerAssignedSpareCards.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerAssignedSpareCards_ProgressChanged);
            // 
            // timerAPSKeyItemsRefresher
            // 
            this.timerAPSKeyItemsRefresher.Interval = 2000;
            this.timerAPSKeyItemsRefresher.Tick += new System.EventHandler(this.timerAPSKeyItemsRefresher_Tick);
            // 
            // timerToolTipEHSContracts
            // 
            this.timerToolTipEHSContracts.Interval = 1000;
            this.timerToolTipEHSContracts.Tick += new System.EventHandler(this.timerToolTipEHSContracts_Tick);
            // 
            // timerToolTipEHSContractMembers
            // 
            this.timerToolTipEHSContractMembers.Interval = 1000;
            this.timerToolTipEHSContractMembers.Tick += new System.EventHandler(this.timerToolTipEHSContractMembers_Tick);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(215, 228, 242);
            this.ClientSize = new System.Drawing.Size(1924, 867);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelTopMenu);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(1000, 710);
            this.Name = "MainWindow";
            this.Text = "APS Administrator.VIS";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.Shown += new System.EventHandler(this.MainWindow_Shown);
            
            this.panelVisitor.ResumeLayout(false);
            this.panelVisitor.PerformLayout();
            this.panelVisit.ResumeLayout(false);
            this.panel26.ResumeLayout(false);
            this.panel26.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.panel23.ResumeLayout(false);
            this.panel24.ResumeLayout(false);
            this.panel25.ResumeLayout(false);
            this.panel27.ResumeLayout(false);
            this.panel35.ResumeLayout(false);
            this.panel36.ResumeLayout(false);
            this.panel21.ResumeLayout(false);
            this.panel22.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel30.ResumeLayout(false);
            this.panel30.PerformLayout();
            this.panel31.ResumeLayout(false);
            this.panel32.ResumeLayout(false);
            this.panel33.ResumeLayout(false);
            this.panel34.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxVisitorFoto)).EndInit();
            this.contextMenuStripPortrait.ResumeLayout(false);
            this.panel28.ResumeLayout(false);
            this.panel16.ResumeLayout(false);
            this.panel16.PerformLayout();
            this.panel18.ResumeLayout(false);
            this.panel15.ResumeLayout(false);
            this.panel15.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel17.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panelTopMenu.ResumeLayout(false);
            this.panelUserEvents.ResumeLayout(false);
            this.panelUserEventsInner.ResumeLayout(false);
            this.panelUsereventsContainer.ResumeLayout(false);
            this.panelUserEventsHint.ResumeLayout(false);
            this.panelClock.ResumeLayout(false);
            this.panelClockInner.ResumeLayout(false);
            this.panelClockDisplay.ResumeLayout(false);
            this.panelClockActive.ResumeLayout(false);
            this.panelClockActive.PerformLayout();
            this.panelClockContainer.ResumeLayout(false);
            this.panelClockContainer.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panelFilter.ResumeLayout(false);
            this.panelControlButtonsContainer.ResumeLayout(false);
            this.panelControlButtonsHint.ResumeLayout(false);
            this.panelMenuButtons.ResumeLayout(false);
            this.panelOperatingModeButtons.ResumeLayout(false);
            this.panelOperatingModeActive.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMicroreader)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panelCardPrint.ResumeLayout(false);
            this.panelCardPrint.PerformLayout();
            this.tableLayoutPanelCardPrint.ResumeLayout(false);
            this.panel79.ResumeLayout(false);
            this.panel81.ResumeLayout(false);
            this.panelAPSKey.ResumeLayout(false);
            this.splitContainerAPSKey.Panel1.ResumeLayout(false);
            this.splitContainerAPSKey.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerAPSKey)).EndInit();
            this.splitContainerAPSKey.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAPSKeyCards)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAPSKeyModules)).EndInit();
            this.panelResident.ResumeLayout(false);
            this.panelResident.PerformLayout();
            this.panelRentableItems.ResumeLayout(false);
            this.panelRentableItemsButtonsContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAssignedSpareCards)).EndInit();
            this.contextMenuStripAssignedSpareCards.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.panel57.ResumeLayout(false);
            this.panel58.ResumeLayout(false);
            this.panel72.ResumeLayout(false);
            this.panel59.ResumeLayout(false);
            this.panel60.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.panel53.ResumeLayout(false);
            this.panel29.ResumeLayout(false);
            this.panelResidentPersonalDocumentsInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxResidentPersonalDocumentsInfo)).EndInit();
            this.panel10.ResumeLayout(false);
            this.panelReleaseCards.ResumeLayout(false);
            this.panel67.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.panel65.ResumeLayout(false);
            this.panel63.ResumeLayout(false);
            this.panel56.ResumeLayout(false);
            this.panel56.PerformLayout();
            this.panel49.ResumeLayout(false);
            this.panel38.ResumeLayout(false);
            this.panel70.ResumeLayout(false);
            this.panel69.ResumeLayout(false);
            this.panel68.ResumeLayout(false);
            this.panel66.ResumeLayout(false);
            this.panel66.PerformLayout();
            this.panel37.ResumeLayout(false);
            this.panel37.PerformLayout();
            this.panel39.ResumeLayout(false);
            this.panel39.PerformLayout();
            this.panel41.ResumeLayout(false);
            this.panel41.PerformLayout();
            this.panel43.ResumeLayout(false);
            this.panel44.ResumeLayout(false);
            this.panel45.ResumeLayout(false);
            this.panel46.ResumeLayout(false);
            this.panel46.PerformLayout();
            this.panel47.ResumeLayout(false);
            this.panel47.PerformLayout();
            this.panel48.ResumeLayout(false);
            this.panel48.PerformLayout();
            this.panel50.ResumeLayout(false);
            this.panel51.ResumeLayout(false);
            this.panel52.ResumeLayout(false);
            this.panel62.ResumeLayout(false);
            this.panel62.PerformLayout();
            this.panel64.ResumeLayout(false);
            this.panel64.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxResidentPhoto)).EndInit();
            this.panel40.ResumeLayout(false);
            this.panel42.ResumeLayout(false);
            this.panelEHSContainer.ResumeLayout(false);
            this.splitContainerEHSContractsAndMembers.Panel1.ResumeLayout(false);
            this.splitContainerEHSContractsAndMembers.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerEHSContractsAndMembers)).EndInit();
            this.splitContainerEHSContractsAndMembers.ResumeLayout(false);
            this.panelEHSContracts.ResumeLayout(false);
            this.panelEHSContractSideMenu.ResumeLayout(false);
            this.panelEHSContractMembers.ResumeLayout(false);
            this.panelEHSOsobySideMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEHSPortrait)).EndInit();
            this.panelEHSIssueCardContainer.ResumeLayout(false);
            this.panelEHSIssueCardContainer.PerformLayout();
            this.panelEHSIssueCardButtonContainer.ResumeLayout(false);
            this.tableLayoutPanelEHSIssueCard.ResumeLayout(false);
            this.panel61.ResumeLayout(false);
            this.panel73.ResumeLayout(false);
            this.panelEHSValidUntil.ResumeLayout(false);
            this.panelEHSCardLabel.ResumeLayout(false);
            this.panelEHSIssueCardNoteContainer.ResumeLayout(false);
            this.panelEHSIssueCardNoteContainer.PerformLayout();
            this.splitContainerPresence.Panel1.ResumeLayout(false);
            this.splitContainerPresence.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerPresence)).EndInit();
            this.splitContainerPresence.ResumeLayout(false);
            this.panelPresentVisitorsContainer.ResumeLayout(false);
            this.contextMenuStripPresentVisitors.ResumeLayout(false);
            this.panelEHSContractMembersPresenceContainer.ResumeLayout(false);
            this.contextMenuStripFile.ResumeLayout(false);
            this.contextMenuStripHelp.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
