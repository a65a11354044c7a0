using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComplexEventProcessing
{
	/// <summary>
	/// Provides utility methods for Microsoft StreamInsight.
	/// </summary>
	[ComVisible(false)]
	public static class StreamInsightUtilities
	{
		/// <summary>
		/// Tells whether the code is being executed inside a Microsoft StreamInsight query.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This is useful when the code uses functionality that StreamInsight does not support,
		/// such as Unix timestamps (<c>DateTimeOffset</c>).
		/// See http://msdn.microsoft.com/en-us/library/ee362314.aspx .
		/// When the code detects that it cannot use unsupported functionality, it can switch to the one that
		/// StreamInsight can use.
		/// </para>
		/// <para>
		/// This relatively cheap check works by examining module name of methods in stack trace.
		/// It works only when StreamInsight engine assembly is loaded within the calling process.
		/// </para>
		/// </remarks>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool CalledFromStreamInsight()
		{
			// This walks every frame of the current thread's stack, so the cost grows with stack
			// depth. The NoInlining attribute keeps this method as a frame of its own.
			StackTrace stackTrace = new StackTrace();
			for (int index = 0; index < stackTrace.FrameCount; index++)
			{
				StackFrame stackFrame = stackTrace.GetFrame(index);
				MethodBase methodBase = stackFrame.GetMethod();
				// GetMethod can return null for some frames, for example native ones, and those
				// frames are skipped.
				if (methodBase != null)
				{
					string moduleFileName = methodBase.Module.Name;
					// The comparison is exact and case-sensitive against the module's file name. A
					// renamed or differently cased engine assembly would not be detected.
					if (moduleFileName == "Microsoft.ComplexEventProcessing.Engine.dll")
						return true;
				}
			}

			return false;
		}
	}
}
