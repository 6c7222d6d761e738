/*
 * Covers small value helpers: a Counter that yields successive integers from its start, ToObject
 * reading a Json.NET JObject into a class, and CharCodeAt returning a character code.
 */
using Ace.Extensions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ace.Tests
{
    public class ValueTests
    {
        public class Point
        {
            public int X { get; set; }

            public string Name { get; set; }
        }

        [Fact]
        public void CounterCountsUpFromItsStart()
        {
            var counter = Counter.StartFrom(5);

            // Each read of Next gives the current value and moves on by one, so the start value
            // comes first.
            Assert.Equal(5, counter.Next);
            Assert.Equal(6, counter.Next);
        }

        [Fact]
        public void ToObjectReadsJsonObjectsOnly()
        {
            var point = DeserializationUtils.ToObject<Point>(JObject.Parse("{\"X\": 3, \"Name\": \"p\"}"));

            Assert.Equal(3, point.X);
            Assert.Equal("p", point.Name);
            // A non-object token such as an array, or null, gives null instead of throwing.
            Assert.Null(DeserializationUtils.ToObject<Point>(JArray.Parse("[1]")));
            Assert.Null(DeserializationUtils.ToObject<Point>(null));
        }

        [Fact]
        public void CharCodeAtReadsTheCharacterCode()
        {
            Assert.Equal(98, "abc".CharCodeAt(1));
            // A character outside ASCII gives its full UTF-16 code unit, not a single byte.
            Assert.Equal(0x20AC, "\u20AC".CharCodeAt(0));
        }
    }
}
