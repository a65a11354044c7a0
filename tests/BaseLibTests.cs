using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Console;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Parsing;
using BriviNex.BaseLib.Security.Cryptography;
using BriviNex.BaseLib.Utilities;
using Xunit;

namespace NSTalreTo.Tests
{
    // Rules of the BriviNex.BaseLib classes that the program's read and write jobs rest on.
    public class BaseLibTests
    {
        // A failed Contract.Requires<T> throws a T, with the message read from the embedded resources.
        [Fact]
        public void FailedRequiresThrowsItsExceptionType()
        {
            var exception = Assert.Throws<ArgumentException>(() => new BrowsePath().AppendBrowseName(""));

            Assert.Contains("browse name", exception.Message);
        }

        // The engine combines the failures of several calls into one exception.
        [Fact]
        public void SingleOrAggregateGivesTheOneExceptionOrAnAggregate()
        {
            var one = new InvalidOperationException();

            Assert.Same(one, new List<Exception> { one }.SingleOrAggregate());
            var many = new List<Exception> { one, new TimeoutException() }.SingleOrAggregate();
            Assert.Equal(2, Assert.IsType<AggregateException>(many).InnerExceptions.Count);
        }

        // A string becomes a browse path (relative to the root), with escaped characters kept in a name.
        [Fact]
        public void StringConvertsToBrowsePath()
        {
            BrowsePath path = "a/b&/c";

            Assert.Equal(new[] { "a", "b/c" }, path.BrowseNames);
            Assert.Equal("/a/b&/c", path.PathString);
        }

        [Fact]
        public void BadBrowsePathThrowsFormatExceptionWithItsError()
        {
            var exception = Assert.Throws<BrowsePathFormatException>(() => BrowsePath.Parse("/a/../.."));

            Assert.Equal(BrowsePathFormatErrorCode.ReferenceTooDeep, exception.FormatError.Code);
            Assert.Contains("/a/../..", exception.Message);
        }

        // MainModule logs a failed item by Succeeded and ErrorMessage; code and exception stay consistent.
        [Fact]
        public void OperationResultKeepsCodeAndExceptionConsistent()
        {
            Assert.Throws<ArgumentException>(() => new OperationResult(null, new TimeoutException(), 1));

            var result = new OperationResult(null, null, 0) { ErrorCode = -5 };
            Assert.False(result.Succeeded);
            Assert.Contains("-5", result.ErrorMessage);

            result.ErrorCode = 7;
            Assert.True(result.Succeeded);
            Assert.Null(result.ErrorMessage);
        }

        // The text of a result picks the section of the standard format that fits it.
        [Fact]
        public void OperationResultTextFollowsItsSection()
        {
            Assert.Equal("Success", new OperationResult().ToString());
            Assert.Equal("*** Failure -5 (0xFFFFFFFB): Timed out", new OperationResult(null, new TimeoutException("Timed out"), -5).ToString());
            Assert.Equal("Success; 42 {System.Int32}", new ValueResult(null, 42).ToString());
        }

        // A VARIANT array type maps back to the plain .NET array type it came from.
        [Fact]
        public void ArrayVarTypeGivesPlainArrayType()
        {
            Assert.Equal(typeof(int[]), VarTypeUtilities.TypeFromVarType(VarTypeUtilities.VarTypeFromType(typeof(int[]))));
        }

        // The CRC of an instance is the standard CRC-32, the same as the static Compute gives.
        [Fact]
        public void Crc32InstanceGivesTheStandardCrc()
        {
            var buffer = System.Text.Encoding.ASCII.GetBytes("123456789");

            using (var crc32 = new Crc32())
                Assert.Equal(0xCBF43926u, crc32.ComputeCrc(buffer));
            Assert.Equal(0xCBF43926u, Crc32.Compute(buffer));
        }

        // A ProgID set on a descriptor that has a CLSID keeps the CLSID.
        [Fact]
        public void ProgIdKeepsTheClsid()
        {
            var clsid = Guid.NewGuid();
            var descriptor = new ObjectDescriptor("", clsid) { ProgId = "A.B.1" };

            Assert.Equal(clsid.ToString(), descriptor.ClsidString);
            Assert.Equal("A.B.1/{" + clsid + "}", descriptor.ObjectId);
        }

        // A branch with named nodes, added under a branch with a back-end, gets each node mirrored once.
        [Fact]
        public void AddedBranchMirrorsItsNodesOnce()
        {
            var root = new BranchFrontEnd("root") { BranchBackEnd = new BackEnd() };
            var branch = new BranchFrontEnd("b");
            branch.Nodes.Add(new LeafFrontEnd("x"));

            root.Nodes.Add(branch);

            Assert.Equal(new[] { "x" }, ((BackEnd) branch.BranchBackEnd).Names);
        }

        // Subscribes cumulated while frozen: one that gets no real handle at thaw unsubscribes
        // nothing real, and the other its own real handle.
        [Fact]
        public void FailedFrozenSubscribeUnsubscribesNothingReal()
        {
            var subscriber = new Subscriber();
            subscriber.Freeze();
            int good = subscriber.Subscribe(null, "a", "p", "x");
            int failed = subscriber.Subscribe(null, "fail", "p", "x");
            subscriber.Thaw();

            subscriber.Unsubscribe(failed);
            subscriber.Unsubscribe(good);

            Assert.Equal(new[] { 100 }, subscriber.Unsubscribed);
        }

        // Printing a value: a child in an array that refers back to its parent does not expand
        // the parent again; an enum on another base type than int offers its constants.
        [Fact]
        public void ConsoleDialogPrintsCyclesOnceAndSelectsAByteEnum()
        {
            var parent = new TreeNode { Name = "root" };
            parent.Children = new[] { new TreeNode { Name = "leaf", Parent = parent } };
            ByteEnum selected = ByteEnum.First;

            string printed = OnConsole("", () => ConsoleDialog.PrintValue("tree", parent));
            OnConsole("2\n", () => selected = ConsoleDialog.SelectEnum<ByteEnum>("Pick"));

            Assert.Equal(2, Regex.Matches(printed, "Name = ").Count);
            Assert.Equal(ByteEnum.Second, selected);
        }

        // Runs an action with the given console input and gives what it wrote.
        private static string OnConsole(string input, Action action)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            var output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        private enum ByteEnum : byte { First = 5, Second = 9 }

        private sealed class TreeNode
        {
            public string Name { get; set; }

            public TreeNode Parent { get; set; }

            public TreeNode[] Children { get; set; }
        }

        // Gives real handles from 100 up to the points it subscribes, and none to "fail".
        private sealed class Subscriber : CumulativePointSubscriber
        {
            public readonly List<int> Unsubscribed = new List<int>();

            protected override IEnumerable<int> PerformSubscribes(IEnumerable<SubscribeRecord> subscribes)
            {
                return subscribes.Where(record => !"fail".Equals(record.Point)).Select((record, index) => 100 + index).ToList();
            }

            protected override void PerformUnsubscribes(IEnumerable<int> unsubscribes)
            {
                Unsubscribed.AddRange(unsubscribes);
            }
        }

        // A back-end that refuses a name it already holds.
        private sealed class BackEnd : IBranchBackEnd, ILeafBackEnd
        {
            public readonly List<string> Names = new List<string>();

            public string Name { get; private set; } = "";

            public IBranchBackEnd AddBranch(string name) { return Add(name); }

            public ILeafBackEnd AddLeaf(string name) { return Add(name); }

            public void RemoveAllNodes() { Names.Clear(); }

            public void RemoveBranch(string name) { Names.Remove(name); }

            public void RemoveLeaf(string name) { Names.Remove(name); }

            public void Dispose() { }

            private BackEnd Add(string name)
            {
                if (Names.Contains(name))
                    throw new ArgumentException(name);
                Names.Add(name);
                return new BackEnd { Name = name };
            }
        }
    }
}
