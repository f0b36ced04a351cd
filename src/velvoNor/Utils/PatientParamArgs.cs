/*
 * Carries patient and order details as event data: a settable holder for the patient key,
 * identifiers, name, visit and a data set container, plus a constructor that copies another
 * instance field by field.
 */
using System;
using Velneto.RISr2.Datastore.WebReference;



namespace Velneto.RISr2.velvoNor.Utils
{
    public class PatientParamArgs : System.EventArgs
    {
        private decimal myPatientPK;
        private Velneto.RISr2.Datastore.WebReference.DataSetContainer myDSC;
        private string myPatientID;
        private string myAssigningAuthority;
        private decimal myOrderCode;
        private string myFullName;
        private string myVisitID;
        
        public PatientParamArgs()
        {}
        /// <summary>
        /// A null source leaves every field at its default, zero for the two decimals and null for
        /// the rest, exactly as the parameterless constructor does.
        /// </summary>
        public PatientParamArgs(PatientParamArgs myPatArgs)
        {
            if (myPatArgs == null)
                return;
            myPatientPK = myPatArgs.myPatientPK;
            myDSC = myPatArgs.myDSC;
            myPatientID = myPatArgs.myPatientID;
            myAssigningAuthority = myPatArgs.myAssigningAuthority;
            myOrderCode = myPatArgs.myOrderCode;
            myFullName = myPatArgs.myFullName;
            myVisitID = myPatArgs.myVisitID;
        }

        /// <summary>
        /// Each property reads and writes its backing field directly with no validation, so an
        /// unset key reads as 0, indistinguishable from a real zero.
        /// </summary>
        public decimal patientPK
        {
            get { return myPatientPK; }
            set { myPatientPK = value; }
        }

        public DataSetContainer aDSC
        {
            get { return myDSC; }
            set { myDSC = value; }
        }

        public string PatientID
        {
            get { return myPatientID; }
            set { myPatientID = value; }
        }

        public string AssigningAuthority
        {
            get { return myAssigningAuthority; }
            set { myAssigningAuthority = value; }
        }

        public decimal OrderCode
        {
            get { return myOrderCode; }
            set { myOrderCode = value; }
        }

        public string FullName
        {
            get { return myFullName; }
            set { myFullName = value; }
        }

        public string VisitID
        {
            get { return myVisitID; }
            set { myVisitID = value; }
        }
    }
}
