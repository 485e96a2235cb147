namespace TF.Llt
{
	/// <summary>
	/// Result of the licence check of an application (IDDatabase.GetAPSLltResult): whether the
	/// database and the APS server are new enough and whether the licences suffice.
	/// </summary>
	public class LltResult
	{
		public LltResult(bool dbVersionSufficient, bool apsServerVersionSufficient, bool licensesSufficient)
		{
			DBVersionSufficient = dbVersionSufficient;
			APSServerVersionSufficient = apsServerVersionSufficient;
			LicensesSufficient = licensesSufficient;
		}

		public bool DBVersionSufficient { get; private set; }
		public bool APSServerVersionSufficient { get; private set; }
		public bool LicensesSufficient { get; private set; }
	}
}
