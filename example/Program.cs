/*
 * Runs a short demo of the library and prints each result to the console. It computes an unordered
 * diff of two arrays and a seeded string hash. It then shows a logger whose output follows an
 * application setting, and a container that resolves a service by alias.
 */
using System;
using System.Linq;
using Ace;
using Ace.Configuration.Sources;
using Ace.Container;
using Ace.Hashing;
using Ace.Logging;
using Ace.Values;

var original = new object[] { "apple", "pear", "plum" };
var updated = new object[] { "pear", "plum", "cherry" };
// Pear and plum are in both arrays. The diff should list cherry as Added, apple as Removed, and
// pear and plum as Existing, matching the pattern ArrayUtilsTests checks.
var diff = ArrayUtils.CompareUnordered(original, updated);
Console.WriteLine("Added: " + string.Join(", ", diff.Added.Cast<object>()));
Console.WriteLine("Removed: " + string.Join(", ", diff.Removed.Cast<object>()));
Console.WriteLine("Existing: " + string.Join(", ", diff.Existing.Cast<object>()));

Console.WriteLine("Hash of \"Some\" with seed 42: " + HashingUtils.HashWithSeed("Some", 42));

var appSettings = new AppSettingsSource();
appSettings.SetSetting(SettingsValueObject.ENABLE_LOGGING, true.ToString());
var loggerManager = new LoggerManager();
loggerManager.SetAppSettingsSource(appSettings);
loggerManager.RegisterLogger(new ConsoleLogger());
loggerManager.Info("Hello World", "LoggerManagerChannel");
appSettings.SetSetting(SettingsValueObject.ENABLE_LOGGING, false.ToString());
loggerManager.Debug("Not shown while logging is off", "LoggerManagerChannel");
// With logging switched off, Error still prints while Debug prints nothing, as LoggerManagerTests
// expects.
loggerManager.Error("Errors are shown while logging is off", "LoggerManagerChannel");

var container = new Container();
// An ITypeRegister is registered before any aliased call, the same setup AliasedContainerTests
// uses.
container.AddSingletonInstance(typeof(ITypeRegister), new TypeRegister());
container.AddAliasedWithLifetime(typeof(IHashingUtils), typeof(WrappedHashingUtils), "hashing", LifetimeScopeEnum.Singleton);
var hashing = (IHashingUtils)container.GetAliasedService("hashing");
Console.WriteLine("Resolved by alias \"hashing\": " + hashing.GetType().Name + ", hash of \"Some\" with seed 42: " + hashing.HashWithSeed("Some", 42));
// An alias that was never registered resolves to null, so the ?? prints the word null.
Console.WriteLine("Resolved by alias \"unknown\": " + (container.GetAliasedService("unknown") ?? "null"));
