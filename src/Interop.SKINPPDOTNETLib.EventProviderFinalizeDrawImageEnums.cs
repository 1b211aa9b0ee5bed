/*
 * Declares COM interop types for the Interop.SKINPPDOTNETLib namespace. The event provider's
 * cleanup disconnects every registered sink from its connection point and then releases that
 * point. _DrawImage lays out, field by field, a device context value, a rectangle, a BSTR picture
 * name, edge sizes and transparency settings for unmanaged code. Two enums hold high-bit flags
 * meant to be OR-ed together, and two hold index lists with gaps.
 */
namespace Interop.SKINPPDOTNETLib
{
    using System.Runtime.InteropServices;

    internal sealed partial class _ISkinPPDotNetEvents_EventProvider
    {
        private void Finalize()
        {
            // Locking the instance keeps this cleanup from running at the same time as any other
            // code that locks the same provider.
            lock (this)
            {
                // Init has run once the connection point is set; before that the sink list is null.
                if (m_ConnectionPoint == null)
                {
                    return;
                }
                // Each helper keeps the cookie that identifies its advise connection, so every
                // sink still in the list is detached before the connection point goes away.
                foreach (_ISkinPPDotNetEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                {
                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                }
                // The release has to come after the Unadvise loop, because every Unadvise call
                // goes through this connection point.
                Marshal.ReleaseComObject(m_ConnectionPoint);
            }
        }
    }

    /// <summary>
    /// With Pack=4, no field aligns past 4 bytes. In a 32-bit process, the pointer-sized BSTR sits
    /// at offset 20 and bStretchAll at 24. Two padding bytes follow, so nLeftWidth starts at 28.
    /// Changing field order or types shifts these offsets for the unmanaged side.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("04474C12-7AAA-41DE-A86C-210B6F814DA4")]
    public struct _DrawImage
    {
        public int hdc;
        public int left;
        public int top;
        public int right;
        public int bottom;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrPictureName;
        public short bStretchAll;
        public int nLeftWidth;
        public int nRightWidth;
        public int nTopHeight;
        public int nBottomHeight;
        /// <summary>
        /// The alias only tags the field as stdole OLE_COLOR for type-library tools. The value is
        /// still a plain 32-bit unsigned integer.
        /// </summary>
        [ComAliasName("stdole.OLE_COLOR")]
        public uint clrTrans;
        public short bTrans;
    }

    public enum __MIDL___MIDL_itf_SkinPPDotNet_0000_0001
    {
        /// <summary>
        /// Each flag owns one of the top four bits. SCROLLBAR is 0x80000000 and shows as negative
        /// because that is int's sign bit. GETSYSCOLOR is 0x40000000, FILLRECT 0x20000000 and OTHER
        /// 0x10000000.
        /// </summary>
        HOOKAPISTYLE_SCROLLBAR = -2147483648,
        HOOKAPISTYLE_GETSYSCOLOR = 1073741824,
        HOOKAPISTYLE_FILLRECT = 536870912,
        HOOKAPISTYLE_OTHER = 268435456,
        HOOKAPISTYLE_NONE = 0,
        /// <summary>
        /// -268435456 is 0xF0000000, the OR of all four flags above.
        /// </summary>
        HOOKAPISTYLE_ALL = -268435456,
    }

    public enum __MIDL___MIDL_itf_SkinPPDotNet_0000_0002
    {
        HOOKSTYLE_MENU = -2147483648,
        HOOKSTYLE_WINDOW = 1073741824,
        HOOKSTYLE_NONE = 0,
        /// <summary>
        /// -1073741824 is 0xC0000000, which equals HOOKSTYLE_MENU | HOOKSTYLE_WINDOW.
        /// </summary>
        HOOKSTYLE_ALL = -1073741824,
    }

    public enum __MIDL___MIDL_itf_SkinPPDotNet_0000_0003
    {
        SKINPP_SM_CXSCREEN = 0,
        SKINPP_SM_CYSCREEN = 1,
        SKINPP_SM_CXVSCROLL = 2,
        SKINPP_SM_CYHSCROLL = 3,
        SKINPP_SM_CYCAPTION = 4,
        SKINPP_SM_CXBORDER = 5,
        SKINPP_SM_CYBORDER = 6,
        SKINPP_SM_CXDLGFRAME = 7,
        SKINPP_SM_CYDLGFRAME = 8,
        SKINPP_SM_CYVTHUMB = 9,
        SKINPP_SM_CXHTHUMB = 10,
        SKINPP_SM_CXICON = 11,
        SKINPP_SM_CYICON = 12,
        SKINPP_SM_CXCURSOR = 13,
        SKINPP_SM_CYCURSOR = 14,
        SKINPP_SM_CYMENU = 15,
        SKINPP_SM_CXFULLSCREEN = 16,
        SKINPP_SM_CYFULLSCREEN = 17,
        SKINPP_SM_CYKANJIWINDOW = 18,
        SKINPP_SM_MOUSEPRESENT = 19,
        SKINPP_SM_CYVSCROLL = 20,
        SKINPP_SM_CXHSCROLL = 21,
        SKINPP_SM_DEBUG = 22,
        SKINPP_SM_SWAPBUTTON = 23,
        SKINPP_SM_RESERVED1 = 24,
        SKINPP_SM_RESERVED2 = 25,
        SKINPP_SM_RESERVED3 = 26,
        SKINPP_SM_RESERVED4 = 27,
        SKINPP_SM_CXMIN = 28,
        SKINPP_SM_CYMIN = 29,
        SKINPP_SM_CXSIZE = 30,
        SKINPP_SM_CYSIZE = 31,
        SKINPP_SM_CXFRAME = 32,
        SKINPP_SM_CYFRAME = 33,
        SKINPP_SM_CXMINTRACK = 34,
        SKINPP_SM_CYMINTRACK = 35,
        SKINPP_SM_CXDOUBLECLK = 36,
        SKINPP_SM_CYDOUBLECLK = 37,
        SKINPP_SM_CXICONSPACING = 38,
        SKINPP_SM_CYICONSPACING = 39,
        SKINPP_SM_MENUDROPALIGNMENT = 40,
        SKINPP_SM_PENWINDOWS = 41,
        SKINPP_SM_DBCSENABLED = 42,
        SKINPP_SM_CMOUSEBUTTONS = 43,
        SKINPP_SM_SECURE = 44,
        SKINPP_SM_CXEDGE = 45,
        SKINPP_SM_CYEDGE = 46,
        SKINPP_SM_CXMINSPACING = 47,
        SKINPP_SM_CYMINSPACING = 48,
        SKINPP_SM_CXSMICON = 49,
        SKINPP_SM_CYSMICON = 50,
        SKINPP_SM_CYSMCAPTION = 51,
        SKINPP_SM_CXSMSIZE = 52,
        SKINPP_SM_CYSMSIZE = 53,
        SKINPP_SM_CXMENUSIZE = 54,
        SKINPP_SM_CYMENUSIZE = 55,
        SKINPP_SM_ARRANGE = 56,
        SKINPP_SM_CXMINIMIZED = 57,
        SKINPP_SM_CYMINIMIZED = 58,
        SKINPP_SM_CXMAXTRACK = 59,
        SKINPP_SM_CYMAXTRACK = 60,
        SKINPP_SM_CXMAXIMIZED = 61,
        SKINPP_SM_CYMAXIMIZED = 62,
        SKINPP_SM_NETWORK = 63,
        /// <summary>
        /// The values jump from 63 to 67, and SKINPP_SM_CMETRICS skips 82. Code must not treat this
        /// enum as a dense 0..N range or size arrays from its member count.
        /// </summary>
        SKINPP_SM_CLEANBOOT = 67,
        SKINPP_SM_CXDRAG = 68,
        SKINPP_SM_CYDRAG = 69,
        SKINPP_SM_SHOWSOUNDS = 70,
        SKINPP_SM_CXMENUCHECK = 71,
        SKINPP_SM_CYMENUCHECK = 72,
        SKINPP_SM_SLOWMACHINE = 73,
        SKINPP_SM_MIDEASTENABLED = 74,
        SKINPP_SM_MOUSEWHEELPRESENT = 75,
        SKINPP_SM_XVIRTUALSCREEN = 76,
        SKINPP_SM_YVIRTUALSCREEN = 77,
        SKINPP_SM_CXVIRTUALSCREEN = 78,
        SKINPP_SM_CYVIRTUALSCREEN = 79,
        SKINPP_SM_CMONITORS = 80,
        SKINPP_SM_SAMEDISPLAYFORMAT = 81,
        SKINPP_SM_CMETRICS = 83,
    }

    public enum __MIDL___MIDL_itf_SkinPPDotNet_0000_0004
    {
        SKINPP_COLOR_SCROLLBAR = 0,
        SKINPP_COLOR_BACKGROUND = 1,
        SKINPP_COLOR_ACTIVECAPTION = 2,
        SKINPP_COLOR_INACTIVECAPTION = 3,
        SKINPP_COLOR_MENU = 4,
        SKINPP_COLOR_WINDOW = 5,
        SKINPP_COLOR_WINDOWFRAME = 6,
        SKINPP_COLOR_MENUTEXT = 7,
        SKINPP_COLOR_WINDOWTEXT = 8,
        SKINPP_COLOR_CAPTIONTEXT = 9,
        SKINPP_COLOR_ACTIVEBORDER = 10,
        SKINPP_COLOR_INACTIVEBORDER = 11,
        SKINPP_COLOR_APPWORKSPACE = 12,
        SKINPP_COLOR_HIGHLIGHT = 13,
        SKINPP_COLOR_HIGHLIGHTTEXT = 14,
        SKINPP_COLOR_BTNFACE = 15,
        SKINPP_COLOR_BTNSHADOW = 16,
        SKINPP_COLOR_GRAYTEXT = 17,
        SKINPP_COLOR_BTNTEXT = 18,
        SKINPP_COLOR_INACTIVECAPTIONTEXT = 19,
        SKINPP_COLOR_BTNHIGHLIGHT = 20,
        SKINPP_COLOR_3DDKSHADOW = 21,
        SKINPP_COLOR_3DLIGHT = 22,
        SKINPP_COLOR_INFOTEXT = 23,
        SKINPP_COLOR_INFOBK = 24,
        /// <summary>
        /// Value 25 has no member, so casting an arbitrary int up to 28 may give an unnamed value.
        /// </summary>
        SKINPP_COLOR_HOTLIGHT = 26,
        SKINPP_COLOR_GRADIENTACTIVECAPTION = 27,
        SKINPP_COLOR_GRADIENTINACTIVECAPTION = 28,
    }
}
