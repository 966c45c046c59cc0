/*
 * Decides whether to ask for the latest product version, fetches it on a background task after a
 * delay, and shows a dialog on the UI thread when a newer version exists. Automatic checks are
 * held back by a next-check date stored in the current user's registry and by a flag set on the
 * first call in the process. A call that skips the registry removes that stored date instead of
 * reading it. The dialog writes a new next-check date from the interval the user confirms. All
 * state is shared through one lazily created instance.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using JaldeNia.Logging;
using JaldeNia.Registry;
using JaldeNia.Version;

namespace EvdaTra
{
   // check for update
   internal class LatestUpdatesNotifier
   {
      #region Class data

      /// <summary>
      /// Created on the first read of Instance, so the already-checked flag below is shared by
      /// every caller.
      /// </summary>
      private static LatestUpdatesNotifier _instance = null;

      /// <summary>
      /// Set by the first CheckForUpdates call whatever its outcome; after that
      /// IsAutomaticCheckAllowed returns false and a registry-skipping call does nothing.
      /// </summary>
      private bool _updatesChecked = false;

      /// <summary>
      /// Default delay in milliseconds before the version request is sent.
      /// </summary>
      private const int DEF_TIMEOUT = 1000;

      #endregion Class data

      #region Constructors and destructor

      /// <summary>
      /// Private, so the only way to get an object is through Instance.
      /// </summary>
      private LatestUpdatesNotifier()
      {
      }

      #endregion Constructors and destructor

      #region Public methods and properties

      /// <summary>
      /// Get class instance.
      /// </summary>
      public static LatestUpdatesNotifier Instance
      {
         get
         {
            // Timeout is set at creation so the single instance starts with the default delay.
            if (_instance == null)
            {
               _instance = new LatestUpdatesNotifier();
               _instance.Timeout = DEF_TIMEOUT;
            }

            return _instance;
         }
      }

      /// <summary>
      /// Returns true if latest updates were already checked.
      /// </summary>
      public bool UpdatesAlreadyChecked
      {
         get { return _updatesChecked; }
      }

      /// <summary>
      /// Gets or sets request timeout in miliseconds.
      /// </summary>
      public int Timeout
      {
         // Read on the background task as a sleep length before the request; zero or a negative
         // value skips the wait.
         get;
         set;
      }

      /// <summary>
      /// Checks for updates.
      /// </summary>
      public void CheckForUpdates(bool doNotCheckRegistry = false, Form ownerForm = null)
      {
         bool updateCheckIsEnabled;

         // With doNotCheckRegistry the stored next-check date is ignored and removed, so later
         // automatic checks are not held back by an earlier choice; the check still runs only once
         // per process.
         if (doNotCheckRegistry)
         {
            updateCheckIsEnabled = !UpdatesAlreadyChecked;
            DeleteRegistryValue();
         }
         else
         {
            updateCheckIsEnabled = IsAutomaticCheckAllowed();
         }

         // Set before any work starts, so a second call while the request is pending is refused.
         _updatesChecked = true;

         if (!updateCheckIsEnabled)
         {
            return;
         }

         TaskScheduler uiThreadScheduler;
         // The continuation shows a dialog, so it is bound to the calling context, such as a
         // Windows Forms UI thread; without a context it falls back to the current scheduler.
         if (SynchronizationContext.Current != null)
         {
            uiThreadScheduler = TaskScheduler.FromCurrentSynchronizationContext();
         }
         else
         {
            uiThreadScheduler = TaskScheduler.Current;
         }

         // LongRunning is used because the work sleeps and then waits on the request.
         Task<VersionCheckResult> getLatestVersionTask = new Task<VersionCheckResult>(this.GetLatestVersionAndUpdatesPaused, TaskCreationOptions.LongRunning);

         // The continuation runs for a faulted, cancelled or successful task;
         // FinishGetLatestVersionAndUpdates handles each case.
         getLatestVersionTask.ContinueWith((t) => FinishGetLatestVersionAndUpdates(t, ownerForm), uiThreadScheduler);

         getLatestVersionTask.Start(TaskScheduler.Current);
      }

      /// <summary>
      /// Returns true if automatic update check is allowed.
      /// </summary>
      public static bool IsAutomaticCheckAllowed()
      {
         // Once a check has happened in this process, no automatic check is allowed.
         if (Instance.UpdatesAlreadyChecked)
         {
            return false;
         }

         // An empty default means no date is stored, which lets the check run.
         string regValue = RegistryHelpers.GetStringValue(RegistryHive.CurrentUser, AppHelpers.VersionUpdateCheckRegKeyPath, AppHelpers.NextVersionCheckDateValueName, "");
         if (!string.IsNullOrEmpty(regValue))
         {
            DateTime nextCheckDate = ParseRegistryDate(regValue);
            // The check is held back while now is at or before the stored date; a stored end of
            // tomorrow allows checking from the day after.
            if (DateTime.Compare(DateTime.UtcNow, nextCheckDate) <= 0)
            {
               return false;
            }
         }

         return true;
      }

      /// <summary>
      /// Returns latest version information.
      /// </summary>
      public static VersionCheckResult GetLatestVersionAndUpdates()
      {
         // The request carries the fixed product id and the current version.
         VersionChecker versionChecker = new VersionChecker();
         versionChecker.ProductId = "migrationtool";
         versionChecker.ProductVersion = GetCurrentProductVersion();

         VersionCheckResult result = versionChecker.GetVersionInformation();

         return result;
      }

      /// <summary>
      /// Get current project version.
      /// </summary>
      /// <returns>Current product version.</returns>
      public static string GetCurrentProductVersion()
      {
         // Compared with the server's latest version in FinishGetLatestVersionAndUpdates.
         return "1.6";
      }


      /// <summary>
      /// Shows the version dialog modally; when the interval controls are shown and the user
      /// confirms, it saves the next check date.
      /// </summary>
      public static void ShowDialog(VersionCheckResult latestVersionInfo, bool showDoNotCheckUpdatesControls, Form ownerForm)
      {
         VersionCheckDlg versionCheckDlg = new VersionCheckDlg();
         // A disposed form cannot own the dialog, so it is then shown without an owner.
         if ((ownerForm != null) && !ownerForm.IsDisposed)
         {
            versionCheckDlg.Owner = ownerForm;
         }
         versionCheckDlg.VersionCheckResult = latestVersionInfo;
         versionCheckDlg.ShowDoNotCheckUpdatesControls = showDoNotCheckUpdatesControls;

         versionCheckDlg.ShowDialog();

         // Only an OK result with the interval controls shown stores a date.
         if (showDoNotCheckUpdatesControls && (versionCheckDlg.DialogResult == DialogResult.OK))
         {
            // GetNextCheckDate turns the chosen interval into an end-of-day UTC date.
            VersionCheckInterval checkInterval = versionCheckDlg.NextCheckInterval;
            DateTime nextCheckDate = GetNextCheckDate(checkInterval);

            // store date into registry in universal invariant format
            string regValueInUniversalInvariantFormat = nextCheckDate.ToString("u", CultureInfo.InvariantCulture);
            RegistryHelpers.SaveStringValue(RegistryHive.CurrentUser, AppHelpers.VersionUpdateCheckRegKeyPath, AppHelpers.NextVersionCheckDateValueName, regValueInUniversalInvariantFormat);
         }

         // A dialog shown with ShowDialog is not disposed on close, so it is disposed here.
         versionCheckDlg.Dispose();
      }

      #endregion

      #region Private methods

      private VersionCheckResult GetLatestVersionAndUpdatesPaused()
      {
         if (Timeout > 0)
         {
            Thread.Sleep(Timeout);
         }
         return GetLatestVersionAndUpdates();
      }

      private void FinishGetLatestVersionAndUpdates(Task<VersionCheckResult> previousTask, Form ownerForm)
      {
         // Faults are logged with nested exceptions flattened, and no dialog is shown.
         if (previousTask.IsFaulted)
         {
            AggregateException ex = previousTask.Exception.Flatten();
            LogWriter.Instance.WriteToLog(ex.ToString(), LogLevel.Error);
            return;
         }

         if (previousTask.IsCanceled)
         {
            return;
         }

         // A null result gives nothing to compare.
         if (previousTask.Result == null)
         {
            return;
         }

         VersionCheckResult versionInfo = previousTask.Result;

         // The dialog is shown only when the comparison is negative; zero or positive returns
         // without showing it.
         int compResult = VersionComparer.CompareVersions(GetCurrentProductVersion(), versionInfo.LatestProductVersion);
         if (compResult >= 0)
         {
            return;
         }

         ShowDialog(versionInfo, true, ownerForm);
      }

      private static DateTime ParseRegistryDate(string dateString)
      {
         DateTime nextCheckDate;
         // Reads the "u" format written by ShowDialog. An unreadable value gives 23:59:59 UTC of
         // yesterday, already past, so IsAutomaticCheckAllowed lets the check run.
         if (DateTime.TryParseExact(dateString, "u", CultureInfo.InvariantCulture, DateTimeStyles.None, out nextCheckDate))
         {
            return nextCheckDate;
         }

         DateTime yesterday = DateTime.UtcNow.AddDays(-1);
         return new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, 23, 59, 59, DateTimeKind.Utc);
      }

      private static DateTime GetNextCheckDate(VersionCheckInterval interval)
      {
         if (interval == VersionCheckInterval.DoNotCheck)
         {
            // The last date there is, so no automatic check comes due again.
            return DateTime.MaxValue;
         }

         DateTime today;
         // Week adds 7 days, Month one calendar month, and any other interval one day. The result
         // is moved to 23:59:59 UTC that day, so Week chosen on a Monday holds checks back until
         // the end of the next Monday.
         if (interval == VersionCheckInterval.Week)
         {
            today = DateTime.UtcNow.AddDays(7);
         }
         else if (interval == VersionCheckInterval.Month)
         {
            today = DateTime.UtcNow.AddMonths(1);
         }
         else
         {
            today = DateTime.UtcNow.AddDays(1);
         }

         return new DateTime(today.Year, today.Month, today.Day, 23, 59, 59, DateTimeKind.Utc);
      }

      /// <summary>
      /// Removes the stored next-check date from the 64-bit registry view of the current user hive.
      /// </summary>
      private void DeleteRegistryValue()
      {
         // Opened for writing; any failure to delete is swallowed so the manual check still
         // proceeds.
         using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64))
         {
            RegistryKey versionCheckRegKey = null;
            try
            {
               versionCheckRegKey = hklm.OpenSubKey(AppHelpers.VersionUpdateCheckRegKeyPath, true);
               if (versionCheckRegKey != null)
               {
                  RegistryHelpers.DeleteValue(versionCheckRegKey, AppHelpers.NextVersionCheckDateValueName);
               }
            }
            catch (Exception)
            {
            }
            finally
            {
               // The using block covers only the base key, so the subkey is disposed here.
               if (versionCheckRegKey != null)
               {
                  versionCheckRegKey.Dispose();
               }
            }
         }
      }

      #endregion Private methods
   }
}
