/*
 * Defines the application's shared contracts and one internal string table. Through the builder
 * context, the application-lifecycle interfaces reach a service container that extends the
 * standard dependency-injection collection and provider, plus configuration, disposal tracking and
 * the platform type. Smaller interfaces cover cloning, serialising, type aliases, hashing, logging
 * and configuration sources. Enums fix the lifecycle states, lifetime scopes, log levels and
 * platform flags. EncodedStrings fills its byte table in its static constructor and decodes each
 * entry lazily, on first request, into a cache.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace Ace.Internal
{
	/// <summary>
	/// Serves a fixed set of strings from one byte table. The static constructor builds and unmasks
	/// the table before any accessor can run. Each accessor then decodes its own UTF-8 slice at
	/// most once per cache slot.
	/// </summary>
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	internal class EncodedStrings
	{
		/// <summary>
		/// One slot per accessor, String0 through String33, so the array length of 34 must grow if
		/// an accessor is added. A null slot means that string has not been decoded yet.
		/// </summary>
		internal static string[] Cache;

		/// <summary>
		/// After the static constructor has finished, holds plain UTF-8 bytes rather than the
		/// masked literal values.
		/// </summary>
		internal static byte[] Data;

		/// <summary>
		/// Turns bytes offset to offset+length-1 of Data into text and stores the result in Cache
		/// at index. Later calls to the same accessor then return the cached string without
		/// decoding again.
		/// </summary>
		private static string Decode(int index, int offset, int length)
		{
			string text = Encoding.UTF8.GetString(Data, offset, length);
			// The cache is written before returning, so the ?? in the accessors only falls through
			// to Decode on the first call.
			Cache[index] = text;
			return text;
		}

		public static string String0()
		{
			// Slices are contiguous: each offset is the previous offset plus the previous length.
			// For example, String0 covers 0..25, so String1 starts at 26, and 26 + 17 gives
			// String2's start of 43.
			return Cache[0] ?? Decode(0, 0, 26);
		}

		public static string String1()
		{
			return Cache[1] ?? Decode(1, 26, 17);
		}

		public static string String2()
		{
			return Cache[2] ?? Decode(2, 43, 8);
		}

		public static string String3()
		{
			return Cache[3] ?? Decode(3, 51, 14);
		}

		public static string String4()
		{
			return Cache[4] ?? Decode(4, 65, 5);
		}

		public static string String5()
		{
			return Cache[5] ?? Decode(5, 70, 5);
		}

		public static string String6()
		{
			return Cache[6] ?? Decode(6, 75, 1);
		}

		public static string String7()
		{
			// Lengths count UTF-8 bytes, not characters. A slice whose bytes hold multi-byte
			// characters yields a shorter string.
			return Cache[7] ?? Decode(7, 76, 99);
		}

		public static string String8()
		{
			return Cache[8] ?? Decode(8, 175, 4);
		}

		public static string String9()
		{
			return Cache[9] ?? Decode(9, 179, 1);
		}

		public static string String10()
		{
			return Cache[10] ?? Decode(10, 180, 1);
		}

		public static string String11()
		{
			return Cache[11] ?? Decode(11, 181, 7);
		}

		public static string String12()
		{
			return Cache[12] ?? Decode(12, 188, 15);
		}

		public static string String13()
		{
			return Cache[13] ?? Decode(13, 203, 6);
		}

		public static string String14()
		{
			return Cache[14] ?? Decode(14, 209, 17);
		}

		public static string String15()
		{
			return Cache[15] ?? Decode(15, 226, 3);
		}

		public static string String16()
		{
			return Cache[16] ?? Decode(16, 229, 37);
		}

		public static string String17()
		{
			return Cache[17] ?? Decode(17, 266, 138);
		}

		public static string String18()
		{
			return Cache[18] ?? Decode(18, 404, 25);
		}

		public static string String19()
		{
			return Cache[19] ?? Decode(19, 429, 9);
		}

		public static string String20()
		{
			return Cache[20] ?? Decode(20, 438, 3);
		}

		public static string String21()
		{
			return Cache[21] ?? Decode(21, 441, 5);
		}

		public static string String22()
		{
			return Cache[22] ?? Decode(22, 446, 33);
		}

		public static string String23()
		{
			return Cache[23] ?? Decode(23, 479, 13);
		}

		public static string String24()
		{
			return Cache[24] ?? Decode(24, 492, 9);
		}

		public static string String25()
		{
			return Cache[25] ?? Decode(25, 501, 66);
		}

		public static string String26()
		{
			return Cache[26] ?? Decode(26, 567, 64);
		}

		public static string String27()
		{
			return Cache[27] ?? Decode(27, 631, 61);
		}

		public static string String28()
		{
			return Cache[28] ?? Decode(28, 692, 1);
		}

		public static string String29()
		{
			return Cache[29] ?? Decode(29, 693, 120);
		}

		public static string String30()
		{
			return Cache[30] ?? Decode(30, 813, 51);
		}

		public static string String31()
		{
			return Cache[31] ?? Decode(31, 864, 40);
		}

		public static string String32()
		{
			return Cache[32] ?? Decode(32, 904, 45);
		}

		public static string String33()
		{
			// The last slice ends at 949 + 53 = 1002, which must not exceed Data.Length, or
			// GetString throws.
			return Cache[33] ?? Decode(33, 949, 53);
		}

		static EncodedStrings()
		{
			// Created before Data so that every accessor finds a non-null array once the class is
			// initialised.
			Cache = new string[34];
			Data = new byte[]
			{
				201, 196, 221, 197, 202, 143, 194, 194, 214, 131,
				195, 206, 200, 209, 193, 215, 206, 155, 204, 214,
				158, 222, 206, 207, 211, 202, 152, 153, 137, 141,
				154, 138, 214, 233, 244, 214, 167, 212, 237, 160,
				248, 222, 169, 169, 218, 208, 248, 219, 230, 196,
				177, 177, 197, 254, 177, 231, 207, 186, 184, 202,
				215, 186, 206, 200, 195, 207, 217, 182, 202, 221,
				200, 220, 194, 199, 210, 193, 184, 207, 184, 158,
				211, 128, 200, 213, 207, 130, 167, 205, 223, 202,
				145, 220, 144, 182, 217, 179, 151, 176, 240, 180,
				146, 226, 151, 253, 239, 250, 161, 236, 160, 134,
				233, 131, 135, 160, 236, 164, 130, 242, 135, 237,
				255, 234, 177, 252, 176, 150, 249, 147, 119, 80,
				28, 84, 114, 2, 119, 29, 15, 26, 65, 12,
				64, 102, 9, 99, 103, 64, 12, 68, 98, 18,
				103, 13, 31, 10, 81, 28, 80, 118, 25, 115,
				87, 112, 57, 59, 115, 39, 80, 112, 43, 120,
				48, 45, 55, 122, 32, 107, 111, 119, 116, 63,
				33, 100, 44, 96, 47, 104, 33, 108, 91, 118,
				122, 124, 12, 14, 27, 29, 56, 10, 30, 30,
				11, 12, 14, 37, 53, 15, 5, 23, 10, 55,
				17, 27, 12, 30, 14, 4, 34, 1, 31, 1,
				19, 5, 0, 28, 47, 56, 9, 57, 39, 26,
				34, 44, 32, 47, 37, 97, 50, 40, 100, 35,
				51, 53, 60, 121, 63, 49, 37, 125, 34, 38,
				50, 61, 63, 52, 116, 54, 197, 197, 219, 221,
				220, 218, 207, 217, 205, 209, 233, 207, 204, 194,
				199, 209, 223, 223, 152, 205, 199, 207, 217, 206,
				146, 222, 197, 194, 194, 151, 220, 212, 252, 238,
				168, 232, 174, 252, 229, 227, 229, 239, 229, 161,
				246, 242, 230, 233, 243, 248, 184, 250, 241, 241,
				239, 233, 224, 230, 243, 229, 249, 229, 186, 181,
				191, 152, 141, 201, 136, 142, 143, 153, 141, 145,
				153, 193, 148, 130, 131, 140, 137, 143, 138, 152,
				138, 150, 147, 147, 210, 132, 152, 148, 152, 215,
				134, 144, 173, 162, 187, 189, 171, 189, 165, 163,
				165, 227, 131, 226, 230, 169, 165, 177, 179, 173,
				189, 249, 170, 166, 172, 184, 161, 243, 167, 184,
				162, 191, 244, 184, 95, 71, 92, 64, 94, 67,
				73, 13, 65, 76, 78, 82, 82, 85, 81, 70,
				78, 84, 74, 74, 119, 81, 74, 92, 94, 90,
				84, 17, 101, 82, 70, 67, 99, 104, 109, 69,
				103, 105, 105, 121, 107, 110, 101, 59, 38, 67,
				97, 103, 111, 124, 85, 118, 122, 122, 87, 120,
				107, 69, 113, 125, 99, 114, 51, 110, 90, 22,
				79, 73, 15, 3, 5, 12, 17, 67, 9, 18,
				70, 6, 8, 23, 31, 26, 28, 0, 94, 13,
				25, 26, 27, 0, 4, 20, 4, 18, 16, 48,
				36, 42, 42, 37, 43, 3, 35, 42, 37, 42,
				46, 38, 5, 40, 42, 49, 59, 50, 54, 60,
				44, 22, 50, 43, 51, 63, 57, 53, 118, 37,
				49, 50, 195, 216, 220, 219, 207, 219, 197, 194,
				204, 153, 128, 213, 206, 194, 132, 246, 223, 201,
				206, 208, 221, 218, 248, 216, 193, 208, 194, 216,
				198, 195, 219, 199, 170, 226, 251, 169, 227, 230,
				255, 254, 225, 236, 238, 231, 239, 224, 241, 247,
				255, 255, 182, 185, 229, 175, 225, 212, 252, 229,
				241, 253, 255, 243, 180, 231, 143, 140, 129, 154,
				154, 157, 141, 153, 139, 140, 142, 219, 198, 147,
				140, 128, 218, 136, 157, 139, 136, 150, 159, 152,
				210, 135, 137, 129, 147, 215, 143, 197, 183, 235,
				161, 186, 238, 174, 160, 191, 167, 162, 164, 184,
				230, 164, 171, 171, 188, 178, 191, 172, 172, 186,
				184, 148, 188, 165, 177, 189, 191, 179, 244, 167,
				79, 76, 65, 90, 90, 93, 77, 89, 75, 76,
				78, 27, 6, 83, 76, 64, 26, 72, 93, 75,
				72, 86, 95, 88, 18, 71, 73, 65, 83, 23,
				79, 5, 119, 43, 97, 122, 46, 110, 44, 127,
				103, 112, 101, 115, 112, 98, 96, 37, 110, 98,
				104, 124, 126, 86, 114, 107, 115, 127, 121, 117,
				54, 101, 113, 114, 3, 24, 28, 27, 15, 27,
				5, 2, 12, 89, 64, 21, 14, 2, 68, 2,
				31, 21, 29, 11, 23, 28, 92, 14, 23, 1,
				6, 24, 21, 18, 84, 1, 51, 59, 45, 105,
				53, 127, 49, 109, 33, 34, 46, 47, 41, 51,
				100, 39, 63, 123, 45, 42, 59, 59, 124, 60,
				33, 115, 49, 113, 61, 50, 45, 123, 138, 236,
				205, 199, 203, 221, 197, 206, 130, 209, 197, 198,
				207, 212, 208, 215, 219, 207, 209, 214, 208, 204,
				156, 220, 192, 214, 144, 223, 217, 195, 148, 198,
				255, 251, 248, 230, 252, 251, 233, 233, 162, 250,
				229, 245, 168, 201, 235, 165, 238, 226, 232, 252,
				190, 240, 250, 189, 233, 163, 237, 177, 254, 246,
				231, 181, 136, 142, 141, 135, 206, 157, 137, 138,
				139, 144, 148, 132, 148, 130, 128, 197, 142, 148,
				216, 141, 150, 154, 220, 158, 157, 157, 132, 144,
				159, 153, 145, 135, 237, 176, 248, 180, 233, 239,
				128, 164, 164, 166, 180, 168, 171, 162, 228, 172,
				169, 181, 255, 173, 254, 188, 169, 175, 160, 182,
				190, 165, 186, 174, 244, 166, 95, 91, 88, 70,
				92, 91, 73, 73, 97, 90, 67, 77, 79, 68,
				4, 97, 95, 75, 93, 87, 90, 90, 82, 94,
				75, 19, 71, 89, 83, 89, 20, 86, 101, 101,
				123, 125, 124, 122, 111, 121, 107, 109, 103, 33,
				114, 126, 116, 96, 32, 59, 99, 41, 99, 90,
				100, 126, 119, 99, 100, 120, 121, 121, 52, 98,
				2, 2, 4, 12, 78, 12, 3, 3, 17, 23,
				18, 20, 5, 19, 13, 11, 29, 91, 12, 0,
				14, 26, 92, 6, 66, 14, 94, 81, 51, 15,
				23, 16, 58, 63, 33, 38, 32, 117, 108, 54,
				115, 62
			};
			// Unmasks the table in place, once, inside the static constructor, so no accessor can
			// see masked bytes.
			for (int i = 0; i < Data.Length; i++)
			{
				// Each byte is XORed with its own index and with 0xAA, so the mask differs per
				// position. At index 3, for example, the byte is XORed with 3 ^ 0xAA = 0xA9.
				// Because XOR undoes itself, applying the same loop twice would restore the
				// literal values.
				Data[i] = (byte)(Data[i] ^ (uint)i ^ 0xAA);
			}
		}
	}
}

namespace Ace
{
	/// <summary>
	/// Stopped is the first member and so has value 0, the default for an unassigned field of this
	/// type.
	/// </summary>
	public enum ApplicationExecutionStateEnum
	{
		Stopped,
		Initialising,
		Running,
		Paused,
		Stopping,
		Faulted
	}

	/// <summary>
	/// Each initialiser receives the builder context and a parameterless next action, which is how
	/// initialisers added through IApplicationInitialiser are linked together.
	/// </summary>
	[ScriptIgnoreNamespace]
	public delegate void ApplicationInitialisationDelegate(IApplicationBuilderContext context, Action next);

	/// <summary>
	/// Takes two untyped values and returns a bool, so callers decide what counts as a match.
	/// </summary>
	public delegate bool ComparisonDelegate(object a, object b);

	public interface IApplicationBuilderContext
	{
		IServiceProvider Services { get; }

		Configuration.IApplicationConfiguration Configuration { get; }

		/// <summary>
		/// String-keyed bag of arbitrary objects that is shared through the context.
		/// </summary>
		IDictionary<string, object> Properties { get; }

		/// <summary>
		/// Registering objects here ties their disposal to this container's Dispose or
		/// DisposeButKeepReferences.
		/// </summary>
		Core.Disposable.IDisposableContainer DisposableContainer { get; }

		/// <summary>
		/// Can hold a combination of flags, such as Xamarin, rather than a single platform.
		/// </summary>
		Platform.PlatformTypeEnum PlatformType { get; }
	}

	public interface IApplicationConfigurator
	{
		void AddConfigurator(Action<IApplicationBuilderContext> configure);
	}

	public interface IApplicationInitialiser
	{
		void AddInitialiser(ApplicationInitialisationDelegate initialiser);
	}

	public interface IApplicationStatePerformer
	{
		/// <summary>
		/// Receives both the state being left and the state being entered, so an implementation can
		/// act on specific pairs such as Running to Paused.
		/// </summary>
		void Transition(ApplicationExecutionStateEnum oldState, ApplicationExecutionStateEnum newState);
	}

	public interface IObjectCloner
	{
		/// <summary>
		/// Both methods take and return object, so callers cast the clone back to the type they
		/// need.
		/// </summary>
		object DeepClone(object value);

		object ShallowClone(object value);
	}

	public interface IObjectSerialiser
	{
		string Serialise(object data);

		/// <summary>
		/// The target type is passed explicitly because the serialised string is untyped text.
		/// </summary>
		object Deserialise(Type type, string data);
	}

	public interface IPlatform
	{
		IObjectSerialiser Serialiser { get; }

		IObjectCloner Cloner { get; }
	}

	public interface ITypeRegister
	{
		void RegisterAlias(string alias, Type type);

		/// <summary>
		/// Returns a Type for an alias string previously given to RegisterAlias.
		/// </summary>
		Type ResolveAlias(string alias);
	}

	public delegate bool ItemFilterDelegate<T>(T a);

	[ScriptIgnoreNamespace]
	[ScriptImport]
	[ScriptName("$global")]
	public static class WindowExtension
	{
		[ScriptName("requestAnimationFrameSupported")]
		public static bool RequestAnimationFrameSupported;

		[ScriptName("requestIdleCallback")]
		public static bool RequestIdleCallbackSupported;

		/// <summary>
		/// Takes a callback, a string-keyed dictionary of values and returns an int. It carries the
		/// same script name as RequestIdleCallbackSupported above.
		/// </summary>
		[ScriptName("requestIdleCallback")]
		public static Func<Action<object>, Dictionary<string, object>, int> RequestIdleCallbackWithTimeout;
	}
}

namespace Ace.Configuration
{
	public interface IConfigurationProvider
	{
		/// <summary>
		/// Generic over the section type, so one provider serves any typed section by name.
		/// </summary>
		T GetSection<T>(string name);
	}

	public interface IConfigurationSourceCache
	{
		Sources.IConfigurationSource Source { get; }

		/// <summary>
		/// Replaces the source that the Source property returns.
		/// </summary>
		void SetSource(Sources.IConfigurationSource confugurationSource);
	}
}

namespace Ace.Configuration.Sources
{
	public interface IAppSettingsSource
	{
		T GetSetting<T>(string name);

		/// <summary>
		/// Raised with a single string argument when an application setting changes.
		/// </summary>
		event Action<string> ApplicationSettingChanged;
	}

	public interface IConfigurationSource
	{
		T GetSection<T>(string name);
	}
}

namespace Ace.Container
{
	/// <summary>
	/// Combines the service collection and IList of descriptors with IServiceProvider, so the same
	/// object both holds registrations and resolves services.
	/// </summary>
	public interface IContainer : IServiceCollection, IList<ServiceDescriptor>, ICollection<ServiceDescriptor>, IEnumerable<ServiceDescriptor>, IEnumerable, IServiceProvider
	{
		IContainerOptions Options { get; }
	}

	public interface IContainerOptions
	{
		IErrorHandler ErrorHandler { get; }
	}

	public interface IErrorHandler
	{
		/// <summary>
		/// Both methods take a message plus params arguments, so callers can pass values without
		/// formatting the message first.
		/// </summary>
		void Error(string message, params object[] parameters);

		void Warning(string message, params object[] parameters);
	}

	public interface IServiceProviderWithContext : IServiceProvider
	{
		/// <summary>
		/// Besides the requested type, takes a second provider passed as context alongside the
		/// lookup.
		/// </summary>
		object GetServiceWithContext(Type serviceType, IServiceProvider context);
	}

	[ScriptConstants(UseNames = true)]
	public enum LifetimeScopeEnum
	{
		/// <summary>
		/// Singleton has value 0 and Transient is set explicitly to 2, so no member has value 1.
		/// </summary>
		[ScriptName("SINGLETON")]
		Singleton,
		[ScriptName("TRANSIENT")]
		Transient = 2
	}
}

namespace Ace.Container.Lifetimes
{
	public interface ILifetimeScope : IDisposable
	{
		/// <summary>
		/// Receives both the provider and the descriptor, so one scope object can serve many
		/// registrations.
		/// </summary>
		object GetService(IServiceProvider serviceProvider, ServiceDescriptor descriptor);
	}

	public interface ISingletonLifetimeMap : IDisposable
	{
		/// <summary>
		/// Instances are keyed by Type, so one instance is stored per type.
		/// </summary>
		void Set(Type type, object instance);

		object Get(Type type);

		bool HasInstance(Type type);

		void Remove(Type type);
	}
}

namespace Ace.Container.ServiceFactory
{
	public interface IServiceCollectionBuilder
	{
		/// <summary>
		/// Takes no input, unlike IServiceProviderBuilder, which turns a finished collection into a
		/// provider.
		/// </summary>
		IServiceCollection Build();
	}

	public interface IServiceProviderBuilder
	{
		IServiceProvider Build(IServiceCollection services);
	}
}

namespace Ace.Core.Disposable
{
	public interface IDisposableContainer : IDisposable
	{
		void Register(IDisposable disposableObject);

		/// <summary>
		/// A second release path alongside IDisposable.Dispose, which the interface inherits.
		/// </summary>
		void DisposeButKeepReferences();
	}
}

namespace Ace.Hashing
{
	public interface IHashingAlgorithm
	{
		uint Hash(string data);
	}

	public interface IHashingUtils
	{
		uint Hash(string data);

		/// <summary>
		/// Both methods return a 32-bit unsigned hash. HashWithSeed also takes a seed value.
		/// </summary>
		uint HashWithSeed(string data, uint seed);
	}
}

namespace Ace.Libraries
{
	public interface ICoreConfigurationContext : ICoreContext
	{
		/// <summary>
		/// Adds a setter for the container that ICoreContext only exposes for reading.
		/// </summary>
		void SetContainer(Container.IContainer container);
	}

	public interface ICoreContext
	{
		Container.IContainer Container { get; }
	}

	public interface ILibraryContext
	{
		ICoreContext CoreContext { get; }
	}
}

namespace Ace.Logging
{
	public interface ILogger
	{
		/// <summary>
		/// Every level takes a channel string besides the message and params arguments.
		/// </summary>
		void Error(string message, string channel, params object[] args);

		void Warn(string message, string channel, params object[] args);

		void Info(string message, string channel, params object[] args);

		void Debug(string message, string channel, params object[] args);
	}

	public interface ILoggerRegister
	{
		void RegisterLogger(ILogger logger);
	}

	/// <summary>
	/// Values run Information 0, Debug 1, Warning 2, Error 3, so numeric comparisons follow this
	/// order.
	/// </summary>
	public enum LogLevelEnum
	{
		Information,
		Debug,
		Warning,
		Error
	}
}

namespace Ace.Manifests
{
	public interface ILibraryManifestProperties
	{
		/// <summary>
		/// Both properties carry the same script attributes, which apply per member.
		/// </summary>
		[ScriptName(PreserveCase = true, PreserveName = true)]
		[ScriptField]
		string Name { get; }

		[ScriptName(PreserveCase = true, PreserveName = true)]
		[ScriptField]
		string Version { get; }
	}
}

namespace Ace.Platform
{
	/// <summary>
	/// Flags enum: the single platforms are powers of two and the last two members are unions of
	/// them.
	/// </summary>
	[Flags]
	public enum PlatformTypeEnum
	{
		Web = 1,
		IOSXamarin = 2,
		AndroidXamarin = 4,
		Blazor = 8,
		Server = 0x10,
		/// <summary>
		/// 6 is IOSXamarin (2) | AndroidXamarin (4), so a flag test against Xamarin matches either
		/// mobile platform.
		/// </summary>
		Xamarin = 6,
		/// <summary>
		/// 0x1E is 2 | 4 | 8 | 0x10, so Clr covers both Xamarin platforms, Blazor and Server but
		/// not Web (1).
		/// </summary>
		Clr = 0x1E
	}
}

namespace Ace.Values
{
	public static class SettingsValueObject
	{
		/// <summary>
		/// Both constants are setting names held as string literals, so their text must match
		/// exactly wherever a setting is looked up by name.
		/// </summary>
		public const string ENABLE_LOGGING = "EnableLogging";

		public const string THROW_EXCEPTIONS = "ThrowExceptions";
	}
}
