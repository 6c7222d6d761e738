namespace Ace.Extensions {
  /// <summary>
  /// Extension methods for strings.
  /// </summary>
  public static class StringExtensions {
    /// <summary>
    /// Converts a character to its number.
    /// </summary>
    /// <param name="str">
    /// The string.
    /// </param>
    /// <param name="index">
    /// The index.
    /// </param>
    /// <returns>
    /// The numeric index.
    /// </returns>
    public static int CharCodeAt(this string str, int index) {
      // Returns the UTF-16 code unit at the index, 0 to 65535. An index out of range throws
      // IndexOutOfRangeException.
      return str[index];
    }
  }
}
