// Stand-in for the Unity runtime's side of UnitySendMessage: hands the native StoreKit stand-in
// (StoreKit.c, built into lib__Internal.so) a callback that passes each native message on to
// Engine.SendNativeMessage, which delivers it on the next frame.
using System.Runtime.InteropServices;

namespace UnityStub
{
	public static class NativeBridge
	{
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate void SendMessageCallback(
			[MarshalAs(UnmanagedType.LPUTF8Str)] string objectName,
			[MarshalAs(UnmanagedType.LPUTF8Str)] string method,
			[MarshalAs(UnmanagedType.LPUTF8Str)] string message);

		[DllImport("__Internal")]
		static extern void UnityStub_SetSendMessage(SendMessageCallback callback);

		// Held here so the delegate outlives the native side's pointer to it.
		static SendMessageCallback callback;

		public static void Register()
		{
			if (callback == null)
			{
				callback = Deliver;
			}
			UnityStub_SetSendMessage(callback);
		}

		static void Deliver(string objectName, string method, string message)
		{
			Engine.SendNativeMessage(objectName, method, message);
		}
	}
}
