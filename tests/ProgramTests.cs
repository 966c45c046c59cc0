/*
 * Drives the Windows Forms parts of the tool in-process without a user. Private fields and
 * handlers are reached by reflection through Field and Invoke, and modal dialogs are answered by
 * Answer, which must be armed before the call that shows them. ClickableToolList flips a check box
 * cell and raises the commit event as an edit would. Tests cover the main window, check cascading
 * in the tool tree, the exception dialog, the about box, the results dialog and the update check
 * against a local VersionService. Tests that touch the registry or Word's startup folder clean up
 * in finally blocks.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using EvdaTra;
using JaldeNia.Common;
using JaldeNia.Version;
using TenTec.Windows.iGridLib;
using Xunit;

class ClickableToolList : ToolList
{
	public void Toggle(int row)
	{
		var cell = Cells[row, 0];
		// A bool cell is inverted, and any other value is replaced by CheckState.Unchecked.
		cell.Value = cell.Value is bool isChecked ? !isChecked : (object)CheckState.Unchecked;
		// Raising the commit event directly runs the same handler that a user edit in column 0
		// would trigger.
		OnAfterCommitEdit(new iGAfterCommitEditEventArgs(row, 0));
	}
}

[Collection("machine")]
public class ProgramTests
{
	/// <summary>
	/// GetField returns null for an unknown name, so a misspelt field name fails here with a
	/// NullReferenceException.
	/// </summary>
	static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

	static void Invoke(object owner, string method, params object[] args) =>
		owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);

	/// <summary>
	/// Answers the next modal dialog of type T once it is shown.
	/// </summary>
	static void Answer<T>(Action<T> answer) where T : Form
	{
		// A Windows Forms timer ticks on the UI message loop, which ShowDialog keeps pumping, so
		// ticks still arrive while the caller is blocked inside the dialog. That is why Answer
		// must be called before the code that shows it.
		var timer = new System.Windows.Forms.Timer { Interval = 200 };
		timer.Tick += (sender, e) =>
		{
			var form = Application.OpenForms.OfType<T>().FirstOrDefault();
			// Polls every 200 ms; ticks before the dialog is visible just return.
			if (form == null || !form.Visible)
				return;
			// Disposed before answering, so the answer runs only once even if the dialog stays
			// open.
			timer.Dispose();
			answer(form);
		};
		timer.Start();
	}

	[Fact]
	public void MainWindowListsTheToolsFoundAndChangesItsFontSize()
	{
		var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		// Word's per-user STARTUP folder is created for this test, and the finally block deletes
		// it with everything in it.
		var startup = Directory.CreateDirectory(Path.Combine(appData, "Microsoft", "Word", "STARTUP")).FullName;
		var machine = new SampleMachine().Fill();
		File.WriteAllText(Path.Combine(startup, "JaldeNia.dotm"), "");
		// The .loc file holds the sample V3 configuration path followed by CRLF; next to the empty
		// .dotm, the asserts expect the window to list JaldeNia Word tools from it.
		File.WriteAllText(Path.Combine(startup, "JaldeNia.loc"), machine.V3Config + "\r\n");
		try
		{
			using var form = new FormTests();
			var tools = Field<ToolList>(form, "ctlToolList").GetSelectedTools();
			Assert.Contains(MigratedTool.JaldeNiaWordMultipleReplace, tools);
			Assert.Contains(MigratedTool.JaldeNiaWordLanguageCheck, tools);
			Assert.DoesNotContain(MigratedTool.JaldeNiaWordUnbreaker, tools);

			var size = form.Font.Size;
			Invoke(form, "BtnIncreaseOnClick", null, EventArgs.Empty);
			Assert.Equal(size + 1, form.Font.Size);
			// Increase adds one point. At 8 points, decrease leaves the size unchanged, so 8 is
			// the floor.
			form.Font = new Font(form.Font.FontFamily, 8);
			Invoke(form, "BtnDecreaseOnClick", null, EventArgs.Empty);
			Assert.Equal(8, form.Font.Size);
		}
		finally
		{
			Directory.Delete(startup, true);
			SampleMachine.ClearRegistry();
		}
	}

	[Fact]
	public void CheckBoxesCascadeToChildrenAndParents()
	{
		var list = new ClickableToolList();
		list.Init(new ImageList());
		list.AddTool(MigratedTool.JaldeNiaWordCorrectomatic, true);
		list.AddTool(MigratedTool.JaldeNiaWordMultipleReplace, true);
		list.AddTool(MigratedTool.JaldeNiaExcelLanguageCheck, true);
		// rows: 0 JaldeNia, 1 Word, 2 Correctomatic, 3 Multiple Replace, 4 Excel, 5 Language Check
		list.Toggle(2);
		// After Correctomatic is unchecked, Word has one checked and one unchecked child, so Word
		// and the JaldeNia root both turn indeterminate.
		Assert.Equal(CheckState.Indeterminate, list.GetCheckedState(list.Rows[1]));
		Assert.Equal(CheckState.Indeterminate, list.GetCheckedState(list.Rows[0]));
		list.Toggle(3);
		// With both Word children unchecked, Word itself turns unchecked.
		Assert.Equal(CheckState.Unchecked, list.GetCheckedState(list.Rows[1]));
		// Toggling the root cascades down: all tools end unchecked, and a second toggle checks all
		// three.
		list.Toggle(0);
		Assert.Equal(CheckState.Unchecked, list.GetCheckedState(list.Rows[0]));
		Assert.Empty(list.GetSelectedTools());
		list.Toggle(0);
		Assert.Equal(3, list.GetSelectedTools().Count);
		list.ClearList();
		Assert.Equal(0, list.Rows.Count);
		// tools outside a group share the one product heading
		list.AddTool(MigratedTool.JaldeNiaVisioTranslation, true);
		list.AddTool(MigratedTool.JaldeNiaUtilities, true);
		// Three rows: one product heading and the two tools.
		Assert.Equal(3, list.Rows.Count);
	}

	[Fact]
	public void ThreadExceptionHandlerShowsTheExceptionAndItsButtonsAnswerIgnoreOrAbort()
	{
		string shown = null;
		Answer<ExceptionDialog>(dialog => { shown = Field<Label>(dialog, "lblExceptionMessage").Text; Field<Button>(dialog, "btnIgnore").PerformClick(); });
		// The handler is called directly and shows the dialog modally; its label prefixes the
		// message with "Error description: ".
		new ThreadExceptionHandler().Application_ThreadException(null, new ThreadExceptionEventArgs(new InvalidOperationException("boom")));
		Assert.Equal("Error description: boom", shown);

		Answer<ExceptionDialog>(dialog => Field<Button>(dialog, "btnAbort").PerformClick());
		// ShowException returns the result of the button pressed, here Abort.
		Assert.Equal(DialogResult.Abort, AppExceptionHandler.ShowException(new InvalidOperationException("boom"), ExceptionDialogButtons.AbortIgnore));
	}

	[Fact]
	public void AboutBoxShowsItsVersion()
	{
		using var about = new AboutBox();
		Assert.Equal("Version 1.6", Field<Label>(about, "lblAppVersion").Text);
	}

	[Fact]
	public void ResultsDialogListsThePackAndOpensItsDetails()
	{
		using var results = new BatchToolResults { Results = new List<BatchDocumentProcessingResults> {
			new() { DocumentPath = "/tmp/pack.zip", OverallStatus = DocumentProcessingStatus.Failed, Exception = new IOException("disk full") } } };
		var grid = Field<iGrid>(results, "ctlResults");
		// The grid shows only the file name of the path and the status enum by name.
		Assert.Equal("pack.zip", grid.Cells[0, 0].Value);
		Assert.Equal("Failed", grid.Cells[0, 1].Value);
		string details = null;
		Answer<DetailedInfoDlg>(dialog => { details = dialog.DetailedInformationRtf; dialog.Close(); });
		// Details for the first result row are expected to name both the pack file and the
		// exception message.
		Invoke(results, "OnDetailsButtonClickedImpl", 0, 2);
		Assert.Contains("disk full", details);
		Assert.Contains("pack.zip", details);
	}

	[Fact]
	public void UpdateCheckOffersANewerVersionAndStoresTheNextCheckDate()
	{
		// A local version service serving releases.xml from the test output folder; it is stopped
		// in finally even if an assert fails.
		var service = new VersionService(18765, Path.Combine(AppContext.BaseDirectory, "releases.xml"));
		service.Start();
		try
		{
			var result = LatestUpdatesNotifier.GetLatestVersionAndUpdates();
			// The current product version is expected to be below the latest one the service
			// reports.
			Assert.True(VersionComparer.CompareVersions(LatestUpdatesNotifier.GetCurrentProductVersion(), result.LatestProductVersion) < 0);
			// Ticking the dialog's first check box and confirming with OK turns automatic checks
			// off, as the next assert shows.
			Answer<VersionCheckDlg>(dialog => { dialog.Controls[0].Controls.OfType<CheckBox>().First().Checked = true; dialog.DialogResult = DialogResult.OK; });
			LatestUpdatesNotifier.ShowDialog(result, true, null);
			Assert.False(LatestUpdatesNotifier.IsAutomaticCheckAllowed());
			// With automatic checks off, a check is expected to leave the stored next check date
			// as an empty string.
			LatestUpdatesNotifier.Instance.CheckForUpdates(true);
			Assert.Equal("", JaldeNia.Registry.RegistryHelpers.GetStringValue(Microsoft.Win32.RegistryHive.CurrentUser,
				AppHelpers.VersionUpdateCheckRegKeyPath, AppHelpers.NextVersionCheckDateValueName, ""));
			// "never check" stores a date that never comes due
			Answer<VersionCheckDlg>(dialog => { dialog.Controls[0].Controls.OfType<CheckBox>().Last().Checked = true; dialog.DialogResult = DialogResult.OK; });
			LatestUpdatesNotifier.ShowDialog(result, true, null);
			Assert.Equal("9999-12-31 23:59:59Z", JaldeNia.Registry.RegistryHelpers.GetStringValue(Microsoft.Win32.RegistryHive.CurrentUser,
				AppHelpers.VersionUpdateCheckRegKeyPath, AppHelpers.NextVersionCheckDateValueName, ""));
		}
		finally
		{
			service.Stop();
		}
	}
}
