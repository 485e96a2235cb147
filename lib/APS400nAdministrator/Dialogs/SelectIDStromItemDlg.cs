/*
 * Lets the user pick one folder from a tree built out of a flat folder collection, with the given
 * folder selected at the start. A node is made for every folder first and linked to its parent in
 * a second pass, so the order of the collection does not matter.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APSAdministrator.Dialogs;

namespace APS400nAdministrator.Dialogs
{
	/// <summary>
	/// Picks a folder of the person tree (Strom), opened at the folder given.
	/// </summary>
	public class SelectIDStromItemDlg : BaseDlg
	{
		private static string rsCaption = "Výběr složky";
		private static string rsNoFolder = "Vyberte složku.";

		private TreeView treeViewFolders;

		private SelectIDStromItemDlg(IDFolderCollection folders, int id) : base(rsCaption, 360, 420)
		{
			treeViewFolders = AddWide(new TreeView { Name = "treeViewFolders", HideSelection = false }, true);
			// Double-click acts as OK and goes through the same validation.
			treeViewFolders.DoubleClick += (s, e) => buttonOK.PerformClick();
			Dictionary<int, TreeNode> nodes = new Dictionary<int, TreeNode>();
			foreach (IDFolder f in folders)
				nodes[f.Id] = new TreeNode(f.Name) { Tag = f, Name = f.Id.ToString() };
			foreach (IDFolder f in folders)
			{
				TreeNode parent;
				// A folder that is its own parent, or whose parent is not in the collection,
				// becomes a root node.
				if (f.ParentId != f.Id && nodes.TryGetValue(f.ParentId, out parent))
					parent.Nodes.Add(nodes[f.Id]);
				else
					treeViewFolders.Nodes.Add(nodes[f.Id]);
			}
			TreeNode selected;
			// An id that is not in the collection leaves nothing selected, and OK is refused until
			// the user picks a folder.
			if (nodes.TryGetValue(id, out selected))
			{
				treeViewFolders.SelectedNode = selected;
				selected.EnsureVisible();
			}
		}

		protected override bool ValidateInput()
		{
			if (treeViewFolders.SelectedNode == null)
				return Refuse(rsNoFolder, treeViewFolders);
			return true;
		}

		/// <summary>Returns the chosen folder, or null when the dialog is cancelled.</summary>
		public static IDFolder Select(IDDatabase database, int id)
		{
			using (SelectIDStromItemDlg dlg = new SelectIDStromItemDlg(database.LoadIDStromCollection(), id))
				return dlg.ShowDialog() == DialogResult.OK ? (IDFolder)dlg.treeViewFolders.SelectedNode.Tag : null;
		}
	}
}
