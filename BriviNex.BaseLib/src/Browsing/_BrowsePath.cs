/*
 * Defines the COM-visible class interface of BrowsePath, a path built from a sequence of browse
 * names. It exposes views of the names, the length and emptiness of the path, and an escaped
 * absolute string form, plus operations that append, combine, compare prefixes and compute
 * relative paths. Several operations have a Try form that reports problems through its return
 * value. COM clients bind to the fixed Guid and to the member layout, so reordering, removing or
 * retyping a member breaks callers already built against it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComInterop;

namespace BriviNex.BaseLib.Browsing
{
	/// <summary>
	/// Interface of the <see cref="BrowsePath"/> class.
	/// </summary>
	/// <exclude/>
	[ComVisible(true)]
	[Guid("50FF10A3-BD27-403A-B511-982BDDB919A5")]
	[InterfaceKind(ComInterfaceKind.ConcreteClassInterface)]
	[Description("A sequence of strings (browse names) that denotes a path in a tree.")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _BrowsePath
	{
		#region Non-Interface Members
		// ReSharper disable InconsistentNaming

		[CanBeNull]
		[DispId(0)]
		string DisplayString { [Description("The display string for the current object.")] get; }

		/// <summary>
		/// Redeclared with new so COM clients can call it through this interface, like the other
		/// members of this region. A class that does not declare its own version satisfies it with
		/// the public method inherited from System.Object.
		/// </summary>
		[Description("Returns a string that represents the current object.")]
		[CanBeNull]
		new string ToString();

		[Description("Determines whether the specified object is equal to the current object.")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		bool Equals([CanBeNull] object obj);

		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CanBeNull]
		new Type GetType();
		#endregion // Non-Interface Members


		/// <summary>
		/// Annotated never to return null, so an empty path is seen as an empty collection.
		/// </summary>
		[NotNull]
		StringCollection BrowseNames { [Description("A sequence of browse names that form the browse path, starting from the root. May be an empty sequence.")] get; }

		bool IsEmpty { [Description("Determines whether the current browse path represents the root, i.e. is empty.")] get; }

		int Length { [Description("The length of the browse path, i.e. the count of the browse names it consists of.")] get; }

		/// <summary>
		/// The getter is annotated never to return null even though the setter accepts null, so a
		/// read needs no null check after any assignment. TryAssign is the non-setter way to assign
		/// an absolute string.
		/// </summary>
		[NotNull]
		string PathString { [Description("The browse path in an escaped string form; always absolute.")] get; [param: CanBeNull]set; }


		[Description("Appends a browse name to the end of the current browse path.")]
		void AppendBrowseName([CanBeNull] string browseName);
    
		[Description("Appends a relative browse path to the end of the current browse path. Maximum parent depth is also specified.")]
		void AppendRelative([CanBeNull] string more, int maximumParentDepth);
    
		/// <summary>
		/// Returns the concrete BrowsePath rather than this interface, so COM clients receive the
		/// class's default interface.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		BrowsePath Clone();
    
		[Description("Combines the current browse path with a given relative browse path string.")]
		void Combine([CanBeNull] string more);
    
		/// <summary>
		/// path2 is typed as object so a COM caller can pass any VARIANT; which types are accepted
		/// is up to the implementing class. For example, for the names (a, b, c) and (a, b, d), the
		/// common prefix is (a, b) and CommonPrefixLength gives 2.
		/// </summary>
		[Description("Determines the longest common prefix of the current browse path and a given browse path.")]
		[NotNull]
		StringCollection CommonPrefix([NotNull] object path2);
    
		[Description("Determines length of the longest common prefix of the current browse path and a given browse path.")]
		int CommonPrefixLength([NotNull] object path2);
    
		/// <summary>
		/// For example, (a, b) is a prefix of (a, b, c), while (a, c) is not.
		/// </summary>
		[Description("Determines whether a given browse path is a prefix of the current browse path.")]
		bool IsPrefix([NotNull] object prefix);
    
		[Description("Computes a relative path string that leads from the current browse to a given browse path, with specified maximum parent depth.")]
		[NotNull]
		string RelativeTo([NotNull] object toPath, int maximumParentDepth);
    
		/// <summary>
		/// Counterpart of AppendRelative that hands a parse problem back as a StringParsingError
		/// object. The result is annotated as possibly null, so test it before use.
		/// </summary>
		[Description("Attempts to append a relative browse path string to the current browse path, with specified maximum parent depth.")]
		[CanBeNull]
		StringParsingError TryAppendRelative([CanBeNull] string more, int maximumParentDepth);
    
		[Description("Attempts to assign an absolute browse path string to the current browse path object.")]
		[CanBeNull]
		StringParsingError TryAssign([CanBeNull] string absolute);
    
		[Description("Attempts to combine the current browse path with a given relative browse path string.")]
		[CanBeNull]
		StringParsingError TryCombine([CanBeNull] string more);
    
		/// <summary>
		/// Unlike the other Try members, it reports success as a bool and delivers the path through
		/// the out parameter. COM sees that parameter as a by-reference argument, and it is
		/// annotated as possibly null.
		/// </summary>
		[Description("Attempts to compute a relative path string that leads from the current browse to a given browse path.")]
		bool TryRelativeTo([NotNull] object toPath, int maximumParentDepth, [CanBeNull] out string relativeResult);
	}
}
