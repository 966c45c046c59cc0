/*
 * Shows the outcome of a batch run in a modal results dialog. Each BatchDocumentProcessingResults
 * gets one grid row with its file name and status icon, a colored status text, and a button cell
 * that opens DetailedInfoDlg with an RTF report for that document. The constructor sets up the
 * grid once. Assigning Results rebuilds every row and stores each result object in the row's first
 * cell, so the button and the Enter key can read it back. The text, color and icon helpers all
 * switch on OverallStatus, and the RTF report reuses the status text. Layout waits until Load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TenTec.Windows.iGridLib;

using PushButtonCells;

using JaldeNia.Common;
using JaldeNia.RTF;
using JaldeNia.UI;


namespace EvdaTra
{
    internal partial class BatchToolResults : Form
    {
        public BatchToolResults()
        {
            // Must run first: LocalizeUi and InitializeGrid use the controls and imageList1 that
            // it creates.
            InitializeComponent();
            LocalizeUi();
            InitializeGrid(ctlResults);

            // Layout waits for Load because localized label text and the grid setup change control
            // sizes; LayoutControls does nothing before this flag is set.
            this.Load += (object sender, EventArgs args) =>
            {
                _isFormLoaded = true;
                LayoutControls();
            };

            btnOK.Click += OnOkButtonClick;
        }


        public List<BatchDocumentProcessingResults> Results
        {
            get => _results;
            // Each assignment clears and rebuilds the grid rows; assigning null leaves the grid
            // empty.
            set
            {
                _results = value;
                UpdateGrid(ctlResults);
            }
        }


        private void LayoutControls()
        {
            if (!_isFormLoaded)
            {
                return;
            }

            // Caps the label's width at the client width minus its left offset on both sides, so
            // it keeps the same margin on the right.
            ControlLayoutHelpers.SetMaximumWidth(lblTitle, ClientSize.Width - lblTitle.Left * 2);

            // Places the grid right under the title and widens it so its side margins match.
            ControlLayoutHelpers.OffsetDownFromControlEdge(ctlResults, lblTitle, 0);
            ctlResults.Width = ClientSize.Width - ctlResults.Left * 2;

            // The last argument is the space to the right of the grid, so the button lines up with
            // the grid's right edge.
            ControlLayoutHelpers.ResizeAndAlignHorizontalDialogueButtons(
                new Button[] { btnOK }, this, ClientSize.Width - ctlResults.Right);
            btnOK.Top = ctlResults.Bottom + ctlResults.Margin.Bottom + btnOK.Margin.Top + 4;

            // Grows or shrinks the form's height so the OK button, placed last, fits inside it.
            ControlLayoutHelpers.ResizeContainerVerticallyToFitControl(this, btnOK);
        }


        private void LocalizeUi()
        {
            Text = Properties.Resources.BatchTool_ResultsDialogue_Title;
            lblTitle.Text = Properties.Resources.BatchTool_ResultsDialogue_Message;

            btnOK.Text = Properties.Resources.Button_OK;
        }

        private void InitializeGrid(iGrid grid)
        {
            // The flag is set in the finally block, so a second call returns at once, even if the
            // first call threw partway through setup.
            if (_isGridInitialized)
            {
                return;
            }

            try
            {
                grid.BeginUpdate();

                grid.RowMode = false;
                grid.RowResizeMode = iGRowResizeMode.None;

                grid.RowHeader.Visible = false;
                grid.SelectionMode = iGSelectionMode.One;

                grid.ProcessTab = true;

                grid.Header.Visible = true;

                // Cell styles
                iGCellStyle style = new iGCellStyle(true);
                style.TextAlign = iGContentAlignment.MiddleLeft;
                style.ReadOnly = iGBool.True;
                style.CustomDrawFlags = iGCustomDrawFlags.None;
                style.ImageList = imageList1;

                string btnColText = Properties.Resources.BatchTool_ResultsDialogue_MoreInfoColumn;
                Size btnSize = TextRenderer.MeasureText(btnColText, style.Font);
                // The button column is the measured caption width plus 14 pixels of padding.
                _buttonColumnWidth = btnSize.Width + 14;

                // Width left for the two text columns after the scrollbar, the button column and 8
                // pixels of slack. With a client width of 470, a 17-pixel scrollbar and a 90-pixel
                // caption, the button column is 104 and this is 470 - 17 - 104 - 8 = 341, so each
                // text column starts at Convert.ToInt32(136.4) = 136.
                int fixedColsWidth = grid.ClientRectangle.Width - grid.VScrollBar.Width - _buttonColumnWidth
                    - 8;
                // With no MinimumSize set, 100 is used, which gives each text column a minimum of
                // 40.
                int minTotalColsWidth = grid.MinimumSize.Width == 0 ? 100 : grid.MinimumSize.Width;
                    // Let's assume grid can't be resized manually anyway

                // Columns
                iGCol col1 = grid.Cols.Add("docname", "");
                col1.CellStyle = style;
                col1.AllowMoving = false;
                col1.AllowGrouping = false;
                col1.AllowSizing = true;
                // Each text column gets 40% of the spare width; AutoResizeCols, set below, then
                // fits the columns to the grid.
                col1.Width = Convert.ToInt32(fixedColsWidth * 0.4);
                col1.MinWidth = Convert.ToInt32(minTotalColsWidth * 0.4);
                col1.Text = Properties.Resources.BatchTool_ResultsDialogue_DocNameColumn;

                iGCol col2 = grid.Cols.Add("status", "");
                col2.CellStyle = style;
                col2.AllowMoving = false;
                col2.AllowGrouping = false;
                col2.AllowSizing = true;
                col2.Width = Convert.ToInt32(fixedColsWidth * 0.4);
                col2.MinWidth = Convert.ToInt32(minTotalColsWidth * 0.4);
                col2.Text = Properties.Resources.BatchTool_ResultsDialogue_StatusColumn;

                iGCol col3 = grid.Cols.Add();
                // Column index 2 shows the localized "more information" caption as its default
                // value in each row.
                col3.Tag = "button";
                col3.DefaultCellValue = btnColText;
                col3.AllowMoving = false;
                col3.AllowGrouping = false;
                col3.AllowSizing = false;
                col3.Width = _buttonColumnWidth;
                col3.MinWidth = _buttonColumnWidth;

                // Attach a button cell manager to the grid to place buttons into cells
                _gridButtonCellManager.Attach(grid);
                // Let's compute a default row height according to button cell height
                grid.DefaultRow.Height = grid.GetPreferredRowHeight(true, false);

                // Use custom button manager event
                _gridButtonCellManager.CellButtonClicked
                    += OnDetailsButtonClicked;

                grid.AutoResizeCols = true;
            }
            finally
            {
                grid.EndUpdate();
                // Marked as initialized even when setup throws, so the code below runs only after
                // a setup that succeeded.
                _isGridInitialized = true;
            }

            // These handlers are attached only once, because of the early return above.
            grid.KeyDown += OnGridKeyDown;
            grid.RequestCellToolTipText += OnGridRequestCellTooltip;
        }


        private void UpdateGrid(iGrid grid)
        {
            if (grid == null)
            {
                throw new ArgumentNullException(nameof(grid));
            }

            try
            {
                grid.BeginUpdate();

                // Rows are cleared before the null check, so null Results still empties the grid.
                grid.Rows.Clear();

                List<BatchDocumentProcessingResults> resultsList = Results;
                if (resultsList == null)
                {
                    return;
                }

                foreach (BatchDocumentProcessingResults result in resultsList)
                {
                    iGRow newRow = grid.Rows.Add();

                    // Make the row aware of its results to enable external use of them
                    newRow.Cells[0].AuxValue = result;

                    // An empty path leaves the name cell blank; the status icon and text are still
                    // set.
                    if (!string.IsNullOrEmpty(result.DocumentPath))
                    {
                        newRow.Cells[0].Value = System.IO.Path.GetFileName(result.DocumentPath);
                    }

                    newRow.Cells[0].ImageIndex = GetDocumentProcessingStatusIcon(result);

                    newRow.Cells[1].Value = GetDocumentProcessingStatusDescription(result);
                    newRow.Cells[1].ForeColor = GetDocumentProcessingStatusColor(result);
                }
            }
            catch (Exception x)
            {
                // An exception inside the loop leaves only the rows added so far; EndUpdate still
                // runs.
                AppExceptionHandler.HandleException(x);
            }
            finally
            {
                grid.EndUpdate();
            }
        }


        private Color GetDocumentProcessingStatusColor(BatchDocumentProcessingResults result)
        {
            // Success is blue only when warnings exist, SuccessWithErrors is dark red and Failed
            // is red; every other status, including Success without warnings, falls through to the
            // grid's own text color.
            switch (result.OverallStatus)
            {
                case DocumentProcessingStatus.Success:
                    if (ResultHasWarnings(result))
                    {
                        return Color.Blue;
                    }
                    break;   // Default color

                case DocumentProcessingStatus.SuccessWithErrors:
                    return Color.DarkRed;

                case DocumentProcessingStatus.Failed:
                    return Color.Red;
            }

            // Default color
            return ctlResults.ForeColor;
        }


        /// <summary>
        /// Success is split into two texts by ResultHasWarnings; any status not listed gives an
        /// empty string.
        /// </summary>
        private string GetDocumentProcessingStatusDescription(
            BatchDocumentProcessingResults result)
        {
            switch (result.OverallStatus)
            {
                case DocumentProcessingStatus.Success:
                    if (ResultHasWarnings(result))
                    {
                        return Properties.Resources.BatchTool_Result_SuccessWithWarnings;
                    }
                    return Properties.Resources.BatchTool_Result_Success;

                case DocumentProcessingStatus.SuccessWithErrors:
                    return Properties.Resources.BatchTool_Result_SuccessWithErrors;

                case DocumentProcessingStatus.SuccessNothingFound:
                    return Properties.Resources.BatchTool_Result_SuccessNothingFound;

                case DocumentProcessingStatus.SuccessWithNotices:
                    return Properties.Resources.BatchTool_Result_SuccessWithNotices;

                case DocumentProcessingStatus.Cancelled:
                    return Properties.Resources.BatchTool_Result_Cancelled;

                case DocumentProcessingStatus.Failed:
                    return Properties.Resources.BatchTool_Result_Failed;

                default:
                    return string.Empty;
            }
        }


        /// <summary>
        /// Only a Result of type DocumentProcessingResultSimple can carry warnings; a null Result
        /// or any other type gives false.
        /// </summary>
        private bool ResultHasWarnings(BatchDocumentProcessingResults result)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            return result.Result is DocumentProcessingResultSimple actualResult
                && actualResult.Warnings.Count > 0;
        }


        /// <summary>
        /// Returns an empty string when the result or the font is null. The report is a bold
        /// heading with the file name, then the status text, then either the exception message and
        /// full details or the result's DetailedInformation, but never both, and then any warnings
        /// under their own heading.
        /// </summary>
        private string GetSingleDocumentProcessingResultsRtf(
            BatchDocumentProcessingResults result, Font font)
        {
            if (result == null)
            {
                return string.Empty;
            }

            if (font == null)
            {
                return string.Empty;
            }

            SimpleRtfGenerator textBuilder = new SimpleRtfGenerator();
            textBuilder.FontName = font.Name;
            textBuilder.FontSize = font.Size;

            // The RTF uses the dialog's font and the system window text color, so the report
            // matches the dialog it is shown in.
            textBuilder.DefaultForeColor = SystemColors.WindowText;
            textBuilder.AddColor(Color.Red);

            textBuilder.AddRun(string.Format(Properties.Resources.BatchTool_Result_StatusDetails_Title_Heading, System.IO.Path.GetFileName(result.DocumentPath)),
                true, false, false, 0);
            textBuilder.AddLineBreak();

            textBuilder.AddRun(GetDocumentProcessingStatusDescription(result), false, false, false, 0);
            textBuilder.AddLineBreak();

            // An exception takes precedence: when one is present, DetailedInformation is left out
            // even if it is set.
            if (result.Exception != null)
            {
                string exceptionMsg = result.Exception.Message;
                string exceptionDetails = result.Exception.ToString();

                string msg = string.Format(Properties.Resources._Exception_Message_Template, exceptionMsg);
                string details = string.Format(Properties.Resources._Exception_Details_Template,
                    exceptionDetails);

                textBuilder.AddMultiLineRun(msg, false, false, false, 1);
                textBuilder.AddLineBreak();

                textBuilder.AddMultiLineRun(details, false, false, false, 0);
                textBuilder.AddLineBreak();
            }

            else if (result.Result != null && !string.IsNullOrEmpty(result.Result.DetailedInformation))
            {
                textBuilder.AddMultiLineRun(result.Result.DetailedInformation, false, false, false, 0);
                textBuilder.AddLineBreak();
            }

            // Warnings are added whether or not an exception was reported.
            if (result.Result is DocumentProcessingResultSimple advancedResult && advancedResult.Warnings.Count > 0)
            {
                textBuilder.AddRun(Properties.Resources.BatchTool_Result_StatusDetails_Warnings_Heading, true, false, false, 1);
                textBuilder.AddLineBreak();

                foreach (string warning in advancedResult.Warnings)
                {
                    textBuilder.AddMultiLineRun(warning, false, false, false, 1);
                    textBuilder.AddLineBreak();
                }
            }

            textBuilder.AddLineBreak();

            return textBuilder.GetRtf();
        }


        /// <summary>
        /// Returns an index into imageList1, which InitializeGrid assigns to the cell style. The
        /// order here must match the order of AddRange in InitializeComponent.
        /// </summary>
        private int GetDocumentProcessingStatusIcon(BatchDocumentProcessingResults result)
        {
            switch (result.OverallStatus)
            {
                // Check mark
                case DocumentProcessingStatus.Success:
                case DocumentProcessingStatus.SuccessNothingFound:
                    return 0;

                // Warning sign
                case DocumentProcessingStatus.SuccessWithErrors:
                    return 1;

                // Info sign
                case DocumentProcessingStatus.SuccessWithNotices:
                    return 3;

                // Red cross
                case DocumentProcessingStatus.Cancelled:
                    return 4;

                // Error sign
                case DocumentProcessingStatus.Failed:
                    return 2;

                // No icon
                default:
                    return -1;
            }
        }


        private void OnDetailsButtonClickedImpl(int rowIndex, int colIndex)
        {
            // A negative row index is ignored.
            if (rowIndex >= 0)
            {
                var cell = ctlResults.Cells[rowIndex, 0];

                if (cell.AuxValue is BatchDocumentProcessingResults result)
                {
                    DetailedInfoDlg form = new DetailedInfoDlg();

                    form.Text = Properties.Resources.BatchTool_DetailedProcessingResultsDlg_Title;
                    // Sets the window title rather than Title, so the dialog's caption label stays
                    // empty and the RTF box moves to the top.
                    form.DetailedInformationRtf = GetSingleDocumentProcessingResultsRtf(result, form.Font);

                    form.ShowDialog();
                    // A form shown with ShowDialog is not disposed when it closes, so it is
                    // disposed here explicitly.
                    form.Dispose();
                }
            }
        }


        private void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Exceptions are routed to the application handler so a failure while opening
                // details doesn't escape the grid's event.
                OnUserGridKeyDownImpl(e);
            }
            catch (Exception x)
            {
                AppExceptionHandler.HandleException(x);
            }
        }


        /// <summary>
        /// Enter on a row opens the same details as its "More information" button.
        /// </summary>
        private void OnUserGridKeyDownImpl(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && ctlResults.CurRow != null)
            {
                // Marked as handled so the grid doesn't also process Enter on its own.
                e.Handled = true;
                OnDetailsButtonClickedImpl(ctlResults.CurRow.Index, 0);
            }
        }


        private void OnGridRequestCellTooltip(object sender,
            iGRequestCellToolTipTextEventArgs e)
        {
            try
            {
                if (e.ColIndex == 0)
                {
                    List<BatchDocumentProcessingResults> resultsList = Results;

                    // Looks the path up in Results by row index, relying on UpdateGrid having
                    // added rows in list order; an index that is negative or past the end shows no
                    // tooltip.
                    if (e.RowIndex < 0 || resultsList == null || resultsList.Count <= e.RowIndex)
                    {
                        return;
                    }

                    BatchDocumentProcessingResults singleResult = resultsList[e.RowIndex];
                    // The tooltip shows the full path, while the cell shows only the file name.
                    e.Text = singleResult.DocumentPath;
                }
            }
            catch (Exception x)
            {
                AppExceptionHandler.HandleException(x);
            }
        }


        private void OnOkButtonClick(object sender, EventArgs e)
        {
            // Button.OnClick sets the form's DialogResult to the button's designer value, Cancel,
            // before raising Click, so this handler runs later and ends the dialog with OK.
            DialogResult = DialogResult.OK;
        }


        private void OnDetailsButtonClicked(int rowIndex, int colIndex)
        {
            try
            {
                // Exceptions are routed to the application handler.
                OnDetailsButtonClickedImpl(rowIndex, colIndex);
            }
            catch (Exception x)
            {
                AppExceptionHandler.HandleException(x);
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // imageList1 was created with this container, so it is released here.
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Gives starting sizes and positions; after Load, LayoutControls recomputes the widths,
        /// the grid's top and the button's position.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(BatchToolResults));
            this.btnOK = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.ctlResults = new TenTec.Windows.iGridLib.iGrid();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ctlResults)).BeginInit();
            this.SuspendLayout();
            //
            // btnOK
            //
            this.btnOK.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(372, 192);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 24);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            //
            // lblTitle
            //
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(9, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(146, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Document processing results:";
            //
            // ctlResults
            //
            this.ctlResults.Location = new System.Drawing.Point(12, 22);
            this.ctlResults.Name = "ctlResults";
            this.ctlResults.Size = new System.Drawing.Size(470, 164);
            this.ctlResults.TabIndex = 1;
            //
            // imageList1
            //
            // The images are added from the program's resources: an image list stream is not portable.
            this.imageList1.Images.AddRange(new System.Drawing.Image[] { Properties.Resources.success_16,
                Properties.Resources.notice_16, Properties.Resources.error, Properties.Resources.notice_16, Properties.Resources.delete_16 });
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "green_checkbox_16.png");
            this.imageList1.Images.SetKeyName(1, "warning.png");
            this.imageList1.Images.SetKeyName(2, "error_16.png");
            this.imageList1.Images.SetKeyName(3, "success_with_notices_16.png");
            this.imageList1.Images.SetKeyName(4, "cancel_16.png");
            //
            // BatchToolResults
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(491, 227);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.ctlResults);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BatchToolResults";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BatchToolResults";
            ((System.ComponentModel.ISupportInitialize)(this.ctlResults)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private bool _isFormLoaded;

        /// <summary>
        /// Guards InitializeGrid against running twice.
        /// </summary>
        private bool _isGridInitialized;
        /// <summary>
        /// Measured from the localized caption in InitializeGrid and used as both the width and the
        /// minimum width of the button column.
        /// </summary>
        private int _buttonColumnWidth;

        /// <summary>
        /// Attached to ctlResults once in InitializeGrid; it raises CellButtonClicked with the row
        /// and column of the clicked cell.
        /// </summary>
        private readonly iGButtonCellManager _gridButtonCellManager
            = new iGButtonCellManager();

        /// <summary>
        /// Backing store for Results; its order defines the row order that the tooltip handler
        /// relies on.
        /// </summary>
        private List<BatchDocumentProcessingResults> _results;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblTitle;
        private TenTec.Windows.iGridLib.iGrid ctlResults;
        private System.Windows.Forms.ImageList imageList1;
    }
}
