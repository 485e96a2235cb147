// REPLACEMENT of the third-party multi-select tree control CodersLab.Windows.Controls.TreeView
// (not available on NuGet), built on the WinForms TreeView with only the members the program uses:
// SelectedNodes, SelectionMode, SelectionBackColor and the SelectionsChanged event.
// Click selects one node, Ctrl+click adds/removes a node, Shift+click selects the siblings between
// the last clicked node and the clicked one; SelectionMode limits what may be selected together.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("APS.Tests")]

namespace CodersLab.Windows.Controls
{
	/// <summary>What the tree lets the user select together.</summary>
	public enum TreeViewSelectionMode
	{
		/// <summary>One node only.</summary>
		SingleSelect,
		/// <summary>Any nodes.</summary>
		MultiSelect,
		/// <summary>Several nodes, all children of the same parent.</summary>
		MultiSameParent
	}

	/// <summary>The selected nodes; a change repaints the nodes and raises the tree's SelectionsChanged.</summary>
	public class NodesCollection : Collection<TreeNode>
	{
		readonly TreeView _tree;

		internal NodesCollection(TreeView tree)
		{
			_tree = tree;
		}

		protected override void InsertItem(int index, TreeNode item)
		{
			if (Contains(item))
				return;
			base.InsertItem(index, item);
			_tree.Highlight(item, true);
			_tree.RaiseSelectionsChanged();
		}

		protected override void RemoveItem(int index)
		{
			TreeNode item = this[index];
			base.RemoveItem(index);
			_tree.Highlight(item, false);
			_tree.RaiseSelectionsChanged();
		}

		protected override void SetItem(int index, TreeNode item)
		{
			_tree.Highlight(this[index], false);
			base.SetItem(index, item);
			_tree.Highlight(item, true);
			_tree.RaiseSelectionsChanged();
		}

		protected override void ClearItems()
		{
			if (Count == 0)
				return;
			foreach (TreeNode n in this)
				_tree.Highlight(n, false);
			base.ClearItems();
			_tree.RaiseSelectionsChanged();
		}
	}

	public class TreeView : System.Windows.Forms.TreeView
	{
		readonly NodesCollection _selectedNodes;
		TreeNode _anchor;
		bool _quiet;

		public TreeView()
		{
			_selectedNodes = new NodesCollection(this);
			SelectionBackColor = SystemColors.Highlight;
			SelectionMode = TreeViewSelectionMode.SingleSelect;
		}

		/// <summary>The selected nodes, in the order they were selected.</summary>
		public NodesCollection SelectedNodes
		{
			get { return _selectedNodes; }
		}

		public Color SelectionBackColor { get; set; }

		public TreeViewSelectionMode SelectionMode { get; set; }

		/// <summary>Raised after the set of selected nodes changed.</summary>
		public event EventHandler SelectionsChanged;

		internal void RaiseSelectionsChanged()
		{
			EventHandler handler = SelectionsChanged;
			if (!_quiet && handler != null)
				handler(this, EventArgs.Empty);
		}

		internal void Highlight(TreeNode node, bool selected)
		{
			node.BackColor = selected ? SelectionBackColor : Color.Empty;
			node.ForeColor = selected ? SystemColors.HighlightText : Color.Empty;
		}

		/// <summary>Selects as a click on node with the modifier keys does.</summary>
		internal void ClickNode(TreeNode node, Keys modifiers)
		{
			bool sameParent = _selectedNodes.Count == 0 || _selectedNodes[0].Parent == node.Parent;
			bool multi = SelectionMode == TreeViewSelectionMode.MultiSelect ||
				(SelectionMode == TreeViewSelectionMode.MultiSameParent && sameParent);

			if (multi && (modifiers & Keys.Control) == Keys.Control)
			{
				if (_selectedNodes.Contains(node))
					_selectedNodes.Remove(node);
				else
					_selectedNodes.Add(node);
				_anchor = node;
			}
			else if (multi && (modifiers & Keys.Shift) == Keys.Shift && _anchor != null && _anchor.Parent == node.Parent && _anchor.TreeView == this)
			{
				// The siblings from the anchor to the clicked node, one event for the whole change.
				int from = Math.Min(_anchor.Index, node.Index), to = Math.Max(_anchor.Index, node.Index);
				TreeNodeCollection siblings = node.Parent != null ? node.Parent.Nodes : Nodes;
				_quiet = true;
				_selectedNodes.Clear();
				for (int i = from; i <= to; i++)
					_selectedNodes.Add(siblings[i]);
				_quiet = false;
				RaiseSelectionsChanged();
			}
			else
			{
				_quiet = true;
				_selectedNodes.Clear();
				_selectedNodes.Add(node);
				_quiet = false;
				RaiseSelectionsChanged();
				_anchor = node;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			TreeNode node = GetNodeAt(e.Location);
			if (node != null && e.Button == MouseButtons.Left)
				ClickNode(node, Control.ModifierKeys);
			base.OnMouseDown(e);
		}

		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			// The mouse selection is kept in SelectedNodes; the base selection only follows the keyboard.
			if (e.Action == TreeViewAction.ByMouse)
				e.Cancel = true;
			base.OnBeforeSelect(e);
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			if (e.Action == TreeViewAction.ByKeyboard && e.Node != null)
				ClickNode(e.Node, Keys.None);
		}
	}
}
