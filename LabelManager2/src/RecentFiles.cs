/*
 * Declares the dispatch interface for the recent-files collection, with Maximum and Count,
 * enumeration, Add, lookup by integer key, Clear and Remove. Item and _Item take the same int key.
 * _Item carries DispId 0, the dispatch default value, so late-bound code that indexes the
 * collection directly reaches it, and DefaultMember names it for reflection. Entries come back as
 * RecentFile interfaces.
 */
namespace LabelManager2
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("_Item"), Guid("3624B9ED-9E5D-11D3-A896-00C04F324E22"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface RecentFiles
    {
        [DispId(1)]
        Application Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] set; }
        [DispId(2)]
        object Parent { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        int Maximum { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] set; }
        [DispId(4)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] set; }
        /// <summary>
        /// DispId -4 is the standard new-enum identifier, which late-bound clients such as For Each
        /// loops query to get an enumerator over the entries.
        /// </summary>
        [DispId(-4)]
        object _NewEnum { [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)] get; [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RecentFile Add([MarshalAs(UnmanagedType.Struct), In] object Key, [In] bool ReadOnly = false);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        RecentFile Item([In] int Key);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RecentFile _Item([In] int Key);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
        void Clear();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        void Remove([In] short Key);
    }
}
