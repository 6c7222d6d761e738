using Ace.Hashing.Information;

namespace Ace.Hashing {
  /// <summary>
  /// Utilities for hashing data.
  /// </summary>
  public class HashingUtils {
    static readonly IHashingAlgorithm Algorithm;
    /// <summary>
    /// Chosen once per process, so the results of Hash differ between runs and should not be stored
    /// or compared across processes.
    /// </summary>
    static readonly int seed;

    static HashingUtils() {
      // The random value is non-negative, so the cast to uint below keeps the same number.
      seed = MathUtils.GenerateRandomInt(int.MaxValue);
      Algorithm = new MurMurHash3((uint) seed);
    }

    /// <summary>
    /// The hashing algorithm for HashingUtils
    /// </summary>
    /// <param name="data">
    /// Data to hash.
    /// </param>
    /// <returns>
    /// Hashed data.
    /// </returns>
    /// <example>
    /// A partial code example of returning the hashes of testSome and Some
    /// will be the same whereas All's hash will be different.
    ///  <code>
    /// var testSome = "Some";
    /// var testAll = "All";
    /// var hashSome = HashingUtils.Hash("Some");
    /// var partialSomeHash = HashingUtils.Hash(testSome);
    /// var hashAll = HashingUtils.Hash("All");
    /// var partialAllHash = HashingUtils.Hash(testAll);
    ///   </code>
    /// </example>
    public static uint Hash(string data) {
      return Algorithm.Hash(data);
    }

    /// <summary>
    /// Hashes data with a Uint32 seed.
    /// </summary>
    /// <param name="data">
    /// Data to hash.
    /// </param>
    /// <param name="seed">
    /// Seed.
    /// </param>
    /// <returns>
    /// Hashed data.
    /// </returns>
    /// <example>
    /// Syntax for seeded hasing
    /// <code>
    /// var tmp1 = HashingUtils.HashWithSeed("Some", 24);
    /// var tmp2 = HashingUtils.HashWithSeed("Some", 42);
    /// var tmp3 = HashingUtils.HashWithSeed("All", 42);
    /// </code>
    /// </example>
    public static uint HashWithSeed(string data, uint seed) {
      // A new instance per call, so the process-wide seeded Algorithm is never touched. The same
      // data and seed always give the same result.
      return new MurMurHash3(seed).Hash(data);
    }
  }
}
