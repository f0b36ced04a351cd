using System.Data;
using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.velvoNor.Utils
{
    public static class PatientIdListExtention
    {
        /// <summary>
        /// Get the primary (if exists and preferPrimaryPatientIdOverFirstPatientId is set to true) or first PatientData.PATIENT_ID_LISTRow. 
        /// </summary>
        /// <param name="patientIdListDataTable"></param>
        /// <returns></returns>
        public static PatientDetail.PATIENT_ID_LISTRow GetPrimaryOrFirstPatientId(this PatientDetail.PATIENT_ID_LISTDataTable patientIdListDataTable)
        {
            // When the option is not 'Y', the first row is always returned, even if another row is
            // marked primary.
            if (GUIConfiguration.getInstance().getChar("PreferPrimaryPatientIdOverFirstPatientId") == 'Y')
            {
                DataRow[] primaryRow = patientIdListDataTable.Select("PRIMARY = 'Y'");
                if (primaryRow.Length > 0)
                    return (PatientDetail.PATIENT_ID_LISTRow)primaryRow[0];
            }

            // Throws IndexOutOfRangeException on an empty table; callers must pass at least one
            // row.
            return (PatientDetail.PATIENT_ID_LISTRow)patientIdListDataTable.Rows[0];
        }
    }
}
