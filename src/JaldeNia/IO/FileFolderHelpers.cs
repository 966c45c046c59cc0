using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace JaldeNia.IO
{
    /// <summary>
    /// Static helpers; none of them keep state between calls.
    /// </summary>
    public static class FileFolderHelpers
    {
        /// <summary>
        /// Function returns true if the given directory has any sub-folders.
        /// Whrn any Exception occurs, the return value is false.
        /// </summary>
        /// <param name="directory">Full directory path</param>
        /// <returns></returns>
        public static bool DirectoryHasSubfolders(string directory)
        {
            // Any error here, including a missing folder or no access, reads as "no subfolders".
            try
            {
                // Enumerated lazily, so Any stops after the first folder found.
                IEnumerable<string> subfolders = Directory.EnumerateDirectories(directory);
                // EnumerateDirectories never returns null, so only the Any result matters.
                return subfolders != null && subfolders.Any();
            }
            catch (Exception)
            {
            }

            // Reached only after an exception.
            return false;
        }

        /// <summary>
        /// Given an extensions string like ".jpg;.jpeg;*.bmp".
        /// Return a List of Regex objects associated with the match tokens in fileNameFilterString.
        /// </summary>
        /// <param name="fileNameFilterString"></param>
        /// <returns></returns>
        public static List<Regex> GetDocumentExtensionRegexMatchers(string fileNameFilterString)
        {
            // Null means "no filter"; GetDirectoryFiles treats null and an empty list the same.
            if (string.IsNullOrWhiteSpace(fileNameFilterString))
                return null;

            // Can come back empty if no token contains a dot.
            var matchers = new List<Regex>();

            // Empty tokens from ";;" or a trailing ";" have no dot and are skipped below.
            var extensions = fileNameFilterString.Split(';');

            // Case-insensitive, so ".JPG" and ".jpg" produce a single matcher.
            var trimmedextensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Trimmed so "; .bmp" still matches.
            foreach (var s in extensions)
                trimmedextensions.Add(s.Trim());

            // The order of a HashSet is not defined, but it does not matter since any match is
            // accepted.
            foreach (var extension in trimmedextensions)
            {
                // The last dot divides name from extension, so "a.b.txt" gives the name "a.b" and
                // the extension ".txt".
                var index = extension.LastIndexOf('.');

                // Tokens with no dot, such as "txt", produce no matcher at all.
                if (index >= 0)
                {
                    // May be empty, for tokens such as ".jpg".
                    string namePart = extension.Substring(0, index);
                    // Includes the dot, which is escaped below.
                    string extPart = extension.Substring(index);

                    // "*" gets no name pattern, so "*.jpg" matches any name ending in .jpg.
                    if (namePart == "*")
                        namePart = "";
                    else if (namePart != string.Empty)
                        namePart = "^" + Regex.Escape(namePart).Replace("\\*", ".*").Replace("\\?", ".?");

                    // Worked example: "*.jp?" gives "\.jp.?$", and "?" matches zero or one
                    // character, not exactly one.
                    extPart = Regex.Escape(extPart).Replace("\\*", ".*").Replace("\\?", ".?");

                    // Anchored only at the end when there is no name part, so ".jpg" also matches
                    // "photo.jpg".
                    var regexExtensionToken = namePart + extPart + "$";

                    // Compiled, so the regexes cost more to build but match faster over large
                    // folder scans.
                    matchers.Add(new Regex(regexExtensionToken,
                                            RegexOptions.IgnoreCase | RegexOptions.Compiled));
                                        
                }
            }

            // Returns an empty list, not null, when no token could be used.
            return matchers;
        }

        /// <summary>
        /// Lightweight class that holds a folder path and its' collection of
        /// file paths.
        /// </summary>
        private class FolderFiles
        {
            /// <summary>
            /// Created with the object, so FileList is never null.
            /// </summary>
            private List<string> _filePaths = new List<string>();

            /// <summary>
            /// Set once by GetDirectoryFiles and used only to sort the folders.
            /// </summary>
            public string FolderPath { get; set; }

            /// <summary>
            /// Returns the live list, not a copy.
            /// </summary>
            public List<string> FileList { get { return _filePaths; } }

            /// <summary>
            /// No duplicate check; Directory.GetFiles does not repeat paths for one folder.
            /// </summary>
            public void AddFile(string filePath)
            {
                // Added in the order Directory.GetFiles returned them.
                _filePaths.Add(filePath);
            }
        }

        /// <summary>
        /// Get the file paths (which are filtered) in the specified directory.
        /// If the directory object has Subdirectories, those will also have the file names added
        /// into the return collection.
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="processSubfolders"></param>
        /// <param name="fileMatchers"></param>
        /// <param name="ct"></param>
        /// <returns>List of FilePath strings with file information - null if directory is null or cancellation is pending.</returns>
        public static List<string> GetDirectoryFiles(
                                               string directory, 
                                               bool processSubfolders,
                                               List<Regex> fileMatchers, 
                                               CancellationToken ct)
        {
            // Grouped by folder so the output can be sorted by folder while keeping file order
            // within each folder.
            var folders = new List<FolderFiles>();

            // A queue makes this a breadth-first walk, but the sort below removes that order from
            // the result.
            var dirPaths = new Queue<string>();

            // Begin processing with the input directory.
            dirPaths.Enqueue(directory);  

            // Reused for both file and subfolder arrays.
            string[] filePaths;
            // Stays false for the first folder, so cancellation is only checked once subfolders
            // are queued.
            bool processingNestedFolders = false;
            // Checked once up front; a token that cannot be cancelled is never polled.
            var shouldCancelOperation = ct.CanBeCanceled;

            // Runs until every queued folder has been read; there is no limit on depth.
            while (dirPaths.Count > 0)
            {
                // Only check if cancellation was requested when there are multiple folders to process.
                if(processingNestedFolders && shouldCancelOperation)
                    ct.ThrowIfCancellationRequested();

                // Overwrites the parameter, which is no longer needed once it has been queued.
                directory = dirPaths.Dequeue();

                // Only access errors are skipped; a missing folder or path error is thrown to the
                // caller.
                try
                {
                    // Top-level files only; subfolders are walked through the queue.
                    filePaths = Directory.GetFiles(directory);
                }
                catch (UnauthorizedAccessException)
                {
                    // Skips the whole folder, subfolders included, since they are never listed.
                    continue; // A folder we don't have permissions for, so loop to the next folder
                }

                // One holder for each folder that is read.
                var folder = new FolderFiles();
                // This path is the sort key used below.
                folder.FolderPath = directory;

                // Read all file paths and add all matching files (when there are matchers to use).
                bool haveMatcher = fileMatchers != null && fileMatchers.Count > 0;
                // The order matches Directory.GetFiles, which is kept in the result.
                foreach (var filePath in filePaths)
                {
                    // If there is a RegEx matcher list and this file path name doesn't
                    // match any of the matchers, then do not add the file path to the FolderFile collection.
                    if (haveMatcher)
                    {
                        // Only the file name is tested, so a folder name never affects the match.
                        var fileName = Path.GetFileName(filePath);

                        // Skips paths with no file name part.
                        if(string.IsNullOrEmpty(fileName))
                            continue;

                        // No need to scan the fileMatchers if we have already found a fileName match.
                        if(!fileMatchers.Any(fileMatcher => fileMatcher.IsMatch(fileName)))
                        {
                            // Files matching no pattern are left out.
                            continue;
                        }
                    }

                    // There is no matcher list or a found match.
                    folder.AddFile(filePath);
                }

                // Only add the folder if there is anything in it.
                if(folder.FileList.Count > 0)
                    folders.Add(folder);

                // If user wants sub-folders, we add these paths to the Queue<string>.
                if (processSubfolders)
                {
                    // Unlike GetFiles above, an access error here is not caught and ends the whole
                    // call.
                    filePaths = Directory.GetDirectories(directory);
                    // Each subfolder is queued to be read in a later pass.
                    for (var i = 0; i < filePaths.Length; i++)
                    {
                        // Queued in the order GetDirectories returns them.
                        dirPaths.Enqueue(filePaths[i]);
                    }

                    // From here on, each dequeue checks for cancellation.
                    processingNestedFolders = true;
                }
            }

            // Sorts the FolderFiles list by their directory (the IO.Directory.GetFiles()
            //     results will have an IO.File.GetCreationTime ordering).
            folders.Sort((folder1, folder2) =>  string.Compare(folder1.FolderPath, folder2.FolderPath, StringComparison.OrdinalIgnoreCase));

            // Flattened in folder order.
            var result = new List<string>();

            // Every folder here has at least one file, since empty ones were never added.
            foreach (var fn in folders)
            {
                // Always true, given the filter above.
                if (fn.FileList.Count > 0)
                    result.AddRange(fn.FileList);

            }

            // Never null: an empty list means no matching files were found.
            return result;
        }

        /// <summary>
        /// Simple implementation of getting a list of file paths in a directory that optionally match a RegEx object.
        /// If possible, consider using  the more comprehensive implementation 
        ///  of GetDirectoryFiles that allows sub-folder scanning and generating List<Regex> objects with
        /// the GetDocumentExtensionRegexMatchers()
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="extensionMatchRegex"></param>
        /// <returns></returns>
        public static List<string> GetDirectoryFilesSimple(string folderPath, string extensionMatchRegex = "")
        {
            // Assigned in the try block below, before any use.
            string[] filesInFolder;
            // Only access errors are caught; a missing folder throws to the caller.
            try
            {
                // "*" with TopDirectoryOnly is the same as Directory.GetFiles(folderPath).
                filesInFolder = Directory.GetFiles(
                                                folderPath, 
                                                "*", 
                                            SearchOption.TopDirectoryOnly);
            }
            catch (UnauthorizedAccessException)
            {
                // Null means "no access"; an empty list means "folder is empty".
                return null; // A folder we don't have permissions for
            }

           

            // Returns early so no regex is built for an empty folder.
            if(filesInFolder.Length == 0)
                return new List<string>();

            // Stays null when no pattern is given, and then all files are returned.
            Regex extensionRegex = null;

            // An empty pattern means no filter.
            if(!string.IsNullOrEmpty(extensionMatchRegex))
            {
                // Add appropriate start and end characters...if missing.
                if (extensionMatchRegex[0] != '^')
                {
                    // Anchored at the start so the pattern must match the whole extension, not a
                    // part of it.
                    extensionMatchRegex = '^' + extensionMatchRegex;
                }

                // Anchored at the end for the same reason.
                if (extensionMatchRegex[extensionMatchRegex.Length-1] != '$')
                {
                    // A pattern ending in an escaped dollar, such as "\$", is left alone, so that
                    // dollar is read as a literal.
                    extensionMatchRegex = extensionMatchRegex + '$';
                }

                // Compiled for each call, which costs more for a single small folder.
                extensionRegex = new Regex(extensionMatchRegex, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            }

            // Assigned in both branches below.
            List<string> matchedFiles;

            // Filters on the extension only; the file name is not tested.
            if(extensionRegex != null)
            {
                // Runs once for each file in the folder.
                matchedFiles = filesInFolder.Where(filePath =>
                                                {
                                                    // Includes the leading dot, for example ".txt".
                                                    var extension = Path.GetExtension(filePath);

                                                    // If the file has no extension at all, then it isn't eligible to be matched.
                                                    if (!string.IsNullOrEmpty(extension))
                                                    {
                                                        // RegEx match does not easily find 'ABC.' with RegEx matcher '^abc$' unless we remove the '.'
                                                        extension = extension.TrimStart('.');
                                                        // Tested against the extension without its dot, so
                                                        // "^txt$" matches "a.TXT" because of IgnoreCase.
                                                        return extensionRegex.IsMatch(extension);
                                                    }

                                                    // Files with no extension never pass a filter.
                                                    return false; // no extension to match   
                                                }).ToList();
            }
            else
            {
                // With no filter, every file is kept.
                matchedFiles = filesInFolder.ToList();
            }

            // Sort on the File name
            if (matchedFiles.Count > 1)
                matchedFiles.Sort();

            // Sorted with the default string comparison, not ordinal.
            return matchedFiles;
        }

        /// <summary>
        /// Returns true when the file is gone afterwards, whether deleted now or never there; false
        /// when a delete failed.
        /// </summary>
        public static bool DeleteFileIfExists(string filePath)
        {
            // Blank paths throw, unlike missing files, which count as success.
            if(string.IsNullOrWhiteSpace(filePath))
            {
                // Also thrown for whitespace-only paths, not only null.
                throw new ArgumentNullException("filePath");
            }

            // The file can disappear between this check and the delete; File.Delete does not throw
            // for a missing file.
            if(File.Exists(filePath))
            {
                // Only IO and access errors are caught; other failures go to the caller.
                try
                {
                    // Deletes the file in place with no recycle bin.
                    File.Delete(filePath);
                    // Only returned when the delete did not throw.
                    return true;
                }
                catch (IOException)
                {
                    // Like 'file in use' error
                }
                catch (UnauthorizedAccessException)
                {
                    // No permission error
                }

                // Reached only after a caught delete failure.
                return false;
            }

            // A file that was never there counts as deleted.
            return true;
        }

        /// <summary>
        /// Generates a file put that does not exist.
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static string GetTempFilePath(string folderPath, string extension)
        {
            // Throws on empty as well as null.
            if (string.IsNullOrEmpty(folderPath))
            {
                // An empty folder is not allowed, so the result always has a folder part.
                throw new ArgumentNullException("folderPath");
            }

            // An extension is required; an empty one throws.
            if (string.IsNullOrEmpty(extension))
            {
                // Thrown for an empty string as well as null.
                throw new ArgumentNullException("extension");
            }

            // The leading dot is added if missing, so "txt" and ".txt" give the same result.
            if(extension[0] != '.')
            {
                // Added only once; ".txt" is left as is.
                extension = '.' + extension;
            }

            // Set anew on each try of the loop.
            string randomFileName;
            // Always replaced before it is returned.
            string oneTimeFilePath = null;

            // Keep generating random file names until one does not exist in the folder.
            do
            {
                // GetRandomFileName() will not have a collision with existing files,
                // But there is potential collision due to file system latency updating
                // file states with FileExists.
                randomFileName = Path.GetRandomFileName() + extension;
                // Combined fresh on each try, so the check below tests the latest name.
                oneTimeFilePath = Path.Combine(folderPath, randomFileName);
            }
            while (File.Exists(oneTimeFilePath));

            // The file is not created, so another process can take the same name before the caller
            // uses it.
            return oneTimeFilePath;
        }

        /// <summary>
        /// Checks if the file is locked or inaccessible due to other programs.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool IsFileLocked(string filePath)
        {
            // Stays null if opening throws, so the finally block closes only a stream that was
            // opened.
            FileStream fileStream = null;
            // Opening with FileShare.None fails if any other handle to the file is open.
            try
            {
                // Also fails on a read-only file or one the process cannot write to.
                fileStream = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                // Closed right away; the open is only a test.
                if (fileStream != null)
                    fileStream.Close();
            }

            // False also means the file existed and could be opened at that moment.
            return false;
        }


        /// <summary>
        /// A guaranteed deletion method in case other proceses have a read lock on the file.
        ///  Checks if the file is locked or inaccessible due to other programs.  If not tries to
        /// delete the file.  Returns true if the file is deleted otherwise returns false.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="timeOutMs"></param>
        /// <returns></returns>
        public static bool DeleteFileNoErrors(string filePath, int timeOutMs = 500, int attemptCount = 5)
        {
            // Empty paths throw as well as null.
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException("filePath");

            // Waits below 20 ms are refused.
            if (timeOutMs < 20)
                throw new ArgumentOutOfRangeException("timeOutMs");

            // With the defaults this is up to 6 waits of 500 ms, because i runs from 0 to
            // attemptCount inclusive, so up to 3 seconds before trying anyway.
            for(int i = 0; (IsFileLocked(filePath) && (i <= attemptCount)); ++i)
            {
                // Let something else that is processing the file to finish.
                Thread.Sleep(timeOutMs);
            }

            // The delete is tried even if the file still looks locked after the last wait.
            try
            {
                // File.Delete does not throw for a missing file, so a file that is gone returns
                // true.
                File.Delete(filePath);
                // True only when the delete did not throw.
                return true; // got the deletion, so return.
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // This will happen if the file is locked for a long time, or access is denied.
            }

            return false;
        }
    }
}
