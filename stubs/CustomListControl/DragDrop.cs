// Stand-in for the list control BRAVEDOR.Common.UI.CustomListControl (its drag source and
// rearranging drop sink), which no registry serves: selected rows dragged and dropped between
// rows of the same list move there.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BRAVEDOR.Common.UI.CustomListControl
{
    public class SimpleDragSource
    {
        internal void Attach(ObjectListView list)
        {
            list.ItemDrag += (sender, e) =>
            {
                if (list.SelectedObjects.Count > 0)
                    list.DoDragDrop(new DataObject(typeof(DraggedModels).FullName, new DraggedModels(list, list.SelectedObjects)), DragDropEffects.Move);
            };
        }
    }

    internal class DraggedModels
    {
        public DraggedModels(ObjectListView source, IList models)
        {
            Source = source;
            Models = models;
        }

        public ObjectListView Source { get; private set; }
        public IList Models { get; private set; }
    }

    public class RearrangingDropSink
    {
        private ListViewItem feedbackItem;
        private Color feedbackItemColor;

        public bool CanDropOnItem { get; set; }
        public Color FeedbackColor { get; set; } = SystemColors.Highlight;

        internal void Attach(ObjectListView list)
        {
            list.DragEnter += (sender, e) => e.Effect = Dragged(list, e) != null ? DragDropEffects.Move : DragDropEffects.None;
            list.DragOver += (sender, e) =>
            {
                e.Effect = Dragged(list, e) != null ? DragDropEffects.Move : DragDropEffects.None;
                ShowFeedback(list.GetItemAt(list.PointToClient(new Point(e.X, e.Y)).X, list.PointToClient(new Point(e.X, e.Y)).Y));
            };
            list.DragLeave += (sender, e) => ShowFeedback(null);
            list.DragDrop += (sender, e) =>
            {
                ShowFeedback(null);
                DraggedModels dragged = Dragged(list, e);
                if (dragged == null) return;
                Point point = list.PointToClient(new Point(e.X, e.Y));
                OLVListItem target = list.GetItemAt(point.X, point.Y) as OLVListItem;
                int index = list.Items.Count;
                if (target != null)
                    index = target.Index + (point.Y > target.Bounds.Top + target.Bounds.Height / 2 ? 1 : 0);
                list.MoveObjects(index, dragged.Models);
                list.OnDropped(new ModelDropEventArgs(dragged.Models, target?.RowObject, index));
            };
        }

        private static DraggedModels Dragged(ObjectListView list, DragEventArgs e)
        {
            DraggedModels dragged = e.Data.GetData(typeof(DraggedModels).FullName) as DraggedModels;
            return dragged != null && dragged.Source == list ? dragged : null;
        }

        /// <summary>
        /// The row under the pointer is shown in FeedbackColor while dragging.
        /// </summary>
        private void ShowFeedback(ListViewItem item)
        {
            if (feedbackItem == item) return;
            if (feedbackItem != null && feedbackItem.ListView != null) feedbackItem.BackColor = feedbackItemColor;
            feedbackItem = item;
            if (item != null)
            {
                feedbackItemColor = item.BackColor;
                item.BackColor = FeedbackColor;
            }
        }
    }

    public class OlvDropEventArgs : EventArgs
    {
        public OlvDropEventArgs(object targetModel, int dropTargetIndex)
        {
            TargetModel = targetModel;
            DropTargetIndex = dropTargetIndex;
        }

        /// <summary>
        /// The model of the row dropped on, or null below the last row.
        /// </summary>
        public object TargetModel { get; private set; }

        /// <summary>
        /// The display index the dragged rows were moved to.
        /// </summary>
        public int DropTargetIndex { get; private set; }
    }

    public class ModelDropEventArgs : OlvDropEventArgs
    {
        public ModelDropEventArgs(IList sourceModels, object targetModel, int dropTargetIndex) : base(targetModel, dropTargetIndex)
        {
            SourceModels = sourceModels;
        }

        public IList SourceModels { get; private set; }
    }
}
