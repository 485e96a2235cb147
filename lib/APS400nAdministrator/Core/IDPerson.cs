using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A person (table Osoby): resident, visitor or operator.
	/// </summary>
	public class IDPerson
	{
		public IDPerson()
		{
			Family = string.Empty;
			Name = string.Empty;
			Title = string.Empty;
			Workplace = string.Empty;
			WorkFunction = string.Empty;
			PersonalNumber = string.Empty;
			Telephone = string.Empty;
			Mobile = string.Empty;
			EMail = string.Empty;
			Pin = string.Empty;
			CardExp = DateTime.Today;
		}

		/// <summary>
		/// A new person in the folder.
		/// </summary>
		public IDPerson(IDFolder parent)
			: this()
		{
			ParentFolder = parent;
		}

		IDFolder _parentFolder;
		int _idFolder;

		public int Id { get; set; }
		public string Family { get; set; }
		public string Name { get; set; }
		public string Title { get; set; }
		/// <summary>The company or workplace (Osoby.Pracoviste).</summary>
		public string Workplace { get; set; }
		public string WorkFunction { get; set; }
		public string PersonalNumber { get; set; }
		public string Telephone { get; set; }
		public string Mobile { get; set; }
		public string EMail { get; set; }
		public string Pin { get; set; }
		/// <summary>Expiration of the person's cards (Osoby.Expirace).</summary>
		public DateTime CardExp { get; set; }
		public DateTime PermissionValidFrom { get; set; }
		/// <summary>The photo as image file bytes, or null.</summary>
		public byte[] Portrait { get; set; }
		public bool Deleted { get; set; }
		/// <summary>PersonRights bits.</summary>
		public int Rights { get; set; }
		public object Tag { get; set; }

		/// <summary>The folder the person is in (Osoby.ID_Strom).</summary>
		public int IdFolder
		{
			get { return _parentFolder != null ? _parentFolder.Id : _idFolder; }
			set
			{
				_idFolder = value;
				if (_parentFolder != null && _parentFolder.Id != value)
					_parentFolder = null;
			}
		}

		public IDFolder ParentFolder
		{
			get { return _parentFolder; }
			set
			{
				_parentFolder = value;
				if (value != null)
					_idFolder = value.Id;
			}
		}

		bool HasRight(PersonRights right)
		{
			return (Rights & (int)right) == (int)right;
		}

		public bool IsAdministrator()
		{
			return HasRight(PersonRights.Administrator);
		}

		public bool IsVisOperator()
		{
			return HasRight(PersonRights.VisitorSystemOperator);
		}

		public bool IsSpareCardsIssuer
		{
			get { return HasRight(PersonRights.SpareCardsIssuer); }
		}

		public bool IsVisResidentPhotographer
		{
			get { return HasRight(PersonRights.VisResidentPhotographer); }
		}

		/// <summary>
		/// "Title Name Family" without empty parts.
		/// </summary>
		public override string ToString()
		{
			return string.Join(" ", new string[] { Title, Name, Family }).Trim().Replace("  ", " ");
		}
	}
}
