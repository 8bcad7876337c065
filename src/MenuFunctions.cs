/*
 * Turns a clicked menu caption into an action by comparing it with each item's localized caption
 * from the parent form's resource manager and calling the matching private handler. Handlers act
 * on the parent MDI form: they create or close frmChild windows, forward edit commands to the
 * active child, arrange windows, or open tool and help forms. parentForm must be set before any
 * member is called, because every lookup and handler goes through it. Resource captions may carry
 * a two-character prefix, which GetMenuItemText and Menu_EnableDisableMDI strip before the text is
 * compared or searched for.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace ResourceWorkshop
{
	public class MenuFunctions
	{
		/// <summary>
		/// Owner MDI form, the source of the resource manager, the menu tree and the child window
		/// list for every method here.
		/// </summary>
		public frmMain parentForm;
		public ImageList parentImageList;
		public MenuFunctions parentMenuFunctions;
		/// <summary>
		/// Replaced on each Menu_EnableDisableMDI call by the item found for that menu name.
		/// </summary>
		private NiceMenu myPersonalMenuItem = new NiceMenu();
		
		// Global array definitions
		private string[] arrayRecentFiles = new string[8];
		
		// Global Variables
		private System.Drawing.Printing.PageSettings storedPageSettings = null;

		/// <summary>
		/// Tests the 34 items in a fixed order and runs only the first whose stripped caption
		/// equals menuText, so two items with the same caption always go to the earlier one; an
		/// unmatched caption does nothing. Each test is a fresh resource lookup.
		/// </summary>
		public void MenuSelected(string menuText)
		{
			if (menuText == GetMenuItemText("mnuNew"))
			{
				// Check runs before New, Open, Convert and Combine only, and they run only when it passes.
				if (this.parentForm.Check())
					this.New();
			}
			else if (menuText == GetMenuItemText("mnuOpen"))
			{
				if (this.parentForm.Check())
					this.Open();
			}
			else if (menuText == GetMenuItemText("mnuClose"))
			{
				this.Close();
			}
			else if (menuText == GetMenuItemText("mnuCloseAll"))
			{
				this.CloseAll();
			}
			else if (menuText == GetMenuItemText("mnuSave"))
			{
				this.Save();
			}
			else if (menuText == GetMenuItemText("mnuSaveAs"))
			{
				this.SaveAs();
			}
			else if (menuText == GetMenuItemText("mnuSaveAll"))
			{
				this.SaveAll();
			}
			else if (menuText == GetMenuItemText("mnuPageSetting"))
			{
				this.PageSetting();
			}
			else if (menuText == GetMenuItemText("mnuPrintPreview"))
			{
				this.PrintPreview();
			}
			else if (menuText == GetMenuItemText("mnuPrint"))
			{
				this.Print();
			}
			else if (menuText == GetMenuItemText("mnuExit"))
			{
				this.Exit();
			}
			else if (menuText == GetMenuItemText("mnuAdd"))
			{
				this.Add();
			}
			else if (menuText == GetMenuItemText("mnuRename"))
			{
				this.Rename();
			}
			else if (menuText == GetMenuItemText("mnuDelete"))
			{
				this.Delete();
			}
			else if (menuText == GetMenuItemText("mnuCut"))
			{
				this.Cut();
			}
			else if (menuText == GetMenuItemText("mnuCopy"))
			{
				this.Copy();
			}
			else if (menuText == GetMenuItemText("mnuPaste"))
			{
				this.Paste();
			}
			else if (menuText == GetMenuItemText("mnuSelectAll"))
			{
				this.SelectAll();
			}
			else if (menuText == GetMenuItemText("mnuFind"))
			{
				this.Find();
			}
			else if (menuText == GetMenuItemText("mnuReplace"))
			{
				this.Replace();
			}
			else if (menuText == GetMenuItemText("mnuPreview"))
			{
				this.Preview();
			}
			else if (menuText == GetMenuItemText("mnuSaveToFile"))
			{
				this.SaveToFile();
			}
			else if (menuText == GetMenuItemText("mnuConvert"))
			{
				if (this.parentForm.Check())
					this.Convert();
			}
			else if (menuText == GetMenuItemText("mnuCombine"))
			{
				if (this.parentForm.Check())
					this.Combine();
			}
			else if (menuText == GetMenuItemText("mnuRelate"))
			{
				this.Relate();
			}
			else if (menuText == GetMenuItemText("mnuOption"))
			{
				this.Option();
			}
			else if (menuText == GetMenuItemText("mnuCascade"))
			{
				this.Cascade();
			}
			else if (menuText == GetMenuItemText("mnuTileHorizontal"))
			{
				this.TileHorizontal();
			}
			else if (menuText == GetMenuItemText("mnuTileVertical"))
			{
				this.TileVertical();
			}
			else if (menuText == GetMenuItemText("mnuContent"))
			{
				this.Content();
			}
			else if (menuText == GetMenuItemText("mnuHomePage"))
			{
				this.HomePage();
			}
			else if (menuText == GetMenuItemText("mnuHowToRegister"))
			{
				this.HowToRegister();
			}
			else if (menuText == GetMenuItemText("mnuRegister"))
			{
				this.Register();
			}
			else if (menuText == GetMenuItemText("mnuAbout"))
			{
				this.About();
			}
			
		}

		// New
		private void New()
		{
			// A child built without a file name is a new, untitled document.
			frmChild f = new frmChild();
			f.MdiParent = this.parentForm;
			f.Show();
		}
			
		// Open
		private void Open()
		{			
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.AddExtension = false;
			// With Multiselect on, one click can open several files, each in its own window.
			dlg.Multiselect = true;
			dlg.ShowHelp = false;
			dlg.DefaultExt = "*.resources";
			dlg.CheckFileExists = true;
			dlg.Filter = this.parentForm.rmMain.GetString("strFilterResource");
			dlg.Title = this.parentForm.rmMain.GetString("dlgTitle1");
			if (dlg.ShowDialog()==DialogResult.OK)
			{
				foreach (String strFileName in dlg.FileNames)
				{
					frmChild g = new frmChild(strFileName);
					g.MdiParent = this.parentForm;
					g.Show();
				}//foreach
			}//if
		}		

		// Close
		private void Close()
		{	
			this.parentForm.ActiveMdiChild.Close();
		}
			
		// View: Close All		
		private void CloseAll()
		{
			int numDocs = this.parentForm.MdiChildren.Length;
			// Runs from the last index down because MdiChildren is read again on each pass and
			// shrinks as windows close; with 3 children, closing index 2 leaves 2, so index 1 is
			// still valid, whereas counting up would step past the end.
			for(int i=numDocs-1;i>=0;i--)
			{
				this.parentForm.MdiChildren[i].Close();
			}
		}  		

		// File: Save
		public void Save()
		{
			frmChild p = (frmChild)this.parentForm.ActiveMdiChild;
			
			if(p != null)
			{
				// A new document has no file name yet, so it goes through the Save As dialog;
				// otherwise it is written back to the path it came from.
				if(p.IsNewFile)
				{
					this.SaveAs();
				}
				else
				{
					p.SaveFile(p.OpenFileName);
				}
			}
			
		}  

		// File: Save As
		private void SaveAs()
		{			
			frmChild p = (frmChild)this.parentForm.ActiveMdiChild;

			if(p != null)
			{				
				SaveFileDialog dlg = new SaveFileDialog();
				dlg.Title = this.parentForm.rmMain.GetString("dlgTitle2");
				dlg.Filter = this.parentForm.rmMain.GetString("strFilterResource");
				dlg.ShowHelp = false;
				dlg.AddExtension = true;
				// The dialog starts on the document's current name, and its extension selects the
				// 1-based filter entry below.
				dlg.FileName = p.OpenFileName;
				
				System.IO.FileInfo myFileInfo = new System.IO.FileInfo(dlg.FileName);

				Console.WriteLine(myFileInfo.Extension.ToLower());
				// Upper-casing makes the match case-insensitive; for example "data.Resx" gives
				// ".RESX" and selects entry 3, while an unknown or missing extension selects entry
				// 1. The entries of the strFilterResource filter must stay in this order for the
				// numbers to line up.
				switch (myFileInfo.Extension.ToUpper())
				{
					case ".RESOURCES":
						dlg.FilterIndex = 2;
						break;

					case ".RESX":
						dlg.FilterIndex = 3;
						break;

					case ".TXT":
						dlg.FilterIndex = 4;
						break;

					case ".RES":
						dlg.FilterIndex = 5;
						break;

					case ".RC":
						dlg.FilterIndex = 6;
						break;

					default:
						dlg.FilterIndex = 1;
						break;
				}


				
				// Cancelling the dialog leaves the document unsaved and unchanged.
				if(dlg.ShowDialog()==DialogResult.OK)
				{
					p.SaveFile(dlg.FileName);
				}
				
			}
			
		}
			
		// View: Save All
		private void SaveAll()
		{
			// Children with a file are written in place; new ones need a name from the dialog.
			foreach(frmChild p in this.parentForm.MdiChildren)
			{
				if(p.IsNewFile)
				{
					// SaveAs works on the active child, so the new document is activated first to
					// make it the one the dialog saves.
					p.Activate();
					this.SaveAs();
				}
				else
				{				
					p.SaveFile(p.OpenFileName);
				}
		
			}
		}  
		
		// File: Page Setting
		private void PageSetting()
		{
			MessageBox.Show("下一版本实现!");
		}  

		// File: Print Preview
		private void PrintPreview()
		{
			MessageBox.Show("下一版本实现!");
		} 

		// File: Print
		private void Print()
		{
			MessageBox.Show("下一版本实现!");
		} 

		// File: Exit
		private void Exit()
		{
			// Close any documents still open.
			this.CloseAll();
			
			// If no more open documents, exit the application.
			if(this.parentForm.MdiChildren.Length == 0)
			{
				// This is reached only when every child closed; if any child is still open, the
				// application keeps running.
				this.parentForm.Dispose();
				Application.Exit();
			}
			
		}  

		// Edit: Add
		private void Add()
		{
			// Edit commands go to the active child and do nothing when no child is open.
			if (this.parentForm.ActiveMdiChild != null)
				((frmChild)this.parentForm.ActiveMdiChild).AddResource();
		} 

		// Edit: Rename
		private void Rename()
		{
			if (this.parentForm.ActiveMdiChild != null)
				((frmChild)this.parentForm.ActiveMdiChild).ResourceRename();
		}  

		// Edit: Delete
		private void Delete()
		{
			if (this.parentForm.ActiveMdiChild != null)
				((frmChild)this.parentForm.ActiveMdiChild).DeleteResource();
		} 

		// Edit: Cut
		private void Cut()
		{
			if (this.parentForm.ActiveMdiChild != null)
				((frmChild)this.parentForm.ActiveMdiChild).CutToClipboard();
		}  

		// Edit: Copy
		private void Copy()
		{
			if (this.parentForm.ActiveMdiChild != null)
				((frmChild)this.parentForm.ActiveMdiChild).CopyToClipboard();
		} 

		// Edit: Paste
		private void Paste()
		{
			if (this.parentForm.ActiveMdiChild != null)
				((frmChild)this.parentForm.ActiveMdiChild).PasteFromClipboard();
		}  

		// Edit: Select All
		private void SelectAll()
		{
			MessageBox.Show("下一版本实现!");
		} 

		// Edit: Find
		private void Find()
		{
			MessageBox.Show("下一版本实现!");
		}  

		// Edit: Replace
		private void Replace()
		{
			MessageBox.Show("下一版本实现!");
		}  

		// Resource: Preview
		private void Preview()
		{
			MessageBox.Show("下一版本实现!");
		}  

		// Resource: Save To File
		private void SaveToFile()
		{
			MessageBox.Show("下一版本实现!");
		}  

		// Tools: Convert
		private void Convert()
		{
			// Tool forms receive the main form and are shown without blocking, so several can be
			// open alongside the documents.
			frmConvert dlgConvert = new frmConvert(this.parentForm);
			dlgConvert.Show();
		} 

		// Tools: Combine
		private void Combine()
		{
			frmCombine dlgCombine = new frmCombine(this.parentForm);
			dlgCombine.Show();		
		}  

		// Tools: Relate
		void Relate()
		{
			frmRelate dlgRelate = new frmRelate(this.parentForm);
			dlgRelate.Show();
		}

		// Tools: Option
		private void Option()
		{
			MessageBox.Show("下一版本实现!");
		}
			
		// Window: Cascade
		private void Cascade()
		{
			// The three Window commands differ only in the layout passed to the MDI form.
			this.parentForm.LayoutMdi(System.Windows.Forms.MdiLayout.Cascade);
		}
			
		// Window: Tile Horizontal
		private void TileHorizontal()
		{
			this.parentForm.LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal);
		}
			
		// Window: Tile Vertical
		private void TileVertical()
		{
			this.parentForm.LayoutMdi(System.Windows.Forms.MdiLayout.TileVertical);
		}
			
		// Help: Content
		private void Content()
		{
			this.parentForm.ShowHelp();
		}
		
		// Help: Home Page
		private void HomePage()
		{
			// Starting a URL hands it to the shell, which normally opens it in the default
			// browser.
			System.Diagnostics.Process.Start("http://www.RenvaTec.example");
		}
		
		// Help: How to register
		private void HowToRegister()
		{
			this.parentForm.ShowHowToRegister();
		}
			
		// Help: Register
		private void Register()
		{
			frmRegister dlgRegister = new frmRegister(this.parentForm);
			dlgRegister.Show();
		}
			
		// Help: About
		private void About()
		{
			frmAbout dlgAbout = new frmAbout(this.parentForm);
			dlgAbout.Show();
		}

		// Open Recent File (from File Menu) ===========================
		private void OpenRecentFile(string myFile)
		{
		}
				
		/// <summary>
		/// Enables or disables a menu item by name: reads the same "_Text" resource that
		/// GetMenuItemText uses, strips its prefix, then searches the parent's NiceMenu tree for an
		/// item with that caption. The resource text must have at least two characters for the
		/// prefix test.
		/// </summary>
		public void Menu_EnableDisableMDI(string MenuName, bool EnableMenu)
		{
				// Get the string of the appropriate menuInfo.
				string workingString = this.parentForm.rmMain.GetString(MenuName + "_Text");

				// Remove any preceding digits and leading space...
				if (workingString.Substring(0,2).CompareTo("99") <= 0)
				{
					// A prefix is dropped when its first two characters sort at or before "99";
					// for example "03Save" gives "03", which compares below "99", so the caption
					// becomes "Save". This test differs from the one in GetMenuItemText, so a
					// caption can be stripped here and kept there, or the reverse.
					workingString = workingString.Remove(0, 2);
				}
			
				// Specify the top NiceMenu; 
				myPersonalMenuItem = this.parentForm.myNiceMenu.SearchNiceMenuItem(workingString);
			
				// The flag is copied straight to Enabled on the found item.
				if (EnableMenu == true)
				{
					this.myPersonalMenuItem.Enabled = true;

				}
				else
				{
					this.myPersonalMenuItem.Enabled = false;
				}
			
		}
			
		// Add a recently opened file to a list
		public void AddRecentFile(string myFile)
		{
		}
		
		// Update the Recent Files Registry
		public void UpdateRecentFileRegistry()
		{
		}
		
		// Update the Recent File Menu
		public void UpdateRecentFileMenu()
		{
		}
		
		// Update the child menu
		public void UpdateChildMenu()
		{
		}
		
		// Update the MDI menu
		public void UpdateMDIMenu()
		{
		}
		
		// Update the MDI StatusBar
		public void UpdateMDIStatusBar()
		{
		}

		/// <summary>
		/// Gives the caption MenuSelected compares against: reads "&lt;name&gt;_Text" and drops the
		/// first two characters when the text is longer than two and its second character is
		/// numeric. For example "01Open" becomes "Open", while "Open" and the two-character "A1"
		/// are returned as they are.
		/// </summary>
		public string GetMenuItemText(string strMenuItemName)
		{
			string strMenuItemText = this.parentForm.rmMain.GetString(strMenuItemName + "_Text");
			if (strMenuItemText.Length > 2 && Char.IsNumber(strMenuItemText, 1) == true)
			{
				strMenuItemText = strMenuItemText.Substring(2);
			}
			return strMenuItemText;
		}
	}
}
