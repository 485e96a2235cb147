using System;
using System.ComponentModel;
using System.Xml;

namespace APS400.BaseTypes
{
	/// <summary>
	/// Configuration file section for the system database
	/// </summary>
	public class SystemDatabaseCfg : BaseCfg
	{
		#region Private members

		private string _serverName = "(local)";
		private string _databaseName = "APS400nAdministrator";
		private string _loginName = String.Empty;
		private string _password = String.Empty;

		#endregion //Private members

		#region Public properties

		/// <summary>
		/// Database connection string.
		/// </summary>
		[Browsable(false)]
		public string ConnectionString
		{
			get
			{
				// An empty login chooses Windows integrated security and leaves the password out.
				// Any non-empty login puts the password as plain text into the string, and that
				// string is saved to XML.
				if (_loginName == String.Empty)
					return String.Format("Server = {0}; Database = {1}; Trusted_Connection = True;", _serverName, _databaseName);
				else
					return String.Format("Server = {0}; Database = {1}; User Id = {2}; Password = {3}; Trusted_Connection = False", _serverName, _databaseName, _loginName, _password);
			}
		}

		/// <summary>
		/// The name or network address of the instance of SQL Server to connect to. 
		/// </summary>
		[
		Category("Database"),
		Description("Name of the database server (if you are using SQL Server Express the default is COMPUTER_NAME\\SQLExpress where the COMPUTER_NAME is the name of the computer where the SQL Server Express installation resides).")
		]
		public string ServerName
		{
			get{return _serverName;}
			set 
			{
				if (_serverName != value)
				{
					_serverName = value;
					Changed = true;
				}
			}
		}

		/// <summary>
		/// The name of the database.
		/// </summary>
		[
		Category("Database"),
		Description("Name of the database (APS400nAdministrator by default).")
		]
		public string DatabaseName
		{
			get
			{
				// The name is pinned. A different value read by LoadCfg is replaced on the next
				// read of this property, and since ConnectionString uses the field, the stored
				// name is forced here rather than there.
				if (_databaseName != "APS400nAdministrator")
					_databaseName = "APS400nAdministrator";
				return _databaseName;
			}
		}

		/// <summary>
		/// Login name for the SQL server standard security
		/// </summary>
		[
		Category("Security"),
		Description("Login name for the SQL server security or blank for Windows NT Integrated Security (recomended).")
		]
		public string LoginName
		{
			get{return _loginName;}
			set
			{
				if(_loginName != value)
				{
					_loginName = value;
					Changed = true;
				}
			}
		}

		/// <summary>
		/// Password for the SQL server standard security
		/// </summary>
		[Category("Security"),
		Description("Password for the SQL server standard security (not recomended).")
		]
		public string Password
		{
			get{return _password;}
			set
			{
				if(_password != value)
				{
					_password = value;
					Changed = true;
				}
			}
		}
		#endregion //Public properties

		/// <summary>
		/// Create a new instance of the SystemDatabaseCfg class with default values. 
		/// </summary>
		public SystemDatabaseCfg() : base()
		{
			_nodeName = "SystemDatabase";
		}

		/// <summary>
		/// Load configuration from specified XmlNode.
		/// </summary>
		/// <param name="n">Source node.</param>
		/// <returns>Success.</returns>
		public virtual bool LoadCfg(XmlNode n)
		{
			if (!base.LoadCfg(n))
				return false;

			if (n.Attributes["ConnectionString"] != null)
			{
				// Parsing splits on ';' and then on the first '=', so a value may contain '='.
				string[] strs = n.Attributes["ConnectionString"].Value.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				foreach (string subStr in strs)
				{
					string[] def = subStr.Split("=".ToCharArray(), 2, StringSplitOptions.RemoveEmptyEntries);
					if (def.Length == 2)
					{
						def[0] = def[0].Trim(" ".ToCharArray());
						def[1] = def[1].Trim(" ".ToCharArray());
						// Keys are compared without regard to case. Unknown keys, such as
						// Trusted_Connection, are ignored because they come back from the login
						// being empty or not.
						if (String.Compare(def[0], "Server", true) == 0)
						{
							_serverName = def[1];
						}
						else if (String.Compare(def[0], "Database", true) == 0)
						{
							_databaseName = def[1];
						}
						else if (String.Compare(def[0], "User Id", true) == 0)
						{
							_loginName = def[1];
						}
						else if (String.Compare(def[0], "Password", true) == 0)
						{
							_password = def[1];
						}
					}
				}
			}
			Changed = false;
			return true;
		}
		/// <summary>
		/// Save all configuration to XmlElement.
		/// </summary>
		/// <param name="doc">XmlDocument which will be parent document for the new XmlElement.</param>
		/// <returns>Saved configuration in XmlElement.</returns>
		public virtual XmlElement SaveCfg(XmlDocument doc)
		{			
			XmlElement result = base.SaveCfg(doc);
			// Only the combined connection string is stored, and it is split back into fields on
			// load.
			result.SetAttribute("ConnectionString", ConnectionString);

			Changed = false;
			return result;
		}

		/// <summary>
		/// Create string representation of the DatabaseCfg.
		/// </summary>
		/// <returns></returns>
		public override String ToString()
		{
			if (String.IsNullOrEmpty(Description))
				return "System database";
			else
				return String.Format("System database ({0})", Description);
		}

	}
}
