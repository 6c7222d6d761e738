namespace Ace.Hashing {
  /// <summary>
  /// A thin instance wrapper over the static HashingUtils, so callers can depend on IHashingUtils.
  /// Hash shares that class's per-process random seed.
  /// </summary>
  public class WrappedHashingUtils : IHashingUtils {
    /// <summary>
    /// Hashes input data with the default seed.
    /// </summary>
    /// <param name="data">
    /// The data.
    /// </param>
    /// <returns>
    /// The hashed string.
    /// </returns>
    public uint Hash(string data) {
      return HashingUtils.Hash(data);
    }

    /// <summary>
    /// Hashes input data with the seed.
    /// </summary>
    /// <param name="data">
    /// The data.
    /// </param>
    /// <param name="seed">
    /// The seed.
    /// </param>
    /// <returns>
    /// The hashed string.
    /// </returns>
    public uint HashWithSeed(string data, uint seed) {
      return HashingUtils.HashWithSeed(data, seed);
    }
  }
}
