namespace OBDANEX
{
    public partial class Form1 : global::System.Windows.Forms.Form
    {

        // Form overrides dispose to clean up the component list.
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components is object))
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private global::System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var _Appearance3 = new global::Infragistics.Win.Appearance();
            var _Appearance1 = new global::Infragistics.Win.Appearance();
            var _Appearance2 = new global::Infragistics.Win.Appearance();
            var _Appearance4 = new global::Infragistics.Win.Appearance();
            var _Appearance5 = new global::Infragistics.Win.Appearance();
            var _Appearance10 = new global::Infragistics.Win.Appearance();
            var _Appearance6 = new global::Infragistics.Win.Appearance();
            var _Appearance9 = new global::Infragistics.Win.Appearance();
            var _Appearance13 = new global::Infragistics.Win.Appearance();
            var _Appearance11 = new global::Infragistics.Win.Appearance();
            var _Appearance12 = new global::Infragistics.Win.Appearance();
            var _Appearance18 = new global::Infragistics.Win.Appearance();
            var _Appearance17 = new global::Infragistics.Win.Appearance();
            var _Appearance21 = new global::Infragistics.Win.Appearance();
            var _Appearance19 = new global::Infragistics.Win.Appearance();
            var _Appearance20 = new global::Infragistics.Win.Appearance();
            var _Appearance22 = new global::Infragistics.Win.Appearance();
            var _Appearance7 = new global::Infragistics.Win.Appearance();
            var _Appearance50 = new global::Infragistics.Win.Appearance();
            var _Appearance51 = new global::Infragistics.Win.Appearance();
            BackgroundWorker1 = new global::System.ComponentModel.BackgroundWorker();
            LblImportFrom = new global::Infragistics.Win.Misc.UltraLabel();
            PanelDownload = new global::Infragistics.Win.Misc.UltraPanel();
            cmbregion = new global::System.Windows.Forms.ComboBox();
            LblDownloadmsg = new global::Infragistics.Win.Misc.UltraLabel();
            BtnDonwloadExit = new global::Infragistics.Win.Misc.UltraButton();
            BtnDownload = new global::Infragistics.Win.Misc.UltraButton();
            PanelImport = new global::Infragistics.Win.Misc.UltraPanel();
            optNewItems = new global::System.Windows.Forms.RadioButton();
            OptAllItem = new global::System.Windows.Forms.RadioButton();
            LblMsg = new global::Infragistics.Win.Misc.UltraLabel();
            TxtPath = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            LblFilePath = new global::Infragistics.Win.Misc.UltraLabel();
            TxtVatPerc = new global::Infragistics.Win.UltraWinEditors.UltraTextEditor();
            LblVatPerc = new global::Infragistics.Win.Misc.UltraLabel();
            btnExit = new global::Infragistics.Win.Misc.UltraButton();
            btnImport = new global::Infragistics.Win.Misc.UltraButton();
            btnfolder = new global::Infragistics.Win.Misc.UltraButton();
            Progress = new global::Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            StsBar = new global::Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            GrdVersioninfo = new global::Infragistics.Win.UltraWinGrid.UltraGrid();
            RTBLog = new global::System.Windows.Forms.RichTextBox();
            PanelDownload.ClientArea.SuspendLayout();
            PanelDownload.SuspendLayout();
            PanelImport.ClientArea.SuspendLayout();
            PanelImport.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)TxtPath).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)TxtVatPerc).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)StsBar).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)GrdVersioninfo).BeginInit();
            SuspendLayout();
            // 
            // BackgroundWorker1
            // 
            // 
            // LblImportFrom
            // 
            _Appearance3.BackColor = global::System.Drawing.Color.WhiteSmoke;
            _Appearance3.TextHAlignAsString = "Center";
            _Appearance3.TextVAlignAsString = "Middle";
            LblImportFrom.Appearance = _Appearance3;
            LblImportFrom.Font = new global::System.Drawing.Font("Verdana", 11.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            LblImportFrom.Location = new global::System.Drawing.Point(5, -1);
            LblImportFrom.Name = "LblImportFrom";
            LblImportFrom.Size = new global::System.Drawing.Size(505, 34);
            LblImportFrom.TabIndex = 12;
            LblImportFrom.Text = "G-DATA Import - From Cloud";
            // 
            // PanelDownload
            // 
            _Appearance1.BackColor = global::System.Drawing.Color.WhiteSmoke;
            PanelDownload.Appearance = _Appearance1;
            // 
            // PanelDownload.ClientArea
            // 
            PanelDownload.ClientArea.Controls.Add(LblDownloadmsg);
            PanelDownload.ClientArea.Controls.Add(cmbregion);
            PanelDownload.ClientArea.Controls.Add(BtnDonwloadExit);
            PanelDownload.ClientArea.Controls.Add(BtnDownload);
            PanelDownload.Location = new global::System.Drawing.Point(10, 39);
            PanelDownload.Name = "PanelDownload";
            PanelDownload.Size = new global::System.Drawing.Size(507, 90);
            PanelDownload.TabIndex = 13;
            PanelDownload.Visible = false;
            // 
            // cmbregion
            // 
            cmbregion.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbregion.FormattingEnabled = true;
            cmbregion.Location = new global::System.Drawing.Point(33, 30);
            cmbregion.Name = "cmbregion";
            cmbregion.Size = new global::System.Drawing.Size(237, 21);
            cmbregion.TabIndex = 16;
            // 
            // LblDownloadmsg
            // 
            _Appearance2.ForeColor = global::System.Drawing.Color.Blue;
            LblDownloadmsg.Appearance = _Appearance2;
            LblDownloadmsg.AutoSize = true;
            LblDownloadmsg.Font = new global::System.Drawing.Font("Verdana", 9f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            LblDownloadmsg.Location = new global::System.Drawing.Point(6, 53);
            LblDownloadmsg.Name = "LblDownloadmsg";
            LblDownloadmsg.Size = new global::System.Drawing.Size(0, 0);
            LblDownloadmsg.TabIndex = 15;
            // 
            // BtnDonwloadExit
            // 
            BtnDonwloadExit.ButtonStyle = global::Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            BtnDonwloadExit.Font = new global::System.Drawing.Font("Verdana", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            BtnDonwloadExit.Location = new global::System.Drawing.Point(399, 28);
            BtnDonwloadExit.Name = "BtnDonwloadExit";
            BtnDonwloadExit.Size = new global::System.Drawing.Size(99, 25);
            BtnDonwloadExit.TabIndex = 1;
            BtnDonwloadExit.Text = "E&xit";
            // 
            // BtnDownload
            // 
            BtnDownload.ButtonStyle = global::Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            BtnDownload.Font = new global::System.Drawing.Font("Verdana", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            BtnDownload.Location = new global::System.Drawing.Point(290, 28);
            BtnDownload.Name = "BtnDownload";
            BtnDownload.Size = new global::System.Drawing.Size(103, 25);
            BtnDownload.TabIndex = 0;
            BtnDownload.Text = "&Download ";
            // 
            // PanelImport
            // 
            _Appearance4.BackColor = global::System.Drawing.Color.WhiteSmoke;
            PanelImport.Appearance = _Appearance4;
            // 
            // PanelImport.ClientArea
            // 
            PanelImport.ClientArea.Controls.Add(optNewItems);
            PanelImport.ClientArea.Controls.Add(OptAllItem);
            PanelImport.ClientArea.Controls.Add(LblMsg);
            PanelImport.ClientArea.Controls.Add(TxtPath);
            PanelImport.ClientArea.Controls.Add(LblFilePath);
            PanelImport.ClientArea.Controls.Add(TxtVatPerc);
            PanelImport.ClientArea.Controls.Add(LblVatPerc);
            PanelImport.ClientArea.Controls.Add(btnExit);
            PanelImport.ClientArea.Controls.Add(btnImport);
            PanelImport.ClientArea.Controls.Add(btnfolder);
            PanelImport.Location = new global::System.Drawing.Point(10, 39);
            PanelImport.Name = "PanelImport";
            PanelImport.Size = new global::System.Drawing.Size(506, 92);
            PanelImport.TabIndex = 16;
            PanelImport.Visible = false;
            // 
            // optNewItems
            // 
            optNewItems.AutoSize = true;
            optNewItems.Checked = true;
            optNewItems.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            optNewItems.Location = new global::System.Drawing.Point(6, 67);
            optNewItems.Name = "optNewItems";
            optNewItems.Size = new global::System.Drawing.Size(111, 17);
            optNewItems.TabIndex = 8;
            optNewItems.TabStop = true;
            optNewItems.Text = "Only for new items";
            optNewItems.UseVisualStyleBackColor = true;
            // 
            // OptAllItem
            // 
            OptAllItem.AutoSize = true;
            OptAllItem.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            OptAllItem.Location = new global::System.Drawing.Point(135, 67);
            OptAllItem.Name = "OptAllItem";
            OptAllItem.Size = new global::System.Drawing.Size(150, 17);
            OptAllItem.TabIndex = 7;
            OptAllItem.Text = "Update TAX % for all items";
            OptAllItem.UseVisualStyleBackColor = true;
            // 
            // LblMsg
            // 
            _Appearance50.ForeColor = global::System.Drawing.Color.Blue;
            LblMsg.Appearance = _Appearance50;
            LblMsg.AutoSize = true;
            LblMsg.Font = new global::System.Drawing.Font("Verdana", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            _Appearance51.ForeColor = global::System.Drawing.Color.FromArgb(0, 0, 192);
            _Appearance51.ForeColorDisabled = global::System.Drawing.Color.FromArgb(0, 0, 192);
            LblMsg.HotTrackAppearance = _Appearance51;
            LblMsg.Location = new global::System.Drawing.Point(8, 72);
            LblMsg.Name = "LblMsg";
            LblMsg.Size = new global::System.Drawing.Size(0, 0);
            LblMsg.TabIndex = 6;
            LblMsg.Visible = false;
            // 
            // TxtPath
            // 
            TxtPath.AutoSize = false;
            TxtPath.Font = new global::System.Drawing.Font("Verdana", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            TxtPath.Location = new global::System.Drawing.Point(91, 7);
            TxtPath.Name = "TxtPath";
            TxtPath.Size = new global::System.Drawing.Size(376, 23);
            TxtPath.TabIndex = 4;
            TxtPath.TabStop = false;
            TxtPath.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // LblFilePath
            // 
            LblFilePath.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            LblFilePath.Location = new global::System.Drawing.Point(8, 9);
            LblFilePath.Name = "LblFilePath";
            LblFilePath.Size = new global::System.Drawing.Size(106, 21);
            LblFilePath.TabIndex = 2;
            LblFilePath.Text = "File Path";
            // 
            // TxtVatPerc
            // 
            TxtVatPerc.AutoSize = false;
            TxtVatPerc.Font = new global::System.Drawing.Font("Verdana", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            TxtVatPerc.Location = new global::System.Drawing.Point(91, 39);
            TxtVatPerc.MaxLength = 5;
            TxtVatPerc.Name = "TxtVatPerc";
            TxtVatPerc.Size = new global::System.Drawing.Size(53, 23);
            TxtVatPerc.TabIndex = 1;
            TxtVatPerc.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            // 
            // LblVatPerc
            // 
            LblVatPerc.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            LblVatPerc.Location = new global::System.Drawing.Point(8, 44);
            LblVatPerc.Name = "LblVatPerc";
            LblVatPerc.Size = new global::System.Drawing.Size(86, 19);
            LblVatPerc.TabIndex = 1;
            LblVatPerc.Text = "Local Vat%";
            // 
            // btnExit
            // 
            btnExit.ButtonStyle = global::Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            btnExit.Font = new global::System.Drawing.Font("Verdana", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            btnExit.Location = new global::System.Drawing.Point(417, 59);
            btnExit.Name = "btnExit";
            btnExit.Size = new global::System.Drawing.Size(86, 25);
            btnExit.TabIndex = 3;
            btnExit.Text = "E&xit";
            // 
            // btnImport
            // 
            btnImport.ButtonStyle = global::Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            btnImport.Font = new global::System.Drawing.Font("Verdana", 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            btnImport.Location = new global::System.Drawing.Point(325, 59);
            btnImport.Name = "btnImport";
            btnImport.Size = new global::System.Drawing.Size(86, 25);
            btnImport.TabIndex = 2;
            btnImport.Text = "&Import";
            // 
            // btnfolder
            // 
            btnfolder.ButtonStyle = global::Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            btnfolder.Font = new global::System.Drawing.Font("Verdana", 9f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            btnfolder.Location = new global::System.Drawing.Point(473, 7);
            btnfolder.Name = "btnfolder";
            btnfolder.Size = new global::System.Drawing.Size(30, 25);
            btnfolder.TabIndex = 0;
            btnfolder.Text = "...";
            // 
            // Progress
            // 
            _Appearance5.BackColor = global::System.Drawing.Color.FromArgb(128, 128, 255);
            _Appearance5.BorderColor = global::System.Drawing.Color.Silver;
            Progress.Appearance = _Appearance5;
            Progress.Location = new global::System.Drawing.Point(5, 245);
            Progress.Name = "Progress";
            Progress.Size = new global::System.Drawing.Size(505, 19);
            Progress.TabIndex = 17;
            Progress.Text = "[Formatted]";
            Progress.UseFlatMode = global::Infragistics.Win.DefaultableBoolean.True;
            Progress.Visible = false;
            // 
            // StsBar
            // 
            _Appearance10.BackColor = global::System.Drawing.Color.WhiteSmoke;
            _Appearance10.FontData.BoldAsString = "True";
            _Appearance10.TextHAlignAsString = "Center";
            StsBar.Appearance = _Appearance10;
            StsBar.Location = new global::System.Drawing.Point(0, 271);
            StsBar.Name = "StsBar";
            StsBar.Size = new global::System.Drawing.Size(517, 23);
            StsBar.TabIndex = 17;
            StsBar.Text = "Version 2.0";
            StsBar.ViewStyle = global::Infragistics.Win.UltraWinStatusBar.ViewStyle.Standard;
            // 
            // GrdVersioninfo
            // 
            _Appearance6.BackColor = global::System.Drawing.SystemColors.Window;
            _Appearance6.BorderColor = global::System.Drawing.SystemColors.InactiveCaption;
            GrdVersioninfo.DisplayLayout.Appearance = _Appearance6;
            GrdVersioninfo.DisplayLayout.BorderStyle = global::Infragistics.Win.UIElementBorderStyle.Solid;
            GrdVersioninfo.DisplayLayout.CaptionVisible = global::Infragistics.Win.DefaultableBoolean.False;
            _Appearance9.BackColor = global::System.Drawing.SystemColors.ActiveBorder;
            _Appearance9.BackColor2 = global::System.Drawing.SystemColors.ControlDark;
            _Appearance9.BackGradientStyle = global::Infragistics.Win.GradientStyle.Vertical;
            _Appearance9.BorderColor = global::System.Drawing.SystemColors.Window;
            GrdVersioninfo.DisplayLayout.GroupByBox.Appearance = _Appearance9;
            _Appearance13.ForeColor = global::System.Drawing.SystemColors.GrayText;
            GrdVersioninfo.DisplayLayout.GroupByBox.BandLabelAppearance = _Appearance13;
            GrdVersioninfo.DisplayLayout.GroupByBox.BorderStyle = global::Infragistics.Win.UIElementBorderStyle.Solid;
            _Appearance11.BackColor = global::System.Drawing.SystemColors.ControlLightLight;
            _Appearance11.BackColor2 = global::System.Drawing.SystemColors.Control;
            _Appearance11.BackGradientStyle = global::Infragistics.Win.GradientStyle.Horizontal;
            _Appearance11.ForeColor = global::System.Drawing.SystemColors.GrayText;
            GrdVersioninfo.DisplayLayout.GroupByBox.PromptAppearance = _Appearance11;
            GrdVersioninfo.DisplayLayout.MaxColScrollRegions = 1;
            GrdVersioninfo.DisplayLayout.MaxRowScrollRegions = 1;
            _Appearance12.BackColor = global::System.Drawing.SystemColors.Window;
            _Appearance12.ForeColor = global::System.Drawing.SystemColors.ControlText;
            GrdVersioninfo.DisplayLayout.Override.ActiveCellAppearance = _Appearance12;
            _Appearance18.BackColor = global::System.Drawing.SystemColors.Highlight;
            _Appearance18.ForeColor = global::System.Drawing.SystemColors.HighlightText;
            GrdVersioninfo.DisplayLayout.Override.ActiveRowAppearance = _Appearance18;
            GrdVersioninfo.DisplayLayout.Override.BorderStyleCell = global::Infragistics.Win.UIElementBorderStyle.Dotted;
            GrdVersioninfo.DisplayLayout.Override.BorderStyleRow = global::Infragistics.Win.UIElementBorderStyle.Dotted;
            _Appearance17.BackColor = global::System.Drawing.SystemColors.Window;
            GrdVersioninfo.DisplayLayout.Override.CardAreaAppearance = _Appearance17;
            _Appearance21.BorderColor = global::System.Drawing.Color.Silver;
            _Appearance21.TextTrimming = global::Infragistics.Win.TextTrimming.EllipsisCharacter;
            GrdVersioninfo.DisplayLayout.Override.CellAppearance = _Appearance21;
            GrdVersioninfo.DisplayLayout.Override.CellClickAction = global::Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            GrdVersioninfo.DisplayLayout.Override.CellPadding = 0;
            _Appearance19.BackColor = global::System.Drawing.SystemColors.Control;
            _Appearance19.BackColor2 = global::System.Drawing.SystemColors.ControlDark;
            _Appearance19.BackGradientAlignment = global::Infragistics.Win.GradientAlignment.Element;
            _Appearance19.BackGradientStyle = global::Infragistics.Win.GradientStyle.Horizontal;
            _Appearance19.BorderColor = global::System.Drawing.SystemColors.Window;
            GrdVersioninfo.DisplayLayout.Override.GroupByRowAppearance = _Appearance19;
            _Appearance20.TextHAlignAsString = "Left";
            GrdVersioninfo.DisplayLayout.Override.HeaderAppearance = _Appearance20;
            GrdVersioninfo.DisplayLayout.Override.HeaderClickAction = global::Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            GrdVersioninfo.DisplayLayout.Override.HeaderStyle = global::Infragistics.Win.HeaderStyle.WindowsXPCommand;
            _Appearance22.BackColor = global::System.Drawing.SystemColors.Window;
            _Appearance22.BorderColor = global::System.Drawing.Color.Silver;
            GrdVersioninfo.DisplayLayout.Override.RowAppearance = _Appearance22;
            GrdVersioninfo.DisplayLayout.Override.RowSelectors = global::Infragistics.Win.DefaultableBoolean.False;
            _Appearance7.BackColor = global::System.Drawing.SystemColors.ControlLight;
            GrdVersioninfo.DisplayLayout.Override.TemplateAddRowAppearance = _Appearance7;
            GrdVersioninfo.DisplayLayout.ScrollBounds = global::Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            GrdVersioninfo.DisplayLayout.ScrollStyle = global::Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            GrdVersioninfo.DisplayLayout.ViewStyleBand = global::Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            GrdVersioninfo.Location = new global::System.Drawing.Point(6, 137);
            GrdVersioninfo.Name = "GrdVersioninfo";
            GrdVersioninfo.Size = new global::System.Drawing.Size(103, 26);
            GrdVersioninfo.TabIndex = 20;
            GrdVersioninfo.Text = "GrdVersionInfo";
            GrdVersioninfo.Visible = false;
            // 
            // RTBLog
            // 
            RTBLog.BackColor = global::System.Drawing.Color.White;
            RTBLog.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            RTBLog.Font = new global::System.Drawing.Font("Verdana", 8f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            RTBLog.Location = new global::System.Drawing.Point(6, 137);
            RTBLog.Name = "RTBLog";
            RTBLog.ReadOnly = true;
            RTBLog.Size = new global::System.Drawing.Size(506, 112);
            RTBLog.TabIndex = 21;
            RTBLog.Text = "";
            // 
            // Form1
            // 
            AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            BackColor = global::System.Drawing.Color.WhiteSmoke;
            ClientSize = new global::System.Drawing.Size(517, 294);
            ControlBox = false;
            Controls.Add(PanelImport);
            Controls.Add(RTBLog);
            Controls.Add(Progress);
            Controls.Add(GrdVersioninfo);
            Controls.Add(StsBar);
            Controls.Add(LblImportFrom);
            Controls.Add(PanelDownload);
            FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form1";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "G-DATA Import tool ";
            PanelDownload.ClientArea.ResumeLayout(false);
            PanelDownload.ClientArea.PerformLayout();
            PanelDownload.ResumeLayout(false);
            PanelImport.ClientArea.ResumeLayout(false);
            PanelImport.ClientArea.PerformLayout();
            PanelImport.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)TxtPath).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)TxtVatPerc).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)StsBar).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)GrdVersioninfo).EndInit();
            ResumeLayout(false);
        }

        internal virtual global::System.ComponentModel.BackgroundWorker BackgroundWorker1
        {
            get
            {
                return _BackgroundWorker1;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.ComponentModel.DoWorkEventHandler value_DoWork = BackgroundWorker1_DoWork;
                if (_BackgroundWorker1 is object)
                {
                    _BackgroundWorker1.DoWork -= value_DoWork;
                }

                _BackgroundWorker1 = value;
                if (_BackgroundWorker1 is object)
                {
                    _BackgroundWorker1.DoWork += value_DoWork;
                }
            }
        }

        private global::System.ComponentModel.BackgroundWorker _BackgroundWorker1;
        internal virtual global::Infragistics.Win.Misc.UltraLabel LblImportFrom
        {
            get
            {
                return _LblImportFrom;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _LblImportFrom = value;
            }
        }

        private global::Infragistics.Win.Misc.UltraLabel _LblImportFrom;
        internal virtual global::Infragistics.Win.Misc.UltraPanel PanelDownload
        {
            get
            {
                return _PanelDownload;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _PanelDownload = value;
            }
        }

        private global::Infragistics.Win.Misc.UltraPanel _PanelDownload;
        internal virtual global::Infragistics.Win.Misc.UltraButton BtnDonwloadExit
        {
            get
            {
                return _BtnDonwloadExit;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler value_Click = BtnDonwloadExit_Click;
                if (_BtnDonwloadExit is object)
                {
                    _BtnDonwloadExit.Click -= value_Click;
                }

                _BtnDonwloadExit = value;
                if (_BtnDonwloadExit is object)
                {
                    _BtnDonwloadExit.Click += value_Click;
                }
            }
        }

        private global::Infragistics.Win.Misc.UltraButton _BtnDonwloadExit;
        internal virtual global::Infragistics.Win.Misc.UltraButton BtnDownload
        {
            get
            {
                return _BtnDownload;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler value_Click = BtnDownload_Click;
                if (_BtnDownload is object)
                {
                    _BtnDownload.Click -= value_Click;
                }

                _BtnDownload = value;
                if (_BtnDownload is object)
                {
                    _BtnDownload.Click += value_Click;
                }
            }
        }

        private global::Infragistics.Win.Misc.UltraButton _BtnDownload;
        internal virtual global::Infragistics.Win.Misc.UltraLabel LblDownloadmsg
        {
            get
            {
                return _LblDownloadmsg;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _LblDownloadmsg = value;
            }
        }

        private global::Infragistics.Win.Misc.UltraLabel _LblDownloadmsg;
        internal virtual global::Infragistics.Win.Misc.UltraPanel PanelImport
        {
            get
            {
                return _PanelImport;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _PanelImport = value;
            }
        }

        private global::Infragistics.Win.Misc.UltraPanel _PanelImport;
        internal virtual global::Infragistics.Win.Misc.UltraLabel LblMsg
        {
            get
            {
                return _LblMsg;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _LblMsg = value;
            }
        }

        private global::Infragistics.Win.Misc.UltraLabel _LblMsg;
        internal virtual global::Infragistics.Win.UltraWinEditors.UltraTextEditor TxtPath
        {
            get
            {
                return _TxtPath;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.Windows.Forms.KeyPressEventHandler value_KeyPress = TxtPath_KeyPress;
                if (_TxtPath is object)
                {
                    _TxtPath.KeyPress -= value_KeyPress;
                }

                _TxtPath = value;
                if (_TxtPath is object)
                {
                    _TxtPath.KeyPress += value_KeyPress;
                }
            }
        }

        private global::Infragistics.Win.UltraWinEditors.UltraTextEditor _TxtPath;
        internal virtual global::Infragistics.Win.Misc.UltraLabel LblFilePath
        {
            get
            {
                return _LblFilePath;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _LblFilePath = value;
            }
        }

        private global::Infragistics.Win.Misc.UltraLabel _LblFilePath;
        internal virtual global::Infragistics.Win.UltraWinEditors.UltraTextEditor TxtVatPerc
        {
            get
            {
                return _TxtVatPerc;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler value_ValueChanged = TxtVatPerc_ValueChanged;
                global::System.Windows.Forms.KeyPressEventHandler value_KeyPress = TxtVatPerc_KeyPress;
                if (_TxtVatPerc is object)
                {
                    _TxtVatPerc.ValueChanged -= value_ValueChanged;
                    _TxtVatPerc.KeyPress -= value_KeyPress;
                }

                _TxtVatPerc = value;
                if (_TxtVatPerc is object)
                {
                    _TxtVatPerc.ValueChanged += value_ValueChanged;
                    _TxtVatPerc.KeyPress += value_KeyPress;
                }
            }
        }

        private global::Infragistics.Win.UltraWinEditors.UltraTextEditor _TxtVatPerc;
        internal virtual global::Infragistics.Win.Misc.UltraLabel LblVatPerc
        {
            get
            {
                return _LblVatPerc;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _LblVatPerc = value;
            }
        }

        private global::Infragistics.Win.Misc.UltraLabel _LblVatPerc;
        internal virtual global::Infragistics.Win.Misc.UltraButton btnExit
        {
            get
            {
                return _btnExit;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler value_Click = btnExit_Click;
                if (_btnExit is object)
                {
                    _btnExit.Click -= value_Click;
                }

                _btnExit = value;
                if (_btnExit is object)
                {
                    _btnExit.Click += value_Click;
                }
            }
        }

        private global::Infragistics.Win.Misc.UltraButton _btnExit;
        internal virtual global::Infragistics.Win.Misc.UltraButton btnImport
        {
            get
            {
                return _btnImport;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler value_Click = btnImport_Click;
                if (_btnImport is object)
                {
                    _btnImport.Click -= value_Click;
                }

                _btnImport = value;
                if (_btnImport is object)
                {
                    _btnImport.Click += value_Click;
                }
            }
        }

        private global::Infragistics.Win.Misc.UltraButton _btnImport;
        internal virtual global::Infragistics.Win.Misc.UltraButton btnfolder
        {
            get
            {
                return _btnfolder;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler value_Click = btnfolder_Click;
                if (_btnfolder is object)
                {
                    _btnfolder.Click -= value_Click;
                }

                _btnfolder = value;
                if (_btnfolder is object)
                {
                    _btnfolder.Click += value_Click;
                }
            }
        }

        private global::Infragistics.Win.Misc.UltraButton _btnfolder;
        internal virtual global::Infragistics.Win.UltraWinProgressBar.UltraProgressBar Progress
        {
            get
            {
                return _Progress;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Progress = value;
            }
        }

        private global::Infragistics.Win.UltraWinProgressBar.UltraProgressBar _Progress;
        internal virtual global::Infragistics.Win.UltraWinStatusBar.UltraStatusBar StsBar
        {
            get
            {
                return _StsBar;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _StsBar = value;
            }
        }

        private global::Infragistics.Win.UltraWinStatusBar.UltraStatusBar _StsBar;
        internal virtual global::Infragistics.Win.UltraWinGrid.UltraGrid GrdVersioninfo
        {
            get
            {
                return _GrdVersioninfo;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler value_InitializeLayout = GrdVersioninfo_InitializeLayout;
                if (_GrdVersioninfo is object)
                {
                    _GrdVersioninfo.InitializeLayout -= value_InitializeLayout;
                }

                _GrdVersioninfo = value;
                if (_GrdVersioninfo is object)
                {
                    _GrdVersioninfo.InitializeLayout += value_InitializeLayout;
                }
            }
        }

        private global::Infragistics.Win.UltraWinGrid.UltraGrid _GrdVersioninfo;
        internal virtual global::System.Windows.Forms.RichTextBox RTBLog
        {
            get
            {
                return _RTBLog;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _RTBLog = value;
            }
        }

        private global::System.Windows.Forms.RichTextBox _RTBLog;
        internal virtual global::System.Windows.Forms.ComboBox cmbregion
        {
            get
            {
                return _cmbregion;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cmbregion = value;
            }
        }

        private global::System.Windows.Forms.ComboBox _cmbregion;
        internal virtual global::System.Windows.Forms.RadioButton optNewItems
        {
            get
            {
                return _optNewItems;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _optNewItems = value;
            }
        }

        private global::System.Windows.Forms.RadioButton _optNewItems;
        internal virtual global::System.Windows.Forms.RadioButton OptAllItem
        {
            get
            {
                return _OptAllItem;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _OptAllItem = value;
            }
        }

        private global::System.Windows.Forms.RadioButton _OptAllItem;
    }
}
