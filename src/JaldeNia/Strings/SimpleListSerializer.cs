using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace JaldeNia.Strings
{
	/// <summary>
	/// Takes an array of strings and returns it as a string by wrapping each string in a defined tag and by concatenating them.
	/// Or it will take the string and return it as an array.
	/// 
	/// This class is designed to be easily convert to remote serialized XML strings stored in a database. 
	/// Just add .Serialize before setting ("table.column =" / table["column"]) and add .Deserialize after getting ("var city = table.column").
	/// </summary>
	public class SimpleListSerializer
	{
		private string _tagName = "t";
		private Regex regex;

		public string TagName
		{
			get
			{
				return _tagName ?? string.Empty;
			}
			set
			{
				// A blank tag name is rejected because it would produce "<>" pairs that the regex
				// could not tell apart.
				if (string.IsNullOrWhiteSpace(value))
				{
					throw new ArgumentNullException(nameof(value));
				}

				_tagName = value;
				// The pattern is built anew for the new tag at the next Deserialize.
				regex = null;
			}
		}

		/// <summary>
		/// Converts the list into a string, wrapping each item as it is concatenated.
		/// Will return string.Empty if the string list is null.
		/// If any member of the list is null then string.Empty will be substituted.
		/// </summary>
		/// <param name="list"></param>
		/// <returns></returns>
		public string Serialize(IEnumerable<string> list)
		{
			if (list == null)
			{
				return string.Empty;
			}

			var tagName = this.TagName;

			var sb = new StringBuilder();
			foreach (var s in list)
			{
				// Items are written as is, without escaping, so an item containing the closing tag
				// splits into several items on Deserialize. A null item formats as an empty pair
				// of tags.
				sb.AppendFormat("<{0}>{1}</{0}>", tagName, s); // tagName will never be null because of the getter property
			}

			return sb.ToString();
		}

		/// <summary>
		/// Takes a string made of influence strings wrapped in a tag
		/// and returns its influence strings as a list.
		/// </summary>
		/// <param name="text">Encoded string</param>
		/// <returns>A list of influence strings</returns>
		public List<string> Deserialize(string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException(nameof(text));
			}

			// Whitespace between or around tagged items is ignored, but text outside any tag pair
			// is silently skipped.
			text = text.Trim();

			var results = new List<string>();

			if (text == string.Empty)
			{
				return results;
			}

			this.CreateRegex();

			foreach (Match m in regex.Matches(text))
			{
				if (m.Success)
				{
					// Group 1 is the text between the tags; an empty item such as "<t></t>" gives an
					// empty string.
					results.Add(m.Groups[1].Value);
				}
			}

			return results;
		}

		private void CreateRegex()
		{
			if (regex != null)// already been created
			{
				return;
			}

			// The pattern is built from the tag name at the first Deserialize call after TagName
			// was set, and then cached. The lazy match with
			// Singleline stops at the first closing tag and lets items span lines.
			regex = new Regex($"<{this.TagName}>(.*?)</{this.TagName}>", RegexOptions.Compiled | RegexOptions.Singleline);
		}
	}
}
