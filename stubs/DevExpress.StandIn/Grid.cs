// Stand-in for the commercial WinForms suite's data grid: a small working replacement on
// System.Windows.Forms with only the members that DLP's forms call. The grid draws its rows
// itself: one line per object of the data source, one cell per visible column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        private object _dataSource;
        private ToolTipController _toolTipController;

        public GridControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            ScrollBar = new VScrollBar { Dock = DockStyle.Right, Visible = false };
            ScrollBar.ValueChanged += (sender, e) => Invalidate();
            Controls.Add(ScrollBar);
        }

        public BaseView MainView { get; set; }

        /// <summary>
        /// FocusedView is always MainView here; in the library it can be a detail view that holds
        /// the focus.
        /// </summary>
        public BaseView FocusedView => MainView;

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();

        public object MenuManager { get; set; }

        public ToolTipController ToolTipController
        {
            get { return _toolTipController; }
            set
            {
                _toolTipController = value;
                value?.Attach(this);
            }
        }

        /// <summary>
        /// Any IEnumerable; its rows are read again on each RefreshData.
        /// </summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                View?.RefreshData();
            }
        }

        internal VScrollBar ScrollBar { get; }

        private GridView View => MainView as GridView;

        // The Paint event is raised first, so that a handler that rebinds the grid is drawn at once
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            View?.Draw(e.Graphics);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            View?.UpdateScrollBar();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Select();
            base.OnMouseDown(e);
            View?.OnGridMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            View?.OnGridMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            View?.OnGridMouseMove(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (ScrollBar.Visible)
                ScrollBar.Value = Math.Max(ScrollBar.Minimum, Math.Min(ScrollBar.Maximum - ScrollBar.LargeChange + 1, ScrollBar.Value - Math.Sign(e.Delta) * 3));
        }

        /// <summary>
        /// Only Up and Down move the focus here; the library's grid also moves it with keys such as
        /// Page Up, Page Down, Home and End.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            var view = View;
            if (view == null || view.RowCount == 0)
                return;
            var handle = view.FocusedRowHandle == int.MinValue ? 0 : view.FocusedRowHandle;
            if (e.KeyCode == Keys.Up)
                view.FocusedRowHandle = Math.Max(0, handle - 1);
            else if (e.KeyCode == Keys.Down)
                view.FocusedRowHandle = Math.Min(view.RowCount - 1, handle + 1);
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class GridToolTipInfo
    {
        public GridToolTipInfo(GridView view, CellToolTipInfo cellInfo)
        {
            View = view;
            CellInfo = cellInfo;
        }

        public GridView View { get; }

        public CellToolTipInfo CellInfo { get; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;

        public bool FixedWidth { get; set; }

        public bool AllowMove { get; set; } = true;
    }

    public class GridColumn : Component
    {
        public string Name { get; set; }

        public string FieldName { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// Visible and VisibleIndex are independent here, and a column is drawn only when Visible
        /// is true and VisibleIndex is 0 or more; in the library, setting Visible to true gives the
        /// column a visible index, and setting VisibleIndex to -1 hides it.
        /// </summary>
        public bool Visible { get; set; }

        public int VisibleIndex { get; set; } = -1;

        public int Width { get; set; } = 75;

        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        public RepositoryItem ColumnEdit { get; set; }

        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();

        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        internal string GetDisplayText(object row)
        {
            var value = row?.GetType().GetProperty(FieldName ?? string.Empty)?.GetValue(row, null);
            if (DisplayFormat.FormatType != FormatType.None && !string.IsNullOrEmpty(DisplayFormat.FormatString) && value is IFormattable)
                return ((IFormattable)value).ToString(DisplayFormat.FormatString, null);
            return value?.ToString() ?? string.Empty;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; }

        public int FocusedRowHandle { get; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(GridColumn column, int rowHandle, AppearanceObject appearance)
        {
            Column = column;
            RowHandle = rowHandle;
            Appearance = appearance;
        }

        public GridColumn Column { get; }

        public int RowHandle { get; }

        public AppearanceObject Appearance { get; }
    }

    public class CellToolTipInfo
    {
        public CellToolTipInfo(int rowHandle, GridColumn column, string cellName)
        {
            RowHandle = rowHandle;
            Column = column;
            CellName = cellName;
        }

        public int RowHandle { get; }

        public GridColumn Column { get; }

        public string CellName { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public bool InRow { get; internal set; }

        public bool InRowCell => InRow && Column != null;

        public int RowHandle { get; internal set; } = int.MinValue;

        public GridColumn Column { get; internal set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus }

    public class GridOptionsBehavior
    {
        /// <summary>
        /// No cell is ever edited in place here, whatever ReadOnly holds; the library's grid opens
        /// an editor in a cell unless the view or the column forbids it.
        /// </summary>
        public bool ReadOnly { get; set; }
    }

    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
    }

    public class GridOptionsHint
    {
        public bool ShowCellHints { get; set; } = true;
    }

    public class GridOptionsView
    {
        /// <summary>
        /// ShowGroupPanel is only held here and no group panel is drawn, while the library shows
        /// one above the column headers when it is true.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
    }

    /// <summary>
    /// The rows of the grid's data source, drawn as a table. With no row focused
    /// FocusedRowHandle is int.MinValue.
    /// </summary>
    public class GridView : BaseView
    {
        private List<object> _rows = new List<object>();
        private int _focusedRowHandle = int.MinValue;
        private GridHitInfo _pressedButton;

        public List<GridColumn> Columns { get; } = new List<GridColumn>();

        public GridControl GridControl { get; set; }

        public BorderStyles BorderStyle { get; set; }

        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();

        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();

        public GridOptionsHint OptionsHint { get; } = new GridOptionsHint();

        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public event RowCellCustomDrawEventHandler CustomDrawCell;

        public event MouseEventHandler MouseMove;

        public event MouseEventHandler MouseUp;

        public int RowCount => _rows.Count;

        /// <summary>
        /// Setting a handle that is not a row leaves no row focused.
        /// </summary>
        public int FocusedRowHandle
        {
            get { return _focusedRowHandle; }
            set { SetFocusedRow(value >= 0 && value < RowCount ? value : int.MinValue, GetRow(_focusedRowHandle)); }
        }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < RowCount ? _rows[rowHandle] : null;
        }

        /// <summary>
        /// Reads the data source again. The focused handle stays where it can; the first row is
        /// focused when none was, and the last when the focused one is gone.
        /// </summary>
        public void RefreshData()
        {
            var focusedRow = GetRow(_focusedRowHandle);
            var source = GridControl?.DataSource as IEnumerable;
            _rows = source == null ? new List<object>() : source.Cast<object>().ToList();
            var handle = RowCount == 0 ? int.MinValue
                : _focusedRowHandle == int.MinValue ? 0
                : Math.Min(_focusedRowHandle, RowCount - 1);
            UpdateScrollBar();
            SetFocusedRow(handle, focusedRow);
            GridControl?.Invalidate();
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var hitInfo = new GridHitInfo();
            if (GridControl == null || point.Y < HeaderHeight)
                return hitInfo;
            var rowHandle = TopRow + (point.Y - HeaderHeight) / RowHeight;
            if (rowHandle >= RowCount)
                return hitInfo;
            hitInfo.InRow = true;
            hitInfo.RowHandle = rowHandle;
            hitInfo.Column = GetColumnBounds().FirstOrDefault(c => point.X >= c.Value.Left && point.X < c.Value.Right).Key;
            return hitInfo;
        }

        private int RowHeight => GridControl.Font.Height + 6;

        private int HeaderHeight => GridControl.Font.Height + 8;

        private int TopRow => GridControl.ScrollBar.Visible ? GridControl.ScrollBar.Value : 0;

        private int VisibleRowCount => Math.Max(1, (GridControl.ClientSize.Height - HeaderHeight) / RowHeight);

        private void SetFocusedRow(int handle, object previousRow)
        {
            var previousHandle = _focusedRowHandle;
            _focusedRowHandle = handle;
            if (handle != int.MinValue && GridControl != null && GridControl.ScrollBar.Visible)
            {
                var scrollBar = GridControl.ScrollBar;
                if (handle < scrollBar.Value)
                    scrollBar.Value = handle;
                else if (handle >= scrollBar.Value + VisibleRowCount)
                    scrollBar.Value = Math.Min(handle - VisibleRowCount + 1, scrollBar.Maximum);
            }
            GridControl?.Invalidate();
            if (previousHandle != handle || !ReferenceEquals(previousRow, GetRow(handle)))
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previousHandle, handle));
        }

        internal void UpdateScrollBar()
        {
            if (GridControl == null)
                return;
            var scrollBar = GridControl.ScrollBar;
            scrollBar.Visible = RowCount > VisibleRowCount;
            scrollBar.LargeChange = VisibleRowCount;
            scrollBar.Maximum = Math.Max(0, RowCount - 1);
            scrollBar.Value = Math.Min(scrollBar.Value, Math.Max(0, RowCount - VisibleRowCount));
        }

        // Fixed-width columns keep their width; the others share what is left, in proportion
        private List<KeyValuePair<GridColumn, Rectangle>> GetColumnBounds()
        {
            var columns = Columns.Where(c => c.Visible && c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList();
            var width = GridControl.ClientSize.Width - (GridControl.ScrollBar.Visible ? GridControl.ScrollBar.Width : 0);
            var fixedWidth = columns.Where(c => c.OptionsColumn.FixedWidth).Sum(c => c.Width);
            var freeWidth = Math.Max(1, columns.Where(c => !c.OptionsColumn.FixedWidth).Sum(c => c.Width));
            var scale = Math.Max(0, width - fixedWidth) / (double)freeWidth;
            var result = new List<KeyValuePair<GridColumn, Rectangle>>();
            var left = 0;
            foreach (var column in columns)
            {
                var columnWidth = column.OptionsColumn.FixedWidth ? column.Width : (int)(column.Width * scale);
                result.Add(new KeyValuePair<GridColumn, Rectangle>(column, new Rectangle(left, 0, columnWidth, 0)));
                left += columnWidth;
            }
            return result;
        }

        internal void Draw(Graphics graphics)
        {
            var columns = GetColumnBounds();
            var font = GridControl.Font;
            foreach (var column in columns)
            {
                var header = new Rectangle(column.Value.Left, 0, column.Value.Width, HeaderHeight);
                graphics.FillRectangle(SystemBrushes.Control, header);
                ControlPaint.DrawBorder3D(graphics, header, Border3DStyle.RaisedInner);
                // Headers are only drawn here; a click on one gives an empty hit and does not sort
                // the rows as it does in the library's grid.
                DrawText(graphics, column.Key.Caption, font, header, SystemColors.ControlText, column.Key.AppearanceHeader);
            }
            for (var rowHandle = TopRow; rowHandle < RowCount; rowHandle++)
            {
                var top = HeaderHeight + (rowHandle - TopRow) * RowHeight;
                if (top > GridControl.ClientSize.Height)
                    break;
                var isFocused = rowHandle == _focusedRowHandle;
                foreach (var column in columns)
                {
                    var cell = new Rectangle(column.Value.Left, top, column.Value.Width, RowHeight);
                    graphics.FillRectangle(isFocused ? SystemBrushes.Highlight : SystemBrushes.Window, cell);
                    graphics.DrawRectangle(SystemPens.ControlLight, cell);
                    var button = (column.Key.ColumnEdit as RepositoryItemButtonEdit)?.Buttons.FirstOrDefault();
                    if (button != null)
                    {
                        var buttonBounds = Rectangle.Inflate(cell, -2, -2);
                        ControlPaint.DrawButton(graphics, buttonBounds, ButtonState.Normal);
                        DrawText(graphics, button.Glyph, font, buttonBounds, SystemColors.ControlText, null);
                        continue;
                    }
                    var appearance = new AppearanceObject { Font = font };
                    CustomDrawCell?.Invoke(this, new RowCellCustomDrawEventArgs(column.Key, rowHandle, appearance));
                    // Of the appearance that a CustomDrawCell handler changes, only Font is used
                    // here; the library also draws the cell with the colours the handler sets.
                    DrawText(graphics, column.Key.GetDisplayText(_rows[rowHandle]), appearance.Font, cell,
                        isFocused ? SystemColors.HighlightText : SystemColors.WindowText, column.Key.AppearanceCell);
                }
            }
            graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, GridControl.ClientSize.Width - 1, GridControl.ClientSize.Height - 1);
        }

        // Text is centred without an appearance, and aligned as the appearance's text options say
        private static void DrawText(Graphics graphics, string text, Font font, Rectangle bounds, Color color, AppearanceObject appearance)
        {
            var alignment = appearance == null ? HorzAlignment.Center
                : appearance.Options.UseTextOptions ? appearance.TextOptions.HAlignment : HorzAlignment.Near;
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix
                | (alignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : alignment == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
            TextRenderer.DrawText(graphics, text, font, Rectangle.Inflate(bounds, -3, 0), color, flags);
        }

        internal void OnGridMouseDown(MouseEventArgs e)
        {
            var hitInfo = CalcHitInfo(e.Location);
            if (hitInfo.InRow)
                FocusedRowHandle = hitInfo.RowHandle;
            _pressedButton = hitInfo.Column?.ColumnEdit is RepositoryItemButtonEdit ? hitInfo : null;
        }

        // A click on a cell's button is raised after that row is focused, when the button is released
        internal void OnGridMouseUp(MouseEventArgs e)
        {
            MouseUp?.Invoke(this, e);
            var hitInfo = CalcHitInfo(e.Location);
            var pressedButton = _pressedButton;
            _pressedButton = null;
            if (pressedButton != null && hitInfo.RowHandle == pressedButton.RowHandle && hitInfo.Column == pressedButton.Column)
                ((RepositoryItemButtonEdit)hitInfo.Column.ColumnEdit).RaiseClick(GridControl);
        }

        internal void OnGridMouseMove(MouseEventArgs e)
        {
            MouseMove?.Invoke(this, e);
        }
    }
}
