/*
 * Declares the native list-view group structure and its two flag sets, so that managed code can
 * fill an LVGROUP and pass it to Windows. The Mask flags pick which fields the call reads, and
 * StateMask picks which state bits, such as collapsed, are taken from State.
 */
using System;
using System.Runtime.InteropServices;

namespace EventReader.Controls
{
    /// <summary>
    /// The Windows list-view group structure (commctrl.h LVGROUP, Vista layout) that
    /// LVM_SETGROUPINFO reads; Mask names the fields that are applied.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct LVGROUP
    {
        /// <summary>
        /// Must hold the structure's size in bytes, for example Marshal.SizeOf of LVGROUP, so that
        /// Windows knows which layout it was given.
        /// </summary>
        public int CbSize;
        public ListViewGroupMask Mask;
        /// <summary>
        /// The header and footer are marshalled as pointers to UTF-16 text, while the later text
        /// fields are raw pointers that the caller sets itself.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string PszHeader;
        public int CchHeader;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string PszFooter;
        public int CchFooter;
        public int IGroupId;
        public ListViewGroupState StateMask;
        public ListViewGroupState State;
        public uint UAlign;
        public IntPtr PszSubtitle;
        public uint CchSubtitle;
        public IntPtr PszTask;
        public uint CchTask;
        public IntPtr PszDescriptionTop;
        public uint CchDescriptionTop;
        public IntPtr PszDescriptionBottom;
        public uint CchDescriptionBottom;
        public int ITitleImage;
        public int IExtendedImage;
        public int IFirstItem;
        public uint CItems;
        public IntPtr PszSubsetTitle;
        public uint CchSubsetTitle;
    }

    /// <summary>
    /// LVGF_* values.
    /// </summary>
    [Flags]
    public enum ListViewGroupMask : uint
    {
        None = 0x0,
        Header = 0x1,
        Footer = 0x2,
        State = 0x4,
        Align = 0x8,
        GroupId = 0x10,
        Subtitle = 0x100,
        Task = 0x200,
        DescriptionTop = 0x400,
        DescriptionBottom = 0x800,
        TitleImage = 0x1000,
        ExtendedImage = 0x2000,
        Items = 0x4000,
        Subset = 0x8000,
        SubsetItems = 0x10000
    }

    /// <summary>
    /// LVGS_* values. Expanded is LVGS_NORMAL: no collapsed bit.
    /// </summary>
    [Flags]
    public enum ListViewGroupState : uint
    {
        Normal = 0x0,
        /// <summary>
        /// Expanded shares 0 with Normal, so testing it with HasFlag is always true; a group is
        /// expanded when the Collapsed bit is clear.
        /// </summary>
        Expanded = 0x0,
        Collapsed = 0x1,
        Hidden = 0x2,
        NoHeader = 0x4,
        Collapsible = 0x8,
        Focused = 0x10,
        Selected = 0x20,
        Subseted = 0x40,
        SubsetLinkFocused = 0x80
    }
}
