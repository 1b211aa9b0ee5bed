/*
 * Tests the SkinPPDotNet component, each starting from a fresh instance with either no skin or the
 * empty temporary file loaded as its skin. Most tests check that a call fails before a skin is
 * loaded and succeeds after, or that a value set through one call comes back through its getter.
 * The last test uses reflection on the COM event provider to check that Dispose unadvises
 * registered sinks and releases the connection point, proving it by counting references on a sink.
 */
namespace Interop.SKINPPDOTNETLib.Tests
{
	using System.IO;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using Xunit;

	/// <summary>
	/// Each test drives the component as a program creates it: new SkinPPDotNet().
	/// </summary>
	public class SkinPPDotNetTests : System.IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own empty file, which
		/// is enough for LoadSkin to succeed; Dispose deletes it afterwards.
		/// </summary>
		private readonly string skinFile = Path.GetTempFileName();

		public void Dispose()
		{
			File.Delete(skinFile);
		}

		/// <summary>
		/// With loaded true the load is asserted here, so a test that needs a skin fails at setup
		/// rather than at a later assertion.
		/// </summary>
		private SkinPPDotNet NewSkin(bool loaded)
		{
			SkinPPDotNet skin = new SkinPPDotNet();
			if (loaded)
			{
				Assert.True(skin.LoadSkin(skinFile));
			}
			return skin;
		}

		[Fact]
		public void LoadSkinAppliesASkinThatRemoveSkinAndExitSkinTakeOff()
		{
			SkinPPDotNet skin = NewSkin(false);
			// A path that does not exist is not loaded, and RemoveSkin fails while nothing is
			// loaded.
			Assert.False(skin.LoadSkin(skinFile + ".missing"));
			Assert.False(skin.RemoveSkin());
			Assert.True(skin.LoadSkin(skinFile));
			Assert.True(skin.RemoveSkin());
			// RemoveSkin succeeds only once per load; a second call fails because the skin is
			// already off.
			Assert.False(skin.RemoveSkin());
			Assert.True(skin.LoadSkin(skinFile));
			Assert.True(skin.ExitSkin());
			// ExitSkin also takes the skin off, so RemoveSkin and SelectSkin now fail.
			Assert.False(skin.RemoveSkin());
			Assert.False(skin.SelectSkin());
		}

		[Fact]
		public void SkinColorizeTintsTheSkinColoursOnlyWithASkinLoaded()
		{
			SkinPPDotNet skin = NewSkin(false);
			Assert.False(skin.SkinColorize(0x0000FF));
			Assert.True(skin.LoadSkin(skinFile));
			// Halfway per channel rounds up: red (212+255)/2 = 233.5 gives 234 (0xEA), green 104
			// (0x68) and blue 100 (0x64), packed as 0x00BBGGRR into 0x6468EA.
			Assert.True(skin.SkinColorize(0x0000FF));
			// Button face (212, 208, 200) half way to red (255, 0, 0).
			Assert.Equal(0x6468EAu, skin.GetSkinSysColor(SysColorIndexs.SKINPP_COLOR_BTNFACE));
			// Tinting leaves the default colour unchanged: 0xC8D0D4 is still blue 200, green 208,
			// red 212.
			Assert.Equal(0xC8D0D4u, skin.GetDefSysColor(SysColorIndexs.SKINPP_COLOR_BTNFACE));
		}

		[Fact]
		public void ColoursAndMetricsAreReadByTheirIndexes()
		{
			SkinPPDotNet skin = NewSkin(true);
			Assert.Equal(0x6A240Au, skin.GetDefSysColor(SysColorIndexs.SKINPP_COLOR_ACTIVECAPTION));
			Assert.Equal(0xFFFFFFu, skin.GetSkinSysColor(SysColorIndexs.SKINPP_COLOR_WINDOW));
			Assert.Equal(0u, skin.GetDefSysColor((SysColorIndexs)25));
			Assert.Equal(19, skin.GetSystemMetrics(0, SystemMetricsIndexs.SKINPP_SM_CYCAPTION));
			Assert.Equal(0, skin.GetSystemMetrics(0, SystemMetricsIndexs.SKINPP_SM_CMETRICS));
		}

		[Fact]
		public void SingleWindowsAreSkinnedByHandle()
		{
			SkinPPDotNet skin = NewSkin(false);
			Assert.False(skin.SkinWindow(1));
			Assert.True(skin.LoadSkin(skinFile));
			foreach (int hWnd in new[] { 1, 0 })
			{
				// Handle 0 is expected to fail every per-window call and handle 1 to succeed, so
				// each setter is checked for both outcomes.
				bool isWindow = hWnd != 0;
				Assert.Equal(isWindow, skin.SkinWindow(hWnd, "Button", false));
				Assert.Equal(isWindow, skin.SetNoSkinWindow(hWnd));
				Assert.Equal(isWindow, skin.SetDialogEraseBkgnd(hWnd, true));
				Assert.Equal(isWindow, skin.SetCustomDraw(hWnd, true));
				Assert.Equal(isWindow, skin.SetRgnEnable(hWnd, false));
				Assert.Equal(isWindow, skin.SetDialogBkClipRgn(hWnd, true));
				Assert.Equal(isWindow, skin.SetRedraw(hWnd, true));
			}
		}

		[Fact]
		public void WindowResourceIdsAreKeptPerWindowInTwoTables()
		{
			SkinPPDotNet skin = NewSkin(true);
			// SetWindowResID returns the ID it replaces, or 0 when the window had none; 100 and
			// then 200 shows the overwrite.
			Assert.Equal(0, skin.SetWindowResID(1, 100));
			Assert.Equal(100, skin.SetWindowResID(1, 200));
			// The free table is separate: setting 300 there reports 0 and leaves 200 in the first
			// table.
			Assert.Equal(0, skin.SetFreeWindowResID(1, 300));
			Assert.Equal(200, skin.GetWindowResID(1));
			Assert.Equal(300, skin.GetFreeWindowResID(1));
			// Window 2 was never set, so both tables read 0.
			Assert.Equal(0, skin.GetWindowResID(2));
			Assert.Equal(0, skin.GetFreeWindowResID(2));
		}

		[Fact]
		public void HooksAreSetAndTheirStyleModified()
		{
			SkinPPDotNet skin = NewSkin(false);
			// ModifyHookAPIStyle returns the style before the change, which is all flags; after
			// the scrollbar flag is cleared and none is added, the three remaining flags are left.
			Assert.Equal(HOOKAPI_STYLE.HOOKAPISTYLE_ALL, skin.ModifyHookAPIStyle(HOOKAPI_STYLE.HOOKAPISTYLE_SCROLLBAR, HOOKAPI_STYLE.HOOKAPISTYLE_NONE));
			Assert.Equal(HOOKAPI_STYLE.HOOKAPISTYLE_GETSYSCOLOR | HOOKAPI_STYLE.HOOKAPISTYLE_FILLRECT | HOOKAPI_STYLE.HOOKAPISTYLE_OTHER, skin.GetHookAPIStyle());
			Assert.True(skin.SetHookMessage(true, HOOK_STYLE.HOOKSTYLE_MENU));
			Assert.True(skin.SetHookAPI(false));
			Assert.False(skin.GetHookAPI());
			Assert.True(skin.LoadSkin(skinFile));
			// LoadSkin turns the API hook back on even though it was switched off, while LoadSkin
			// with true as its second argument leaves it off.
			Assert.True(skin.GetHookAPI());
			Assert.True(skin.LoadSkin(skinFile, true));
			Assert.False(skin.GetHookAPI());
		}

		[Fact]
		public void CustomCaptionButtonsNeedASkin()
		{
			SkinPPDotNet skin = NewSkin(false);
			Assert.False(skin.SetCustSysBtnStatus(1, true));
			Assert.False(skin.SetCustSysBtnVisible(1, false));
			Assert.True(skin.LoadSkin(skinFile));
			Assert.True(skin.SetCustSysBtnStatus(1, true));
			Assert.True(skin.SetCustSysBtnVisible(1, false));
		}

		[Fact]
		public void DrawSkinImageDrawsANamedPictureIntoARectangle()
		{
			SkinPPDotNet skin = NewSkin(true);
			_DrawImage image = new _DrawImage { hdc = 1, right = 100, bottom = 40, bstrPictureName = "Button", nLeftWidth = 10, nRightWidth = 10 };
			Assert.True(skin.DrawSkinImage(ref image));
			image.bstrPictureName = "";
			Assert.False(skin.DrawSkinImage(ref image));
		}

		[Fact]
		public void EventProviderUnadvisesItsSinksAndReleasesTheConnectionPointOnDispose()
		{
			ComEventInterfaceAttribute events = (ComEventInterfaceAttribute)System.Attribute.GetCustomAttribute(typeof(_ISkinPPDotNetEvents_Event), typeof(ComEventInterfaceAttribute));
			Assert.Equal(typeof(_ISkinPPDotNetEvents), events.SourceInterface);
			BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			// The runtime creates the provider on the component; before Init, Dispose has nothing to release.
			SkinPPDotNet skin = NewSkin(false);
			// The provider's constructor is not public and takes the component as its only
			// argument, so reflection with NonPublic builds it as the runtime does.
			System.Func<System.IDisposable> newProvider = () => (System.IDisposable)System.Activator.CreateInstance(events.EventProvider, members, null, new object[] { skin }, null);
			System.IDisposable provider = newProvider();
			// Disposing before Init must not throw, since no connection point has been fetched
			// yet.
			provider.Dispose();
			events.EventProvider.GetMethod("Init", members).Invoke(provider, null);
			UCOMIConnectionPoint point = (UCOMIConnectionPoint)events.EventProvider.GetField("m_ConnectionPoint", members).GetValue(provider);
			System.Guid eventInterface;
			point.GetConnectionInterface(out eventInterface);
			Assert.Equal(typeof(_ISkinPPDotNetEvents).GUID, eventInterface);

			_ISkinPPDotNetEvents_SinkHelper sink = (_ISkinPPDotNetEvents_SinkHelper)System.Activator.CreateInstance(typeof(_ISkinPPDotNetEvents_SinkHelper), true);
			// References excludes its own probe reference, so Advise must raise the count by
			// exactly one.
			int refs = References(sink);
			point.Advise(sink, out sink.m_dwCookie);
			Assert.Equal(refs + 1, References(sink));
			((System.Collections.ArrayList)events.EventProvider.GetField("m_aEventSinkHelpers", members).GetValue(provider)).Add(sink);
			provider.Dispose();
			Assert.Equal(refs, References(sink));
			// The released wrapper is gone: the component's connection point comes back in a new one.
			System.IDisposable second = newProvider();
			events.EventProvider.GetMethod("Init", members).Invoke(second, null);
			// NotSame compares the wrapper objects, so a new wrapper shows that Dispose released
			// the old one.
			Assert.NotSame(point, events.EventProvider.GetField("m_ConnectionPoint", members).GetValue(second));
		}

		private static int References(object managed)
		{
			// GetIUnknownForObject adds one reference and Release removes it and returns the count
			// left, so the result is the count held by everything else.
			return Marshal.Release(Marshal.GetIUnknownForObject(managed));
		}
	}
}
