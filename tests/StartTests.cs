/*
 * Starts the main window and checks its layout: an MDI container with six top menus, more than 22
 * toolbar buttons and two status bar panels. The row commands and Paste start switched off. It
 * also checks that a toolbar click runs the matching menu command, here New opening one document.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ResourceWorkshop.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowOpensWithMenuToolbarAndStatusBar()
		{
			frmMain main = Desk.Start();
			Assert.True(main.IsMdiContainer);
			Assert.Equal("Resource Workshop", main.Text);
			Assert.Equal(6, main.Menu.MenuItems.Count);
			Assert.Equal("&New", main.myNiceMenu.SearchNiceMenuItem("&New").Text);
			Assert.True(main.tlbMain.Buttons.Count > 22);
			Assert.Equal(2, main.stbMain.Panels.Count);
			foreach (string name in new string[] { "&Delete", "Cu&t", "&Paste" })
				Assert.False(main.myNiceMenu.SearchNiceMenuItem(name).Enabled);
			Assert.False(main.tlbMain.Buttons[15].Enabled);

			// A toolbar button runs its menu item's command.
			typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(main.tlbMain, new object[] { new ToolBarButtonClickEventArgs(main.tlbMain.Buttons[0]) });
			Assert.Single(main.MdiChildren);
			main.Dispose();
		}
	}
}
