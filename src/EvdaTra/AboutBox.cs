using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using TenTec.Windows.iGridLib;
using JaldeNia;
using JaldeNia.UI;
using JaldeNia.Logging;
using JaldeNia.Version;
using Logging = JaldeNia.Logging;
using Resources = EvdaTra.Properties.Resources;

namespace EvdaTra
{
    internal class AboutBox : Form
    {
        private const int DISTANCE_FROM_LOGO = 8;
        private const int DISTANCE_FROM_CONTAINERBORDER_X = 8;
        private const int DISTANCE_FROM_CONTAINERBORDER_Y = 8;
        private const int VERTICAL_DISTANCE = 3;
        private const int HORIZONTAL_DISTANCE = 3;

        private bool _isFormLoaded = false;

        private IContainer components = null;
        private PictureBox picLogo;
        private Label lblAppTitle;
        private Label lblAppVersion;
        private LinkLabel lnkVersionCheck;
        private Label lblCopyright;
        private LinkLabel lnkWebsite;
        private LinkLabel lnkContactSupport;
        private Button btnClose;
        private iGCellStyle iGrid1DefaultCellStyle;
        private iGColHdrStyle iGrid1DefaultColHdrStyle;
        private PictureBox picFacebook;
        private PictureBox picTwitter;
        private PictureBox picLinkedIn;
        private PictureBox picYoutube;

        public AboutBox()
        {
            InitializeComponent();

            // These 24x24 sizes replace the 26x30 set in InitializeComponent, and LayoutControls
            // positions the icons from their Width. With a 476-wide client area and 3-pixel
            // margins, LinkedIn's left edge is 476-3-24=449, Twitter's 449-3-3-24=419, Facebook's
            // 389 and YouTube's 359.
            picLinkedIn.Size  = new Size(24, 24);
            picTwitter.Size   = new Size(24, 24);
            picFacebook.Size  = new Size(24, 24);
            picYoutube.Size   = new Size(24, 24);

            picFacebook.Click += (object sender, EventArgs args) => { AppHelpers.OpenFacebook(); };
            picTwitter.Click  += (object sender, EventArgs args) => { AppHelpers.OpenTwitter(); };
            picLinkedIn.Click += (object sender, EventArgs args) => { AppHelpers.OpenLinkedIn(); };
            picYoutube.Click  += (object sender, EventArgs args) => { AppHelpers.OpenYoutube(); };

            // Fonts, width limits and texts are all set before Load, so the auto-sized labels
            // already have their final sizes when LayoutControls reads them.
            SetFonts();
            SetLabelMaximumSize();
            LocalizeUi();

            // when UI is loaded, move contents to their correct possitions
            Load += (object sender, EventArgs args) => {
                _isFormLoaded = true;
                LayoutControls();
            };
        }

        private void LocalizeUi()
        {
            Text = Resources.AboutBox_Title;

            lblAppTitle.Text = Resources.AppTitle;
            // The same current version is compared against the latest one in
            // FinishGetLatestVersionAndUpdates.
            lblAppVersion.Text = string.Format(Resources.AboutBox_VersionTemplate, LatestUpdatesNotifier.GetCurrentProductVersion());

            lnkVersionCheck.Text = Resources.AboutBox_CheckUpdates;
            lnkContactSupport.Text = Resources.AboutBox_ContactSupport;

            int currentYear = DateTime.Now.Year;
            // Shows a range from the fixed start year to the current year once the clock is past
            // that year, otherwise only the start year.
            string copyrightYear = (currentYear > 2023) ? string.Format("2023–{0}", currentYear) : "2023";
            lblCopyright.Text = string.Format(Resources.AboutBox_CopyrightTemplate, copyrightYear);

            btnClose.Text = Resources.Button_Close;
        }

        private void LayoutControls()
        {
            // Layout is suspended while many Location and Size values change, then resumed and
            // performed once at the end.
            SuspendLayout();

            // layout labels
            int leftmostPosition = picLogo.Right + DISTANCE_FROM_LOGO;
            // The width between the logo and the right border, as in SetLabelMaximumSize:
            // 476 - 138 - 16 = 322 for the designer sizes, so the labels end at 146 + 322 = 468.
            int maximumWidth = ClientSize.Width - picLogo.Right - (2 * DISTANCE_FROM_CONTAINERBORDER_X);

            ControlLayoutHelpers.CenterHorizontally(lblAppTitle,        leftmostPosition, maximumWidth);
            ControlLayoutHelpers.CenterHorizontally(lblAppVersion,      leftmostPosition, maximumWidth);
            ControlLayoutHelpers.CenterHorizontally(lnkVersionCheck,    leftmostPosition, maximumWidth);
            ControlLayoutHelpers.CenterHorizontally(lblCopyright,       leftmostPosition, maximumWidth);
            ControlLayoutHelpers.CenterHorizontally(lnkWebsite,         leftmostPosition, maximumWidth);

            // Each following label is placed VERTICAL_DISTANCE pixels below the one before, so the
            // order of these calls sets the top-to-bottom order.
            lblAppTitle.Top = picLogo.Top;
            ControlLayoutHelpers.OffsetDownFromControlEdge(lblAppVersion,   lblAppTitle,    VERTICAL_DISTANCE);
            ControlLayoutHelpers.OffsetDownFromControlEdge(lnkVersionCheck, lblAppVersion,  VERTICAL_DISTANCE);
            ControlLayoutHelpers.OffsetDownFromControlEdge(lblCopyright,    lnkVersionCheck, VERTICAL_DISTANCE);
            ControlLayoutHelpers.OffsetDownFromControlEdge(lnkWebsite,      lblCopyright,   VERTICAL_DISTANCE);

            // layout social media icons
            Control bottomMostElementAtLeft = ControlLayoutHelpers.GetBottomMostControl(new Control[] { picLogo, lnkWebsite }, true);
            // The icon row starts below whichever of the logo or the website link reaches lower,
            // with both controls' margins added between them.
            int socialMediaIconsDownPos = bottomMostElementAtLeft.Bottom + bottomMostElementAtLeft.Margin.Bottom + picFacebook.Margin.Top;
            picLinkedIn.Location = new Point(ClientSize.Width - btnClose.Margin.Right - picLinkedIn.Width,
                socialMediaIconsDownPos);
            picTwitter.Location = new Point(picLinkedIn.Left - picLinkedIn.Margin.Left - picTwitter.Margin.Right - picTwitter.Width,
                picLinkedIn.Top);
            picFacebook.Location = new Point(picTwitter.Left - picTwitter.Margin.Left - picFacebook.Margin.Right - picFacebook.Width,
                picLinkedIn.Top);
            picYoutube.Location = new Point(picFacebook.Left - picFacebook.Margin.Left - picYoutube.Margin.Right - picYoutube.Width,
                picLinkedIn.Top);

            // layout email support
            lnkContactSupport.Location = new Point(picLogo.Left, picYoutube.Bottom + picYoutube.Margin.Bottom + lnkContactSupport.Margin.Top + VERTICAL_DISTANCE);

            // layout OK button
            ControlLayoutHelpers.AutosizeSinglelineButton(btnClose, ClientSize.Width / 2, 140);
            // Aligned to the right edge like the LinkedIn icon, one pixel further below the
            // contact link than the icon-to-link gap.
            btnClose.Location = new Point(ClientSize.Width - btnClose.Margin.Right - btnClose.Width,
                lnkContactSupport.Bottom + lnkContactSupport.Margin.Bottom + btnClose.Margin.Top + VERTICAL_DISTANCE + 1);

            // resize the AboutBox to fit the Close button
            ControlLayoutHelpers.ResizeContainerVerticallyToFitControl(this, btnClose, VERTICAL_DISTANCE * 2);

            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// With a 9-point form font the title becomes 13.5-point bold.
        /// </summary>
        private void SetFonts()
        {
            // app title is about 50% bigger
            lblAppTitle.Font = new Font(Font.FontFamily, Font.Size * 1.5f, FontStyle.Bold);
        }

        private void SetLabelMaximumSize()
        {
            // A height of 0 leaves the height unconstrained, so auto-sized labels wrap to this
            // width and grow downward instead of running past the form's right edge.
            Size maximumSize = new Size(ClientSize.Width - picLogo.Right - (2 * DISTANCE_FROM_CONTAINERBORDER_X), 0);
            lblAppTitle.MaximumSize = maximumSize;
            lblAppVersion.MaximumSize = maximumSize;
            lnkVersionCheck.MaximumSize = maximumSize;
            lblCopyright.MaximumSize = maximumSize;
            lnkWebsite.MaximumSize = maximumSize;
        }

        private void OnCheckUpdatesClickedImpl()
        {
            // LongRunning hints that the lookup should get its own thread instead of a pool
            // thread.
            Task<VersionCheckResult> task = new Task<VersionCheckResult>(
                                                LatestUpdatesNotifier.GetLatestVersionAndUpdates,
                                                TaskCreationOptions.LongRunning);
            // The continuation is attached before Start, so it can't miss completion.
            // FromCurrentSynchronizationContext captures the UI thread's context here, so this
            // method must be called on the UI thread, and the result handler can touch controls.
            task.ContinueWith(FinishGetLatestVersionAndUpdates, TaskScheduler.FromCurrentSynchronizationContext());
            // Called from a click handler, not inside a task, TaskScheduler.Current is the default
            // scheduler, so the lookup runs off the UI thread.
            task.Start(TaskScheduler.Current);
        }

        private void FinishGetLatestVersionAndUpdates(Task<VersionCheckResult> previousTask)
        {
            // Exceptions from the background lookup end up here, not in the try/catch of
            // OnCheckUpdatesClicked. Both a fault and a null result fall back to
            // AppHelpers.CheckUpdates.
            if (previousTask.IsFaulted)
            {
                AggregateException ex = previousTask.Exception.Flatten();
                LogWriter.Instance.WriteToLog(string.Format("AboutBox::FinishGetLatestVersionAndUpdates - error occurred: {0}", ex.ToString()), LogLevel.Error);
                AppHelpers.CheckUpdates();
            }
            else if (previousTask.IsCanceled)
            {
            }
            else
            {
                if (previousTask.Result == null)
                {
                    LogWriter.Instance.WriteToLog("AboutBox::FinishGetLatestVersionAndUpdates - result is NULL", LogLevel.Warning);
                    AppHelpers.CheckUpdates();
                }
                else
                {
                    VersionCheckResult result = previousTask.Result;

                    int compareResult = VersionComparer.CompareVersions(LatestUpdatesNotifier.GetCurrentProductVersion(), result.LatestProductVersion);
                    // A result of zero or more means the running version is equal to or newer than
                    // the latest one, so only an information box is shown.
                    if (compareResult >= 0)
                    {
                        MessageBox.Show(string.Format(Resources.VersionCheck_LatestVersion_Tpl, Resources.AppTitle, LatestUpdatesNotifier.GetCurrentProductVersion()),
                            Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // this will block the calling thread, although not the background thread
                    LatestUpdatesNotifier.ShowDialog(result, false, this);

                    // bring the form back to front, since VersionUpdates window hides it
                    BringToFront();
                }
            }
        }
        #region Event handlers
        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and returns this
            // value to the caller.
            DialogResult = DialogResult.OK;
        }

        private void OnContactSupportClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                AppHelpers.SendSupportEmail();
            } catch (Exception ex) {
                AppExceptionHandler.HandleException(ex);
            }
        }
        private void OnOpenWebsiteClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                AppHelpers.OpenProductWebsite();
            } catch (Exception ex) {
                AppExceptionHandler.HandleException(ex);
            }
        }
        private void OnCheckUpdatesClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try {
                // This catch only covers failures while creating or starting the task, such as
                // having no synchronization context; failures of the lookup itself are handled in
                // FinishGetLatestVersionAndUpdates.
                OnCheckUpdatesClickedImpl();
            } catch (Exception ex) {
                AppExceptionHandler.HandleException(ex);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Releases the components container only when disposing is true, before the base Form
            // disposes its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls with starting texts, locations and sizes. LocalizeUi replaces most
        /// texts, LayoutControls later replaces most locations, and the constructor replaces the
        /// icon sizes. AutoScaleMode.Font with 10x25 base dimensions scales the form for the actual
        /// font before Load runs.
        /// </summary>
        private void InitializeComponent()
        {
            picLogo = new PictureBox();
            lblAppTitle = new Label();
            lblAppVersion = new Label();
            lnkVersionCheck = new LinkLabel();
            lblCopyright = new Label();
            lnkWebsite = new LinkLabel();
            lnkContactSupport = new LinkLabel();
            btnClose = new Button();
            iGrid1DefaultCellStyle = new iGCellStyle(true);
            iGrid1DefaultColHdrStyle = new iGColHdrStyle(true);
            picFacebook = new PictureBox();
            picTwitter = new PictureBox();
            picLinkedIn = new PictureBox();
            picYoutube = new PictureBox();
            ((ISupportInitialize)picLogo).BeginInit();
            ((ISupportInitialize)picFacebook).BeginInit();
            ((ISupportInitialize)picTwitter).BeginInit();
            ((ISupportInitialize)picLinkedIn).BeginInit();
            ((ISupportInitialize)picYoutube).BeginInit();
            SuspendLayout();
            //
            // picLogo
            //
            picLogo.Image = Resources.jaldenia_130x120;
            picLogo.Location = new Point(8, 9);
            picLogo.Margin = new Padding(3, 4, 3, 4);
            picLogo.Name = "picLogo";
            picLogo.Size = new Size(130, 120);
            picLogo.SizeMode = PictureBoxSizeMode.AutoSize;
            picLogo.TabIndex = 0;
            picLogo.TabStop = false;
            //
            // lblAppTitle
            //
            lblAppTitle.AutoSize = true;
            lblAppTitle.Location = new Point(162, 10);
            lblAppTitle.Name = "lblAppTitle";
            lblAppTitle.Size = new Size(136, 25);
            lblAppTitle.TabIndex = 0;
            lblAppTitle.Text = "Application title";
            lblAppTitle.TextAlign = ContentAlignment.TopCenter;
            //
            // lblAppVersion
            //
            lblAppVersion.AutoSize = true;
            lblAppVersion.Location = new Point(162, 38);
            lblAppVersion.Name = "lblAppVersion";
            lblAppVersion.Size = new Size(79, 25);
            lblAppVersion.TabIndex = 1;
            lblAppVersion.Text = "Version: ";
            lblAppVersion.TextAlign = ContentAlignment.TopCenter;
            //
            // lnkVersionCheck
            //
            lnkVersionCheck.AutoSize = true;
            lnkVersionCheck.Location = new Point(162, 65);
            lnkVersionCheck.Name = "lnkVersionCheck";
            lnkVersionCheck.Size = new Size(156, 25);
            lnkVersionCheck.TabIndex = 2;
            lnkVersionCheck.TabStop = true;
            lnkVersionCheck.Text = "Check for updates";
            lnkVersionCheck.TextAlign = ContentAlignment.TopCenter;
            lnkVersionCheck.LinkClicked += new LinkLabelLinkClickedEventHandler(OnCheckUpdatesClicked);
            //
            // lblCopyright
            //
            lblCopyright.AutoSize = true;
            lblCopyright.Location = new Point(162, 92);
            lblCopyright.Name = "lblCopyright";
            lblCopyright.Size = new Size(253, 25);
            lblCopyright.TabIndex = 3;
            lblCopyright.Text = "© Example Author, 2017-now";
            lblCopyright.TextAlign = ContentAlignment.TopCenter;
            //
            // lnkWebsite
            //
            lnkWebsite.AutoSize = true;
            lnkWebsite.Location = new Point(162, 121);
            lnkWebsite.Name = "lnkWebsite";
            lnkWebsite.Size = new Size(199, 25);
            lnkWebsite.TabIndex = 4;
            lnkWebsite.TabStop = true;
            lnkWebsite.Text = "www.product-site.example";
            lnkWebsite.TextAlign = ContentAlignment.TopCenter;
            lnkWebsite.LinkClicked += new LinkLabelLinkClickedEventHandler(OnOpenWebsiteClicked);
            //
            // lnkContactSupport
            //
            lnkContactSupport.AutoSize = true;
            lnkContactSupport.Location = new Point(7, 247);
            lnkContactSupport.Name = "lnkContactSupport";
            lnkContactSupport.Size = new Size(189, 25);
            lnkContactSupport.TabIndex = 8;
            lnkContactSupport.TabStop = true;
            lnkContactSupport.Text = "Send email to support";
            lnkContactSupport.LinkClicked += new LinkLabelLinkClickedEventHandler(OnContactSupportClicked);
            //
            // btnClose
            //
            btnClose.BackColor = SystemColors.ButtonFace;
            btnClose.Location = new Point(308, 261);
            btnClose.Margin = new Padding(3, 4, 3, 4);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(158, 50);
            btnClose.TabIndex = 9;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = false;
            btnClose.Click += new EventHandler(OnCloseButtonClick);
            //
            // picFacebook
            //
            picFacebook.Cursor = Cursors.Hand;
            picFacebook.Image = Resources.facebook_24x24;
            picFacebook.Location = new Point(376, 188);
            picFacebook.Margin = new Padding(3, 4, 3, 4);
            picFacebook.Name = "picFacebook";
            picFacebook.Size = new Size(26, 30);
            picFacebook.TabIndex = 10;
            picFacebook.TabStop = false;
            //
            // picTwitter
            //
            picTwitter.Cursor = Cursors.Hand;
            picTwitter.Image = Resources.twitter_24x24;
            picTwitter.Location = new Point(408, 188);
            picTwitter.Margin = new Padding(3, 4, 3, 4);
            picTwitter.Name = "picTwitter";
            picTwitter.Size = new Size(26, 30);
            picTwitter.TabIndex = 11;
            picTwitter.TabStop = false;
            //
            // picLinkedIn
            //
            picLinkedIn.Cursor = Cursors.Hand;
            picLinkedIn.Image = Resources.linkedin_24x24;
            picLinkedIn.Location = new Point(440, 188);
            picLinkedIn.Margin = new Padding(3, 4, 3, 4);
            picLinkedIn.Name = "picLinkedIn";
            picLinkedIn.Size = new Size(26, 30);
            picLinkedIn.TabIndex = 12;
            picLinkedIn.TabStop = false;
            //
            // picYoutube
            //
            picYoutube.Cursor = Cursors.Hand;
            picYoutube.Image = Resources.youtube_24x24;
            picYoutube.Location = new Point(343, 188);
            picYoutube.Margin = new Padding(3, 4, 3, 4);
            picYoutube.Name = "picYoutube";
            picYoutube.Size = new Size(26, 30);
            picYoutube.TabIndex = 13;
            picYoutube.TabStop = false;
            //
            // AboutBox
            //
            AutoScaleDimensions = new SizeF(10f, 25f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(476, 321);
            Controls.Add(picYoutube);
            Controls.Add(picLinkedIn);
            Controls.Add(picTwitter);
            Controls.Add(picFacebook);
            Controls.Add(btnClose);
            Controls.Add(lnkContactSupport);
            Controls.Add(lnkWebsite);
            Controls.Add(lblCopyright);
            Controls.Add(lnkVersionCheck);
            Controls.Add(lblAppVersion);
            Controls.Add(lblAppTitle);
            Controls.Add(picLogo);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutBox";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "AboutBox";
            ((ISupportInitialize)picLogo).EndInit();
            ((ISupportInitialize)picFacebook).EndInit();
            ((ISupportInitialize)picTwitter).EndInit();
            ((ISupportInitialize)picLinkedIn).EndInit();
            ((ISupportInitialize)picYoutube).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
