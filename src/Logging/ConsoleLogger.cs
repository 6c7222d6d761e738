using System;

namespace Ace.Logging {
  /// <summary>
  /// Writes each message to the console as one line, followed by its channel.
  /// </summary>
  /// <example>
  /// <code>
  /// new ConsoleLogger().Info("Hello World", "LoggerManagerChannel");
  /// // Prints "Hello World -- Channel: LoggerManagerChannel."
  /// </code>
  /// </example>
  public class ConsoleLogger : ILogger {
    public void Debug(string message, string channel, params object[] args) {
      Write(message, channel, args);
    }

    public void Error(string message, string channel, params object[] args) {
      Write(message, channel, args);
    }

    public void Info(string message, string channel, params object[] args) {
      Write(message, channel, args);
    }

    public void Warn(string message, string channel, params object[] args) {
      Write(message, channel, args);
    }

    /// <summary>
    /// Formats the message with args when there are any.
    /// </summary>
    private static void Write(string message, string channel, object[] args) {
      var text = args.Length > 0 ? string.Format(message, args) : message;
      Console.WriteLine(text + " -- Channel: " + channel + ".");
    }
  }
}
