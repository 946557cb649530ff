/*
 * Supplies two helpers nested in the ProfileDetails form: a comparer that orders Task objects by
 * the value an OLVColumn reports for each, in ascending or descending order, and a struct laid out
 * for scroll bar data exchanged with native code. The comparer takes the column and order once,
 * then serves every pairwise comparison of a sort.
 */
using BRAVEDOR.Common.UI.CustomListControl;
using BRAVEDOR.FenlaRex.SkillPro.UI.Common;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Task = BRAVEDOR.FenlaRex.SkillPro.Common.Data.Task;

namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    public partial class ProfileDetails : FormBase
    {
        /// <summary>
        /// Compares tasks by the value of a column, in the given
        /// sort order, when sorting data in a list view
        /// </summary>
        internal class MasterListSorter : System.Collections.Generic.Comparer<Task>
        {
            private OLVColumn column;
            SortOrder sortOrder;

            public MasterListSorter(OLVColumn col, SortOrder order)
            {
                column = col;
                sortOrder = order;
            }

            public override int Compare(Task x, Task y)
            {
                // A value that is null or does not implement IComparable becomes null here and is
                // handled below.
                IComparable c = column.GetValue(x) as IComparable;
                IComparable d = column.GetValue(y) as IComparable;
                int result = 0;
                // A missing value sorts before a present one when ascending; e.g. c null and d
                // present gives -1.
                if (c == null || d == null)
                {
                    if (c == null && d == null)
                        result = 0;
                    else if (c != null)
                        result = 1;
                    else
                        result = -1;
                }
                else
                    result = c.CompareTo(d);

                // Any order other than Ascending, including None, negates the result, so 3 becomes
                // -3.
                if (sortOrder == SortOrder.Ascending)
                    return result;
                else
                    return (0 - result);
            }
        }

        /// <summary>
        /// This is a Structure for calling API Function GetScrollbarInfo()
        /// </summary>
        public struct SCROLLBARINFO
        {
            /// <summary>
            /// Under the Win32 convention, this must hold the structure's byte size before the
            /// call.
            /// </summary>
            public int cbSize;
            public Rectangle rcScrollBar;
            public int dxyLineButton;
            public int xyThumbTop;
            public int xyThumbBottom;
            public int reserved;
            /// <summary>
            /// Marshalled inline as a fixed block of six ints rather than as a pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public int[] rgstate;
        }
    }
}
