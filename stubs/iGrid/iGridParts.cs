// STAND-IN for the commercial grid control TenTec.Windows.iGridLib: the rows, columns, cells,
// styles and small parts that the program's code uses, written from its callers only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TenTec.Windows.iGridLib
{
	public class iGRowCollection : IEnumerable
	{
		private readonly iGrid _grid;
		internal readonly List<iGRow> List = new List<iGRow>();

		internal iGRowCollection(iGrid grid) { _grid = grid; }

		public int Count => List.Count;

		public iGRow this[int index] => List[index];

		/// <summary>
		/// Appends a row whose cells take their column's DefaultCellValue.
		/// </summary>
		public iGRow Add()
		{
			var row = new iGRow(_grid) { Index = List.Count, Height = _grid.DefaultRow.Height };
			for (int col = 0; col < _grid.Cols.List.Count; col++)
				row.Cells[col].Value = _grid.Cols.List[col].DefaultCellValue;
			List.Add(row);
			_grid.OnContentChanged();
			return row;
		}

		public void Clear()
		{
			List.Clear();
			_grid.OnContentChanged();
		}

		/// <summary>
		/// Refits every row's height to the fonts of its cells.
		/// </summary>
		public void AutoHeight()
		{
			foreach (var row in List)
			{
				int height = _grid.GetPreferredRowHeight(true, false);
				for (int col = 0; col < _grid.Cols.List.Count; col++)
				{
					var font = _grid.GetCellFont(row.Cells[col], col);
					height = Math.Max(height, font.Height + 8);
				}
				row.Height = height;
			}
			_grid.OnContentChanged();
		}

		public IEnumerator GetEnumerator() => List.GetEnumerator();
	}

	public class iGColCollection
	{
		private readonly iGrid _grid;
		internal readonly List<iGCol> List = new List<iGCol>();

		internal iGColCollection(iGrid grid) { _grid = grid; }

		/// <summary>
		/// The key argument is ignored, so a column added here can be reached only by its index and
		/// not by key as in the real grid.
		/// </summary>
		public iGCol Add(string key, string text)
		{
			var col = new iGCol { Text = text, CellStyle = _grid.DefaultCol.CellStyle };
			List.Add(col);
			_grid.OnContentChanged();
			return col;
		}

		public iGCol Add() => Add(null, "");
	}

	public class iGCellCollection
	{
		private readonly iGrid _grid;

		internal iGCellCollection(iGrid grid) { _grid = grid; }

		public iGCell this[int rowIndex, int colIndex] => _grid.Rows[rowIndex].Cells[colIndex];
	}

	public sealed class iGRowCellCollection
	{
		private readonly iGRow _row;
		private readonly List<iGCell> _cells = new List<iGCell>();

		internal iGRowCellCollection(iGRow row) { _row = row; }

		public iGCell this[int colIndex]
		{
			get
			{
				while (_cells.Count <= colIndex)
					_cells.Add(new iGCell(_row));
				return _cells[colIndex];
			}
		}
	}

	public sealed class iGRow
	{
		private readonly iGrid _grid;

		internal iGRow(iGrid grid)
		{
			_grid = grid;
			Cells = new iGRowCellCollection(this);
		}

		public iGRowCellCollection Cells { get; }
		public int Level { get; set; }
		public int Index { get; internal set; }
		internal int Height { get; set; }

		/// <summary>
		/// The nearest row above with a lower Level, or null.
		/// </summary>
		public iGRow GetParentNode()
		{
			for (int index = Index - 1; index >= 0; index--)
			{
				if (_grid.Rows[index].Level < Level)
					return _grid.Rows[index];
			}
			return null;
		}
	}

	public sealed class iGCol
	{
		public iGCellStyle CellStyle { get; set; }
		public iGColHdrStyle ColHdrStyle { get; set; } = new iGColHdrStyle(true);
		public iGSortType SortType { get; set; }
		public bool AllowMoving { get; set; } = true;
		public bool AllowGrouping { get; set; } = true;
		public bool AllowSizing { get; set; } = true;
		public int Width { get; set; } = 60;
		public int MinWidth { get; set; }
		public object Text { get; set; }
		public object Tag { get; set; }
		public object DefaultCellValue { get; set; }
	}

	public sealed class iGCell
	{
		internal iGCell(iGRow row) { Row = row; }

		public object Value { get; set; }
		public object AuxValue { get; set; }
		public iGCellStyle Style { get; set; }
		public iGIndent ContentIndent { get; set; }
		public iGRow Row { get; }
		public int ImageIndex { get; set; } = -1;
		public Color ForeColor { get; set; }
	}

	public struct iGIndent
	{
		internal readonly int Left, Top, Right, Bottom;

		public iGIndent(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}
	}

	public class iGRowPattern
	{
		public int Height { get; set; } = 20;
		public int NormalCellHeight { get; set; }
	}

	public sealed class iGDefaultAutoGroupRow
	{
		public int Height { get; set; }
	}

	public class iGColPattern
	{
		public iGCellStyle CellStyle { get; set; }
		public iGColHdrStyle ColHdrStyle { get; set; }
	}

	public class iGHeader
	{
		public bool Visible { get; set; } = true;
		public int Height { get; set; }
	}

	public class iGRowHeader
	{
		public bool Visible { get; set; }
	}

	public class iGGridLines
	{
		public iGPenStyle Vertical { get; } = new iGPenStyle { Width = 1 };
	}

	public class iGPenStyle
	{
		public int Width { get; set; }
	}

	public class iGScrollBar
	{
		public int Width => SystemInformation.VerticalScrollBarWidth;
	}

	public class iGCellStyle
	{
		private Font _font;

		public iGCellStyle(bool setPropsToNonTransparentValues) { }

		public iGContentAlignment TextAlign { get; set; }
		public iGContentAlignment ImageAlign { get; set; }
		public iGBool ReadOnly { get; set; }
		public ImageList ImageList { get; set; }
		public iGCellType Type { get; set; }
		public iGCellTypeFlags TypeFlags { get; set; }
		public iGBool SingleClickEdit { get; set; }
		public iGCustomDrawFlags CustomDrawFlags { get; set; }

		/// <summary>
		/// A style without a font of its own reads the default font.
		/// </summary>
		public Font Font
		{
			get => _font ?? Control.DefaultFont;
			set => _font = value;
		}

		internal bool HasFont => _font != null;
	}

	public class iGColHdrStyle
	{
		public iGColHdrStyle(bool setPropsToNonTransparentValues) { }

		public iGContentAlignment TextAlign { get; set; }
	}

	public class iGAfterCommitEditEventArgs : EventArgs
	{
		public readonly int RowIndex;
		public readonly int ColIndex;

		public iGAfterCommitEditEventArgs(int rowIndex, int colIndex)
		{
			RowIndex = rowIndex;
			ColIndex = colIndex;
		}
	}

	public delegate void iGAfterCommitEditEventHandler(object sender, iGAfterCommitEditEventArgs e);

	public class iGRequestCellToolTipTextEventArgs : EventArgs
	{
		public readonly int RowIndex;
		public readonly int ColIndex;
		public string Text;

		public iGRequestCellToolTipTextEventArgs(int rowIndex, int colIndex)
		{
			RowIndex = rowIndex;
			ColIndex = colIndex;
		}
	}

	public delegate void iGRequestCellToolTipTextEventHandler(object sender, iGRequestCellToolTipTextEventArgs e);

	// 0 stands for "not set" in these: the callers name only the members below.
	public enum iGBool { True = 1, False = 2 }
	public enum iGCellType { Check = 1 }
	[Flags] public enum iGCellTypeFlags { ThreeState = 1 }
	public enum iGContentAlignment { MiddleLeft, MiddleCenter }
	public enum iGRowResizeMode { None }
	public enum iGSelectionMode { One }
	public enum iGSortType { None }
	[Flags] public enum iGCustomDrawFlags { None }
}
