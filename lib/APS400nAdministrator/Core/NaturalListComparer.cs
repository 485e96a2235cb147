using System;
using System.Collections;
using System.Windows.Forms;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// Sorts list view items by the text of one column, runs of digits by their value
	/// ("a2" before "a10"), in the order the list view's Sorting gives.
	/// </summary>
	public class NaturalListComparer : IComparer
	{
		public NaturalListComparer()
		{
		}

		public NaturalListComparer(int column)
		{
			Column = column;
		}

		public int Column { get; set; }

		public int Compare(object x, object y)
		{
			ListViewItem a = x as ListViewItem;
			ListViewItem b = y as ListViewItem;
			if (a == null || b == null)
				return 0;
			int result = CompareNatural(ColumnText(a), ColumnText(b));
			if (a.ListView != null && a.ListView.Sorting == SortOrder.Descending)
				result = -result;
			return result;
		}

		string ColumnText(ListViewItem item)
		{
			return Column < item.SubItems.Count ? item.SubItems[Column].Text : string.Empty;
		}

		/// <summary>
		/// Compares two texts, runs of digits by their value and the rest without regard to case.
		/// </summary>
		public static int CompareNatural(string a, string b)
		{
			int i = 0, j = 0;
			while (i < a.Length && j < b.Length)
			{
				if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
				{
					int si = i, sj = j;
					while (i < a.Length && char.IsDigit(a[i])) i++;
					while (j < b.Length && char.IsDigit(b[j])) j++;
					string na = a.Substring(si, i - si).TrimStart('0');
					string nb = b.Substring(sj, j - sj).TrimStart('0');
					int c = na.Length != nb.Length ? na.Length.CompareTo(nb.Length) : string.CompareOrdinal(na, nb);
					if (c != 0)
						return c;
				}
				else
				{
					int c = string.Compare(a[i].ToString(), b[j].ToString(), StringComparison.CurrentCultureIgnoreCase);
					if (c != 0)
						return c;
					i++;
					j++;
				}
			}
			return (a.Length - i).CompareTo(b.Length - j);
		}
	}
}
