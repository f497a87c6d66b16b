/*
 * Declares the dispatch interface for a shape on a label. It covers position and size, name, type,
 * colours, lock and print flags, anchor, rotation and line width, with Move, Bound, ShowDialog and
 * SetPoints to act on the shape. Each property get and set and each method call goes through
 * IDispatch by its DispId. _Name uses DispId 0 and is the DefaultMember, so late-bound code
 * reading the object as a value gets that string. LineWidth uses 0x101 (257) and SetPoints 0x102
 * (258), outside the 1 to 17 run used by the other members.
 */
namespace LabelManager2
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    [ComImport, DefaultMember("_Name"), TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("3624B9E2-9E5D-11D3-A896-00C04F324E22"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Shape
    {
        [DispId(1)]
        int Left { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] set; }
        [DispId(2)]
        int Top { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        int Width { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] set; }
        [DispId(4)]
        int Height { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(5)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] set; }
        /// <summary>
        /// _Name and Name are separate dispatch members with different DispIds, so they are routed
        /// as two calls even if the COM side returns the same value for both.
        /// </summary>
        [DispId(0)]
        string _Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] set; }
        [DispId(6)]
        enumDocObject Type { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] set; }
        [DispId(7)]
        Application Application { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] set; }
        [DispId(8)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] get; [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Locked and Printable are typed int rather than bool, so callers pass and read integer
        /// values whose meaning the COM side defines.
        /// </summary>
        [DispId(9)]
        int Locked { [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] set; }
        [DispId(10)]
        int Printable { [MethodImpl(MethodImplOptions.InternalCall), DispId(10)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(10)] set; }
        [DispId(11)]
        enumAnchorPoint AnchorPoint { [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] get; [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(12)]
        int Rotation { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] set; }
        /// <summary>
        /// BackColor and ForeColor are plain ints, and their encoding is set by the COM object, not
        /// by this interface.
        /// </summary>
        [DispId(13)]
        int BackColor { [MethodImpl(MethodImplOptions.InternalCall), DispId(13)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(13)] set; }
        [DispId(14)]
        int ForeColor { [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] set; }
        [DispId(0x101)]
        int LineWidth { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x101)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x101)] set; }
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(15)]
        void Move([In] int X, [In] int Y);
        /// <summary>
        /// The argument order is Left, Top, Right, Bottom. The last two are named as edges, not as
        /// the Width and Height the properties use.
        /// </summary>
        [DispId(0x10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Bound([In] int Left, [In] int Top, [In] int Right, [In] int Bottom);
        /// <summary>
        /// hParent is optional and sent as 0 when omitted, and the returned int is whatever the COM
        /// dialog reports.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x11)]
        int ShowDialog([In] int hParent = 0);
        /// <summary>
        /// pts is marshalled as a VARIANT, so its accepted shape is decided by the COM side rather
        /// than by a managed type.
        /// </summary>
        [DispId(0x102), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetPoints([MarshalAs(UnmanagedType.Struct), In] object pts);
    }
}
