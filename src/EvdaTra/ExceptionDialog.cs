using System;
using System.Windows.Forms;
using JaldeNia.UI;
using EvdaTra.Properties;

namespace EvdaTra
{
	public partial class ExceptionDialog : Form
	{
		#region Fields

		/// <summary>
		/// Keeps LayoutControls from running before Load, so setting Exception earlier only fills
		/// in text and Load does the layout.
		/// </summary>
		private bool _isFormLoaded;

		private const int VertOffset = 6;

		#endregion
		#region Init + CleanUp

		public ExceptionDialog()
		{
			InitializeComponent();

			Load += (sender, args) =>
				{
					_isFormLoaded = true;
					LayoutControls();
				};

			var boldFont = new System.Drawing.Font(lblExceptionTitle.Font, System.Drawing.FontStyle.Bold);
			lblExceptionTitle.Font = boldFont;
			lblExceptionMessage.Font = boldFont;
			lblExceptionDetails.Font = boldFont;

			// A height of 0 leaves height unbounded, so the AutoSize labels wrap at this width and
			// grow downward. With the designer values: 569 - 52 - 4 = 513 px.
			var maxSize = new System.Drawing.Size(ClientSize.Width - lblExceptionTitle.Left - 4, 0);
			lblExceptionTitle.MaximumSize = maxSize;
			lblExceptionMessage.MaximumSize = maxSize;
			lblExceptionDetails.MaximumSize = maxSize;

			LocalizeUi();
			// Both buttons start visible, so Buttons reads AbortIgnore until it is set.
			btnAbort.Visible = btnIgnore.Visible = true;
		}

		#endregion
		#region Info

		private void LocalizeUi()
		{
			Text = Resources._ExceptionDialog_Title;
			lblExceptionTitle.Text = Resources._ExceptionDialog_Message;
			lblExceptionDetails.Text = Resources._ExceptionDialog_Details;
			btnAbort.Text = Resources._ExceptionDialog_Abort;
			btnIgnore.Text = Resources._ExceptionDialog_Ignore;
		}

		private void LayoutControls()
		{
			if (!_isFormLoaded)
				return;

			lblExceptionMessage.OffsetDownFromControlEdge(lblExceptionTitle, 10);
			lblExceptionDetails.OffsetDownFromControlEdge(lblExceptionMessage, 10);
			txtExceptionMessage.OffsetDownFromControlEdge(lblExceptionDetails);
			btnAbort.OffsetDownFromControlEdge(txtExceptionMessage, VertOffset);
			btnIgnore.Top = btnAbort.Top;
			// Adds the non-client frame (Height - ClientSize.Height) so the client area ends
			// VertOffset px below the Abort button's bottom margin.
			Height = btnAbort.Bottom + btnAbort.Margin.Bottom + VertOffset + Height - ClientSize.Height;
		}

		#endregion
		#region Public interface

		public ExceptionDialogButtons Buttons
		{
			get
			{
				bool bothVisible = (btnAbort.Visible && btnIgnore.Visible);
				return (bothVisible ? ExceptionDialogButtons.AbortIgnore : ExceptionDialogButtons.OK);
			}
			set
			{
				// Rejects values cast from integers that are not defined members.
				if (!Enum.IsDefined(typeof(ExceptionDialogButtons), value))
					throw new ArgumentOutOfRangeException("value");

				if (value == ExceptionDialogButtons.AbortIgnore)
				{
					btnIgnore.Text = Resources._ExceptionDialog_Ignore;
					btnAbort.Visible = true;
					btnIgnore.Visible = true;
				}
				else
				{
					// OK mode reuses the Ignore button with OK text. Hiding Abort is what makes
					// the Buttons getter report OK.
					btnIgnore.Text = Resources._ExceptionDialog_OK;
					btnAbort.Visible = false;
					btnIgnore.Visible = true;
				}
			}
		}

		/// <summary>
		/// Sealed, so the Text assignment in the constructor cannot reach an override in a derived
		/// class.
		/// </summary>
		public sealed override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		public Exception Exception
		{
			set
			{
				// Null leaves the previous text and layout in place.
				if (value == null)
					return;
				lblExceptionMessage.Text = string.Format(Resources._ExceptionDialog_ErrorDescriptionTemplate, value.Message);
				txtExceptionMessage.Text = value.ToString();
				LayoutControls();
			}
		}

		#endregion
		#region Event handling

		private void OnAbortButtonClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Abort;
		}

		private void OnIgnoreButtonClick(object sender, EventArgs e)
		{
			// Overrides the Cancel result the designer assigns to this button, giving OK in OK
			// mode and Ignore otherwise.
			DialogResult = (Buttons == ExceptionDialogButtons.OK ? DialogResult.OK : DialogResult.Ignore);
		}

		/// <summary>
		/// Ignore = close button at top of dialog window
		/// </summary>
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// Only a user close (title bar or Alt+F4) is mapped. Closes caused by setting
			// DialogResult keep their result (Mono reports those as UserClosing too).
			if (e.CloseReason == CloseReason.UserClosing && DialogResult is DialogResult.None or DialogResult.Cancel)
				DialogResult = (Buttons == ExceptionDialogButtons.OK ? DialogResult.OK : DialogResult.Ignore);
		}

		#endregion

		/// <summary>
		/// Scrolls the exception-message text box to the top when ENTER is pressed (when control receives focus) rather than leaving
		/// focus in the middle of the text box's contents.
		/// </summary>
		private void OnTextboxEnter(object sender, EventArgs e)
		{
			// Puts the caret at the start of the text instead of selecting all of it on focus, and
			// scrolls back up to it.
			txtExceptionMessage.SelectionStart = 0;
			txtExceptionMessage.SelectionLength = 0;
			txtExceptionMessage.ScrollToCaret();
		}
	}
}
