using Velneto.RISr2.UI.Main_Components.DataWindowViewers;

namespace Velneto.RISr2.velvoNor
{
    /// <summary>
    /// Defines the additional verification fields that can be assigned within a verify control
    /// </summary>
    public class RISExtendedContext : RISContext
    {
        /// <summary>
        /// Addendum starts as an empty string rather than null, but the setter accepts null.
        /// </summary>
        private string strAddendum = string.Empty;
        /// <summary>
        /// All keys read 0 until a caller assigns them, so 0 is what an unassigned key looks like.
        /// </summary>
        private decimal decVerified1ByResourceIDKey = 0;
        private decimal decVerified2ByResourceIDKey = 0;
        private decimal decVerified3ByResourceIDKey = 0;
        private decimal decSPSCodeKey = 0;

        /// <summary>
        /// Cummulative resource and timestamp information for verification processing
        /// </summary>
        public string Addendum
        {
            get
            {
                return strAddendum;
            }

            set
            {
                strAddendum = value;
            }
        }

        /// <summary>
        /// Foreign key reference to the resource used performing verification_1
        /// </summary>
        public decimal Verified1ByResourceIDKey
        {
            get
            {
                return decVerified1ByResourceIDKey;
            }

            set
            {
                decVerified1ByResourceIDKey = value;
            }
        }

        /// <summary>
        /// Foreign key reference to the resource used performing verification_2
        /// </summary>
        public decimal Verified2ByResourceIDKey
        {
            get
            {
                return decVerified2ByResourceIDKey;
            }

            set
            {
                decVerified2ByResourceIDKey = value;
            }
        }

        /// <summary>
        /// Foreign key reference to the resource used performing verification_3
        /// </summary>
        public decimal Verified3ByResourceIDKey
        {
            get
            {
                return decVerified3ByResourceIDKey;
            }

            set
            {
                decVerified3ByResourceIDKey = value;
            }
        }

        /// <summary>
        /// The SPS Procedure code for this set of controls verification information
        /// </summary>
        public decimal SPSCodeKey
        {
            get
            {
                return decSPSCodeKey;
            }

            set
            {
                decSPSCodeKey = value;
            }
        }
    }



}
