using System.Collections.Generic;

namespace APS400nAdministrator.Core
{
	public class IDFolderCollection : List<IDFolder>
	{
		public IDFolder FindFolder(int id)
		{
			return Find(f => f.Id == id);
		}

		/// <summary>
		/// True when the folder lies below the EHS root folder (at any depth).
		/// </summary>
		public bool IsEHSSubFolder(int idFolder, int rootEHS)
		{
			IDFolder folder = FindFolder(idFolder);
			for (int depth = 0; folder != null && depth < Count; depth++)
			{
				if (folder.ParentId == rootEHS)
					return true;
				folder = FindFolder(folder.ParentId);
			}
			return false;
		}
	}
}
