using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess
{
    [ComVisible(false)]
    public static class DAStatusChoiceUtilities
    {
        //
        // Contract verification is turned off, because Utilities are - *by design* - permissive - accepting all bits
        // that are beyond the defined values as well.
        //
        [ContractVerification(false)]
        public static DAStatusChoice FromInt32(int value)
        {
            // No validation happens here. Undefined codes survive as numeric enum values, so
            // callers must handle choices without a named member.
            return (DAStatusChoice)value;
        }
    }
}
