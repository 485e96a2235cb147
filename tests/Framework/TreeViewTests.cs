using System.Windows.Forms;
using CodersLab.Windows.Controls;
using Xunit;
using TreeView = CodersLab.Windows.Controls.TreeView;

namespace APS.Tests.Framework
{
	public class TreeViewTests
	{
		readonly TreeView _tree = new TreeView { SelectionMode = TreeViewSelectionMode.MultiSameParent };
		readonly TreeNode _op1, _op2;
		int _changes;

		public TreeViewTests()
		{
			_op1 = _tree.Nodes.Add("operátor 1");
			_op2 = _tree.Nodes.Add("operátor 2");
			for (int i = 0; i < 4; i++)
			{
				_op1.Nodes.Add("požadavek 1." + i);
				_op2.Nodes.Add("požadavek 2." + i);
			}
			_tree.SelectionsChanged += (s, e) => _changes++;
		}

		[Fact]
		public void CtrlClickAddsAndRemovesSiblings()
		{
			_tree.ClickNode(_op1.Nodes[0], Keys.None);
			_tree.ClickNode(_op1.Nodes[2], Keys.Control);
			Assert.Equal(new[] { _op1.Nodes[0], _op1.Nodes[2] }, _tree.SelectedNodes);
			Assert.Equal(_tree.SelectionBackColor, _op1.Nodes[2].BackColor);

			_tree.ClickNode(_op1.Nodes[0], Keys.Control);
			Assert.Equal(new[] { _op1.Nodes[2] }, _tree.SelectedNodes);
			Assert.True(_op1.Nodes[0].BackColor.IsEmpty);
			Assert.Equal(3, _changes);

			_tree.ClickNode(_op1.Nodes[1], Keys.None);
			Assert.Equal(new[] { _op1.Nodes[1] }, _tree.SelectedNodes);
		}

		[Fact]
		public void MultiSameParentRestartsOnAnotherParent()
		{
			_tree.ClickNode(_op1.Nodes[0], Keys.None);
			_tree.ClickNode(_op2.Nodes[1], Keys.Control);
			Assert.Equal(new[] { _op2.Nodes[1] }, _tree.SelectedNodes);
			_tree.ClickNode(_op1, Keys.Control);
			Assert.Equal(new[] { _op1 }, _tree.SelectedNodes);
		}

		[Fact]
		public void ShiftClickSelectsTheSiblingRange()
		{
			_tree.ClickNode(_op2.Nodes[3], Keys.None);
			_tree.ClickNode(_op2.Nodes[1], Keys.Shift);
			Assert.Equal(new[] { _op2.Nodes[1], _op2.Nodes[2], _op2.Nodes[3] }, _tree.SelectedNodes);
			Assert.Equal(2, _changes);
		}

		[Fact]
		public void SingleSelectIgnoresCtrl()
		{
			_tree.SelectionMode = TreeViewSelectionMode.SingleSelect;
			_tree.ClickNode(_op1.Nodes[0], Keys.None);
			_tree.ClickNode(_op1.Nodes[1], Keys.Control);
			Assert.Equal(new[] { _op1.Nodes[1] }, _tree.SelectedNodes);
		}

		[Fact]
		public void ProgramSelectionRepaintsAndNotifies()
		{
			_tree.SelectedNodes.Add(_op1.Nodes[3]);
			_tree.SelectedNodes.Add(_op1.Nodes[3]);
			Assert.Single(_tree.SelectedNodes);
			_tree.SelectedNodes.Clear();
			Assert.True(_op1.Nodes[3].BackColor.IsEmpty);
			Assert.Equal(2, _changes);
		}
	}
}
