/*
 * Holds process-wide static test state, an integer version and an assembly reference, which any
 * caller can set.
 */
using System.Reflection;

namespace Velneto.RISr2.velvoNor
{
    public class TestingDWVersion
    {
        private static int mTestVer = 0;
        public static int TestVer
        {
            get { return mTestVer; }
            set { mTestVer = value; }
        }
        public static Assembly curTestAsm = null;
    }
}
