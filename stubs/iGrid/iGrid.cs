// STAND-IN for the commercial grid control TenTec.Windows.iGridLib.iGrid, which no registry
// serves. Written from the program's callers only: it paints rows of text, image, check-box and
// push-button cells with an optional header and a vertical scroll bar, toggles check cells on a
// click, selects rows, and asks for cell tooltips.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PushButtonCells;

namespace TenTec.Windows.iGridLib
{
	public class iGrid : Control, ISupportInitialize
	{
		private readonly VScrollBar _scrollBar = new VScrollBar { Dock = DockStyle.Right, Visible = false };
		private readonly ToolTip _toolTip = new ToolTip();
		private int _updateCount;
		private int _currentRowIndex = -1;
		private int _pressedButtonRow = -1;
		private (int Row, int Col) _toolTipCell = (-1, -1);
		internal iGButtonCellManager ButtonManager;

		public iGrid()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
				| ControlStyles.UserPaint | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			TabStop = true;
			Rows = new iGRowCollection(this);
			Cols = new iGColCollection(this);
			Cells = new iGCellCollection(this);
			_scrollBar.ValueChanged += (sender, e) => Invalidate();
			Controls.Add(_scrollBar);
		}

		void ISupportInitialize.BeginInit() => BeginUpdate();
		void ISupportInitialize.EndInit() => EndUpdate();

		public iGRowCollection Rows { get; }
		public iGColCollection Cols { get; }
		public iGCellCollection Cells { get; }
		public iGRowPattern DefaultRow { get; } = new iGRowPattern();
		public iGColPattern DefaultCol { get; } = new iGColPattern();
		public iGDefaultAutoGroupRow DefaultAutoGroupRow { get; } = new iGDefaultAutoGroupRow();
		public iGHeader Header { get; } = new iGHeader();
		public iGRowHeader RowHeader { get; } = new iGRowHeader();
		public iGGridLines GridLines { get; } = new iGGridLines();
		public iGScrollBar VScrollBar { get; } = new iGScrollBar();

		public bool RowMode { get; set; }
		public iGRowResizeMode RowResizeMode { get; set; }
		public iGSelectionMode SelectionMode { get; set; }
		public bool ProcessTab { get; set; }
		public bool SingleClickEdit { get; set; }
		public bool AutoResizeCols { get; set; }

		/// <summary>
		/// The row last clicked or moved to with the arrow keys, or null.
		/// </summary>
		public iGRow CurRow => _currentRowIndex >= 0 && _currentRowIndex < Rows.Count ? Rows[_currentRowIndex] : null;

		public event iGRequestCellToolTipTextEventHandler RequestCellToolTipText;

		public void BeginUpdate() => _updateCount++;

		public void EndUpdate()
		{
			if (_updateCount > 0)
				_updateCount--;
			OnContentChanged();
		}

		/// <summary>
		/// One line of the grid's font, or a push button when a button manager is attached.
		/// </summary>
		public int GetPreferredRowHeight(bool a, bool b) => Font.Height + (ButtonManager != null ? 12 : 8);

		/// <summary>
		/// The body is empty, so a check cell toggled by a click reaches only an override of this
		/// method and no event handler; the real grid raises an AfterCommitEdit event after it
		/// commits an edit.
		/// </summary>
		protected virtual void OnAfterCommitEdit(iGAfterCommitEditEventArgs e)
		{
		}

		internal void OnContentChanged()
		{
			if (_updateCount > 0)
				return;
			int viewHeight = ClientSize.Height - HeaderHeight;
			int total = Rows.List.Sum(row => row.Height);
			_scrollBar.Visible = total > viewHeight && viewHeight > 0;
			_scrollBar.Maximum = Math.Max(total - 1, 0);
			_scrollBar.LargeChange = Math.Max(viewHeight, 1);
			_scrollBar.SmallChange = Math.Max(DefaultRow.Height, 1);
			if (!_scrollBar.Visible)
				_scrollBar.Value = 0;
			Invalidate();
		}

		internal Font GetCellFont(iGCell cell, int col)
		{
			var style = GetCellStyle(cell, col);
			return style != null && style.HasFont ? style.Font : Font;
		}

		private iGCellStyle GetCellStyle(iGCell cell, int col) => cell.Style ?? Cols.List[col].CellStyle ?? DefaultCol.CellStyle;

		private int HeaderHeight => Header.Visible ? (Header.Height > 0 ? Header.Height : Font.Height + 8) : 0;

		internal bool IsButtonColumn(int col) => ButtonManager != null && "button".Equals(Cols.List[col].Tag);

		private int[] GetColumnWidths()
		{
			var widths = Cols.List.Select(col => Math.Max(col.Width, col.MinWidth)).ToArray();
			if (AutoResizeCols && widths.Length > 0)
			{
				int available = ClientSize.Width - (_scrollBar.Visible ? _scrollBar.Width : 0);
				int fixedWidth = Enumerable.Range(0, widths.Length).Where(i => !Cols.List[i].AllowSizing).Sum(i => widths[i]);
				int sizableWidth = Enumerable.Range(0, widths.Length).Where(i => Cols.List[i].AllowSizing).Sum(i => widths[i]);
				int left = available - fixedWidth;
				for (int i = 0; i < widths.Length; i++)
				{
					if (Cols.List[i].AllowSizing && sizableWidth > 0)
						widths[i] = Math.Max(Cols.List[i].MinWidth, widths[i] * left / sizableWidth);
				}
			}
			return widths;
		}

		private Rectangle GetCellBounds(int row, int col, int[] widths)
		{
			int y = HeaderHeight - _scrollBar.Value + Rows.List.Take(row).Sum(r => r.Height);
			return new Rectangle(widths.Take(col).Sum(), y, widths[col], Rows[row].Height);
		}

		private (int Row, int Col) HitTest(Point point)
		{
			var widths = GetColumnWidths();
			int y = HeaderHeight - _scrollBar.Value;
			if (point.Y < HeaderHeight)
				return (-1, -1);
			for (int row = 0; row < Rows.Count; row++, y += Rows[row - 1].Height)
			{
				if (point.Y < y || point.Y >= y + Rows[row].Height)
					continue;
				int x = 0;
				for (int col = 0; col < widths.Length; x += widths[col], col++)
				{
					if (point.X >= x && point.X < x + widths[col])
						return (row, col);
				}
			}
			return (-1, -1);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			OnContentChanged();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var g = e.Graphics;
			var widths = GetColumnWidths();
			using (var linePen = new Pen(SystemColors.ControlLight))
			{
				for (int row = 0; row < Rows.Count; row++)
				{
					for (int col = 0; col < widths.Length; col++)
					{
						var bounds = GetCellBounds(row, col, widths);
						if (bounds.Bottom < HeaderHeight || bounds.Top > ClientSize.Height)
							continue;
						PaintCell(g, Rows[row].Cells[col], row, col, bounds);
						if (col > 0 && GridLines.Vertical.Width > 0)
							g.DrawLine(linePen, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom);
					}
				}

				if (HeaderHeight > 0)
				{
					int x = 0;
					for (int col = 0; col < widths.Length; x += widths[col], col++)
					{
						var bounds = new Rectangle(x, 0, widths[col], HeaderHeight);
						ControlPaint.DrawButton(g, bounds, ButtonState.Flat);
						var align = Cols.List[col].ColHdrStyle.TextAlign == iGContentAlignment.MiddleCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
						TextRenderer.DrawText(g, Convert.ToString(Cols.List[col].Text), Font, Rectangle.Inflate(bounds, -3, 0), ForeColor,
							align | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
					}
				}
			}
			ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}

		private void PaintCell(Graphics g, iGCell cell, int row, int col, Rectangle bounds)
		{
			var style = GetCellStyle(cell, col) ?? new iGCellStyle(true);
			bool selected = row == _currentRowIndex && (RowMode || Focused);
			var foreColor = cell.ForeColor.IsEmpty ? ForeColor : cell.ForeColor;
			if (selected)
			{
				g.FillRectangle(SystemBrushes.Highlight, bounds);
				foreColor = SystemColors.HighlightText;
			}

			var content = new Rectangle(bounds.Left + cell.ContentIndent.Left + 2, bounds.Top + cell.ContentIndent.Top,
				bounds.Width - cell.ContentIndent.Left - cell.ContentIndent.Right - 4, bounds.Height - cell.ContentIndent.Top - cell.ContentIndent.Bottom);
			if (IsButtonColumn(col))
			{
				var button = Rectangle.Inflate(bounds, -2, -2);
				ControlPaint.DrawButton(g, button, row == _pressedButtonRow ? ButtonState.Pushed : ButtonState.Normal);
				TextRenderer.DrawText(g, Convert.ToString(cell.Value), Font, button, SystemColors.ControlText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
				return;
			}
			if (style.Type == iGCellType.Check)
			{
				var box = new Rectangle(content.Left + (style.ImageAlign == iGContentAlignment.MiddleCenter ? (content.Width - 13) / 2 : 0),
					content.Top + (content.Height - 13) / 2, 13, 13);
				var state = cell.Value is CheckState checkState ? checkState
					: cell.Value is bool isChecked && isChecked ? CheckState.Checked : CheckState.Unchecked;
				if (state == CheckState.Indeterminate)
					ControlPaint.DrawMixedCheckBox(g, box, ButtonState.Checked);
				else
					ControlPaint.DrawCheckBox(g, box, state == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal);
				return;
			}
			if (style.ImageList != null && cell.ImageIndex >= 0 && cell.ImageIndex < style.ImageList.Images.Count)
			{
				var image = style.ImageList.Images[cell.ImageIndex];
				g.DrawImage(image, content.Left, content.Top + (content.Height - image.Height) / 2, image.Width, image.Height);
				content = new Rectangle(content.Left + image.Width + 3, content.Top, content.Width - image.Width - 3, content.Height);
			}
			var flags = (style.TextAlign == iGContentAlignment.MiddleCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left)
				| TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
			TextRenderer.DrawText(g, Convert.ToString(cell.Value), GetCellFont(cell, col), content, foreColor, flags);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			var (row, col) = HitTest(e.Location);
			if (row < 0)
				return;
			_currentRowIndex = row;
			var cell = Rows[row].Cells[col];
			var style = GetCellStyle(cell, col);
			if (IsButtonColumn(col))
			{
				_pressedButtonRow = row;
			}
			else if (style != null && style.Type == iGCellType.Check && style.ReadOnly != iGBool.True
				&& (SingleClickEdit || style.SingleClickEdit == iGBool.True))
			{
				if ((style.TypeFlags & iGCellTypeFlags.ThreeState) == iGCellTypeFlags.ThreeState)
				{
					var state = cell.Value as CheckState? ?? CheckState.Unchecked;
					cell.Value = state == CheckState.Unchecked ? CheckState.Checked
						: state == CheckState.Checked ? CheckState.Indeterminate : CheckState.Unchecked;
				}
				else
				{
					cell.Value = !(cell.Value as bool? ?? false);
				}
				OnAfterCommitEdit(new iGAfterCommitEditEventArgs(row, col));
			}
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			var (row, col) = HitTest(e.Location);
			int pressed = _pressedButtonRow;
			_pressedButtonRow = -1;
			Invalidate();
			if (pressed >= 0 && row == pressed && IsButtonColumn(col))
				ButtonManager.OnCellButtonClicked(row, col);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			var cell = HitTest(e.Location);
			if (cell == _toolTipCell)
				return;
			_toolTipCell = cell;
			var args = new iGRequestCellToolTipTextEventArgs(cell.Row, cell.Col);
			if (cell.Row >= 0)
				RequestCellToolTipText?.Invoke(this, args);
			_toolTip.SetToolTip(this, string.IsNullOrEmpty(args.Text) ? null : args.Text);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (_scrollBar.Visible)
			{
				int value = _scrollBar.Value - Math.Sign(e.Delta) * _scrollBar.SmallChange * 3;
				_scrollBar.Value = Math.Max(0, Math.Min(value, _scrollBar.Maximum - _scrollBar.LargeChange + 1));
			}
		}

		protected override bool IsInputKey(Keys keyData) => keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Up && _currentRowIndex > 0)
				_currentRowIndex--;
			else if (e.KeyCode == Keys.Down && _currentRowIndex < Rows.Count - 1)
				_currentRowIndex++;
			Invalidate();
			base.OnKeyDown(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			if (_currentRowIndex < 0 && Rows.Count > 0)
				_currentRowIndex = 0;
			Invalidate();
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate();
			base.OnLostFocus(e);
		}
	}
}

namespace PushButtonCells
{
	using TenTec.Windows.iGridLib;

	public delegate void iGButtonCellClickedEventHandler(int rowIndex, int colIndex);

	/// <summary>
	/// STAND-IN for the PushButtonCells add-on: the grid draws a push button, captioned with the
	/// cell's value, in each cell of the columns whose Tag is "button", and this raises
	/// CellButtonClicked when one is clicked.
	/// </summary>
	public class iGButtonCellManager
	{
		public event iGButtonCellClickedEventHandler CellButtonClicked;

		public void Attach(iGrid grid)
		{
			grid.ButtonManager = this;
			grid.Invalidate();
		}

		internal void OnCellButtonClicked(int rowIndex, int colIndex) => CellButtonClicked?.Invoke(rowIndex, colIndex);
	}
}
