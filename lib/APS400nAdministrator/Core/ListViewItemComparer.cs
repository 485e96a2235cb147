using System;
using System.Collections;
using System.Windows.Forms;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// Sorts list view items by their Tag when the tags compare (as EventRuleArg does),
	/// otherwise by their text.
	/// </summary>
	public class ListViewItemComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			ListViewItem a = x as ListViewItem;
			ListViewItem b = y as ListViewItem;
			if (a == null || b == null)
				return 0;
			EventRuleArg ea = a.Tag as EventRuleArg;
			EventRuleArg eb = b.Tag as EventRuleArg;
			if (ea != null && eb != null)
				return ea.CompareTo(eb);
			IComparable ca = a.Tag as IComparable;
			if (ca != null && b.Tag != null && a.Tag.GetType() == b.Tag.GetType())
				return ca.CompareTo(b.Tag);
			return NaturalListComparer.CompareNatural(a.Text, b.Text);
		}
	}
}
