using System;
using System.Xml;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A function button of an operator: sends a user event (SystemId, EventCode) to a
	/// controller (table PrideleneUdalosti).
	/// </summary>
	public class AssignedUserEvent : ICloneable
	{
		int _idPerson;
		int _systemId;
		int _eventCode;
		string _name = string.Empty;
		string _description = string.Empty;
		int _order;

		public AssignedUserEvent()
		{
			Changed = true;
		}

		public int Id { get; set; }
		public int IdPerson { get { return _idPerson; } set { _idPerson = value; Changed = true; } }
		public int SystemId { get { return _systemId; } set { _systemId = value; Changed = true; } }
		public int EventCode { get { return _eventCode; } set { _eventCode = value; Changed = true; } }
		public string Name { get { return _name; } set { _name = value ?? string.Empty; Changed = true; } }
		public string Description { get { return _description; } set { _description = value ?? string.Empty; Changed = true; } }
		public int Order { get { return _order; } set { _order = value; Changed = true; } }
		/// <summary>True when the button is not stored as it is now.</summary>
		public bool Changed { get; set; }

		/// <summary>
		/// A copy that is not stored yet (Id 0).
		/// </summary>
		public object Clone()
		{
			AssignedUserEvent c = (AssignedUserEvent)MemberwiseClone();
			c.Id = 0;
			c.Changed = true;
			return c;
		}

		/// <summary>
		/// Reads the element SaveToXml writes.
		/// </summary>
		public void LoadFromXml(XmlNode node)
		{
			SystemId = int.Parse(node.Attributes["SystemId"].Value);
			EventCode = int.Parse(node.Attributes["EventCode"].Value);
			Name = node.Attributes["Name"].Value;
			XmlAttribute description = node.Attributes["Description"];
			Description = description != null ? description.Value : string.Empty;
			XmlAttribute order = node.Attributes["Order"];
			Order = order != null ? int.Parse(order.Value) : 0;
		}

		/// <summary>
		/// An element named after the type with the button's values as attributes.
		/// </summary>
		public XmlNode SaveToXml(XmlDocument xmlDoc)
		{
			XmlElement e = xmlDoc.CreateElement(GetType().Name);
			e.SetAttribute("SystemId", SystemId.ToString());
			e.SetAttribute("EventCode", EventCode.ToString());
			e.SetAttribute("Name", Name);
			e.SetAttribute("Description", Description);
			e.SetAttribute("Order", Order.ToString());
			return e;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
