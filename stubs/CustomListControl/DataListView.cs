// Stand-in for the list control BRAVEDOR.Common.UI.CustomListControl (its DataListView), which no
// registry serves: an ObjectListView whose rows are the rows of a DataTable.
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace BRAVEDOR.Common.UI.CustomListControl
{
    public class DataListView : ObjectListView
    {
        private DataTable table;

        /// <summary>
        /// A DataTable: a column is added for each of its columns that no column shows yet (named
        /// by the data column), and a row for each of its rows.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return table; }
            set
            {
                table = value as DataTable;
                if (table == null)
                {
                    SetObjects(null);
                    return;
                }
                foreach (DataColumn dataColumn in table.Columns)
                {
                    if (!Columns.OfType<OLVColumn>().Any(c => c.AspectName == dataColumn.ColumnName))
                    {
                        Columns.Add(new OLVColumn() { Name = dataColumn.ColumnName, AspectName = dataColumn.ColumnName, Text = dataColumn.Caption, Width = dataColumn.DataType == typeof(bool) ? 90 : 150 });
                    }
                }
                SetObjects(table.DefaultView.Cast<DataRowView>().ToList());
            }
        }

        /// <summary>
        /// A click on a cell of a boolean column switches its value.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ListViewHitTestInfo hit = HitTest(e.Location);
            if (Enabled && table != null && hit.Item is OLVListItem item && hit.SubItem != null)
            {
                OLVColumn column = GetColumn(item.SubItems.IndexOf(hit.SubItem));
                if (table.Columns.Contains(column.AspectName ?? "") && table.Columns[column.AspectName].DataType == typeof(bool))
                {
                    DataRowView row = (DataRowView)item.RowObject;
                    row[column.AspectName] = !(row[column.AspectName] is bool value && value);
                    hit.SubItem.Text = column.GetStringValue(row);
                    OnCellEditFinished(new CellEditEventArgs(row, column));
                }
            }
        }
    }
}
