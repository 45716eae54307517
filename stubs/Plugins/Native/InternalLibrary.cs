// Stand-in for how Unity links the native iOS plug-ins into the player: the game's
// [DllImport("__Internal")] functions resolve to libInternal.so beside this assembly (built from
// stubs/Native/internal.c), and that library's UnitySendMessage reaches the engine stand-in
// (EngineHost.SendMessage) through the callback registered here when the library is first loaded.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

static unsafe class InternalLibrary
{
	static IntPtr handle;

	[ModuleInitializer]
	internal static void Init()
	{
		NativeLibrary.SetDllImportResolver(typeof(InternalLibrary).Assembly, Resolve);
	}

	static IntPtr Resolve(string name, Assembly assembly, DllImportSearchPath? searchPath)
	{
		if (name != "__Internal")
			return IntPtr.Zero;
		if (handle == IntPtr.Zero)
		{
			handle = NativeLibrary.Load(Path.Combine(Path.GetDirectoryName(assembly.Location), "libInternal.so"));
			var register = (delegate* unmanaged<delegate* unmanaged<IntPtr, IntPtr, IntPtr, void>, void>)NativeLibrary.GetExport(handle, "UnitySendMessage_SetCallback");
			register(&SendMessage);
		}
		return handle;
	}

	[UnmanagedCallersOnly]
	static void SendMessage(IntPtr objectName, IntPtr method, IntPtr arg)
	{
		UnityEngine.EngineHost.SendMessage(Marshal.PtrToStringUTF8(objectName), Marshal.PtrToStringUTF8(method), Marshal.PtrToStringUTF8(arg));
	}
}
