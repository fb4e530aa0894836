// Stand-in for ComponentOne's FlexGrid for WinForms (C1.Win.C1FlexGrid.dll), which no package registry serves.
// Only the members EBisSystemCheck's Form1 uses. The grid shows the rows of its DataSource (a DataTable or
// DataView), one text cell per column, scrolls them, and paints each row in the CellStyle set in Rows[i].Style.
// With DrawMode OwnerDraw it raises OwnerDrawCell for each cell before painting it, so a handler can set that
// style. Editing, resizing and sorting are not offered (the form turns them off); ColumnInfo and StyleInfo,
// the designer's serialized layout, are kept as given.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public enum AllowResizingEnum
	{
		None
	}

	public enum AllowSortingEnum
	{
		None
	}

	public enum DrawModeEnum
	{
		Normal,
		OwnerDraw
	}

	public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);

	public class OwnerDrawCellEventArgs : EventArgs
	{
		private int row;

		public OwnerDrawCellEventArgs(int row)
		{
			this.row = row;
		}

		/// <summary>The grid row of the cell about to be drawn.</summary>
		public int Row
		{
			get { return row; }
		}
	}

	public class CellStyle
	{
		private Color backColor = Color.Empty;

		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}
	}

	public class CellStyleCollection
	{
		private Dictionary<string, CellStyle> styles = new Dictionary<string, CellStyle>();

		/// <summary>Adds a style of that name, or gives the one already there.</summary>
		public CellStyle Add(string name)
		{
			CellStyle s;
			if (!styles.TryGetValue(name, out s))
			{
				s = new CellStyle();
				styles[name] = s;
			}
			return s;
		}

		public CellStyle this[string name]
		{
			get
			{
				CellStyle s;
				styles.TryGetValue(name, out s);
				return s;
			}
		}
	}

	public class Row
	{
		private CellStyle style;

		public CellStyle Style
		{
			get { return style; }
			set { style = value; }
		}
	}

	public class RowCollection
	{
		private C1FlexGrid grid;
		private List<Row> rows = new List<Row>();
		private int defaultSize = 17;
		private int fixedRows = 1;

		internal RowCollection(C1FlexGrid grid)
		{
			this.grid = grid;
		}

		/// <summary>Height of each row in pixels.</summary>
		public int DefaultSize
		{
			get { return defaultSize; }
			set { defaultSize = value; grid.Relayout(); }
		}

		/// <summary>Number of header rows (the column names) above the data rows.</summary>
		public int Fixed
		{
			get { return fixedRows; }
			set { fixedRows = value; grid.Rebind(); }
		}

		public Row this[int index]
		{
			get { return rows[index]; }
		}

		internal int Count
		{
			get { return rows.Count; }
		}

		internal void Reset(int count)
		{
			rows.Clear();
			for (int i = 0; i < count; i++)
			{
				rows.Add(new Row());
			}
		}
	}

	public class C1FlexGrid : Control, ISupportInitialize
	{
		private const int ColWidth = 90;

		private RowCollection rows;
		private CellStyleCollection styles = new CellStyleCollection();
		private DataView view;
		private object dataSource;
		private bool redraw = true;
		private bool extendLastCol;
		private bool allowEditing = true;
		private AllowResizingEnum allowResizing;
		private AllowSortingEnum allowSorting;
		private DrawModeEnum drawMode = DrawModeEnum.Normal;
		private string columnInfo = "";
		private string styleInfo = "";
		private VScrollBar vscroll = new VScrollBar();

		public event OwnerDrawCellEventHandler OwnerDrawCell;

		public C1FlexGrid()
		{
			rows = new RowCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			BackColor = SystemColors.AppWorkspace;
			vscroll.Dock = DockStyle.Right;
			vscroll.Visible = false;
			vscroll.ValueChanged += delegate { Invalidate(); };
			Controls.Add(vscroll);
		}

		public bool AllowEditing
		{
			get { return allowEditing; }
			set { allowEditing = value; }
		}

		public AllowResizingEnum AllowResizing
		{
			get { return allowResizing; }
			set { allowResizing = value; }
		}

		public AllowSortingEnum AllowSorting
		{
			get { return allowSorting; }
			set { allowSorting = value; }
		}

		public DrawModeEnum DrawMode
		{
			get { return drawMode; }
			set { drawMode = value; Invalidate(); }
		}

		public string ColumnInfo
		{
			get { return columnInfo; }
			set { columnInfo = value; }
		}

		public string StyleInfo
		{
			get { return styleInfo; }
			set { styleInfo = value; }
		}

		public RowCollection Rows
		{
			get { return rows; }
		}

		public CellStyleCollection Styles
		{
			get { return styles; }
		}

		/// <summary>When false the grid is not painted (used while its data is being changed).</summary>
		public bool Redraw
		{
			get { return redraw; }
			set { redraw = value; if (redraw) { Relayout(); } }
		}

		/// <summary>Stretches the last column to the grid's right edge.</summary>
		public bool ExtendLastCol
		{
			get { return extendLastCol; }
			set { extendLastCol = value; Invalidate(); }
		}

		public object DataSource
		{
			get { return dataSource; }
			set
			{
				dataSource = value;
				if (value is DataTable)
				{
					view = ((DataTable)value).DefaultView;
				}
				else
				{
					view = value as DataView;
				}
				Rebind();
			}
		}

		/// <summary>The cell's value: the column name in a fixed row, else the field of the data row.</summary>
		public object this[int row, int col]
		{
			get
			{
				if (view == null)
				{
					return null;
				}
				if (row < rows.Fixed)
				{
					return view.Table.Columns[col].ColumnName;
				}
				return view[row - rows.Fixed][col];
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			Relayout();
		}

		internal void Rebind()
		{
			rows.Reset(view == null ? 0 : rows.Fixed + view.Count);
			vscroll.Value = 0;
			Relayout();
		}

		internal void Relayout()
		{
			int visible = Math.Max(1, (ClientSize.Height - 2) / rows.DefaultSize);
			int scrollRows = rows.Count - rows.Fixed;
			vscroll.Visible = rows.Count > visible;
			vscroll.Maximum = Math.Max(0, scrollRows - 1);
			vscroll.LargeChange = Math.Max(1, visible - rows.Fixed);
			if (redraw)
			{
				Invalidate();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Relayout();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (vscroll.Visible)
			{
				int v = vscroll.Value - Math.Sign(e.Delta) * 3;
				int max = Math.Max(0, vscroll.Maximum - vscroll.LargeChange + 1);
				vscroll.Value = Math.Max(0, Math.Min(v, max));
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!redraw)
			{
				return;
			}
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			int width = ClientSize.Width - (vscroll.Visible ? vscroll.Width : 0);
			int cols = view == null ? 0 : view.Table.Columns.Count;
			int h = rows.DefaultSize;
			int y = 1;
			using (Pen line = new Pen(SystemColors.ControlDark))
			{
				for (int r = 0; r < rows.Count && y < ClientSize.Height; r++)
				{
					// Fixed rows stay at the top; the scroll bar moves the data rows under them.
					if (r >= rows.Fixed && r < rows.Fixed + vscroll.Value)
					{
						continue;
					}
					int x = 1;
					for (int c = 0; c < cols; c++)
					{
						if (drawMode == DrawModeEnum.OwnerDraw && OwnerDrawCell != null)
						{
							OwnerDrawCell(this, new OwnerDrawCellEventArgs(r));
						}
						int w = (extendLastCol && c == cols - 1) ? Math.Max(ColWidth, width - x - 1) : ColWidth;
						Rectangle cell = new Rectangle(x, y, w, h);
						Color back = SystemColors.Window;
						if (r < rows.Fixed)
						{
							back = SystemColors.Control;
						}
						else if (rows[r].Style != null && !rows[r].Style.BackColor.IsEmpty)
						{
							back = rows[r].Style.BackColor;
						}
						using (SolidBrush b = new SolidBrush(back))
						{
							g.FillRectangle(b, cell);
						}
						g.DrawLine(line, cell.Left, cell.Bottom - 1, cell.Right - 1, cell.Bottom - 1);
						g.DrawLine(line, cell.Right - 1, cell.Top, cell.Right - 1, cell.Bottom - 1);
						object v = this[r, c];
						TextRenderer.DrawText(g, v == null ? "" : v.ToString(), Font, new Rectangle(cell.X + 2, cell.Y, cell.Width - 4, cell.Height), ForeColor,
							TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
						x += w;
					}
					y += h;
				}
			}
			ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDarkDark, ButtonBorderStyle.Solid);
		}
	}
}
