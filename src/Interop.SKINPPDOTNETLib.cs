/*
 * Declares the managed COM bindings for a skinning component. ISkinPPDotNet is a dual interface
 * whose members are matched to the native object by DispId. SkinPPDotNetClass is the creatable
 * coclass, and its extern methods forward each call to the COM object. SkinPPDotNet ties the two
 * together, so `new SkinPPDotNet()` creates SkinPPDotNetClass through the CoClass attribute. The
 * event provider only stores its container when constructed, and Init must run before its
 * connection point and sink list are non-null. The enums supply the flag sets and index values
 * that the interface methods take.
 */
namespace Interop.SKINPPDOTNETLib
{
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// With ClassInterfaceType.None, no class interface is exposed, so COM reaches this helper only
	/// through _ISkinPPDotNetEvents.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _ISkinPPDotNetEvents_SinkHelper : _ISkinPPDotNetEvents
	{
		internal _ISkinPPDotNetEvents_SinkHelper()
		{
			// Zero is the initial cookie value; the field is public and int-typed, matching the
			// out cookie of UCOMIConnectionPoint.Advise.
			m_dwCookie = 0;
		}

		public int m_dwCookie;
	}

	internal sealed partial class _ISkinPPDotNetEvents_EventProvider : _ISkinPPDotNetEvents_Event, System.IDisposable
	{
		/// <summary>
		/// Set only by the constructor, from the object it is given.
		/// </summary>
		private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Null until Init runs; each Init call replaces the list and drops any entries it held.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Filled by FindConnectionPoint in Init; null before that.
		/// </summary>
		private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			// The event interface's GUID picks the connection point that sinks are advised on.
			System.Guid eventInterface = typeof(_ISkinPPDotNetEvents).GUID;
			// FindConnectionPoint returns void in UCOMIConnectionPointContainer, so a failing
			// HRESULT, such as a container with no point for this interface, surfaces as an
			// exception and leaves the list below uncreated.
			m_ConnectionPointContainer.FindConnectionPoint(ref eventInterface, out m_ConnectionPoint);
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		public _ISkinPPDotNetEvents_EventProvider(object container)
		{
			// The cast throws InvalidCastException when the object does not implement
			// UCOMIConnectionPointContainer; no connection point is looked up here.
			m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)container;
		}

		public void Dispose()
		{
			// Calls Finalize directly, then SuppressFinalize so the garbage collector does not run
			// that cleanup a second time.
			Finalize();
			System.GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// A dispatch-only source interface with no members, so no events can be raised through it;
	/// ComSourceInterfaces on the coclass names it by full type name.
	/// </summary>
	[ComImport()]
	[Guid("30678928-E96F-4410-B48C-750FD9461DA2")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _ISkinPPDotNetEvents
	{
	}

	/// <summary>
	/// ComEventInterface pairs the source interface with the provider class that manages sinks;
	/// ComVisible(false) keeps this managed-only interface out of COM.
	/// </summary>
	[ComVisible(false)]
	[ComEventInterface(typeof(_ISkinPPDotNetEvents), typeof(_ISkinPPDotNetEvents_EventProvider))]
	public interface _ISkinPPDotNetEvents_Event
	{
	}

	/// <summary>
	/// Flag values in the top four bits, combined with bitwise OR; ALL is 0x80000000 | 0x40000000 |
	/// 0x20000000 | 0x10000000 = 0xF0000000.
	/// </summary>
	[Guid("EDE36914-FE3E-4AE5-B293-B16AF4EE553B")]
	public enum HOOKAPI_STYLE
	{
		/// <summary>
		/// 0x80000000 exceeds int.MaxValue, so the unchecked cast is needed; it stores
		/// int.MinValue, -2147483648.
		/// </summary>
		HOOKAPISTYLE_SCROLLBAR = unchecked((int)0x80000000),
		HOOKAPISTYLE_GETSYSCOLOR = 0x40000000,
		HOOKAPISTYLE_FILLRECT = 0x20000000,
		HOOKAPISTYLE_OTHER = 0x10000000,
		HOOKAPISTYLE_NONE = 0x00000000,
		/// <summary>
		/// As a signed int, 0xF0000000 is -268435456.
		/// </summary>
		HOOKAPISTYLE_ALL = unchecked((int)0xF0000000),
	}

	/// <summary>
	/// Flags in the top two bits; ALL is MENU | WINDOW = 0xC0000000, which is -1073741824 as an
	/// int.
	/// </summary>
	[Guid("47AEAA0E-098E-40D2-BFEE-32F558137A4D")]
	public enum HOOK_STYLE
	{
		HOOKSTYLE_MENU = unchecked((int)0x80000000),
		HOOKSTYLE_WINDOW = 0x40000000,
		HOOKSTYLE_NONE = 0x00000000,
		HOOKSTYLE_ALL = unchecked((int)0xC0000000),
	}

	/// <summary>
	/// A dual interface: callers reach it either through the vtable or through IDispatch by the
	/// DispIds below. It shares its GUID with SkinPPDotNet.
	/// </summary>
	[ComImport()]
	[Guid("CE0ACA00-C12C-41F5-8656-51D4FA4F9330")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface ISkinPPDotNet
	{

		[DispId(1)]
		bool LoadSkin([In, MarshalAs(UnmanagedType.BStr)] string bstrSkinName, [In] bool bWithoutHook = false);

		[DispId(2)]
		bool ExitSkin();

		[DispId(3)]
		[return: ComAliasName("stdole.OLE_COLOR")]
		uint GetSkinSysColor([In, ComAliasName("Interop.SKINPPDOTNETLib.SysColorIndexs")] SysColorIndexs enumIndex);

		[DispId(4)]
		[return: ComAliasName("stdole.OLE_COLOR")]
		uint GetDefSysColor([In, ComAliasName("Interop.SKINPPDOTNETLib.SysColorIndexs")] SysColorIndexs enumIndex);

		[DispId(5)]
		bool RemoveSkin();

		/// <summary>
		/// Window handles are typed int, so a caller that holds an IntPtr handle must narrow it to
		/// 32 bits before calling.
		/// </summary>
		[DispId(6)]
		bool SetNoSkinWindow([In] int hWnd, [In] bool bChildNoSkin = true);

		/// <summary>
		/// With no arguments, this passes bHook true and HOOKSTYLE_ALL, which is both the menu and
		/// the window bits.
		/// </summary>
		[DispId(7)]
		bool SetHookMessage([In] bool bHook = true, [In, ComAliasName("Interop.SKINPPDOTNETLib.HOOK_STYLE")] HOOK_STYLE dwHookStyle = HOOK_STYLE.HOOKSTYLE_ALL);

		[DispId(8)]
		int SetWindowResID([In] int hWnd, [In] int nResID);

		[DispId(9)]
		int GetWindowResID([In] int hWnd);

		[DispId(10)]
		int SetFreeWindowResID([In] int hWnd, [In] int nResID);

		[DispId(11)]
		int GetFreeWindowResID([In] int hWnd);

		[DispId(12)]
		bool DrawSkinImage([In] ref _DrawImage pDrawImage);

		[DispId(13)]
		bool SkinWindow([In] int hWnd, [In, MarshalAs(UnmanagedType.BStr)] string bstrClassName = "", [In] bool bSkinChildren = true);

		[DispId(14)]
		bool SetDialogEraseBkgnd([In] int hWnd, [In] bool bErase);

		[DispId(15)]
		bool SetCustomDraw([In] int hWnd, [In] bool bCustomDraw);

		[DispId(16)]
		bool SetRgnEnable([In] int hWnd, [In] bool bRgnEnable);

		[DispId(17)]
		int GetSystemMetrics([In] int hWnd, [In, ComAliasName("Interop.SKINPPDOTNETLib.SystemMetricsIndexs")] SystemMetricsIndexs enumIndexs);

		[DispId(18)]
		bool SetCustSysBtnStatus([In] int nResID, [In] bool bChecked);

		/// <summary>
		/// DispIds jump from 18 to 20. Each DispId must stay equal to the one on the matching
		/// SkinPPDotNetClass method, so renumbering either side breaks late-bound calls.
		/// </summary>
		[DispId(20)]
		bool SetCustSysBtnVisible([In] uint uResID, [In] bool bVisible);

		[DispId(21)]
		[return: ComAliasName("Interop.SKINPPDOTNETLib.HOOKAPI_STYLE")]
		HOOKAPI_STYLE ModifyHookAPIStyle([In, ComAliasName("Interop.SKINPPDOTNETLib.HOOKAPI_STYLE")] HOOKAPI_STYLE enumRemove, [In, ComAliasName("Interop.SKINPPDOTNETLib.HOOKAPI_STYLE")] HOOKAPI_STYLE enumAdd);

		[DispId(22)]
		[return: ComAliasName("Interop.SKINPPDOTNETLib.HOOKAPI_STYLE")]
		HOOKAPI_STYLE GetHookAPIStyle();

		[DispId(23)]
		bool SetHookAPI([In] bool bHookAPI);

		[DispId(24)]
		bool GetHookAPI();

		[DispId(25)]
		bool SetDialogBkClipRgn([In] int hWnd, [In] bool bClip, [In] bool bAllChild = true);

		[DispId(26)]
		bool SkinColorize([In, ComAliasName("stdole.OLE_COLOR")] uint clr, [In] float blend = 0.5F, [In] bool bShowDialog = false);

		[DispId(27)]
		bool SelectSkin();

		[DispId(28)]
		bool SetRedraw([In] int hWnd, [In] bool bRedraw);
	}

	/// <summary>
	/// Because of the CoClass attribute, C# compiles `new SkinPPDotNet()` into creation of
	/// SkinPPDotNetClass.
	/// </summary>
	[ComImport()]
	[Guid("CE0ACA00-C12C-41F5-8656-51D4FA4F9330")]
	[CoClass(typeof(SkinPPDotNetClass))]
	public interface SkinPPDotNet : ISkinPPDotNet, _ISkinPPDotNetEvents_Event
	{
	}

	/// <summary>
	/// ComImport with this CLSID makes the runtime create the native object on construction. The
	/// ComSourceInterfaces string is a null-separated list of type names ending in a double null.
	/// </summary>
	[ComImport()]
	[Guid("61190B0A-C711-4167-9338-E4C4E769D158")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("Interop.SKINPPDOTNETLib._ISkinPPDotNetEvents\0\0")]
	public class SkinPPDotNetClass : ISkinPPDotNet, SkinPPDotNet, _ISkinPPDotNetEvents_Event
	{
		/// <summary>
		/// Each extern InternalCall method has no managed body and is routed to the COM object. Its
		/// parameters, defaults and DispId must mirror ISkinPPDotNet exactly.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		public virtual extern bool LoadSkin([In, MarshalAs(UnmanagedType.BStr)] string bstrSkinName, [In] bool bWithoutHook = false);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		public virtual extern bool ExitSkin();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		[return: ComAliasName("stdole.OLE_COLOR")]
		public virtual extern uint GetSkinSysColor([In, ComAliasName("Interop.SKINPPDOTNETLib.SysColorIndexs")] SysColorIndexs enumIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		[return: ComAliasName("stdole.OLE_COLOR")]
		public virtual extern uint GetDefSysColor([In, ComAliasName("Interop.SKINPPDOTNETLib.SysColorIndexs")] SysColorIndexs enumIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern bool RemoveSkin();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern bool SetNoSkinWindow([In] int hWnd, [In] bool bChildNoSkin = true);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern bool SetHookMessage([In] bool bHook = true, [In, ComAliasName("Interop.SKINPPDOTNETLib.HOOK_STYLE")] HOOK_STYLE dwHookStyle = HOOK_STYLE.HOOKSTYLE_ALL);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		public virtual extern int SetWindowResID([In] int hWnd, [In] int nResID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(9)]
		public virtual extern int GetWindowResID([In] int hWnd);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10)]
		public virtual extern int SetFreeWindowResID([In] int hWnd, [In] int nResID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(11)]
		public virtual extern int GetFreeWindowResID([In] int hWnd);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(12)]
		public virtual extern bool DrawSkinImage([In] ref _DrawImage pDrawImage);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(13)]
		public virtual extern bool SkinWindow([In] int hWnd, [In, MarshalAs(UnmanagedType.BStr)] string bstrClassName = "", [In] bool bSkinChildren = true);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(14)]
		public virtual extern bool SetDialogEraseBkgnd([In] int hWnd, [In] bool bErase);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(15)]
		public virtual extern bool SetCustomDraw([In] int hWnd, [In] bool bCustomDraw);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(16)]
		public virtual extern bool SetRgnEnable([In] int hWnd, [In] bool bRgnEnable);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(17)]
		public virtual extern int GetSystemMetrics([In] int hWnd, [In, ComAliasName("Interop.SKINPPDOTNETLib.SystemMetricsIndexs")] SystemMetricsIndexs enumIndexs);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(18)]
		public virtual extern bool SetCustSysBtnStatus([In] int nResID, [In] bool bChecked);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(20)]
		public virtual extern bool SetCustSysBtnVisible([In] uint uResID, [In] bool bVisible);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(21)]
		[return: ComAliasName("Interop.SKINPPDOTNETLib.HOOKAPI_STYLE")]
		public virtual extern HOOKAPI_STYLE ModifyHookAPIStyle([In, ComAliasName("Interop.SKINPPDOTNETLib.HOOKAPI_STYLE")] HOOKAPI_STYLE enumRemove, [In, ComAliasName("Interop.SKINPPDOTNETLib.HOOKAPI_STYLE")] HOOKAPI_STYLE enumAdd);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(22)]
		[return: ComAliasName("Interop.SKINPPDOTNETLib.HOOKAPI_STYLE")]
		public virtual extern HOOKAPI_STYLE GetHookAPIStyle();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(23)]
		public virtual extern bool SetHookAPI([In] bool bHookAPI);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(24)]
		public virtual extern bool GetHookAPI();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(25)]
		public virtual extern bool SetDialogBkClipRgn([In] int hWnd, [In] bool bClip, [In] bool bAllChild = true);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(26)]
		public virtual extern bool SkinColorize([In, ComAliasName("stdole.OLE_COLOR")] uint clr, [In] float blend = 0.5F, [In] bool bShowDialog = false);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(27)]
		public virtual extern bool SelectSkin();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(28)]
		public virtual extern bool SetRedraw([In] int hWnd, [In] bool bRedraw);
	}

	/// <summary>
	/// Indexes passed to GetSkinSysColor and GetDefSysColor.
	/// </summary>
	[Guid("81941977-3F6F-420D-BF33-C28EBA38CDC3")]
	public enum SysColorIndexs
	{
		SKINPP_COLOR_SCROLLBAR            =  0,
		SKINPP_COLOR_BACKGROUND           =  1,
		SKINPP_COLOR_ACTIVECAPTION        =  2,
		SKINPP_COLOR_INACTIVECAPTION      =  3,
		SKINPP_COLOR_MENU                 =  4,
		SKINPP_COLOR_WINDOW               =  5,
		SKINPP_COLOR_WINDOWFRAME          =  6,
		SKINPP_COLOR_MENUTEXT             =  7,
		SKINPP_COLOR_WINDOWTEXT           =  8,
		SKINPP_COLOR_CAPTIONTEXT          =  9,
		SKINPP_COLOR_ACTIVEBORDER         = 10,
		SKINPP_COLOR_INACTIVEBORDER       = 11,
		SKINPP_COLOR_APPWORKSPACE         = 12,
		SKINPP_COLOR_HIGHLIGHT            = 13,
		SKINPP_COLOR_HIGHLIGHTTEXT        = 14,
		SKINPP_COLOR_BTNFACE              = 15,
		SKINPP_COLOR_BTNSHADOW            = 16,
		SKINPP_COLOR_GRAYTEXT             = 17,
		SKINPP_COLOR_BTNTEXT              = 18,
		SKINPP_COLOR_INACTIVECAPTIONTEXT  = 19,
		SKINPP_COLOR_BTNHIGHLIGHT         = 20,

		SKINPP_COLOR_3DDKSHADOW           = 21,
		SKINPP_COLOR_3DLIGHT              = 22,
		SKINPP_COLOR_INFOTEXT             = 23,
		/// <summary>
		/// No member has the value 25, so casting 25 to this enum yields an unnamed value.
		/// </summary>
		SKINPP_COLOR_INFOBK               = 24,

		/// <summary>
		/// Values resume at 26 and run through 28.
		/// </summary>
		SKINPP_COLOR_HOTLIGHT             = 26,
		SKINPP_COLOR_GRADIENTACTIVECAPTION  = 27,
		SKINPP_COLOR_GRADIENTINACTIVECAPTION = 28,
	}

	/// <summary>
	/// Indexes passed to GetSystemMetrics along with a window handle. Values 0 to 63 are
	/// contiguous, and 24 to 27 are reserved entries.
	/// </summary>
	[Guid("DE2B3820-229F-4DAC-8DD0-A08CA7DBEED0")]
	public enum SystemMetricsIndexs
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
		/// Values 64 to 66 have no member; numbering resumes at 67.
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

		/// <summary>
		/// Value 82 has no member, and 83 is the highest value defined.
		/// </summary>
		SKINPP_SM_CMETRICS = 83,
	}

}
