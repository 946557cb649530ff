// Stand-in for the list control BRAVEDOR.Common.UI.CustomListControl (ObjectListView and its
// columns), which no registry serves: a Windows Forms ListView that shows one row per model object,
// each cell the value of its column's aspect, with the members the SkillPro screens use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BRAVEDOR.Common.UI.CustomListControl
{
    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum CellEditActivateMode
        {
            None,
            DoubleClick
        }

        private ArrayList objects = new ArrayList();
        private TextBox editor;
        private OLVListItem editItem;
        private OLVColumn editColumn;

        public ObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();

        public Color AlternateRowBackColor { get; set; } = Color.Empty;
        public bool UseAlternatingBackColors { get; set; }
        public string CheckedAspectName { get; set; }
        public bool IsSimpleDragSource { get; set; }
        public bool IsSimpleDropSink { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public bool SortGroupItemsByPrimaryColumn { get; set; }
        public bool TintSortColumn { get; set; }
        public bool TriStateCheckBoxes { get; set; }
        public bool UseHotItem { get; set; }

        /// <summary>
        /// While groups are shown, rows are grouped by this column's value, groups in
        /// AlwaysGroupBySortOrder.
        /// </summary>
        public OLVColumn AlwaysGroupByColumn { get; set; }
        public SortOrder AlwaysGroupBySortOrder { get; set; } = SortOrder.Ascending;
        public CellEditActivateMode CellEditActivation { get; set; }

        private SimpleDragSource dragSource;
        public SimpleDragSource DragSource
        {
            get { return dragSource; }
            set { dragSource = value; value?.Attach(this); }
        }

        private RearrangingDropSink dropSink;
        public RearrangingDropSink DropSink
        {
            get { return dropSink; }
            set { dropSink = value; AllowDrop = value != null; value?.Attach(this); }
        }

        public event EventHandler<ModelDropEventArgs> ModelDropped;
        public event EventHandler<OlvDropEventArgs> Dropped;

        /// <summary>
        /// Raised after a cell's new value is written back to its model.
        /// </summary>
        public event EventHandler<CellEditEventArgs> CellEditFinished;

        /// <summary>
        /// The model objects, in display order.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable Objects
        {
            get { return Items.Cast<OLVListItem>().Select(i => i.RowObject).ToList(); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedObject
        {
            get { return SelectedItems.Count > 0 ? ((OLVListItem)SelectedItems[0]).RowObject : null; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList SelectedObjects
        {
            get { return SelectedItems.Cast<OLVListItem>().Select(i => i.RowObject).ToList(); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ListViewItem SelectedItem
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0] : null; }
            set
            {
                DeselectAll();
                if (value != null)
                {
                    value.Selected = true;
                    value.Focused = true;
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            set { SelectedItem = value >= 0 && value < Items.Count ? Items[value] : null; }
        }

        public void BeginInit()
        {
        }

        /// <summary>
        /// The designer's settings are in place: the rows are built.
        /// </summary>
        public void EndInit()
        {
            BuildList();
        }

        public void SetObjects(IEnumerable models)
        {
            objects = models == null ? new ArrayList() : new ArrayList(models.Cast<object>().ToList());
            BuildList();
        }

        public void RemoveObjects(ICollection models)
        {
            foreach (object model in models.Cast<object>().ToList())
            {
                objects.Remove(model);
            }
            BuildList();
        }

        /// <summary>
        /// Makes the model list the current display order, then rebuilds the rows.
        /// </summary>
        internal void MoveObjects(int index, IList models)
        {
            objects = new ArrayList(Objects.Cast<object>().ToList());
            foreach (object model in models)
            {
                int at = objects.IndexOf(model);
                if (at < index) index--;
                objects.Remove(model);
            }
            objects.InsertRange(Math.Max(0, Math.Min(index, objects.Count)), models);
            BuildList();
        }

        public void DeselectAll()
        {
            foreach (ListViewItem item in SelectedItems.Cast<ListViewItem>().ToList())
            {
                item.Selected = false;
            }
        }

        public OLVColumn GetColumn(int index)
        {
            return (OLVColumn)Columns[index];
        }

        public void BuildGroups()
        {
            BuildList();
        }

        /// <summary>
        /// One row per model (an open cell edit is kept first); with groups shown, rows are ordered
        /// by group (stable) and each group is a ListViewGroup. Selected models stay selected.
        /// </summary>
        public void BuildList()
        {
            FinishCellEdit(true);
            IList selected = SelectedObjects;
            BeginUpdate();
            Items.Clear();
            Groups.Clear();
            List<object> models = objects.Cast<object>().ToList();
            bool grouped = ShowGroups && AlwaysGroupByColumn != null;
            if (grouped)
            {
                models = models.OrderBy(m => GroupKey(m), StringComparer.CurrentCulture).ToList();
                if (AlwaysGroupBySortOrder == SortOrder.Descending) models = models.GroupBy(GroupKey).Reverse().SelectMany(g => g).ToList();
                foreach (string key in models.Select(GroupKey).Distinct())
                {
                    Groups.Add(new ListViewGroup(key, key));
                }
            }
            foreach (object model in models)
            {
                OLVListItem item = new OLVListItem(model);
                for (int c = 0; c < Columns.Count; c++)
                {
                    string text = Columns[c] is OLVColumn column ? column.GetStringValue(model) : "";
                    if (c == 0) item.Text = text; else item.SubItems.Add(text);
                }
                if (grouped) item.Group = Groups[GroupKey(model)];
                if (UseAlternatingBackColors && Items.Count % 2 == 1) item.BackColor = AlternateRowBackColor;
                Items.Add(item);
                if (selected.Contains(model)) item.Selected = true;
            }
            EndUpdate();
        }

        private string GroupKey(object model)
        {
            string key = AlwaysGroupByColumn.GetStringValue(model);
            return AlwaysGroupByColumn.UseInitialLetterForGroup && key.Length > 0 ? key.Substring(0, 1).ToUpper() : key;
        }

        /// <summary>
        /// Opens a text box over the cell; Enter or leaving it writes the text back to the model's
        /// aspect, Escape cancels.
        /// </summary>
        public void EditSubItem(OLVListItem item, int subItemIndex)
        {
            OLVColumn column = GetColumn(subItemIndex);
            if (string.IsNullOrEmpty(column.AspectName)) return;
            FinishCellEdit(true);
            item.EnsureVisible();
            editItem = item;
            editColumn = column;
            Rectangle bounds = item.SubItems[subItemIndex].Bounds;
            if (subItemIndex == 0) bounds.Width = column.Width;
            editor = new TextBox() { Bounds = bounds, Text = item.SubItems[subItemIndex].Text, Multiline = column.Renderer != null && column.Renderer.CanWrap };
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter && !e.Shift) { e.SuppressKeyPress = true; FinishCellEdit(true); }
                else if (e.KeyCode == Keys.Escape) { e.SuppressKeyPress = true; FinishCellEdit(false); }
            };
            editor.Leave += (s, e) => FinishCellEdit(true);
            Controls.Add(editor);
            editor.Focus();
            editor.SelectAll();
        }

        /// <summary>
        /// Ends an open cell edit, keeping or dropping the text typed.
        /// </summary>
        public void FinishCellEdit(bool keep)
        {
            if (editor == null) return;
            TextBox box = editor;
            editor = null;
            Controls.Remove(box);
            if (keep)
            {
                editColumn.PutValue(editItem.RowObject, box.Text);
                editItem.SubItems[editColumn.Index].Text = editColumn.GetStringValue(editItem.RowObject);
                OnCellEditFinished(new CellEditEventArgs(editItem.RowObject, editColumn));
            }
            box.Dispose();
            Focus();
        }

        protected internal void OnCellEditFinished(CellEditEventArgs e)
        {
            CellEditFinished?.Invoke(this, e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ListViewHitTestInfo hit = HitTest(e.Location);
            if (CellEditActivation == CellEditActivateMode.DoubleClick && hit.Item is OLVListItem item && hit.SubItem != null)
            {
                EditSubItem(item, item.SubItems.IndexOf(hit.SubItem));
            }
        }

        internal void OnDropped(ModelDropEventArgs e)
        {
            ModelDropped?.Invoke(this, e);
            Dropped?.Invoke(this, e);
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (Columns[e.ColumnIndex] is OLVColumn column && column.IsVisible)
            {
                int width = Math.Max(column.Width, column.MinimumWidth);
                if (column.MaximumWidth >= 0) width = Math.Min(width, column.MaximumWidth);
                if (width != column.Width) column.Width = width;
            }
        }

        /// <summary>
        /// Columns that fill free space share what the other columns leave of the width.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            List<OLVColumn> fill = Columns.OfType<OLVColumn>().Where(c => c.FillsFreeSpace && c.IsVisible).ToList();
            int free = ClientSize.Width - Columns.Cast<ColumnHeader>().Where(c => !fill.Contains(c)).Sum(c => c.Width) - 4;
            foreach (OLVColumn column in fill)
            {
                column.Width = Math.Max(column.MinimumWidth, free / fill.Count);
            }
        }

        /// <summary>
        /// Text of columns whose renderer wraps is drawn wrapped, in rows of two lines.
        /// </summary>
        internal void UseWrapping()
        {
            OwnerDraw = true;
            SmallImageList = new ImageList() { ImageSize = new Size(1, Font.Height * 2 + 4) };
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            if (Columns[e.ColumnIndex] is OLVColumn column && column.Renderer != null && column.Renderer.CanWrap)
            {
                e.DrawBackground();
                bool selected = e.Item.Selected;
                using (Brush back = new SolidBrush(selected ? SystemColors.Highlight : e.Item.BackColor))
                {
                    e.Graphics.FillRectangle(back, e.Bounds);
                }
                TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, e.Bounds, selected ? SystemColors.HighlightText : e.Item.ForeColor,
                    TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextFormatFlags.Left);
            }
            else
            {
                e.DrawDefault = true;
            }
        }
    }

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public string AspectToStringFormat { get; set; }
        public bool IsVisible { get; set; } = true;
        public int MinimumWidth { get; set; }
        public int MaximumWidth { get; set; } = -1;
        public bool FillsFreeSpace { get; set; }
        public bool UseInitialLetterForGroup { get; set; }
        public string ToolTipText { get; set; }

        private BaseRenderer renderer;
        public BaseRenderer Renderer
        {
            get { return renderer; }
            set
            {
                renderer = value;
                if (value != null && value.CanWrap) (ListView as ObjectListView)?.UseWrapping();
            }
        }

        /// <summary>
        /// The model's AspectName property, or null when the model has no such property.
        /// </summary>
        public object GetValue(object model)
        {
            if (model == null || string.IsNullOrEmpty(AspectName)) return null;
            if (model is System.Data.DataRowView row) return row.Row.Table.Columns.Contains(AspectName) ? row[AspectName] : null;
            return TypeDescriptor.GetProperties(model)[AspectName]?.GetValue(model);
        }

        public string GetStringValue(object model)
        {
            object value = GetValue(model);
            if (value == null || value == DBNull.Value) return "";
            return string.IsNullOrEmpty(AspectToStringFormat) ? value.ToString() : string.Format(AspectToStringFormat, value);
        }

        /// <summary>
        /// Writes text back to the model's aspect, converted to the aspect's type.
        /// </summary>
        public void PutValue(object model, string text)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(model)[AspectName];
            if (property == null || property.IsReadOnly) return;
            try
            {
                property.SetValue(model, property.Converter.ConvertFromString(text));
            }
            catch (Exception e) when (e is FormatException || e is NotSupportedException || e.InnerException is FormatException)
            {
            }
        }
    }

    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; private set; }
    }

    public class BaseRenderer
    {
        public bool CanWrap { get; set; }
    }

    public class CellEditEventArgs : EventArgs
    {
        public CellEditEventArgs(object rowObject, OLVColumn column)
        {
            RowObject = rowObject;
            Column = column;
        }

        public object RowObject { get; private set; }
        public OLVColumn Column { get; private set; }
    }
}
