using System;
using System.Runtime.InteropServices;

namespace Utilities
{
    [ComImport, Guid("00000016-0000-0000-C000-000000000046"), 
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComConversionLoss]
    public interface IMessageFilter
    {
        // Receive an input notification
        [PreserveSig]
        // dwCallType-The type of incoming call.
        // htaskCaller-Specifies the task handle of the (outgoing) caller of the call.
        // dwTickCount-Specifies the elapsed tick count since the call
        // being made on htaskCallee.
        // lpInterfaceInfo-Pointer to a INTERFACEINFO structure that contains information
        // about the interface on the called object through which the call is being made.
        int HandleInComingCall
        (
            [In] UInt32 dwCallType,
            [In] IntPtr htaskCaller,
            [In] UInt32 dwTickCount,
            [In, MarshalAs(UnmanagedType.LPArray)] 
                INTERFACEINFO[] lpInterfaceInfo
        );

        // This method is called when a call being made on an object fails.
        // This method is called only when the call was rejected, the retry count was
        // exceeded, or the call failed with the error RPC_E_SERVERFAULT.
        // This excludes errors like RPC_E_CALL_CANCELED, E_OUTOFMEMORY, RPC_E_DISCONNECTED,
        // RPC_E_SERVERDIED, RPC_E_SERVERDIED_POST_MSGCALL, RPC_E_INVALID_DATAPACKET,
        // RPC_E_CANTTRANSMIT_CALL, RPC_E_CLIENT_CANTMARSHAL_DATA, RPC_E_CLIENT_CANTUNMARSHAL_DATA,
        // RPC_E_SERVER_CANTMARSHAL_DATA, and RPC_E_SERVER_CANTUNMARSHAL_DATA and any
        // custom error codes defined by applications.
        [PreserveSig]
        // htaskcallee-Specifies the task handle of the (outgoing) callee of the call.
        // dwTickCount-Specifies the elapsed tick count since the call was made.
        // dwRejectType-Specifies whether the (outgoing) call is rejected
        // (SERVERCALL_REJECTED) or whether the (outgoing) callee is busy
        // (SERVERCALL_RETRYLATER)
        int RetryRejectedCall
        (
            [In] IntPtr htaskCallee,
            [In] UInt32 dwTickCount,
            [In] UInt32 dwRejectType
        );


        [PreserveSig]
        int MessagePending
        (
            [In] IntPtr htaskCallee,
            [In] UInt32 dwTickCount,
            [In] UInt32 dwPendingType
        );
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct INTERFACEINFO
    {
        [MarshalAs(UnmanagedType.IUnknown)]
        // Pointer to the interface on which the call is being made
        public object punk;

        // IID of the interface on which the call is being made
        public Guid   iid;

        // VTable offset of the method on which the call is being made
        public UInt16 wMethod;
    }

    public class MessageFilter : IMessageFilter
    {
        // IMessageFilter interface
        public int HandleInComingCall(uint dwCallType, IntPtr htaskCaller,
	        uint dwTickCount, INTERFACEINFO[] lpInterfaceInfo)
        {
            // SERVERCALL_ISHANDLED
            return 0;
        }

        public int RetryRejectedCall(IntPtr htaskCallee, uint dwTickCount, uint dwRejectType)
        {
            // Thread call was rejeted, so try again ...
            return 100;
        }

        public int MessagePending(IntPtr htaskCallee, uint dwTickCount, uint dwPendingType)
        {
            return 1;
        }

        private IMessageFilter oldMessageFilter;

        [DllImport("ole32.dll")]
        private static extern int CoRegisterMessageFilter(
            IMessageFilter lpMessageFilter, out IMessageFilter lplpMessageFilter);
   }
}
