/*
 * Declares the dispatch interface for the set of selected document objects. It exposes a Count,
 * Parent and Application, enumeration, and lookup by a VARIANT key through Item or the
 * default-valued _Item. Objects are added by passing the DocObject interface itself, while Remove
 * and lookup take the VARIANT key.
 */
namespace LabelManager2
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), DefaultMember("_Item"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("3624B9FE-9E5D-11D3-A896-00C04F324E22")]
    public interface SelectedDocObjects
    {
        /// <summary>
        /// Count is a 16-bit short here, while RecentFiles.Count is an int.
        /// </summary>
        [DispId(1)]
        short Count { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] set; }
        [DispId(3)]
        Application Application { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] set; }
        /// <summary>
        /// DispId -4 is the new-enum identifier used by late-bound enumeration over the selection.
        /// </summary>
        [DispId(-4)]
        object _NewEnum { [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)] set; }
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DocObject Item([MarshalAs(UnmanagedType.Struct), In] object Key);
        /// <summary>
        /// _Item has DispId 0, so indexing the selection late-bound calls it with the same VARIANT
        /// key as Item.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DocObject _Item([MarshalAs(UnmanagedType.Struct), In] object Key);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
        void Add([MarshalAs(UnmanagedType.Interface), In] DocObject pObject);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Remove([MarshalAs(UnmanagedType.Struct), In] object Key);
    }
}
