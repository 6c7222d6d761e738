/*
 * Computes a seeded 32-bit hash of a string. It mixes the characters four at a time, folds in the
 * one to three left over, then scrambles the result with shifts and multiplications. Null or empty
 * input returns 0.
 */
using static Ace.Extensions.StringExtensions;

namespace Ace.Hashing.Information {
  internal class MurMurHash3 : IHashingAlgorithm {
    private const uint M = 1540483477;
    private const int R = 24;
    private readonly uint seed;

    public MurMurHash3(uint seed) {
      this.seed = seed;
    }

    public uint Hash(string data) {
      if (string.IsNullOrEmpty(data)) {
        return 0;
      }

      var length = data.Length;
      // Mixing in the length means strings that share a prefix but differ in length start from
      // different states.
      var hash = seed ^ (uint) length;

      var index = 0;
      while (length >= 4) {
        uint k = GetUint32(data, index);

        k = MultiplyMurMur(k, M);
        k ^= k >> R;
        k = MultiplyMurMur(k, M);

        hash = MultiplyMurMur(hash, M);
        hash ^= k;

        index += 4;
        length -= 4;
      }

      // length now holds the zero to three characters the loop left over; a 6-character string
      // leaves 2 and takes case 2, and 0 runs no case.
      switch (length) {
        case 3: {
          hash ^= GetUint16(data, index);
          hash ^= (uint) (data.CharCodeAt(index + 2) << 16);
          hash = MultiplyMurMur(hash, M);
          break;
        }

        case 2: {
          hash ^= GetUint16(data,index);
          hash = MultiplyMurMur(hash, M);
          break;
        }

        case 1: {
          hash ^= (uint) data.CharCodeAt(index);
          hash = MultiplyMurMur(hash, M);
          break;
        }
      }

      // These final shifts and multiplications spread the high bits into the low bits.
      hash ^= hash >> 13;
      hash = MultiplyMurMur(hash, M);
      hash ^= hash >> 15;

      return hash;
    }

    private uint GetUint32(string data, int start) {
      uint byte0 = (uint) data.CharCodeAt(start++);
      uint byte1 = (uint) data.CharCodeAt(start++);
      uint byte2 = (uint) data.CharCodeAt(start++);
      uint byte3 = (uint) data.CharCodeAt(start++);
      return byte0 + (byte1 << 8) + (byte2 << 16) + (byte3 << 24);
    }

    private ushort GetUint16(string data, int start) {
      uint byte0 = (uint) data.CharCodeAt(start++);
      uint byte1 = (uint) data.CharCodeAt(start++);
      return (ushort) (byte0 + (byte1 << 8));
    }

    /// <summary>
    /// Gives the low 32 bits of a times b: a is high·2^16 + low, and once shifted by 16, only the
    /// low 16 bits of high times b remain.
    /// </summary>
    private uint MultiplyMurMur(uint a, uint b) {
      var low = a & 0xFFFF;
      var high = a >> 16;
      return low * b + ((high * b & 0xFFFF) << 16);
    }
  }
}
