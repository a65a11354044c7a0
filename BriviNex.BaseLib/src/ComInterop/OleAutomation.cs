using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.ComInterop
{
    /// <summary>
    /// Rules of OLE Automation for the types (<see cref="VarTypes"/> values) of data in a VARIANT
    /// and in a SAFEARRAY.
    /// </summary>
    [ComVisible(false)]
    public static class OleAutomation
    {
        /// <summary>
        /// Determines whether the type can be the element type of a SAFEARRAY (the types that have
        /// an ArrayOf... member in <see cref="VarTypes"/>).
        /// </summary>
        public static bool IsValidInSafeArray(int varType)
        {
            switch ((VarTypes)varType)
            {
                case VarTypes.I2:
                case VarTypes.I4:
                case VarTypes.R4:
                case VarTypes.R8:
                case VarTypes.Cy:
                case VarTypes.Date:
                case VarTypes.BStr:
                case VarTypes.Dispatch:
                case VarTypes.Error:
                case VarTypes.Bool:
                case VarTypes.Variant:
                case VarTypes.Unknown:
                case VarTypes.Decimal:
                case VarTypes.Record:
                case VarTypes.I1:
                case VarTypes.UI1:
                case VarTypes.UI2:
                case VarTypes.UI4:
                case VarTypes.Int:
                case VarTypes.UInt:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines whether the type can be held in a VARIANT: a basic type, an array
        /// (<see cref="VarTypes.Array"/>) of an element type valid in a SAFEARRAY, or a reference
        /// (<see cref="VarTypes.ByRef"/>) to one of these or to a VARIANT.
        /// </summary>
        public static bool IsValidInVARIANT(int varType)
        {
            var type = (VarTypes)varType;
            if ((type & VarTypes.ByRef) != 0)
            {
                type &= ~VarTypes.ByRef;
                if ((type == VarTypes.Empty) || (type == VarTypes.Null))
                    return false;
                if (type == VarTypes.Variant)
                    return true;
            }
            if ((type & VarTypes.Array) != 0)
                return IsValidInSafeArray((int)(type & ~VarTypes.Array));
            return (type != VarTypes.Variant) && (IsValidInSafeArray((int)type)
                || (type == VarTypes.Empty) || (type == VarTypes.Null) || (type == VarTypes.I8) || (type == VarTypes.UI8));
        }
    }
}
