using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TenTec.Windows.iGridLib;
using JaldeNia.UI;
using EvdaTra.Properties;

namespace EvdaTra
{
	/// <summary>
	/// Two-column checklist (checkbox, name) whose hierarchy is implied by row order. A row's
	/// children follow it contiguously with a higher Level. Check states cascade down and are
	/// recomputed up.
	/// </summary>
	public class ToolList : iGrid
	{
		#region Fields

		private const int COL_INDEX_CHECKBOX = 0;
		private const int COL_INDEX_NAME = 1;

		/// <summary>
		/// The amount of space in px that each heirarchy level is indented at.
		/// </summary>
		private const int IndentSize = 19;

		/// <summary>
		/// Each level of the tool hierarchy spans multiple "indent levels", so that the heirarchy levels can have more space between them
		/// than subitems with the same parent. This is the number of indent levels that correspond to a single heirarchy level.
		/// </summary>
		private const int IndentLevelsPerHierarchyLevel = 1;

		/// <summary>
		/// Group headings already added.
		/// </summary>
		private HashSet<MigratedToolGroup> _toolGroups;
		private bool _ttGroupAdded;
		private bool _ttPlusGroupAdded;
		private bool _isGridInitialized;
		private iGCellStyle _mainCellStyle;
		private iGCellStyle _topLevelTextCellStyle;
		private iGCellStyle _topLevel2TextCellStyle;
		private iGCellStyle _checkboxTwoStateColStyle;
		private iGCellStyle _checkboxThreeStateColStyle;

		#endregion
		#region Events

		public event EventHandler<EventArgs> CheckboxesUpdated;

		protected virtual void OnCheckboxesUpdated()
		{
			var handler = CheckboxesUpdated;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		#endregion
		#region Public interface

		public void ClearList()
		{
			if (_toolGroups != null)
				_toolGroups.Clear();
			_ttGroupAdded = false;
			_ttPlusGroupAdded = false;
			Rows.Clear();
		}

		/// <summary>
		/// Throws on a null image list. Later calls do not rebuild the columns.
		/// </summary>
		public void Init(ImageList imageList)
		{
			// This could happen in the Designer.
			if (imageList == null)
				throw new ArgumentNullException("imageList");

			if (_isGridInitialized)
				return;

			_mainCellStyle = new iGCellStyle(true) {
				TextAlign = iGContentAlignment.MiddleLeft,
				ReadOnly = iGBool.True,
				ImageList = imageList,
				ImageAlign = iGContentAlignment.MiddleLeft
			};

			_topLevelTextCellStyle = new iGCellStyle(true) {
				TextAlign = iGContentAlignment.MiddleLeft,
				ReadOnly = iGBool.True,
				ImageList = imageList,
				ImageAlign = iGContentAlignment.MiddleLeft
			};
			// The field is assigned first because UpdateGroupRowTextStyle picks the size by
			// comparing against this field.
			UpdateGroupRowTextStyle(_topLevelTextCellStyle);

			_topLevel2TextCellStyle = new iGCellStyle(true) {
				TextAlign = iGContentAlignment.MiddleLeft,
				ReadOnly = iGBool.True,
				ImageList = imageList,
				ImageAlign = iGContentAlignment.MiddleLeft
			};
			UpdateGroupRowTextStyle(_topLevel2TextCellStyle);

			_checkboxTwoStateColStyle = new iGCellStyle(true) {
				Type = iGCellType.Check,
				ImageAlign = iGContentAlignment.MiddleCenter,
				ReadOnly = iGBool.False,
				SingleClickEdit = iGBool.True
			};

			_checkboxThreeStateColStyle = new iGCellStyle(true) {
				Type = iGCellType.Check,
				TypeFlags = iGCellTypeFlags.ThreeState,
				ImageAlign = iGContentAlignment.MiddleCenter,
				ReadOnly = iGBool.False,
				SingleClickEdit = iGBool.True
			};

			try
			{
				BeginUpdate();

				RowMode = true;
				RowResizeMode = iGRowResizeMode.None;
				RowHeader.Visible = false;
				SelectionMode = iGSelectionMode.One;
				GridLines.Vertical.Width = 0;
				ProcessTab = false;
				Header.Visible = false;
				SingleClickEdit = true;

				int checkboxWidth = 40;
				// Because 40 < 76, the width is raised to 76. With a 400 px client and a 17 px
				// scrollbar, the main column gets 400 - 17 - 76 - 8 = 299 px.
				int checkboxMinWidth = 76; // Main column and checkbox column must add up to the global minimumsize width
				if (checkboxWidth < checkboxMinWidth) checkboxWidth = checkboxMinWidth;
				int mainColWidth = ClientRectangle.Width - VScrollBar.Width - checkboxWidth - 8; // Adjust slightly for scrollbar + offscreen part of border

				iGCol colCheckBox = Cols.Add("checkbox", "");
				colCheckBox.CellStyle = _checkboxTwoStateColStyle;
				colCheckBox.SortType = iGSortType.None;
				colCheckBox.AllowMoving = false;
				colCheckBox.AllowGrouping = false;
				colCheckBox.AllowSizing = false;
				colCheckBox.Width = checkboxWidth;
				colCheckBox.MinWidth = checkboxMinWidth;
				colCheckBox.ColHdrStyle.TextAlign = iGContentAlignment.MiddleCenter;

				iGCol colMain = Cols.Add("main", "");
				colMain.CellStyle = _mainCellStyle;
				colMain.AllowMoving = false;
				colMain.AllowGrouping = false;
				colMain.AllowSizing = true;
				colMain.Width = mainColWidth;
				colMain.Text = "";

				DefaultRow.Height = GetPreferredRowHeight(true, false);

				AutoResizeCols = true;
			}
			finally
			{
				EndUpdate();
				// Set in finally, so the grid counts as initialized even if column setup threw.
				_isGridInitialized = true;
			}
		}

		/// <summary>
		/// Two-state cells store a bool and three-state cells a CheckState. An unset two-state cell
		/// reads Unchecked, and an unset three-state cell reads Indeterminate.
		/// </summary>
		public CheckState GetCheckedState(iGRow row)
		{
			if (row == null)
				throw new ArgumentNullException("row");

			iGCell checkboxCell = row.Cells[COL_INDEX_CHECKBOX];

			// Cell type is two-state? (cell may be using the row's style if it's never been changed)
			if (checkboxCell.Style == null || checkboxCell.Style == _checkboxTwoStateColStyle)
				return ((bool?)checkboxCell.Value ?? false ? CheckState.Checked : CheckState.Unchecked);
			else
				return (CheckState)(checkboxCell.Value ?? CheckState.Indeterminate); // Cell is ThreeState
		}

		/// <summary>
		/// Rows without a tool are skipped. Utility, AutoCad and Visio heading rows carry a tool,
		/// so they count.
		/// </summary>
		public HashSet<MigratedTool> GetSelectedTools()
		{
			HashSet<MigratedTool> selectedTools = new HashSet<MigratedTool>();
			foreach (iGRow row in Rows)
			{
				var tool = GetToolForRow(row);
				if (tool != MigratedTool.None)
				{
					if (GetCheckedState(row) == CheckState.Checked)
						selectedTools.Add(tool);
				}
			}
			return selectedTools;
		}

		public MigratedTool GetToolForRow(iGRow row)
		{
			if (row == null)
				throw new ArgumentNullException("row");
			var cell = row.Cells[COL_INDEX_NAME];
			return (MigratedTool) (cell.AuxValue ?? MigratedTool.None);
		}

		/// <summary>
		/// Rows are appended in call order, so tools must arrive grouped by product and group for
		/// children to follow their heading. A new heading takes isChecked from the tool that
		/// creates it. Products other than JaldeNia and JaldeNiaPlus are ignored.
		/// </summary>
		public void AddTool(MigratedTool tool, bool isChecked)
		{
			if (tool == MigratedTool.None)
				return;

			var product = MigrationHelpers.GetToolProduct(tool);
			string groupTitle;
			int groupLevel;
			if (product == MigratedProduct.JaldeNiaPlus)
			{
				if (!_ttPlusGroupAdded)
				{
					groupTitle = MigrationHelpers.GetProductTitleForEnum(product);
					AddGroup(groupTitle, MigratedTool.None, isChecked);
					_ttPlusGroupAdded = true;
				}

				groupLevel = 1;
			}
			else if (product == MigratedProduct.JaldeNia)
			{
				if (!_ttGroupAdded)
				{
					groupTitle = MigrationHelpers.GetProductTitleForEnum(product);
					AddGroup(groupTitle, MigratedTool.None, isChecked);
					_ttGroupAdded = true;
				}

				var toolGroup = MigrationHelpers.GetToolGroup(tool);
				if (toolGroup == MigratedToolGroup.JaldeNiaUtilities || toolGroup == MigratedToolGroup.JaldeNiaAutoCad || toolGroup == MigratedToolGroup.JaldeNiaVisio)
				{
					// Name signifies a tool that isn't inside a group, so add it directly to the product heading
					AddGroup(MigrationHelpers.GetToolGroupTitleForEnum(toolGroup), tool, isChecked, level: 1);
					return;
				}

				// With no tool group, the tool still lands at level 2 but no level-1 heading is
				// added.
				groupLevel = 2;

				if (toolGroup != MigratedToolGroup.None)
				{
					if (_toolGroups == null || !_toolGroups.Contains(toolGroup))
					{
						if (_toolGroups == null)
							_toolGroups = new HashSet<MigratedToolGroup>();
						_toolGroups.Add(toolGroup);

						groupTitle = MigrationHelpers.GetToolGroupTitleForEnum(toolGroup);
						AddGroup(groupTitle, MigratedTool.None, isChecked, level: 1);
					}
				}
			}
			else
				return;

			string toolTitle = MigrationHelpers.GetToolTitleForEnum(tool);
			iGRow row = Rows.Add();
			row.Cells[COL_INDEX_CHECKBOX].Value = isChecked;
			row.Cells[COL_INDEX_NAME].Value = toolTitle;
			row.Cells[COL_INDEX_NAME].AuxValue = tool;
			// 19 px per level, so level 2 gives 38 px.
			row.Cells[COL_INDEX_NAME].ContentIndent = new iGIndent(IndentSize * groupLevel, 0, 0, 0);
			row.Level = groupLevel;
		}

		private void AddGroup(string name, MigratedTool tool, bool isChecked, int level = 0)
		{
			iGRow group1Row = Rows.Add();
			group1Row.Cells[COL_INDEX_CHECKBOX].Value = isChecked;
			group1Row.Cells[COL_INDEX_NAME].Value = name;
			group1Row.Cells[COL_INDEX_NAME].AuxValue = tool;
			if (level == 0)
				group1Row.Cells[COL_INDEX_NAME].Style = _topLevelTextCellStyle;
			else
				group1Row.Cells[COL_INDEX_NAME].Style = _topLevel2TextCellStyle;
			
			// Indent the sub-item (IndentSize px per level)
			if (level > 0)
				group1Row.Cells[COL_INDEX_NAME].ContentIndent = new iGIndent(IndentSize*level, 0, 0, 0);

			group1Row.Level = level;
		}

		/// <summary>
		/// Top-level headings get Font.Size + 2 and second-level headings + 1, both bold. For
		/// example, 9 pt gives 11 and 10. Any other style gets + 0.
		/// </summary>
		private void UpdateGroupRowTextStyle(iGCellStyle style)
		{
			if (style == null)
				return;

			int scale = 0;
			if (style == _topLevelTextCellStyle)
				scale = 2;
			else if (style == _topLevel2TextCellStyle)
				scale = 1;

			style.Font = new Font(Font.FontFamily, (Font.Size + scale), FontStyle.Bold);
		}

		/// <summary>
		/// Relies on children directly following their parent. The last row never has children.
		/// </summary>
		private bool HasChildItems(iGRow row)
		{
			var parentLevel = row.Level;
			return (row.Index < Rows.Count - 1) && Rows[row.Index + 1].Level > parentLevel;
		}

		private bool IsChildItem(iGRow row)
		{
			return row.Level > 0;
		}

		/// <summary>
		/// Compares this row with same-level rows up and down until a lower-level row ends the
		/// sibling block. Deeper rows are skipped. Any mismatch or Indeterminate sibling gives
		/// Indeterminate. For example, 2 of 3 checked gives Indeterminate.
		/// </summary>
		private CheckState GetSiblingRowCheckState(iGRow row)
		{
			if (row == null)
				throw new ArgumentNullException("row");

			var checkState = GetCheckedState(row);
			if (checkState == CheckState.Indeterminate)
				return checkState;

			var rowLevel = row.Level;
			int rowIndex = row.Index;
			for (int index = rowIndex -1; index >= 0; index--)
			{
				if (Rows[index].Level == rowLevel)
				{
					var siblingCheckState = GetCheckedState(Rows[index]);
					if (siblingCheckState == CheckState.Indeterminate)
						return CheckState.Indeterminate;

					if (siblingCheckState != checkState)
						return CheckState.Indeterminate;
				}
				else if (Rows[index].Level < rowLevel)
				{
					break; //We've hit a row that is to the left of us, so declare a new parent, no further to left
				}
			}

			for (int index = rowIndex + 1; index < Rows.Count; index++)
			{
				if (Rows[index].Level == rowLevel)
				{
					var siblingCheckState = GetCheckedState(Rows[index]);
					if (siblingCheckState == CheckState.Indeterminate)
						return CheckState.Indeterminate;

					if (siblingCheckState != checkState)
						return CheckState.Indeterminate;
				}
				else if (Rows[index].Level < rowLevel)
				{
					break; //We've hit a row that is to the left of us, so declare a new parent, no further to left
				}
			}

			return checkState;
		}

		/// <summary>
		/// The style is switched along with the value so the stored type always matches what
		/// GetCheckedState expects.
		/// </summary>
		private void SetCheckboxValue(iGRow row, CheckState checkState)
		{
			var checkboxCell = row.Cells[COL_INDEX_CHECKBOX];
			if (checkState == CheckState.Indeterminate)
			{
				checkboxCell.Style = _checkboxThreeStateColStyle;
				checkboxCell.Value = checkState;
			}
			else
			{
				checkboxCell.Style = _checkboxTwoStateColStyle;
				checkboxCell.Value = (checkState == CheckState.Checked);
			}
		}

		private void OnAfterCommitEditImpl(iGCell cell)
		{
			if (cell == null)
				return;

			var row = cell.Row;
			var checkState = GetCheckedState(row);
			int rowLevel = row.Level;
			try
			{
				BeginUpdate();

				if (HasChildItems(row)) //This node has children
				{
					// An Indeterminate parent is kept as is. Its children and ancestors are left
					// unchanged.
					if (checkState == CheckState.Indeterminate)
					{
						SetCheckboxValue(row, checkState);
						OnCheckboxesUpdated();
						return;
					}

					for (int rowIndex = row.Index + 1; rowIndex < Rows.Count; rowIndex++)
					{
						var childRow = Rows[rowIndex];
						if (childRow.Level <= rowLevel)
							break;

						SetCheckboxValue(childRow, checkState);
					}

					// After cascading, the parent returns to two-state so the next click toggles
					// only between checked and unchecked.
					cell.Style = _checkboxTwoStateColStyle;
					cell.Value = (checkState == CheckState.Checked);
				}

				if (checkState != CheckState.Indeterminate && IsChildItem(row))
				{
					//Update parents until we hit a node of different state and Indeterminate parents
					while (row.Level > 0)
					{
						iGRow parentRow = row.GetParentNode();
						if (parentRow == null)
							break;

						// The parent's state comes from this row's sibling block. The parent then
						// becomes the row, so every ancestor up to level 0 is recomputed.
						var parentCheckState = GetSiblingRowCheckState(row);
						SetCheckboxValue(parentRow, parentCheckState);

						row = parentRow;
					}
				}
			}
			finally
			{
				EndUpdate();
			}
			// Raised after EndUpdate, so listeners see the finished states.
			OnCheckboxesUpdated();
		}

		#endregion
		#region Event handling

		protected override void OnAfterCommitEdit(iGAfterCommitEditEventArgs e)
		{
			if (e.ColIndex == COL_INDEX_CHECKBOX)
			{
				try
				{
					OnAfterCommitEditImpl(Cells[e.RowIndex, COL_INDEX_CHECKBOX]);
				}
				catch (Exception)
				{
					// Do not terminate the program because of exceptions occurring here.
				}
			}

			base.OnAfterCommitEdit(e);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			UpdateGroupRowTextStyle(_topLevelTextCellStyle);
			UpdateGroupRowTextStyle(_topLevel2TextCellStyle);
			// Heading font sizes change with the grid font, so row heights are refit.
			Rows.AutoHeight();
			base.OnFontChanged(e);
		}

		#endregion
	}
}
