using System;
using System.Data;

namespace Imaging.SQL
{
	/// <summary>
	/// The presentations shared with a patient: the shared-media library.
	/// </summary>
	public static class PatientShares
	{
		/// <summary>
		/// Index -1 puts the share after the patient's others. A presentation already shared with
		/// the patient, or no patient, is refused.
		/// </summary>
		public static bool AddPatientShare(string presID, Guid patID, int index)
		{
			if (!dbAquariumPlaylists.IsGUID(presID) || patID == Guid.Empty)
				return false;

			dbConnection sql = new dbConnection();
			dbQueryParameters parameters = new dbQueryParameters();
			parameters.Add("@presID", SqlDbType.UniqueIdentifier, new Guid(presID));
			parameters.Add("@patID", SqlDbType.UniqueIdentifier, patID);

			if (index == -1)
			{
				DataTableReader data = sql.OpenRecordset("SELECT COUNT(*) FROM AquariumShares WHERE patID = @patID", parameters);
				if (data == null || !data.Read())
					return false;
				index = data.GetInt32(0);
			}
			parameters.Add("@shareIndex", SqlDbType.Int, index);
			return sql.ExecuteCommand("INSERT INTO AquariumShares (presID, patID, shareIndex) VALUES (@presID, @patID, @shareIndex)", parameters) > 0;
		}
	}
}
