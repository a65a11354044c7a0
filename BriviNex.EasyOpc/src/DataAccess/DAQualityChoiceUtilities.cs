using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess
{
    [ComVisible(false)]
    public static class DAQualityChoiceUtilities
    {
        //
        // Contract verification is turned off, because Utilities are - *by design* - permissive - accepting all bits
        // that are beyond the defined values as well.
        //
        [ContractVerification(false)]
        public static DAQualityChoice FromInt32(int value)
        {
            // The cast performs no range check, so a server code outside the defined choices is
            // returned unchanged instead of failing conversion.
            return (DAQualityChoice)value;
        }
    }
}
