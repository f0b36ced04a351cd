/*
 * Holds one process-wide flag that starts true and can only be cleared, by setRuntime; Check reads
 * it.
 */
namespace Velneto.RISr2.velvoNor.Utils
{
    public class DesignTime
    {
        private static bool mDesignTime = true;

        public DesignTime()
        {
        }

        public static void setRuntime()
        {
            mDesignTime = false;
        }

        public static bool Check
        {
            get { return mDesignTime; }
        }


    }
}
