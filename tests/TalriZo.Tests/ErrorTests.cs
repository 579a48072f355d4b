/*
 * Checks error handling: ErrorValue equality, ErrorStore merging and capping, matching an
 * exception against rules read from JSON, and the fallback description when no rule matches. The
 * rules are deserialized once into a static collection that the tests share.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using TalriZo.Errors;
using TalriZo.Events;
using Newtonsoft.Json;
using Xunit;

namespace TalriZo.Tests
{
    public class ErrorTests
    {
        /// <summary>
        /// The first rule needs the exact type System.IO.IOException and a message containing "in
        /// use". The second accepts any type whose full name contains IOException, and its empty
        /// message pattern matches every message.
        /// </summary>
        private const string MatchersJson = @"{ ""description_matchers"": [
            { ""description"": { ""title"": ""Port in use"", ""subtitle1"": ""Another program holds the port"", ""subtitle2"": ""Close it"" },
              ""matcher"": { ""full_exception_type_regex"": ""^System\\.IO\\.IOException$"", ""exception_message_regex"": ""in use"" } },
            { ""description"": { ""title"": ""Input or output failed"", ""subtitle1"": """", ""subtitle2"": """" },
              ""matcher"": { ""full_exception_type_regex"": ""IOException"", ""exception_message_regex"": """" } } ] }";

        private static readonly ErrorDescriptionMatcherCollection Matchers =
            ErrorDescriptionMatcherMapper.Map(JsonConvert.DeserializeObject<ErrorDescriptionMatchersRootDto>(MatchersJson));

        [Fact]
        public void ErrorValuesCompareByTypeMessageAndInnerExceptions()
        {
            ErrorValue Value(string innerMessage, bool isFatal = false) =>
                new ErrorValue(new InvalidOperationException("outer", new IOException(innerMessage)), "comment", isFatal);

            Assert.Equal(Value("inner"), Value("inner"));
            Assert.Equal(Value("inner").GetHashCode(), Value("inner").GetHashCode());
            Assert.NotEqual(Value("inner"), Value("other"));
            // The fatal flag takes part in equality, as do the outer type and the inner message.
            Assert.NotEqual(Value("inner"), Value("inner", isFatal: true));
            Assert.NotEqual(Value("inner"), new ErrorValue(new ArgumentException("outer", new IOException("inner")), "comment"));
        }

        [Fact]
        public void StoreMergesARepeatAndKeepsTheFiveNewest()
        {
            var store = new ErrorStore(new TestSchedulers());
            Error Add(string message)
            {
                var error = Error.FromRawException(new IOException(message), DateTime.UtcNow);
                store.AddNewError(error);
                return error;
            }

            Add("1");
            var repeat = Add("1");
            // After the repeat only one entry remains, and it is the later instance.
            Assert.Equal(new[] { repeat }, store.StreamErrors().FirstAsync().Wait());

            var newest = new[] { "2", "3", "4", "5", "6" }.Select(Add).ToArray();
            // Six distinct errors were added ("1" to "6"): the oldest drops and the other five
            // stay in the order they were added.
            Assert.Equal(newest, store.StreamErrors().FirstAsync().Wait());

            store.ClearAll();
            Assert.Empty(store.StreamErrors().FirstAsync().Wait());
        }

        [Fact]
        public void FirstRuleWhosePatternsHitTheSameExceptionGivesTheDescription()
        {
            var wrapped = new InvalidOperationException("wrapper", new IOException("Address already in use"));
            // This rule matches through the inner exception, so the patterns are tried on inner
            // exceptions and not only on the outer one.
            Assert.Equal("Port in use", Matchers.FindDescription(wrapped).Title);

            // The message hits the outer exception and the type the inner one: the first rule
            // does not apply, the second does.
            var split = new InvalidOperationException("in use", new IOException("refused"));
            Assert.Equal("Input or output failed", Matchers.FindDescription(split).Title);

            // No rule matches, so the result is null rather than a default description.
            Assert.Null(Matchers.FindDescription(new TimeoutException("late")));
        }

        [Fact]
        public void UnmatchedErrorShowsItsTypeAndUpMostMessage()
        {
            var raw = Error.FromRawException(new InvalidOperationException(" ", new TimeoutException("late")), DateTime.UtcNow);
            // The title is the short type name. The outer message is blank, so the subtitle comes
            // from the inner exception.
            Assert.Equal("InvalidOperationException", raw.Description.Title);
            Assert.Equal("late", raw.Description.Subtitle1);

            var silent = ErrorDescription.From(new InvalidOperationException(" "));
            // With no non-blank message anywhere, the title becomes this generic sentence.
            Assert.Equal("An error of type InvalidOperationException occurred", silent.Title);
        }
    }
}
