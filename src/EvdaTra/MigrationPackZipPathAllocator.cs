using System;
using System.Collections.Generic;
using System.IO;

namespace EvdaTra
{
	/// <summary>
	/// Allows allocation of paths for the migration pack archive.
	/// </summary>
	public class MigrationPackZipPathAllocator
	{
		/// <summary>
		/// Key that represents a file.
		/// </summary>
		private class FileKey : IEquatable<FileKey>
		{
			public FileKey(string settingId, string filePath)
			{
				this.SettingId = settingId;
				this.FilePath = filePath;
			}
			/// <summary>
			/// The setting identifier.
			/// </summary>
			public string SettingId { get; }
			/// <summary>
			/// The normalized relative file path of the source file.
			/// </summary>
			public string FilePath { get; }

			public bool Equals(FileKey other)
			{
				if(other == null)
					return false;
				if(ReferenceEquals(this, other))
					return true;

				// The setting id is compared exactly, but the path ignores case, which matches the
				// case-insensitive file system.
				if(String.Equals(this.SettingId, other.SettingId, StringComparison.Ordinal) &&
					String.Equals(this.FilePath, other.FilePath, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
				return false;
			}
			public override bool Equals(object obj)
			{
				FileKey fileKey = obj as FileKey;
				if(fileKey == null)
					return false;
				return this.Equals(fileKey);
			}
			public static bool operator ==(FileKey item1, FileKey item2)
			{
				if((Object)item1 == null || (Object)item2 == null)
					return Object.Equals(item1, item2);
				return item1.Equals(item2);
			}
			public static bool operator !=(FileKey item1, FileKey item2)
			{
				if((Object)item1 == null || (Object)item2 == null)
					return !Object.Equals(item1, item2);
				return !item1.Equals(item2);
			}
			public override int GetHashCode()
			{
				int hash = 17;
				// The path hash ignores case, as Equals does. The arithmetic is unchecked and may
				// overflow harmlessly.
				hash = (hash * 23) + this.SettingId.GetHashCode();
				hash = (hash * 23) + StringComparer.OrdinalIgnoreCase.GetHashCode(this.FilePath);
				return hash;
			}
		}

		/// <summary>
		/// Both separators are checked because the extension split runs on the already normalized
		/// path, which contains only '/'.
		/// </summary>
		private char[] _directorySeparators = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };

		private Dictionary<FileKey, string> _storage = new Dictionary<FileKey, string>();
		/// <summary>
		/// Paths are compared ignoring case so that two entries differing only in case cannot
		/// collide inside the archive.
		/// </summary>
		private HashSet<string> _allocatedPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Empty constructor.
		/// </summary>
		public MigrationPackZipPathAllocator()
		{
			// Reserved files are allocated first so that they always keep their default paths, and
			// any later file that wants the same path gets a numbered one.
			AllocatePathsForReservedFiles();
		}

		/// <summary>
		/// Gets already allocated path for a file.
		/// </summary>
		/// <param name="product">The product of the file.</param>
		/// <param name="settingId">The setting identifier of the file.</param>
		/// <param name="filePath">The normalized relative file path of the source file.</param>
		/// <param name="isDefaultPath">If <see langword="true"/>, the generated path was left unchanged during allocation.</param>
		/// <returns>The full path with relative ZIP archive root.</returns>
		public string GetAllocatedPath(MigratedProduct product, string settingId, string filePath, out bool isDefaultPath)
		{
			isDefaultPath = true;
			filePath = NormalizePath(filePath);
			FileKey fileKey = new FileKey(settingId, filePath);
			string resultPathTemp;
			if(_storage.TryGetValue(fileKey, out resultPathTemp))
			{
				// The default path is rebuilt here to report whether the stored path is unchanged;
				// the product is not part of the key, so the answer depends on which product the
				// caller passes.
				string defaultPath = MigrationHelpers.GetProductFolderNameForEnum(product) + "/" + filePath;
				isDefaultPath = String.Equals(resultPathTemp, defaultPath, StringComparison.OrdinalIgnoreCase);

				return resultPathTemp;
			}
			return null;
		}

		/// <summary>
		/// Allocates path for a file or gets already allocated path.
		/// </summary>
		/// <param name="product">The product of the file.</param>
		/// <param name="settingId">The setting identifier of the file.</param>
		/// <param name="filePath">The normalized relative file path of the source file.</param>
		/// <param name="isDefaultPathAllocated">If <see langword="true"/>, the generated path was left unchanged during allocation.</param>
		/// <returns>The full path with relative ZIP archive root.</returns>
		public string AllocatePath(MigratedProduct product, string settingId, string filePath, out bool isDefaultPathAllocated)
		{
			filePath = NormalizePath(filePath);
			FileKey fileKey = new FileKey(settingId, filePath);
			if(_storage.ContainsKey(fileKey))
			{
				return GetAllocatedPath(product, settingId, filePath, out isDefaultPathAllocated);
			}

			// New path must be allocated.
			string defaultPath = MigrationHelpers.GetProductFolderNameForEnum(product) + "/" + filePath;
			string resultPath = defaultPath;
			// Collisions are checked against full archive paths, including the product folder, and
			// the numbered path below keeps that folder.
			if(_allocatedPaths.Contains(resultPath))
			{
				// Already taken, search for an unused path.
				// Note that this case should be reserved for the special cases as new config file and folder format usually has unique paths.

				// Partition the path into filename and extension parts.
				int lastDirectorySeparatorIndex = defaultPath.LastIndexOfAny(_directorySeparators);
				int fileExtensionIndex = defaultPath.LastIndexOf('.');

				string filenamePart;
				string filenameExtension;
				// The dot must come after the last separator, so "a.b/file" has no extension,
				// while "dir/x.cfg" splits into "dir/x" and ".cfg".
				if(fileExtensionIndex > lastDirectorySeparatorIndex)
				{
					// A file extension contains '.' and it is not located in some parent directory.
					filenamePart = defaultPath.Substring(0, fileExtensionIndex);
					filenameExtension = defaultPath.Substring(fileExtensionIndex);
				}
				else
				{
					// No file extension.
					filenamePart = defaultPath;
					filenameExtension = String.Empty;
				}

				// Insert an index to the file name before extension and increment the index until a free name is found.
				int index = 1;
				do
				{
					// Insert the index between the file name and the extension.
					resultPath = filenamePart + index + filenameExtension;
					index++;
				} while(_allocatedPaths.Contains(resultPath));
			}
			_allocatedPaths.Add(resultPath);
			_storage.Add(fileKey, resultPath);

			isDefaultPathAllocated = String.Equals(resultPath, defaultPath, StringComparison.OrdinalIgnoreCase);
			return resultPath;
		}

		private string NormalizePath(string path)
		{
			// Only backslashes are replaced, so keys and archive paths always use '/' and are
			// independent of the separator style of the input.
			return path.Replace('\\', '/');
		}

		/// <summary>
		/// Allocates paths for files with reserved file paths.
		/// </summary>
		private void AllocatePathsForReservedFiles()
		{
			bool isDefaultPathAllocated;
			AllocatePath(MigratedProduct.JaldeNia, "3f5ae0cf-0bac-491e-9cd8-f3dd2e1e69a0", "JaldeNia.cfg", out isDefaultPathAllocated);
			AllocatePath(MigratedProduct.JaldeNiaPlus, "e067e2e0-49ef-4e07-aee6-0176dd62be2d", "configuration.txt", out isDefaultPathAllocated);
		}
	}
}
