using Ace.Configuration.Sources;
using Ace.Values;
using System;
using System.Collections.Generic;

namespace Ace.Logging {

  /// <summary>
  /// Logger Manager end point for Logging
  /// this end point takes all the registered loggers and
  /// outputs the messages of Logging API out to each logger end point
  /// that is registered.  Also supports individual turning on or off
  /// the logging state of the logger manager
  /// </summary>
  /// <example>
  /// The simplest form of usage of the LoggerManager end point is within synchronous code
  /// <code>
  /// var loggerManager = new LoggerManager();
  /// var consoleLogger = new ConsoleLogger();
  /// loggerManager.SetAppSettingsSource(appSettingsSource);
  /// loggerManager.RegisterLogger(consoleLogger);
  /// loggerManager.Info("Hello World", "LoggerManagerChannel");
  /// // The logger will print out "Hello World -- Channel: LoggerManagerChannel."
  /// </code>
  /// </example>
  public class LoggerManager : ILogger, ILoggerRegister {
    /// <summary>
    /// Loggers are kept in registration order, and each message goes to them in that order.
    /// Duplicates are not filtered, so registering the same logger twice delivers every message to
    /// it twice.
    /// </summary>
    private readonly List<ILogger> loggers;
    private IAppSettingsSource appSettingsSource;
    /// <summary>
    /// Cached copy of the setting, refreshed only when a source is set or when the source raises a
    /// change for the logging key. It starts false, so Debug, Info and Warn stay silent until a
    /// source reports logging as on.
    /// </summary>
    private bool isLoggingOn;

    /// <summary>
    /// Initializes a new instance of the <see cref="LoggerManager" />
    /// </summary>
    public LoggerManager() {
      loggers = new List<ILogger>();
    }

    /// <summary>
    /// Sets the app setting source to turn on or off logging at runtime
    /// </summary>
    /// <example>
    /// Turns on and off logging while the program is running
    /// <code>
    /// var appSettings = new AppSettingsSource();
    /// var loggerManager = new LoggerManager();
    /// var consoleLogger = new ConsoleLogger();
    /// loggerManager.SetAppSettingsSource(appSettings);
    /// loggerManager.RegisterLogger(consoleLogger);
    /// loggerManager.Info("Hello World", "LoggerManagerChannel");
    /// // Logs "Hello World -- Channel: LoggerManagerChannel."
    /// appSettings.SetSetting(SettingsValueObject.ENABLE_LOGGING, false.ToString());
    /// loggerManager.Debug("Debug", "LoggerManagerChannel");
    /// // Logs Nothing
    /// appSettings.SetSetting(SettingsValueObject.ENABLE_LOGGING, true.ToString());
    /// loggerManager.Warn("Warned!", "LoggerManagerChannel");
    /// // Logs "Warned! -- Channel: LoggerManagerChannel."
    /// </code>
    /// </example>
    public void SetAppSettingsSource(IAppSettingsSource appSettingsSource) {
      // Detach from the previous source first, so its later setting changes can no longer flip
      // this manager's state.
      if (this.appSettingsSource != null) {
        this.appSettingsSource.ApplicationSettingChanged -= OnApplicationSettingChanged;
      }

      this.appSettingsSource = appSettingsSource;
      // Passing null is allowed: it detaches the old source and, through CheckIsLoggingOn, turns
      // logging off.
      if (this.appSettingsSource != null) {
        this.appSettingsSource.ApplicationSettingChanged += OnApplicationSettingChanged;
      }

      // Re-read now rather than waiting for a change event, so the new source's current value
      // applies at once.
      isLoggingOn = CheckIsLoggingOn();
    }

    /// <summary>
    /// Registers the logger with the manager.  The logger could be anything that implements
    /// the ILogger interface.  The registered logger will output the messages within the
    /// LoggerManager.
    /// </summary>
    /// <example>
    /// Register simplest form of usage of LoggingManager
    /// <code>
    /// var loggerManager = new LoggerManager();
    /// var consoleLogger = new ConsoleLogger();
    /// var fileLogger = new FileLogger();
    /// // Registers the logger to print to console
    /// loggerManager.RegisterLogger(consoleLogger);
    /// // Registers the logger to print to file
    /// loggerManager.RegisterLogger(fileLogger);
    /// loggerManager.Info("Hello World", "LoggerManagerChannel");
    /// // Both loggers will print out "Hello World -- Channel: LoggerManagerChannel."
    /// </code>
    /// </example>
    public void RegisterLogger(ILogger logger) {
      // No null check: a null logger is stored and fails with a null reference on the first
      // message sent to it.
      loggers.Add(logger);
    }

    /// <summary>
    /// Logs a message as a debug.
    /// </summary>
    ///
    /// <param name="message">
    /// The message to log.
    /// </param>
    /// <param name="channel">
    /// The channel to log to.
    /// </param>
    public void Debug(string message, string channel, params object[] args) {
      OnLogging(logger => logger.Debug(message, channel, args));
    }

    /// <summary>
    /// Logs a message as an error, whether or not logging is turned on.
    /// </summary>
    ///
    /// <param name="message">
    /// The message to log.
    /// </param>
    /// <param name="channel">
    /// The channel to log to.
    /// </param>
    public void Error(string message, string channel, params object[] args) {
      // Error skips the isLoggingOn check on purpose, so errors reach every logger even while
      // logging is off.
      foreach (var logger in loggers) {
        logger.Error(message, channel, args);
      }
    }

    /// <summary>
    /// Logs a message as a information.
    /// </summary>
    ///
    /// <param name="message">
    /// The message to log.
    /// </param>
    /// <param name="channel">
    /// The channel to log to.
    /// </param>
    public void Info(string message, string channel, params object[] args) {
      OnLogging(logger => logger.Info(message, channel, args));
    }

    /// <summary>
    /// Logs a message as a warning.
    /// </summary>
    ///
    /// <param name="message">
    /// The message to log.
    /// </param>
    /// <param name="channel">
    /// The channel to log to.
    /// </param>
    public void Warn(string message, string channel, params object[] args) {
      OnLogging(logger => logger.Warn(message, channel, args));
    }

    /// <summary>
    /// Shared gate for Debug, Info and Warn. When logging is off the delegate is never run, so no
    /// logger sees the call at all.
    /// </summary>
    private void OnLogging(Action<ILogger> log) {
      if (!isLoggingOn) {
        return;
      }

      // The count is read once, so a logger registered from inside a log call does not receive the
      // current message.
      var loggerCount = loggers.Count;
      for (var i = 0; i < loggerCount; i++) {
        log(loggers[i]);
      }
    }

    private void OnApplicationSettingChanged(string key) {
      // Changes to any other key are ignored, so unrelated settings never touch the cached state.
      if (key != SettingsValueObject.ENABLE_LOGGING) {
        return;
      }

      isLoggingOn = CheckIsLoggingOn();
    }

    private bool CheckIsLoggingOn() {
      // With no source, logging counts as off instead of failing on a missing setting.
      return appSettingsSource != null && appSettingsSource.GetSetting<bool>(SettingsValueObject.ENABLE_LOGGING);
    }
  }
}
