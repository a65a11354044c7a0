using System;
using System.Collections.Generic;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Parsing;
using BriviNex.BaseLib.Utilities;
using Xunit;

namespace NSTalreTo.Tests
{
    // Rules of the 003 classes (BriviNex.BaseLib) that the program's read and write jobs rest on.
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
    }
}
