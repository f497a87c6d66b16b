/*
 * Declares a COM dispatch interface through which managed code asks the label application for
 * printer families, models, printers and ports as Strings collections, and adds, removes, renames
 * or re-ports printers by name. Every call goes through IDispatch and is bound by the DispId on
 * each member, not by the order of the declarations.
 */
namespace LabelManager2
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    /// The Guid identifies the interface to COM, and ComImport means the runtime supplies no body,
    /// so each member is forwarded to the COM object.
    /// </summary>
    [ComImport, Guid("3624B9EF-9E5D-11D3-A896-00C04F324E22"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PrinterSystem
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        Strings Families();
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Strings Models([MarshalAs(UnmanagedType.BStr), In] string Family = "");
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Strings Printers([In] enumKindOfPrinters KindOfPrinter = enumKindOfPrinters.lppxInternalPrinters);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(4)]
        Strings Ports();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        string Add([MarshalAs(UnmanagedType.BStr), In] string strPrinterName, [MarshalAs(UnmanagedType.BStr), In] string strPortName, [In] bool DirectAccess = false);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
        void Remove([MarshalAs(UnmanagedType.BStr), In] string strPrinterName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
        void Rename([MarshalAs(UnmanagedType.BStr), In] string strPrinterName, [MarshalAs(UnmanagedType.BStr), In] string strNewPrinterName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        void ChangePort([MarshalAs(UnmanagedType.BStr), In] string strPrinterName, [MarshalAs(UnmanagedType.BStr), In] string strPortName, [In] bool DirectAccess = false);
    }
}
