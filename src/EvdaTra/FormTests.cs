/*
 * Reads this machine's settings for both products into a migration pack when the form is built,
 * collects every tool tied to a setting that has a value, and lists those tools in the grid. "Read
 * zip" loads a pack file, replaces the listed tools with the pack's tools and remembers the file's
 * path. "Restore" then applies that remembered pack to the tools ticked in the grid, so it depends
 * on an earlier "Read zip". "Get selected tools..." reads the system again and writes the selected
 * tools to a chosen pack file, with ShowResults reporting how each apply or write ended.
 */
using System.Collections.ObjectModel;
using TenTec.Windows.iGridLib;
using JaldeNia.Common;
using EvdaTra.Properties;

namespace EvdaTra
{
  public partial class FormTests : Form
  {
    public FormTests()
    {
      InitializeComponent();
      // Must follow InitializeComponent, which creates both the grid and the image list passed to
      // it.
      ctlToolList.Init(imageList1);

      var (jaldeNiaV3ConfigFilePath, jaldeNiaV3FolderPath, jaldeNiaPlusConfigFilePath, jaldeNiaPlusFolderPath) = GetProductLocations();
      MigrationPackSystemReader systemReader = new(jaldeNiaV3ConfigFilePath, jaldeNiaV3FolderPath, jaldeNiaPlusConfigFilePath, jaldeNiaPlusFolderPath);
      MigrationPack migrationPack = systemReader.Read(CancellationToken.None);

      // A set, so a tool linked to several settings is listed once.
      HashSet<MigratedTool> systemTools = new();
      foreach (KeyValuePair<IMigrationPackConfigSetting, object?> setting in migrationPack.Settings)
      {
        // A setting with no value read from this machine contributes no tools.
        if (setting.Value == null)
        {
          continue;
        }

        if (setting.Key is MigrationPackRegistryNormalSetting)
        {
          // A registry setting counts only when its wrapper also holds a non-null inner value; a
          // wrapper around null is skipped even though setting.Value itself is not null.
          if (!(setting.Value is MigrationPackRegistryNormalSettingValue value && value.Value != null))
          {
            continue;
          }
        }

        // Null means the setting maps to no tools.
        HashSet<MigratedTool>? tools = MigratedToolLibrary.Instance.GetSettingToolList(setting.Key);
        if (tools != null)
        {
          foreach (MigratedTool tool in tools)
          {
            systemTools.Add(tool);
          }
        }
      }

      ListTools(systemTools);

      btnIncrease.Click += BtnIncreaseOnClick;
      btnDecrease.Click += BtnDecreaseOnClick;
      button1.Click += Button1OnClick;
      btnGetSelected.Click += OnGetSelectedButtonClick;
      btnReadZip.Click += OnReadZipButtonClick;
      btnAbout.Text = Resources.Wizard_Button_About;
      btnAbout.Click += (sender, e) => new AboutBox().ShowDialog(this);
      btnRestore.Text = Resources.Wizard_StepTitle_ToolSelection_RestoreFromPack;
      btnRestore.Click += OnRestoreButtonClick;
      // The update check is deferred until the form is first displayed, and the form is passed to
      // it.
      Shown += (sender, e) => LatestUpdatesNotifier.Instance.CheckForUpdates(false, this);

      migrationPack.Debug();
    }

    /// <summary>
    /// This machine's config files and folders of both products.
    /// </summary>
    private static (string, string, string, string) GetProductLocations()
    {
      // Each folder is set only when its config path is non-empty; otherwise both items of that
      // pair end up null or empty. The V3 folder is the config file's directory, while the Plus
      // folder comes from a separate helper.
      string jaldeNiaV3ConfigFilePath = AppHelpers.GetJaldeNiaV3ConfigFileLocation();
      string jaldeNiaV3FolderPath = string.IsNullOrEmpty(jaldeNiaV3ConfigFilePath) ? null : Path.GetDirectoryName(jaldeNiaV3ConfigFilePath);
      string jaldeNiaPlusConfigFilePath = AppHelpers.GetJaldeNiaPlusConfigFileLocation();
      string jaldeNiaPlusFolderPath = string.IsNullOrEmpty(jaldeNiaPlusConfigFilePath) ? null : AppHelpers.GetJaldeNiaPlusFolderPath();
      return (jaldeNiaV3ConfigFilePath, jaldeNiaV3FolderPath, jaldeNiaPlusConfigFilePath, jaldeNiaPlusFolderPath);
    }

    /// <summary>
    /// The path of the pack last read with "Read zip"; "Restore" applies it.
    /// </summary>
    private string? _readMigrationPackPath;

    /// <summary>
    /// Walks the full sorted list and adds only tools found in the set, so the grid follows that
    /// sort order; tools missing from the sorted list are never shown.
    /// </summary>
    private void ListTools(HashSet<MigratedTool> systemTools)
    {
      List<MigratedTool> allTools = MigrationHelpers.GetSortedToolList();

      try
      {
        ctlToolList.BeginUpdate();
        foreach (MigratedTool tool in allTools)
        {
          if (systemTools.Contains(tool))
          {
            ctlToolList.AddTool(tool, true);
          }
        }
      }
      finally
      {
        // In finally, so the grid leaves update mode even if adding a tool throws.
        ctlToolList.EndUpdate();
      }
    }

    private void OnReadZipButtonClick(object sender, EventArgs e)
    {
      using OpenFileDialog dialog = new() { Title = Resources.Wizard_StepTitle_PackLocation_RestoreFromPack, Filter = Resources.MigrationPack_FilterName };
      if (dialog.ShowDialog(this) != DialogResult.OK)
      {
        // Cancelling leaves both the grid and the remembered path as they were.
        return;
      }

      string zipFilePath = dialog.FileName;
      MigrationPack migrationPack = new MigrationPackZipReader().Read(zipFilePath, CancellationToken.None);
      migrationPack.Debug();
      // Stored only after Read returns, so a pack that fails to read keeps the previous path for
      // Restore.
      _readMigrationPackPath = zipFilePath;
      // Cleared first, so the grid shows only this pack's tools.
      ctlToolList.ClearList();
      ListTools(migrationPack.Tools);

      string jaldeNiaV3ConfigFilePath = AppHelpers.GetJaldeNiaV3ConfigFileLocation();
      // File.Exists returns false for a null or empty path, so a machine without the V3 config
      // stops here.
      if (!File.Exists(jaldeNiaV3ConfigFilePath))
      {
        return;
      }

      JaldeNiaV3ConfigFileReader jaldeNiaV3ConfigFileReader = new();
      JaldeNiaV3ConfigFile cfg = jaldeNiaV3ConfigFileReader.Read(jaldeNiaV3ConfigFilePath);
      foreach (JaldeNiaV3ConfigFile.Setting setting in cfg.Settings)
      {
      }

      foreach (JaldeNiaV3ConfigFile.LanguagePairSection section in cfg.LanguagePairSections)
      {
      }
    }

    private void OnRestoreButtonClick(object? sender, EventArgs e)
    {
      // Restore needs a pack from "Read zip"; until then the user only gets a message.
      if (_readMigrationPackPath == null)
      {
        MessageBox.Show(Resources.Wizard_StepTitle_PackLocation_RestoreFromPack, Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      var (jaldeNiaV3ConfigFilePath, jaldeNiaV3FolderPath, jaldeNiaPlusConfigFilePath, jaldeNiaPlusFolderPath) = GetProductLocations();
      MigrationPackSystemApplier applier = new(jaldeNiaV3ConfigFilePath, jaldeNiaV3FolderPath, jaldeNiaPlusConfigFilePath, jaldeNiaPlusFolderPath);
      // The selection is taken at click time, before the applier runs.
      HashSet<MigratedTool> selected = ctlToolList.GetSelectedTools();
      ShowResults(_readMigrationPackPath, () => applier.Apply(_readMigrationPackPath, selected, new List<Tuple<IMigrationPackConfigSetting, string>>(), CancellationToken.None));
    }

    /// <summary>
    /// Runs the work on the pack and shows its outcome in the results dialog.
    /// </summary>
    private void ShowResults(string migrationPackFilePath, Action work)
    {
      // Starts as Success and is downgraded only by an exception. Cancellation is caught first, so
      // it is reported as Cancelled rather than Failed; the specific catch must come before the
      // general one.
      BatchDocumentProcessingResults result = new() { DocumentPath = migrationPackFilePath, OverallStatus = DocumentProcessingStatus.Success };
      try
      {
        work();
      }
      catch (OperationCanceledException)
      {
        result.OverallStatus = DocumentProcessingStatus.Cancelled;
      }
      catch (Exception ex)
      {
        result.OverallStatus = DocumentProcessingStatus.Failed;
        result.Exception = ex;
      }

      using BatchToolResults resultsDialog = new() { Results = new List<BatchDocumentProcessingResults> { result } };
      resultsDialog.ShowDialog(this);
    }

    private void OnGetSelectedButtonClick(object sender, EventArgs e)
    {
      var (jaldeNiaV3ConfigFilePath, jaldeNiaV3FolderPath, jaldeNiaPlusConfigFilePath, jaldeNiaPlusFolderPath) = GetProductLocations();
      MigrationPackSystemReader systemReader = new(jaldeNiaV3ConfigFilePath, jaldeNiaV3FolderPath, jaldeNiaPlusConfigFilePath, jaldeNiaPlusFolderPath);
      // The system is read before the selection is checked, so this read also happens when nothing
      // is selected.
      MigrationPack migrationPack = systemReader.Read(CancellationToken.None);


      HashSet<MigratedTool> selected = ctlToolList.GetSelectedTools();
      // An empty selection stops before the save dialog opens.
      if (selected.Count == 0)
      {
        MessageBox.Show("No tools selected.", Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      ReadOnlyCollection<MigratedToolInfo> t = MigratedToolLibrary.Instance.ToolSettings;
      // Settings shared by several selected tools are added once.
      HashSet<IMigrationPackConfigSetting> keys = new();
      foreach (MigratedToolInfo tool in t)
      {
        if (selected.Contains(tool.Tool))
        {
          foreach (IMigrationPackConfigSetting setting in tool.Settings)
          {
            keys.Add(setting);
          }
        }
      }

      foreach (IMigrationPackConfigSetting setting in keys)
      {
      }

      using SaveFileDialog dialog = new() { Title = Resources.Wizard_StepTitle_PackLocation_CreatePack, Filter = Resources.MigrationPack_FilterName, DefaultExt = MigrationHelpers.MigrationPackExtensionNoPeriod };
      if (dialog.ShowDialog(this) != DialogResult.OK)
      {
        return;
      }

      MigrationPackZipWriter zipWriter = new(jaldeNiaV3ConfigFilePath, jaldeNiaV3FolderPath, jaldeNiaPlusConfigFilePath, jaldeNiaPlusFolderPath);
      // The writer gets the pack read from this machine plus the selection, and ShowResults
      // reports the outcome under the chosen file name.
      ShowResults(dialog.FileName, () => zipWriter.Write(migrationPack, selected, dialog.FileName, CancellationToken.None));
    }

    private void Button1OnClick(object? sender, EventArgs e)
    {
    }

    private void BtnDecreaseOnClick(object? sender, EventArgs e)
    {
      SetFontSize(Font.Size - 1);
    }

    private void BtnIncreaseOnClick(object? sender, EventArgs e)
    {
      SetFontSize(Font.Size + 1);
    }

    private void SetFontSize(float fontSize)
    {
      // Sizes below 8 are ignored; at size 8, "-" asks for 7, which returns here and leaves the
      // font at 8.
      if (fontSize < 8)
      {
        return;
      }

      // A new Font keeps the current family and style and changes only the size.
      Font = new Font(Font.FontFamily, fontSize, Font.Style);
    }
  }
}
