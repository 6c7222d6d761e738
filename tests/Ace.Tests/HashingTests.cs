/*
 * Pins HashWithSeed to fixed expected outputs. It also checks that Hash repeats within one run,
 * and that WrappedHashingUtils matches the static HashingUtils.
 */
using Ace.Hashing;
using Xunit;

namespace Ace.Tests
{
    public class HashingTests
    {
        [Fact]
        public void HashWithSeedGivesMurmurHash2Values()
        {
            Assert.Equal(301524340u, HashingUtils.HashWithSeed("Some", 42));
            Assert.Equal(4291320924u, HashingUtils.HashWithSeed("abcdefg", 7));
            // The empty string is an edge case expected to hash to 0 even with a nonzero seed.
            Assert.Equal(0u, HashingUtils.HashWithSeed("", 7));
        }

        [Fact]
        public void HashIsStableWithinTheProcess()
        {
            IHashingUtils hashing = new WrappedHashingUtils();

            Assert.Equal(HashingUtils.Hash("Some"), HashingUtils.Hash("Some"));
            Assert.Equal(HashingUtils.Hash("Some"), hashing.Hash("Some"));
            Assert.NotEqual(HashingUtils.Hash("Some"), HashingUtils.Hash("All"));
            Assert.Equal(301524340u, hashing.HashWithSeed("Some", 42));
        }
    }
}
