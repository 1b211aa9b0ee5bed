namespace Interop.SKINPPDOTNETLib.Example
{
	using System.Windows.Forms;

	/// <summary>
	/// Loads the skin file named on the command line and skins a form with it, leaving its text
	/// box unskinned; the label shows what LoadSkin answered and the skin's button-face colour.
	/// </summary>
	internal static class Program
	{
		[System.STAThread]
		private static void Main(string[] args)
		{
			SkinPPDotNet skin = new SkinPPDotNet();
			bool loaded = skin.LoadSkin(args.Length > 0 ? args[0] : "");

			Form form = new Form { Text = "Interop.SKINPPDOTNETLib example" };
			TextBox textBox = new TextBox { Dock = DockStyle.Top, Text = "This text box is not skinned" };
			Label label = new Label { Dock = DockStyle.Fill };
			form.Controls.Add(label);
			form.Controls.Add(textBox);

			skin.SkinWindow(form.Handle.ToInt32());
			skin.SetNoSkinWindow(textBox.Handle.ToInt32());
			label.Text = "LoadSkin: " + loaded + "\nButton face: 0x"
				+ skin.GetSkinSysColor(SysColorIndexs.SKINPP_COLOR_BTNFACE).ToString("X6");

			form.FormClosed += delegate
			{
				skin.RemoveSkin();
				skin.ExitSkin();
			};
			Application.Run(form);
		}
	}
}
