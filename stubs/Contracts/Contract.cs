// Stand-in for the Code Contracts binary rewriter's runtime behaviour (the rewriter can't be had).
// Without the rewriter every Contract.Requires<TException> call of mscorlib's Contract fails,
// whatever its condition. This source copy wins over mscorlib's (CS0436) and does what the
// rewritten code did: a failed Requires<TException> throws a new TException; the other calls
// are conditional on CONTRACTS_FULL as in the framework, and compile away.
namespace System.Diagnostics.Contracts
{
    using System.Collections.Generic;

    internal static class Contract
    {
        public static void Requires<TException>(bool condition) where TException : Exception
        {
            if (!condition)
                throw (TException)Activator.CreateInstance(typeof(TException));
        }

        public static void Requires<TException>(bool condition, string userMessage) where TException : Exception
        {
            if (!condition)
                throw (TException)Activator.CreateInstance(typeof(TException), userMessage);
        }

        [Conditional("CONTRACTS_FULL")]
        public static void Requires(bool condition) { }

        [Conditional("CONTRACTS_FULL")]
        public static void Requires(bool condition, string userMessage) { }

        [Conditional("CONTRACTS_FULL")]
        public static void Ensures(bool condition) { }

        [Conditional("CONTRACTS_FULL")]
        public static void Ensures(bool condition, string userMessage) { }

        [Conditional("CONTRACTS_FULL")]
        public static void EndContractBlock() { }

        [Conditional("CONTRACTS_FULL")]
        public static void Assert(bool condition) { }

        [Conditional("CONTRACTS_FULL")]
        public static void Assume(bool condition) { }

        public static bool ForAll<T>(IEnumerable<T> collection, Predicate<T> predicate)
        {
            foreach (T element in collection)
                if (!predicate(element))
                    return false;
            return true;
        }

        public static bool ForAll(int fromInclusive, int toExclusive, Predicate<int> predicate)
        {
            for (int i = fromInclusive; i < toExclusive; i++)
                if (!predicate(i))
                    return false;
            return true;
        }

        public static T Result<T>() { return default(T); }

        public static T ValueAtReturn<T>(out T value) { value = default(T); return value; }
    }
}
