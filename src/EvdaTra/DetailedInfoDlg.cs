/*
 * A modal dialog that shows read-only RTF text with an optional caption above it and one OK
 * button. The caller sets Title and DetailedInformationRtf before showing it. The layout runs once
 * on Load, so a caption set after that point does not move the text box. Typing into the text box
 * is swallowed, while selecting and copying still work.
 */
using System;
using System.Windows.Forms;

using JaldeNia.UI;


namespace EvdaTra
{
    public class DetailedInfoDlg : Form
    {
        public DetailedInfoDlg()
        {
            InitializeComponent();
            LocalizeUi();

            // Clears the designer's placeholder so the caption stays hidden unless Title is set.
            lblCaption.Text = "";

            this.Load += (object sender, EventArgs args) =>
            {
                _isFormLoaded = true;
                LayoutControls();
            };

            btnOK.Click += (object sender, EventArgs args) =>
            {
                // Runs after the button has set DialogResult to Cancel, its designer value, so
                // clicking ends the dialog with OK.
                DialogResult = DialogResult.OK;
            };

            // Swallows typed characters; the box is also ReadOnly, so Delete, cut and paste change
            // nothing either, while selecting and copying still work.
            txtDetails.KeyPress += (object sender, KeyPressEventArgs args) =>
            {
                // Make the control effectively read-only
                args.Handled = true;
            };
        }


        public string Title
        {
            get => lblCaption.Text;
            // Null is stored as empty, which hides the caption in LayoutControls.
            set => lblCaption.Text = value ?? string.Empty;
        }


        public string DetailedInformationRtf
        {
            get => txtDetails.Rtf;
            set
            {
                // Clears the old content first; null becomes empty RTF.
                txtDetails.Clear();
                txtDetails.Rtf = value ?? string.Empty;

                // Leaves no text selected and puts the caret at the start.
                txtDetails.SelectionLength = 0;
                txtDetails.SelectionStart = 0;
            }
        }


        private void LocalizeUi()
        {
            btnOK.Text = Properties.Resources.Button_OK;
        }


        private void LayoutControls()
        {
            if (!_isFormLoaded)
            {
                return;
            }

            const int LEFT_MARGIN = 8;
            const int TOP_MARGIN = 8;

            // Stays null when the caption is empty, so the text box goes to the top-left margin.
            Control targetLayoutItem = null;

            // Header is optional
            if (!string.IsNullOrEmpty(lblCaption.Text))
            {
                lblCaption.Location = new System.Drawing.Point(LEFT_MARGIN, TOP_MARGIN);

                ControlLayoutHelpers.SetMaximumWidthInsideContainer(lblCaption, this);

                targetLayoutItem = lblCaption;
            }

            if (targetLayoutItem != null)
            {
                ControlLayoutHelpers.OffsetDownFromControlEdge(txtDetails, targetLayoutItem);
            }

            else
            {
                // Top caption is hidden
                txtDetails.Location = new System.Drawing.Point(LEFT_MARGIN, TOP_MARGIN);
            }

            // Gives the text box the same margin on both sides.
            txtDetails.Width = ClientSize.Width - txtDetails.Left * 2;

            ControlLayoutHelpers.ResizeAndAlignHorizontalDialogueButtons(
                new Button[] { btnOK }, this, ClientSize.Width - txtDetails.Right);
            // The button goes 4 pixels plus both margins below the text box, and then the form
            // height is fitted to it.
            btnOK.Top = txtDetails.Bottom + txtDetails.Margin.Bottom + btnOK.Margin.Top + 4;

            ControlLayoutHelpers.ResizeContainerVerticallyToFitControl(this, btnOK);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.lblCaption = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtDetails = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            //
            // lblCaption
            //
            this.lblCaption.AutoSize = true;
            this.lblCaption.Location = new System.Drawing.Point(8, 11);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(43, 13);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "Caption";
            //
            // btnOK
            //
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(379, 220);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(133, 27);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            //
            // txtDetails
            //
            this.txtDetails.BackColor = System.Drawing.SystemColors.Control;
            this.txtDetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDetails.Location = new System.Drawing.Point(11, 27);
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            this.txtDetails.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtDetails.Size = new System.Drawing.Size(501, 187);
            this.txtDetails.TabIndex = 1;
            this.txtDetails.Text = "";
            //
            // DetailedInfoDlg
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(524, 255);
            this.Controls.Add(this.txtDetails);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DetailedInfoDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DetailedInfoDlg";
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        /// <summary>
        /// Set on Load; LayoutControls does nothing until then.
        /// </summary>
        private bool _isFormLoaded;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.RichTextBox txtDetails;
    }
}
