using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A reader event (controller, module, key) that counts as the visitor leaving
	/// (table PravidlaOdchodu). A negative KeyCode means any key.
	/// </summary>
	public class EventRuleArg : IComparable<EventRuleArg>
	{
		int _idSystem;
		int _idModule;
		int _keyCode;

		public EventRuleArg()
		{
			Changed = true;
		}

		public EventRuleArg(int idSystem, int idModule, int keyCode)
		{
			_idSystem = idSystem;
			_idModule = idModule;
			_keyCode = keyCode;
			Changed = true;
		}

		public int IdSystem { get { return _idSystem; } set { _idSystem = value; Changed = true; } }
		public int IdModule { get { return _idModule; } set { _idModule = value; Changed = true; } }
		public int KeyCode { get { return _keyCode; } set { _keyCode = value; Changed = true; } }
		/// <summary>True when the rule is not stored as it is now.</summary>
		public bool Changed { get; set; }

		public string KeyComboBoxString
		{
			get { return _keyCode < 0 ? "*" : _keyCode.ToString(); }
		}

		/// <summary>
		/// Orders by controller, module and key; 0 means the same rule.
		/// </summary>
		public int CompareTo(EventRuleArg other)
		{
			if (other == null)
				return 1;
			int c = _idSystem.CompareTo(other._idSystem);
			if (c == 0)
				c = _idModule.CompareTo(other._idModule);
			if (c == 0)
				c = _keyCode.CompareTo(other._keyCode);
			return c;
		}
	}
}
