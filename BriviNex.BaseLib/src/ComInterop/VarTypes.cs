using System;
using System.ComponentModel;
using BriviNex.BaseLib.Annotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.ComInterop
{
	/// <summary>
	/// Contains pre-defined constants of VarType internal values.
	/// </summary>
	/// <remarks>
	/// <para>VARTYPE is a basic "meta" type used throughout COM to indicate the type of an element (like a parameter,
	/// or a field).</para> <para>VARTYPE is a simple WORD, composed of an element type (one of the VT_ values) and
	/// optional flags.</para>
	/// </remarks>
	/// <seealso href="https://learn.microsoft.com/en-us/windows/win32/api/wtypes/ne-wtypes-varenum">VARENUM Enumeration</seealso>
	/// <seealso href="https://learn.microsoft.com/en-us/previous-versions/windows/desktop/midl/vartype">VARTYPE</seealso>
	[DesignableAttribute]
	[ComVisible(true)]
	[CLSCompliant(true)]
	[SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
	[Guid("1EF418B3-D92F-4B99-BE91-4111FA38B5DB")]
	[Description("Contains pre-defined constants of VarType internal values.")]
	public enum VarTypes
	{
		/// <summary>
		/// VT_EMPTY. Indicates that a value was not specified.
		/// </summary>
		[Description("VT_EMPTY. Indicates that a value was not specified.")]
		Empty = 0,

		/// <summary>
		/// VT_NULL. Indicates a null value, similar to a null value in SQL.
		/// </summary>
		[Description("VT_NULL. Indicates a null value, similar to a null value in SQL.")]
		Null = 1,

		/// <summary>
		/// VT_I2. Indicates a short integer.
		/// </summary>
		[Description("VT_I2. Indicates a short integer.")]
		I2 = 2,

		/// <summary>
		/// VT_I4. Indicates a long integer.
		/// </summary>
		[Description("VT_I4. Indicates a long integer.")]
		I4 = 3,

		/// <summary>
		/// VT_R4. Indicates a float value.
		/// </summary>
		[Description("VT_R4. Indicates a float value.")]
		R4 = 4,

		/// <summary>
		/// VT_R8. Indicates a double&gt; value.
		/// </summary>
		[Description("VT_R8. Indicates a double> value.")]
		R8 = 5,

		/// <summary>
		/// VT_CY. Indicates a currency value.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1706:ShortAcronymsShouldBeUppercase")]
		[Description("VT_CY. Indicates a currency value.")]
		Cy = 6,

		/// <summary>
		/// VT_DATE. Indicates a DATE value.
		/// </summary>
		[Description("VT_DATE. Indicates a DATE value.")]
		Date = 7,

		/// <summary>
		/// VT_BSTR. Indicates a BSTR string.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[Description("VT_BSTR. Indicates a BSTR string.")]
		BStr = 8,

		/// <summary>
		/// VT_DISPATCH. Indicates an IDispatch pointer.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IDispatch")]
		[Description("VT_DISPATCH. Indicates an IDispatch pointer.")]
		Dispatch = 9,

		/// <summary>
		/// VT_ERROR. Indicates an SCODE.
		/// </summary>
		[Description("VT_ERROR. Indicates an SCODE.")]
		Error = 10,

		/// <summary>
		/// VT_BOOL. Indicates a Boolean value.
		/// </summary>
		[Description("VT_BOOL. Indicates a Boolean value.")]
		Bool = 11,

		/// <summary>
		/// VT_VARIANT. Indicates a VARIANT far pointer.
		/// </summary>
		[Description("VT_VARIANT. Indicates a VARIANT far pointer.")]
		Variant = 12,

		/// <summary>
		/// VT_UNKNOWN. Indicates an IUnknown pointer.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IUnknown")]
		[Description("VT_UNKNOWN. Indicates an IUnknown pointer.")]
		Unknown = 13,

		/// <summary>
		/// VT_DECIMAL. Indicates a decimal value.
		/// </summary>
		[Description("VT_DECIMAL. Indicates a decimal value.")]
		Decimal = 14,

		/// <summary>
		/// VT_I1. Indicates a char value.
		/// </summary>
		[Description("VT_I1. Indicates a char value.")]
		I1 = 16,

		/// <summary>
		/// VT_UI1. Indicates a byte.
		/// </summary>
		[Description("VT_UI1. Indicates a byte.")]
		UI1 = 17,

		/// <summary>
		/// VT_UI2. Indicates an unsigned short.
		/// </summary>
		[Description("VT_UI2. Indicates an unsigned short.")]
		UI2 = 18,

		/// <summary>
		/// VT_UI4. Indicates an unsigned long.
		/// </summary>
		[Description("VT_UI4. Indicates an unsigned long.")]
		UI4 = 19,

		/// <summary>
		/// VT_I8. Indicates a 64-bit integer.
		/// </summary>
		[Description("VT_I8. Indicates a 64-bit integer.")]
		I8 = 20,

		/// <summary>
		/// VT_UI8. Indicates an 64-bit unsigned integer.
		/// </summary>
		[Description("VT_UI8. Indicates an 64-bit unsigned integer.")]
		UI8 = 21,

		/// <summary>
		/// VT_INT. Indicates an integer value.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		[Description("VT_INT. Indicates an integer value.")]
		Int = 22,

		/// <summary>
		/// VT_UINT. Indicates an unsigned integer value.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		[Description("VT_UINT. Indicates an unsigned integer value.")]
		UInt = 23,

		/// <summary>
		/// VT_VOID. Indicates a C style void.
		/// </summary>
		[Description("VT_VOID. Indicates a C style void.")]
		Void = 24,

		/// <summary>
		/// VT_HRESULT. Indicates an HRESULT.
		/// </summary>
		[Description("VT_HRESULT. Indicates an HRESULT.")]
		HResult = 25,

		/// <summary>
		/// VT_PTR. Indicates a pointer type.
		/// </summary>
		[Description("VT_PTR. Indicates a pointer type.")]
		Ptr = 26,

		/// <summary>
		/// VT_SAFEARRAY. Indicates a SAFEARRAY. Not valid in a VARIANT.
		/// </summary>
		[Description("VT_SAFEARRAY. Indicates a SAFEARRAY. Not valid in a VARIANT.")]
		SafeArray = 27,

		/// <summary>
		/// VT_CARRAY. Indicates a C style array.
		/// </summary>
		[Description("VT_CARRAY. Indicates a C style array.")]
		CArray = 28,

		/// <summary>
		/// VT_USERDEFINED. Indicates a user defined type.
		/// </summary>
		[Description("VT_USERDEFINED. Indicates a user defined type.")]
		UserDefined = 29,

		/// <summary>
		/// VT_LPSTR. Indicates a null-terminated string.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[Description("VT_LPSTR. Indicates a null-terminated string.")]
		LPStr = 30,

		/// <summary>
		/// VT_LPWSTR. Indicates a wide string terminated by a null.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[Description("VT_LPWSTR. Indicates a wide string terminated by a null.")]
		LPWStr = 31,

		/// <summary>
		/// VT_RECORD. Indicates a user defined type.
		/// </summary>
		[Description("VT_RECORD. Indicates a user defined type.")]
		Record = 36,

		/// <summary>
		/// VT_INT_PTR.
		/// </summary>
		[Description("VT_INT_PTR.")]
		IntPtr = 37,

		/// <summary>
		/// VT_UINT_PTR.
		/// </summary>
		[Description("VT_UINT_PTR.")]
		UIntPtr = 38,

		/// <summary>
		/// VT_FILETIME. Indicates a FILETIME value.
		/// </summary>
		[Description("VT_FILETIME. Indicates a FILETIME value.")]
		FileTime = 64,

		/// <summary>
		/// VT_BLOB. Indicates length prefixed bytes.
		/// </summary>
		[Description("VT_BLOB. Indicates length prefixed bytes.")]
		Blob = 65,

		/// <summary>
		/// VT_STREAM. Indicates that the name of a stream follows.
		/// </summary>
		[Description("VT_STREAM. Indicates that the name of a stream follows.")]
		Stream = 66,

		/// <summary>
		/// VT_STORAGE. Indicates that the name of a storage follows.
		/// </summary>
		[Description("VT_STORAGE. Indicates that the name of a storage follows.")]
		Storage = 67,

		/// <summary>
		/// VT_STREAMED_OBJECT. Indicates that a stream contains an object.
		/// </summary>
		[Description("VT_STREAMED_OBJECT. Indicates that a stream contains an object.")]
		StreamedObject = 68,

		/// <summary>
		/// VT_STORED_OBJECT. Indicates that a storage contains an object.
		/// </summary>
		[Description("VT_STORED_OBJECT. Indicates that a storage contains an object.")]
		StoredObject = 69,

		/// <summary>
		/// VT_BLOB_OBJECT. Indicates that a blob contains an object.
		/// </summary>
		[Description("VT_BLOB_OBJECT. Indicates that a blob contains an object.")]
		BlobObject = 70,

		/// <summary>
		/// VT_CF. Indicates the clipboard format.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[SuppressMessage("Microsoft.Naming", "CA1706:ShortAcronymsShouldBeUppercase")]
		[Description("VT_CF. Indicates the clipboard format.")]
		Cf = 71,

		/// <summary>
		/// VT_CLSID. Indicates a class ID.
		/// </summary>
		[Description("VT_CLSID. Indicates a class ID.")]
		Clsid = 72,

		/// <summary>
		/// VT_VERSIONED_STREAM.
		/// </summary>
		[Description("VT_VERSIONED_STREAM.")]
		VersionedStream = 73,

		/// <summary>
		/// VT_BSTR_BLOB.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[Description("VT_BSTR_BLOB.")]
		BStrBlob = 0x0fff,

		/// <summary>
		/// VT_VECTOR. Indicates a simple, counted array.
		/// </summary>
		[Obsolete("There should be no need to use this constant.")]
		[Description("VT_VECTOR. Indicates a simple, counted array.")]
		Vector = 0x1000,

		/// <summary>
		/// VT_ARRAY. Indicates a SAFEARRAY pointer.
		/// </summary>
		[Obsolete("If possible, use ArrayOfXXXX constants to denote the array types.")]
		[Description("VT_ARRAY. Indicates a SAFEARRAY pointer.")]
		Array = 0x2000,

		/// <summary>
		/// VT_BYREF. Indicates that a value is a reference.
		/// </summary>
		[Obsolete("There should be no need to use this constant.")]
		[Description("VT_BYREF. Indicates that a value is a reference.")]
		ByRef = 0x4000,

		/// <summary>
		/// VT_RESERVED.
		/// </summary>
		[Obsolete("There should be no need to use this constant.")]
		[Description("VT_RESERVED.")]
		Reserved = 0x8000,

		/// <summary>
		/// VT_ILLEGAL.
		/// </summary>
		[Obsolete("There should be no need to use this constant.")]
		[Description("VT_ILLEGAL.")]
		Illegal = 0xffff,

		/// <summary>
		/// VT_ILLEGALMASKED.
		/// </summary>
		[Obsolete("There should be no need to use this constant.")]
		[Description("VT_ILLEGALMASKED.")]
		IllegalMasked = 0x0fff,

		/// <summary>
		/// VT_TYPEMASK.
		/// </summary>
		[Obsolete("There should be no need to use this constant.")]
		[Description("VT_TYPEMASK.")]
		TypeMask = 0x0fff,

		/// <summary>
		/// VT_ARRAY | VT_I2. Indicates an array of short integers.
		/// </summary>
		[Description("VT_ARRAY | VT_I2. Indicates an array of short integers.")]
		ArrayOfI2 = Array | I2,

		/// <summary>
		/// VT_ARRAY | VT_I4. Indicates an array of long integers.
		/// </summary>
		[Description("VT_ARRAY | VT_I4. Indicates an array of long integers.")]
		ArrayOfI4 = Array | I4,

		/// <summary>
		/// VT_ARRAY | VT_R4. Indicates an array of float values.
		/// </summary>
		[Description("VT_ARRAY | VT_R4. Indicates an array of float values.")]
		ArrayOfR4 = Array | R4,

		/// <summary>
		/// VT_ARRAY | VT_R8. Indicates an array of double values.
		/// </summary>
		[Description("VT_ARRAY | VT_R8. Indicates an array of double values.")]
		ArrayOfR8 = Array | R8,

		/// <summary>
		/// VT_ARRAY | VT_CY. Indicates an array of currency values.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1706:ShortAcronymsShouldBeUppercase")]
		[Description("VT_ARRAY | VT_CY. Indicates an array of currency values.")]
		ArrayOfCy = Array | Cy,

		/// <summary>
		/// VT_ARRAY | VT_DATE. Indicates an array of DATE values.
		/// </summary>
		[Description("VT_ARRAY | VT_DATE. Indicates an array of DATE values.")]
		ArrayOfDate = Array | Date,

		/// <summary>
		/// VT_ARRAY | VT_BSTR. Indicates an array of BSTR strings.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[Description("VT_ARRAY | VT_BSTR. Indicates an array of BSTR strings.")]
		ArrayOfBStr = Array | BStr,

		/// <summary>
		/// VT_ARRAY | VT_DISPATCH. Indicates an array of IDispatch pointers.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IDispatch")]
		[Description("VT_ARRAY | VT_DISPATCH. Indicates an array of IDispatch pointers.")]
		ArrayOfDispatch = Array | Dispatch,

		/// <summary>
		/// VT_ARRAY | VT_ERROR. Indicates an array of SCODE-s.
		/// </summary>
		[Description("VT_ARRAY | VT_ERROR. Indicates an array of SCODE-s.")]
		ArrayOfError = Array | Error,

		/// <summary>
		/// VT_ARRAY | VT_BOOL. Indicates an array of Boolean values.
		/// </summary>
		[Description("VT_ARRAY | VT_BOOL. Indicates an array of Boolean values.")]
		ArrayOfBool = Array | Bool,

		/// <summary>
		/// VT_ARRAY | VT_VARIANT. Indicates an array of VARIANT far pointers.
		/// </summary>
		[Description("VT_ARRAY | VT_VARIANT. Indicates an array of VARIANT far pointers.")]
		ArrayOfVariant = Array | Variant,

		/// <summary>
		/// VT_ARRAY | VT_UNKNOWN. Indicates an array of IUnknown pointers.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IUnknown")]
		[Description("VT_ARRAY | VT_UNKNOWN. Indicates an array of IUnknown pointers.")]
		ArrayOfUnknown = Array | Unknown,

		/// <summary>
		/// VT_ARRAY | VT_DECIMAL. Indicates an array of decimal values.
		/// </summary>
		[Description("VT_ARRAY | VT_DECIMAL. Indicates an array of decimal values.")]
		ArrayOfDecimal = Array | Decimal,

		/// <summary>
		/// VT_ARRAY | VT_RECORD. Indicates an array of user defined types.
		/// </summary>
		[Description("VT_ARRAY | VT_RECORD. Indicates an array of user defined types.")]
		ArrayOfRecord = Array | Record,

		/// <summary>
		/// VT_ARRAY | VT_I1. Indicates an array of char values.
		/// </summary>
		[Description("VT_ARRAY | VT_I1. Indicates an array of char values.")]
		ArrayOfI1 = Array | I1,

		/// <summary>
		/// VT_ARRAY | VT_UI1. Indicates an array of byte-s.
		/// </summary>
		[Description("VT_ARRAY | VT_UI1. Indicates an array of byte-s.")]
		ArrayOfUI1 = Array | UI1,

		/// <summary>
		/// VT_ARRAY | VT_UI2. Indicates an array of unsigned short-s.
		/// </summary>
		[Description("VT_ARRAY | VT_UI2. Indicates an array of unsigned short-s.")]
		ArrayOfUI2 = Array | UI2,

		/// <summary>
		/// VT_ARRAY | VT_UI4. Indicates an array of unsigned long-s.
		/// </summary>
		[Description("VT_ARRAY | VT_UI4. Indicates an array of unsigned long-s.")]
		ArrayOfUI4 = Array | UI4,

		/// <summary>
		/// VT_ARRAY | VT_INT. Indicates an array of integer values.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		[Description("VT_ARRAY | VT_INT. Indicates an array of integer values.")]
		ArrayOfInt = Array | Int,

		/// <summary>
		/// VT_ARRAY | VT_UINT. Indicates an array of unsigned integer values.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		[Description("VT_ARRAY | VT_UINT. Indicates an array of unsigned integer values.")]
		ArrayOfUInt = Array | UInt,

		// Other names of I2 and I4. Marked obsolete, so that the standard names stay I2 and I4.

		/// <summary>
		/// Another name of <see cref="I2"/>.
		/// </summary>
		[Obsolete("Another name of I2.")]
		Int16 = I2,

		/// <summary>
		/// Another name of <see cref="I4"/>.
		/// </summary>
		[Obsolete("Another name of I4.")]
		Int32 = I4,
	}
}
