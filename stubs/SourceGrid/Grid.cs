// Stands in for the SourceGrid library (a WinForms grid control), which no package registry serves.
// It holds only the types and members that Form1 uses: a grid that draws its header row(s) and cells
// itself, selects one row by a mouse click and scrolls rows that do not fit.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SourceGrid
{
    public enum CellOptimizeMode { ForRows }

    public enum GridSelectionMode { Row }

    public class Grid : UserControl
    {
        private readonly List<Cells.Cell[]> _rows = new List<Cells.Cell[]>();
        private readonly VScrollBar _scroll = new VScrollBar();

        public Grid()
        {
            Rows = new RowsCollection(this);
            Columns = new ColumnsCollection();
            Selection = new SourceGrid.Selection.RowSelection(this);
            BackColor = SystemColors.Window;
            DoubleBuffered = true;
            _scroll.Dock = DockStyle.Right;
            _scroll.LargeChange = 1;
            _scroll.Visible = false;
            _scroll.ValueChanged += delegate { Invalidate(); };
            Controls.Add(_scroll);
        }

        public int ColumnsCount
        {
            get { return Columns.Count; }
            set { Columns.SetCount(value); }
        }

        public int FixedRows { get; set; }
        public CellOptimizeMode OptimizeMode { get; set; }
        public GridSelectionMode SelectionMode { get; set; }
        public string ToolTipText { get; set; }
        public RowsCollection Rows { get; private set; }
        public ColumnsCollection Columns { get; private set; }
        public SourceGrid.Selection.RowSelection Selection { get; private set; }

        public Cells.Cell this[int row, int column]
        {
            get { return _rows[row][column]; }
            set { _rows[row][column] = value; Invalidate(); }
        }

        private int RowHeight
        {
            get { return Font.Height + 4; }
        }

        internal void InsertRow(int index)
        {
            _rows.Insert(index, new Cells.Cell[ColumnsCount]);
            Selection.RowInserted(index);
            UpdateScroll();
        }

        internal void RemoveRow(int index)
        {
            _rows.RemoveAt(index);
            Selection.RowRemoved(index);
            UpdateScroll();
        }

        internal int RowCount
        {
            get { return _rows.Count; }
        }

        private void UpdateScroll()
        {
            int hidden = _rows.Count - ClientSize.Height / RowHeight;
            _scroll.Visible = hidden > 0;
            _scroll.Maximum = Math.Max(0, hidden);
            _scroll.Value = Math.Min(_scroll.Value, _scroll.Maximum);
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScroll();
        }

        // The rows on screen: the fixed rows, then the others from the scroll position on.
        private int RowAt(int line)
        {
            return line < FixedRows ? line : line + _scroll.Value;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int row = RowAt(e.Y / RowHeight);
            if (row >= FixedRows && row < _rows.Count)
            {
                Selection.Select(row);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int h = RowHeight;
            for (int line = 0; line * h < ClientSize.Height && RowAt(line) < _rows.Count; line++)
            {
                int row = RowAt(line);
                int x = 0;
                for (int c = 0; c < ColumnsCount; c++)
                {
                    Rectangle r = new Rectangle(x, line * h, Columns[c].Width, h);
                    Color back = row < FixedRows ? SystemColors.Control : row == Selection.Row ? Color.LightSteelBlue : BackColor;
                    using (Brush b = new SolidBrush(back))
                    {
                        e.Graphics.FillRectangle(b, r);
                    }
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
                    Cells.Cell cell = _rows[row][c];
                    if (cell != null)
                    {
                        Color fore = cell.View != null ? cell.View.ForeColor : ForeColor;
                        TextRenderer.DrawText(e.Graphics, cell.DisplayText, Font, r, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    }
                    x += Columns[c].Width;
                }
            }
        }
    }

    public class RowsCollection
    {
        private readonly Grid _grid;

        internal RowsCollection(Grid grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return _grid.RowCount; }
        }

        public void Insert(int index)
        {
            _grid.InsertRow(index);
        }

        public void Remove(int index)
        {
            _grid.RemoveRow(index);
        }
    }

    public class ColumnsCollection
    {
        private readonly List<ColumnInfo> _columns = new List<ColumnInfo>();

        public int Count
        {
            get { return _columns.Count; }
        }

        public ColumnInfo this[int index]
        {
            get { return _columns[index]; }
        }

        internal void SetCount(int count)
        {
            while (_columns.Count < count)
            {
                _columns.Add(new ColumnInfo());
            }
            _columns.RemoveRange(count, _columns.Count - count);
        }
    }

    public class ColumnInfo
    {
        public ColumnInfo()
        {
            Width = 50;
        }

        public int Width { get; set; }
    }
}

namespace SourceGrid.Selection
{
    public delegate void RangeRegionChangedEventHandler(object sender, RangeRegionChangedEventArgs e);

    public class RangeRegionChangedEventArgs : EventArgs
    {
    }

    public class RangeRegion
    {
        private readonly int[] _rows;

        internal RangeRegion(int[] rows)
        {
            _rows = rows;
        }

        public int[] GetRowsIndex()
        {
            return _rows;
        }
    }

    /// <summary>One selected row at most; its index counts the fixed rows.</summary>
    public class RowSelection
    {
        private readonly Grid _grid;

        internal RowSelection(Grid grid)
        {
            _grid = grid;
            Row = -1;
        }

        public event RangeRegionChangedEventHandler SelectionChanged;

        internal int Row { get; private set; }

        public bool IsEmpty()
        {
            return Row < 0;
        }

        public RangeRegion GetSelectionRegion()
        {
            return new RangeRegion(IsEmpty() ? new int[0] : new int[] { Row });
        }

        /// <summary>
        /// maintainFocus is ignored and the selection is always cleared. In SourceGrid, true keeps
        /// the focused cell.
        /// </summary>
        public void ResetSelection(bool maintainFocus)
        {
            Select(-1);
        }

        internal void Select(int row)
        {
            if (row == Row)
            {
                return;
            }
            Row = row;
            _grid.Invalidate();
            RangeRegionChangedEventHandler handler = SelectionChanged;
            if (handler != null)
            {
                handler(_grid, new RangeRegionChangedEventArgs());
            }
        }

        internal void RowInserted(int index)
        {
            if (Row >= index)
            {
                Row++;
            }
        }

        internal void RowRemoved(int index)
        {
            if (Row == index)
            {
                Select(-1);
            }
            else if (Row > index)
            {
                Row--;
            }
        }
    }
}

namespace SourceGrid.Cells
{
    public class Cell
    {
        public Cell(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
        public Views.Cell View { get; set; }

        public string DisplayText
        {
            get { return Value == null ? "" : Value.ToString(); }
        }
    }

    public class ColumnHeader : Cell
    {
        public ColumnHeader(object value) : base(value)
        {
        }
    }
}

namespace SourceGrid.Cells.Views
{
    public class Cell
    {
        public Color ForeColor { get; set; }
    }
}
