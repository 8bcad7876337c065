// Stand-in for NiceMenu, a third-party owner-drawn menu item that no package registry serves. It
// draws as a plain MenuItem and has only the members this program calls: the constructor,
// Enabled (from MenuItem) and SearchNiceMenuItem.
namespace ResourceWorkshop
{
	using System.Windows.Forms;

	public class NiceMenu : System.Windows.Forms.MenuItem
	{
		public NiceMenu()
		{
		}

		/// <summary>
		/// Finds the item whose text is p_Text, at any depth of the main menu this item belongs
		/// to (of this item's own submenu while it belongs to none); null when there is none.
		/// </summary>
		public NiceMenu SearchNiceMenuItem(string p_Text)
		{
			Menu myRootMenu = this.GetMainMenu();
			if (myRootMenu == null)
			{
				myRootMenu = this;
			}
			return SearchNiceMenuItem(myRootMenu, p_Text);
		}

		private static NiceMenu SearchNiceMenuItem(Menu p_Menu, string p_Text)
		{
			foreach (MenuItem myItem in p_Menu.MenuItems)
			{
				if (myItem is NiceMenu && myItem.Text == p_Text)
				{
					return (NiceMenu)myItem;
				}
				NiceMenu myFound = SearchNiceMenuItem(myItem, p_Text);
				if (myFound != null)
				{
					return myFound;
				}
			}
			return null;
		}
	}
}
