using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A module (reader) of a controller (table Moduly).
	/// </summary>
	public class IDModuleDefinition
	{
		/// <summary>Values of Moduly.Priznaky.</summary>
		public enum IDModuleType
		{
			Reader = 0,
			IdreadingModule = 1,
			APSReader = 2
		}

		public IDModuleDefinition()
		{
			Text = string.Empty;
			SystemEvents = new IDSystemEventCollection();
		}

		public int HWController { get; set; }
		public int HWAddress { get; set; }
		public string Text { get; set; }
		public IDModuleType Flags { get; set; }
		public long SerialNumber { get; set; }
		/// <summary>The data last written to an APS Key reader (Moduly.PlainData).</summary>
		public byte[] PlainData { get; set; }
		public bool Deleted { get; set; }
		public IDSystemEventCollection SystemEvents { get; set; }
		/// <summary>The owner controller, or its name, as the caller sets it.</summary>
		public object Tag { get; set; }

		public string SerialNumberString
		{
			get { return SerialNumber.ToString("X8"); }
		}

		public string ComboBoxString
		{
			get { return string.Format("{0} - {1}", HWAddress, Text); }
		}

		public override string ToString()
		{
			return ComboBoxString;
		}

		/// <summary>
		/// The data an APS Key reader should hold: the system properties, the time plans by id,
		/// the holidays and the access groups the reader admits offline.
		/// </summary>
		public byte[] GetAPSKeyReaderActualPlainData(IDSystemProperties properties, SortedList<int, byte[]> timePlans, List<DateTime> holidays, List<int> offlineAccess)
		{
			using (MemoryStream ms = new MemoryStream())
			using (BinaryWriter w = new BinaryWriter(ms))
			{
				w.Write((byte)properties.CardLength);
				w.Write((byte)properties.APSKeyIndexResident);
				w.Write((byte)properties.APSKeyIndexHotel);
				w.Write((byte)properties.APSKeyIndexVisitor);
				w.Write((byte)properties.APSKeyIndexSpecial);
				w.Write(properties.UseCardExpiration);
				w.Write((ushort)timePlans.Count);
				foreach (KeyValuePair<int, byte[]> plan in timePlans)
				{
					w.Write((ushort)plan.Key);
					w.Write((ushort)plan.Value.Length);
					w.Write(plan.Value);
				}
				w.Write((ushort)holidays.Count);
				foreach (DateTime day in holidays.OrderBy(d => d))
				{
					w.Write((ushort)day.Year);
					w.Write((byte)day.Month);
					w.Write((byte)day.Day);
				}
				w.Write((ushort)offlineAccess.Count);
				foreach (int group in offlineAccess.OrderBy(g => g))
				{
					w.Write((ushort)group);
				}
				w.Flush();
				return ms.ToArray();
			}
		}
	}
}
