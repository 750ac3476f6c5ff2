using System;
using System.Collections;
using System.Windows.Forms;

namespace NAMESPACE_VIEWER_EXE
{
	/// <summary>
	/// Orders two list rows by the text of one column; "desc" reverses the order.
	/// </summary>
	public class ListViewItemComparer : IComparer
	{
		private int col;
		private string order;

		public ListViewItemComparer(int column, string order)
		{
			col = column;
			this.order = order;
		}

		public int Compare(object x, object y)
		{
			int result = string.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
			return (order == "desc") ? -result : result;
		}
	}
}
