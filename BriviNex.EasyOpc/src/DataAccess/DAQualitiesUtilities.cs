using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess
{
    [ComVisible(false)]
    public static class DAQualitiesUtilities
    {
        //
        // Contract verification is turned off, because Utilities are - *by design* - permissive - accepting all bits
        // that are beyond the defined values as well.
        //
        [ContractVerification(false)]
        public static DAQualities FromInt32(int value)
        {
            // The cast never throws or checks. Any int, including zero, negative or undefined bit
            // combinations, passes through with every bit kept.
            return (DAQualities)value;
        }
    }
}
