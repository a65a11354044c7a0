/*
 * Defines the dual COM interface of VarType, which holds a COM VARTYPE. It exposes the type as a
 * VarTypes member, as an integer and by standard name. It reports whether the type is an array or
 * can serve as an element, and converts between array and element types. DispId 0 makes
 * DisplayString the default member for late-bound clients.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComInterop;

namespace BriviNex.BaseLib.ComInterop
{
	/// <summary>
	/// Interface of the <see cref="VarType"/> class.
	/// </summary>
	/// <exclude/>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
	[Guid("C5CA79AC-1310-4EAA-AFF4-8D5C48C2A4A4")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[InterfaceKind(ComInterfaceKind.ConcreteClassInterface)]
	[Description("Data type specifications used in COM. Contains .NET equivalents of COM VARTYPE.")]
	public interface _VarType
	{
		#region Non-Interface Members
		// ReSharper disable InconsistentNaming

		[CanBeNull]
		[DispId(0)]
		string DisplayString { [Description("The display string for the current object.")] get; }

		[Description("Returns a string that represents the current object.")]
		[CanBeNull]
		new string ToString();

		/// <summary>
		/// Equals takes an object, so a COM caller can compare against any VARIANT; what counts as
		/// equal is decided by the implementing class.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		bool Equals([CanBeNull] object obj);

		/// <summary>
		/// Keep consistent with Equals: objects that compare equal must return the same hash code.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CanBeNull]
		new Type GetType();
		#endregion // Non-Interface Members


		/// <summary>
		/// The Testing.InvalidValue attribute records "unk" as a StandardName whose assignment is
		/// expected to throw ArgumentException.
		/// </summary>
		[Testing.InvalidValue("unk", typeof(ArgumentException))]
		[NotNull]
		string StandardName
		{
			[Description("A symbolic name of the current VarType if it has a standard name. Empty otherwise.")]
			[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
			get;
			// The setter accepts null while the getter is annotated never to return null.
			[param: CanBeNull]set;
		}
    
		/// <summary>
		/// A VarTypes value need not be a named member. C# enums accept any value of their
		/// underlying int, so a value such as 15, which VarTypes leaves unnamed, can still be
		/// stored here.
		/// </summary>
		VarTypes InternalValue { [Description("The enumerated value of the data type.")] get; set; }
    
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
		bool IsArray { [Description("Gets a value indicating whether the VarType is an array.")] get; }
    
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
		bool IsElementType { [Description("Gets a value indicating whether the VarType can be an array element type.")] get; }
    
		int NumericalValue { [Description("The numerical (integer) value of the data type.")] get; set; }


		/// <summary>
		/// In VarTypes, each ArrayOfX constant is the Array flag OR'd with X. For example,
		/// ArrayOfI4 = 0x2000 | 3 = 0x2003 (8195), and ArrayOfR8 = 0x2005. This result is annotated
		/// as possibly null, while MakeArrayType's result is annotated never null.
		/// </summary>
		[Description("Returns the VarType of the elements encompassed by the current array.")]
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
		VarType GetElementType();
    
		[Description("Returns a VarType object representing an array of the current type.")]
		[NotNull]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
		VarType MakeArrayType();
	}
}
