using System;
using System.Collections.Generic;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Applies or prolongs EHS trainings of a contract member: the trainings checked get the date
	/// they are valid to.
	/// </summary>
	public class ApplyEHSTrainingProlongDlg : BaseDlg
	{
		private static string rsCaption = "Proškolení - {0}";
		private static string rsTrainings = "Školení:";
		private static string rsValidTo = "Platnost do:";
		private static string rsNoTraining = "Vyberte alespoň jedno školení.";
		private static string rsValidToInPast = "Platnost školení musí končit nejdříve dnes.";

		private CheckedListBox checkedListBoxTrainings;
		private DateTimePicker dateTimePickerValidTo;

		private ApplyEHSTrainingProlongDlg(IDPerson person, IDDatabase database) : base(string.Format(rsCaption, person), 380, 340)
		{
			checkedListBoxTrainings = AddRow(rsTrainings, new CheckedListBox { Name = "checkedListBoxTrainings", CheckOnClick = true });
			dateTimePickerValidTo = AddRow(rsValidTo, new DateTimePicker { Name = "dateTimePickerValidTo", Format = DateTimePickerFormat.Short, Value = DateTime.Today.AddYears(1) });
			foreach (int id in database.EHSTrainingGetIdList(false))
				checkedListBoxTrainings.Items.Add(database.EHSTrainingLoad(id));
		}

		protected override bool ValidateInput()
		{
			if (checkedListBoxTrainings.CheckedItems.Count == 0)
				return Refuse(rsNoTraining, checkedListBoxTrainings);
			if (dateTimePickerValidTo.Value.Date < DateTime.Today)
				return Refuse(rsValidToInPast, dateTimePickerValidTo);
			return true;
		}

		/// <summary>
		/// The trainings applied to the person (Id 0, valid to the end of the chosen day), or null
		/// when the dialog is cancelled.
		/// </summary>
		public static List<EHSAppliedTraining> Edit(IDPerson loggedInUser, IDPerson person, IDDatabase database)
		{
			using (ApplyEHSTrainingProlongDlg dlg = new ApplyEHSTrainingProlongDlg(person, database))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return null;
				List<EHSAppliedTraining> result = new List<EHSAppliedTraining>();
				foreach (EHSTraining t in dlg.checkedListBoxTrainings.CheckedItems)
					result.Add(new EHSAppliedTraining { Id_Person = person.Id, Id_EHSTraining = t.Id, ValidTo = dlg.dateTimePickerValidTo.Value.Date.AddDays(1).AddSeconds(-1) });
				return result;
			}
		}
	}
}
