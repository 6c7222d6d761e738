/*
 * Checks when LoggerManager passes messages to its ConsoleLogger. Debug, Info and Warn print only
 * while the attached AppSettingsSource has ENABLE_LOGGING set to true, whereas Error prints
 * regardless. Each test has its own manager with one ConsoleLogger, and output is captured by
 * swapping Console.Out.
 */
using System;
using System.IO;
using Ace.Configuration.Sources;
using Ace.Logging;
using Ace.Values;
using Xunit;

namespace Ace.Tests
{
    public class LoggerManagerTests
    {
        private readonly LoggerManager _manager = new LoggerManager();
        private readonly AppSettingsSource _settings = new AppSettingsSource();

        public LoggerManagerTests()
        {
            _manager.RegisterLogger(new ConsoleLogger());
        }

        /// <summary>
        /// Runs the action with the console captured and gives what it printed.
        /// </summary>
        private static string Printed(Action action)
        {
            var original = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                // Restoring Console.Out in finally keeps a throwing action from leaving the
                // console redirected for later tests.
                Console.SetOut(original);
            }
            // Line endings are normalised to \n so the expected strings hold where WriteLine ends
            // lines with \r\n.
            return writer.ToString().Replace("\r\n", "\n");
        }

        private string PrintedByEachLevel()
        {
            return Printed(() =>
            {
                _manager.Debug("debug", "c");
                _manager.Info("info", "c");
                _manager.Warn("warn", "c");
                _manager.Error("error", "c");
            });
        }

        [Fact]
        public void LogsToTheConsoleWhileTheSettingIsOn()
        {
            _manager.SetAppSettingsSource(_settings);
            _settings.SetSetting(SettingsValueObject.ENABLE_LOGGING, true.ToString());

            Assert.Equal("Hello World -- Channel: LoggerManagerChannel.\n",
                Printed(() => _manager.Info("Hello World", "LoggerManagerChannel")));
            // With arguments present, ConsoleLogger runs string.Format on the message, so {0}
            // becomes 2.
            Assert.Equal("Warned 2 times -- Channel: c.\n", Printed(() => _manager.Warn("Warned {0} times", "c", 2)));

            _settings.SetSetting(SettingsValueObject.ENABLE_LOGGING, false.ToString());

            Assert.Equal("", Printed(() => _manager.Debug("Debug", "LoggerManagerChannel")));
            Assert.Equal("Failed -- Channel: c.\n", Printed(() => _manager.Error("Failed", "c")));
        }

        [Fact]
        public void OnlyErrorsPassWithoutASourceThatTurnsLoggingOn()
        {
            // With no source attached, only the Error line appears.
            Assert.Equal("error -- Channel: c.\n", PrintedByEachLevel());

            _manager.SetAppSettingsSource(_settings);
            // An attached source that never set ENABLE_LOGGING still leaves the lower levels off.
            Assert.Equal("error -- Channel: c.\n", PrintedByEachLevel());

            _settings.SetSetting(SettingsValueObject.ENABLE_LOGGING, "True");
            // Detaching the source with null turns the lower levels off again, even though that
            // source still holds True.
            _manager.SetAppSettingsSource(null);
            Assert.Equal("error -- Channel: c.\n", PrintedByEachLevel());
        }

        [Fact]
        public void OtherSettingsLeaveLoggingAlone()
        {
            _manager.SetAppSettingsSource(_settings);
            // Changing an unrelated setting must not switch logging on. Below, changing it after
            // ENABLE_LOGGING is true must not switch logging off.
            _settings.SetSetting(SettingsValueObject.THROW_EXCEPTIONS, "True");
            Assert.Equal("", Printed(() => _manager.Info("info", "c")));

            _settings.SetSetting(SettingsValueObject.ENABLE_LOGGING, "True");
            _settings.SetSetting(SettingsValueObject.THROW_EXCEPTIONS, "False");
            Assert.Equal("info -- Channel: c.\n", Printed(() => _manager.Info("info", "c")));
        }

        [Fact]
        public void AReplacedSourceNoLongerCounts()
        {
            _settings.SetSetting(SettingsValueObject.ENABLE_LOGGING, "True");
            _manager.SetAppSettingsSource(_settings);
            // Once the source is replaced, setting ENABLE_LOGGING on the old one must not affect
            // the manager, whose new source has nothing set.
            _manager.SetAppSettingsSource(new AppSettingsSource());
            _settings.SetSetting(SettingsValueObject.ENABLE_LOGGING, "True");

            Assert.Equal("", Printed(() => _manager.Info("info", "c")));
        }
    }
}
