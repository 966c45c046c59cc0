using JaldeNia.Version;
using EvdaTra.Properties;

namespace EvdaTra
{
	/// <summary>
	/// Tells that a newer version exists: the latest version, the notes of the newer releases and a
	/// way to the download page, and, when asked to, the choices not to check again for a week or a
	/// month, or never again. Both buttons close it with OK; Yes opens the download page.
	/// </summary>
	internal class VersionCheckDlg : Form
	{
		private readonly Label lblLatestVersion = new Label { AutoSize = true, MaximumSize = new Size(460, 0) };
		private readonly TextBox txtChanges = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Size = new Size(460, 160) };
		private readonly CheckBox chkWeek = new CheckBox { AutoSize = true, Text = Resources.VersionCheck_Choice_DoNotCheckUpdates_Week, Visible = false };
		private readonly CheckBox chkMonth = new CheckBox { AutoSize = true, Text = Resources.VersionCheck_Choice_DoNotCheckUpdates_Month, Visible = false };
		private readonly CheckBox chkNever = new CheckBox { AutoSize = true, Text = Resources.VersionCheck_Label_DoNotCheckUpdates, Visible = false };

		public VersionCheckDlg()
		{
			Text = Resources.VersionCheck_DialogTitle;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;

			var btnYes = new Button { Text = Resources.Button_Yes, DialogResult = DialogResult.OK };
			var btnNo = new Button { Text = Resources.Button_No, DialogResult = DialogResult.OK };
			btnYes.Click += (sender, e) => AppHelpers.OpenWebsite(AppHelpers.PRODUCT_DOWNLOAD_URL);
			CheckBox[] choices = { chkWeek, chkMonth, chkNever };
			foreach (CheckBox choice in choices)
			{
				// Ticking one choice clears the others.
				choice.CheckedChanged += (sender, e) => { foreach (CheckBox other in choices) other.Checked &= other == choice || !choice.Checked; };
			}

			var buttons = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
			buttons.Controls.AddRange(new Control[] { btnYes, btnNo });
			var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
			panel.Controls.AddRange(new Control[] {
				new Label { AutoSize = true, MaximumSize = new Size(460, 0), Text = Resources.VersionCheck_NotUsingLatestVersion_Para1_Tpl },
				lblLatestVersion,
				new Label { AutoSize = true, Text = Resources.VersionCheck_LatestChanges },
				txtChanges,
				new Label { AutoSize = true, MaximumSize = new Size(460, 0), Text = Resources.VersionCheck_NotUsingLatestVersion_Para2_Tpl },
				chkWeek,
				chkMonth,
				chkNever,
				buttons });
			Controls.Add(panel);
			AcceptButton = btnYes;
			CancelButton = btnNo;
		}

		public VersionCheckResult VersionCheckResult
		{
			set
			{
				lblLatestVersion.Text = string.Format(Resources.VersionCheck_DownloadPrompt_Tpl, value.LatestProductVersion);
				txtChanges.Text = string.Join(Environment.NewLine + Environment.NewLine, value.Updates.Select(update =>
					string.Format(Resources.VersionCheck_VersionHeader_Tpl, Resources.AppTitle, update.VersionString, update.ReleaseDate)
					+ Environment.NewLine + update.UpdateText));
			}
		}

		public bool ShowDoNotCheckUpdatesControls
		{
			set { chkWeek.Visible = chkMonth.Visible = chkNever.Visible = value; }
		}

		/// <summary>
		/// The choice ticked; Day when none is, so the next check is tomorrow.
		/// </summary>
		public VersionCheckInterval NextCheckInterval
		{
			get { return chkWeek.Checked ? VersionCheckInterval.Week : chkMonth.Checked ? VersionCheckInterval.Month : chkNever.Checked ? VersionCheckInterval.DoNotCheck : VersionCheckInterval.Day; }
		}
	}
}
