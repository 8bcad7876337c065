/*
 * Hosts the documents as MDI children and sends every menu click to MenuFunctions, passing the
 * clicked item's text. Each toolbar button carries its menu item in Tag, so a button click
 * performs that item's Click and shares its handler, while the button's Enabled state is kept
 * apart from the item's. Static fields hold what all child windows share: the clipboard list and
 * its source window, the related windows, the update mode and the default folder. A licence check
 * runs at start and again through Check. When the copy is unregistered and its trial has run out,
 * it disables New, Open, Convert and Combine. The status bar follows the active child on each
 * activation.
 */
namespace ResourceWorkshop
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// The main MDI window: menu, toolbar and status bar, the state the child windows share, and
	/// the trial and registration.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mnuMain;
		private NiceMenu mnuFile;
		private NiceMenu mnuNew;
		private NiceMenu mnuOpen;
		private NiceMenu mnuClose;
		private NiceMenu mnuCloseAll;
		private System.Windows.Forms.MenuItem mnuSep1;
		private NiceMenu mnuSave;
		private NiceMenu mnuSaveAs;
		private NiceMenu mnuSaveAll;
		private System.Windows.Forms.MenuItem mnuSep2;
		private NiceMenu mnuPageSetting;
		private NiceMenu mnuPrintPreview;
		private NiceMenu mnuPrint;
		private System.Windows.Forms.MenuItem mnuSep3;
		private NiceMenu mnuExit;
		private NiceMenu mnuEdit;
		private NiceMenu mnuAdd;
		private NiceMenu mnuRename;
		private NiceMenu mnuDelete;
		private System.Windows.Forms.MenuItem mnuSep4;
		private NiceMenu mnuCut;
		private NiceMenu mnuCopy;
		private NiceMenu mnuPaste;
		private System.Windows.Forms.MenuItem mnuSep5;
		private NiceMenu mnuSelectAll;
		private NiceMenu mnuFind;
		private NiceMenu mnuReplace;
		private NiceMenu mnuResource;
		private NiceMenu mnuPreview;
		private NiceMenu mnuSaveToFile;
		private NiceMenu mnuTools;
		private NiceMenu mnuConvert;
		private NiceMenu mnuCombine;
		private NiceMenu mnuRelate;
		private System.Windows.Forms.MenuItem mnuSep6;
		private NiceMenu mnuOption;
		private NiceMenu mnuWindow;
		private NiceMenu mnuCascade;
		private NiceMenu mnuTileHorizontal;
		private NiceMenu mnuTileVertical;
		private NiceMenu mnuHelp;
		private NiceMenu mnuContent;
		private NiceMenu mnuHowToRegister;
		private NiceMenu mnuRegister;
		private NiceMenu mnuHomePage;
		private System.Windows.Forms.MenuItem mnuSep7;
		private NiceMenu mnuAbout;
		public System.Windows.Forms.ToolBar tlbMain;
		private System.Windows.Forms.ToolBarButton tbbNew;
		private System.Windows.Forms.ToolBarButton tbbOpen;
		private System.Windows.Forms.ToolBarButton tbbSave;
		private System.Windows.Forms.ToolBarButton tbbSaveAll;
		private System.Windows.Forms.ToolBarButton tbbClose;
		private System.Windows.Forms.ToolBarButton tbbSep1;
		private System.Windows.Forms.ToolBarButton tbbPrintPreview;
		private System.Windows.Forms.ToolBarButton tbbPrint;
		private System.Windows.Forms.ToolBarButton tbbSep2;
		private System.Windows.Forms.ToolBarButton tbbAdd;
		private System.Windows.Forms.ToolBarButton tbbRename;
		private System.Windows.Forms.ToolBarButton tbbDelete;
		private System.Windows.Forms.ToolBarButton tbbSep3;
		private System.Windows.Forms.ToolBarButton tbbCut;
		private System.Windows.Forms.ToolBarButton tbbCopy;
		private System.Windows.Forms.ToolBarButton tbbPaste;
		private System.Windows.Forms.ToolBarButton tbbSep4;
		private System.Windows.Forms.ToolBarButton tbbFind;
		private System.Windows.Forms.ToolBarButton tbbReplace;
		private System.Windows.Forms.ToolBarButton tbbPreview;
		private System.Windows.Forms.ToolBarButton tbbSep5;
		private System.Windows.Forms.ToolBarButton tbbConvert;
		private System.Windows.Forms.ToolBarButton tbbCombine;
		private System.Windows.Forms.ToolBarButton tbbRelate;
		public System.Windows.Forms.StatusBar stbMain;
		private System.Windows.Forms.StatusBarPanel sbpFile;
		private System.Windows.Forms.StatusBarPanel sbpCount;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Strings are looked up by key in this assembly's ResourceWorkshop.Strings resources; the
		/// dialogs receive this form so they use the same manager.
		/// </summary>
		public System.Resources.ResourceManager rmMain = new System.Resources.ResourceManager("ResourceWorkshop.Strings", typeof(frmMain).Assembly);
		public MenuFunctions myMenu = new MenuFunctions();
		public NiceMenu myNiceMenu;
		/// <summary>
		/// The ini file is kept beside the executable, not in the user's folder.
		/// </summary>
		public IniFile myIniFile = new IniFile(System.IO.Path.Combine(Application.StartupPath, "ResourceWorkshop.ini"));
		public AppRegistry myRegistry = new AppRegistry("ResourceWorkshop");
		public bool IsCut = false;

		// Shared by every child window: the clipboard, the window it came from, and the relation.
		public static ArrayList Clipboard = new ArrayList();
		public static frmChild SourceChild = null;
		public static frmChild[] RelatingForms = new frmChild[0];
		public static frmChild InitiativeForm = null;
		public static int intUpdateMode = 0;											// 0 none, 1 ask, 2 automatic
		public static string DefaultWorkPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

		// The licence, worked out at start and again by Check.
		public static string strSN = "";
		public static string strRegisterCode = "";
		public static bool IsRegistered = false;
		public static int intLastDays = 0;
		private const int intTrialDays = 30;

		public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set before the text lookups and menu calls below, all of which go through myMenu.
			myMenu.parentForm = this;
			// Any item of the main menu searches the whole menu.
			myNiceMenu = mnuFile;

			//Retrieve resources.
			this.Text = rmMain.GetString("AppTitle");
			mnuFile.Text = myMenu.GetMenuItemText("mnuFile");
			mnuNew.Text = myMenu.GetMenuItemText("mnuNew");
			mnuOpen.Text = myMenu.GetMenuItemText("mnuOpen");
			mnuClose.Text = myMenu.GetMenuItemText("mnuClose");
			mnuCloseAll.Text = myMenu.GetMenuItemText("mnuCloseAll");
			mnuSave.Text = myMenu.GetMenuItemText("mnuSave");
			mnuSaveAs.Text = myMenu.GetMenuItemText("mnuSaveAs");
			mnuSaveAll.Text = myMenu.GetMenuItemText("mnuSaveAll");
			mnuPageSetting.Text = myMenu.GetMenuItemText("mnuPageSetting");
			mnuPrintPreview.Text = myMenu.GetMenuItemText("mnuPrintPreview");
			mnuPrint.Text = myMenu.GetMenuItemText("mnuPrint");
			mnuExit.Text = myMenu.GetMenuItemText("mnuExit");
			mnuEdit.Text = myMenu.GetMenuItemText("mnuEdit");
			mnuAdd.Text = myMenu.GetMenuItemText("mnuAdd");
			mnuRename.Text = myMenu.GetMenuItemText("mnuRename");
			mnuDelete.Text = myMenu.GetMenuItemText("mnuDelete");
			mnuCut.Text = myMenu.GetMenuItemText("mnuCut");
			mnuCopy.Text = myMenu.GetMenuItemText("mnuCopy");
			mnuPaste.Text = myMenu.GetMenuItemText("mnuPaste");
			mnuSelectAll.Text = myMenu.GetMenuItemText("mnuSelectAll");
			mnuFind.Text = myMenu.GetMenuItemText("mnuFind");
			mnuReplace.Text = myMenu.GetMenuItemText("mnuReplace");
			mnuResource.Text = myMenu.GetMenuItemText("mnuResource");
			mnuPreview.Text = myMenu.GetMenuItemText("mnuPreview");
			mnuSaveToFile.Text = myMenu.GetMenuItemText("mnuSaveToFile");
			mnuTools.Text = myMenu.GetMenuItemText("mnuTools");
			mnuConvert.Text = myMenu.GetMenuItemText("mnuConvert");
			mnuCombine.Text = myMenu.GetMenuItemText("mnuCombine");
			mnuRelate.Text = myMenu.GetMenuItemText("mnuRelate");
			mnuOption.Text = myMenu.GetMenuItemText("mnuOption");
			mnuWindow.Text = myMenu.GetMenuItemText("mnuWindow");
			mnuCascade.Text = myMenu.GetMenuItemText("mnuCascade");
			mnuTileHorizontal.Text = myMenu.GetMenuItemText("mnuTileHorizontal");
			mnuTileVertical.Text = myMenu.GetMenuItemText("mnuTileVertical");
			mnuHelp.Text = myMenu.GetMenuItemText("mnuHelp");
			mnuContent.Text = myMenu.GetMenuItemText("mnuContent");
			mnuHowToRegister.Text = myMenu.GetMenuItemText("mnuHowToRegister");
			mnuRegister.Text = myMenu.GetMenuItemText("mnuRegister");
			mnuHomePage.Text = myMenu.GetMenuItemText("mnuHomePage");
			mnuAbout.Text = myMenu.GetMenuItemText("mnuAbout");
			// A button shows the text of the menu item it runs.
			foreach (ToolBarButton myButton in tlbMain.Buttons)
			{
				if (myButton.Tag != null)
				{
					// Runs after the item texts are loaded, so each button copies the localized
					// caption. Replace drops the "&" access-key marker, so "&Open" becomes "Open".
					// Separators have no Tag and are skipped.
					myButton.Text = ((MenuItem)myButton.Tag).Text.Replace("&", "");
				}
			}

			// ReadLicence comes after the menus and toolbar exist because it may disable them, so
			// an expired trial starts with New, Open, Convert and Combine already off.
			ReadLicence();
			ChangeStateBarState();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mnuMain = new System.Windows.Forms.MainMenu();
			this.mnuFile = new NiceMenu();
			this.mnuNew = new NiceMenu();
			this.mnuOpen = new NiceMenu();
			this.mnuClose = new NiceMenu();
			this.mnuCloseAll = new NiceMenu();
			this.mnuSep1 = new System.Windows.Forms.MenuItem();
			this.mnuSave = new NiceMenu();
			this.mnuSaveAs = new NiceMenu();
			this.mnuSaveAll = new NiceMenu();
			this.mnuSep2 = new System.Windows.Forms.MenuItem();
			this.mnuPageSetting = new NiceMenu();
			this.mnuPrintPreview = new NiceMenu();
			this.mnuPrint = new NiceMenu();
			this.mnuSep3 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new NiceMenu();
			this.mnuEdit = new NiceMenu();
			this.mnuAdd = new NiceMenu();
			this.mnuRename = new NiceMenu();
			this.mnuDelete = new NiceMenu();
			this.mnuSep4 = new System.Windows.Forms.MenuItem();
			this.mnuCut = new NiceMenu();
			this.mnuCopy = new NiceMenu();
			this.mnuPaste = new NiceMenu();
			this.mnuSep5 = new System.Windows.Forms.MenuItem();
			this.mnuSelectAll = new NiceMenu();
			this.mnuFind = new NiceMenu();
			this.mnuReplace = new NiceMenu();
			this.mnuResource = new NiceMenu();
			this.mnuPreview = new NiceMenu();
			this.mnuSaveToFile = new NiceMenu();
			this.mnuTools = new NiceMenu();
			this.mnuConvert = new NiceMenu();
			this.mnuCombine = new NiceMenu();
			this.mnuRelate = new NiceMenu();
			this.mnuSep6 = new System.Windows.Forms.MenuItem();
			this.mnuOption = new NiceMenu();
			this.mnuWindow = new NiceMenu();
			this.mnuCascade = new NiceMenu();
			this.mnuTileHorizontal = new NiceMenu();
			this.mnuTileVertical = new NiceMenu();
			this.mnuHelp = new NiceMenu();
			this.mnuContent = new NiceMenu();
			this.mnuHowToRegister = new NiceMenu();
			this.mnuRegister = new NiceMenu();
			this.mnuHomePage = new NiceMenu();
			this.mnuSep7 = new System.Windows.Forms.MenuItem();
			this.mnuAbout = new NiceMenu();
			this.tlbMain = new System.Windows.Forms.ToolBar();
			this.tbbNew = new System.Windows.Forms.ToolBarButton();
			this.tbbOpen = new System.Windows.Forms.ToolBarButton();
			this.tbbSave = new System.Windows.Forms.ToolBarButton();
			this.tbbSaveAll = new System.Windows.Forms.ToolBarButton();
			this.tbbClose = new System.Windows.Forms.ToolBarButton();
			this.tbbSep1 = new System.Windows.Forms.ToolBarButton();
			this.tbbPrintPreview = new System.Windows.Forms.ToolBarButton();
			this.tbbPrint = new System.Windows.Forms.ToolBarButton();
			this.tbbSep2 = new System.Windows.Forms.ToolBarButton();
			this.tbbAdd = new System.Windows.Forms.ToolBarButton();
			this.tbbRename = new System.Windows.Forms.ToolBarButton();
			this.tbbDelete = new System.Windows.Forms.ToolBarButton();
			this.tbbSep3 = new System.Windows.Forms.ToolBarButton();
			this.tbbCut = new System.Windows.Forms.ToolBarButton();
			this.tbbCopy = new System.Windows.Forms.ToolBarButton();
			this.tbbPaste = new System.Windows.Forms.ToolBarButton();
			this.tbbSep4 = new System.Windows.Forms.ToolBarButton();
			this.tbbFind = new System.Windows.Forms.ToolBarButton();
			this.tbbReplace = new System.Windows.Forms.ToolBarButton();
			this.tbbPreview = new System.Windows.Forms.ToolBarButton();
			this.tbbSep5 = new System.Windows.Forms.ToolBarButton();
			this.tbbConvert = new System.Windows.Forms.ToolBarButton();
			this.tbbCombine = new System.Windows.Forms.ToolBarButton();
			this.tbbRelate = new System.Windows.Forms.ToolBarButton();
			this.stbMain = new System.Windows.Forms.StatusBar();
			this.sbpFile = new System.Windows.Forms.StatusBarPanel();
			this.sbpCount = new System.Windows.Forms.StatusBarPanel();
			((System.ComponentModel.ISupportInitialize)(this.sbpFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpCount)).BeginInit();
			this.SuspendLayout();
			// 
			// mnuMain
			// 
			this.mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.mnuFile,
																									 this.mnuEdit,
																									 this.mnuResource,
																									 this.mnuTools,
																									 this.mnuWindow,
																									 this.mnuHelp});
			// 
			// mnuFile
			// 
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.mnuNew,
																									 this.mnuOpen,
																									 this.mnuClose,
																									 this.mnuCloseAll,
																									 this.mnuSep1,
																									 this.mnuSave,
																									 this.mnuSaveAs,
																									 this.mnuSaveAll,
																									 this.mnuSep2,
																									 this.mnuPageSetting,
																									 this.mnuPrintPreview,
																									 this.mnuPrint,
																									 this.mnuSep3,
																									 this.mnuExit});
			// 
			// mnuNew
			// 
			this.mnuNew.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuOpen
			// 
			this.mnuOpen.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuClose
			// 
			this.mnuClose.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuCloseAll
			// 
			this.mnuCloseAll.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuSep1
			// 
			this.mnuSep1.Text = "-";
			// 
			// mnuSave
			// 
			this.mnuSave.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuSaveAs
			// 
			this.mnuSaveAs.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuSaveAll
			// 
			this.mnuSaveAll.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuSep2
			// 
			this.mnuSep2.Text = "-";
			// 
			// mnuPageSetting
			// 
			this.mnuPageSetting.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuPrintPreview
			// 
			this.mnuPrintPreview.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuPrint
			// 
			this.mnuPrint.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuSep3
			// 
			this.mnuSep3.Text = "-";
			// 
			// mnuExit
			// 
			this.mnuExit.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuEdit
			// 
			this.mnuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.mnuAdd,
																									 this.mnuRename,
																									 this.mnuDelete,
																									 this.mnuSep4,
																									 this.mnuCut,
																									 this.mnuCopy,
																									 this.mnuPaste,
																									 this.mnuSep5,
																									 this.mnuSelectAll,
																									 this.mnuFind,
																									 this.mnuReplace});
			// 
			// mnuAdd
			// 
			this.mnuAdd.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuRename
			// 
			this.mnuRename.Enabled = false;
			this.mnuRename.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuDelete
			// 
			this.mnuDelete.Enabled = false;
			this.mnuDelete.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuSep4
			// 
			this.mnuSep4.Text = "-";
			// 
			// mnuCut
			// 
			this.mnuCut.Enabled = false;
			this.mnuCut.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuCopy
			// 
			this.mnuCopy.Enabled = false;
			this.mnuCopy.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuPaste
			// 
			this.mnuPaste.Enabled = false;
			this.mnuPaste.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuSep5
			// 
			this.mnuSep5.Text = "-";
			// 
			// mnuSelectAll
			// 
			this.mnuSelectAll.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuFind
			// 
			this.mnuFind.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuReplace
			// 
			this.mnuReplace.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuResource
			// 
			this.mnuResource.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.mnuPreview,
																									 this.mnuSaveToFile});
			// 
			// mnuPreview
			// 
			this.mnuPreview.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuSaveToFile
			// 
			this.mnuSaveToFile.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuTools
			// 
			this.mnuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.mnuConvert,
																									 this.mnuCombine,
																									 this.mnuRelate,
																									 this.mnuSep6,
																									 this.mnuOption});
			// 
			// mnuConvert
			// 
			this.mnuConvert.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuCombine
			// 
			this.mnuCombine.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuRelate
			// 
			this.mnuRelate.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuSep6
			// 
			this.mnuSep6.Text = "-";
			// 
			// mnuOption
			// 
			this.mnuOption.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuWindow
			// 
			this.mnuWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.mnuCascade,
																									 this.mnuTileHorizontal,
																									 this.mnuTileVertical});
			this.mnuWindow.MdiList = true;
			// 
			// mnuCascade
			// 
			this.mnuCascade.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuTileHorizontal
			// 
			this.mnuTileHorizontal.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuTileVertical
			// 
			this.mnuTileVertical.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.mnuContent,
																									 this.mnuHowToRegister,
																									 this.mnuRegister,
																									 this.mnuHomePage,
																									 this.mnuSep7,
																									 this.mnuAbout});
			// 
			// mnuContent
			// 
			this.mnuContent.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuHowToRegister
			// 
			this.mnuHowToRegister.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuRegister
			// 
			this.mnuRegister.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuHomePage
			// 
			this.mnuHomePage.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// mnuSep7
			// 
			this.mnuSep7.Text = "-";
			// 
			// mnuAbout
			// 
			this.mnuAbout.Click += new System.EventHandler(this.mnuItem_Click);
			// 
			// tlbMain
			// 
			this.tlbMain.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tlbMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																									 this.tbbNew,
																									 this.tbbOpen,
																									 this.tbbSave,
																									 this.tbbSaveAll,
																									 this.tbbClose,
																									 this.tbbSep1,
																									 this.tbbPrintPreview,
																									 this.tbbPrint,
																									 this.tbbSep2,
																									 this.tbbAdd,
																									 this.tbbRename,
																									 this.tbbDelete,
																									 this.tbbSep3,
																									 this.tbbCut,
																									 this.tbbCopy,
																									 this.tbbPaste,
																									 this.tbbSep4,
																									 this.tbbFind,
																									 this.tbbReplace,
																									 this.tbbPreview,
																									 this.tbbSep5,
																									 this.tbbConvert,
																									 this.tbbCombine,
																									 this.tbbRelate});
			this.tlbMain.DropDownArrows = true;
			this.tlbMain.Name = "tlbMain";
			this.tlbMain.ShowToolTips = true;
			this.tlbMain.TabIndex = 0;
			this.tlbMain.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.tlbMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlbMain_ButtonClick);
			// 
			// tbbNew
			// 
			this.tbbNew.Tag = this.mnuNew;
			// 
			// tbbOpen
			// 
			this.tbbOpen.Tag = this.mnuOpen;
			// 
			// tbbSave
			// 
			this.tbbSave.Tag = this.mnuSave;
			// 
			// tbbSaveAll
			// 
			this.tbbSaveAll.Tag = this.mnuSaveAll;
			// 
			// tbbClose
			// 
			this.tbbClose.Tag = this.mnuClose;
			// 
			// tbbSep1
			// 
			this.tbbSep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbPrintPreview
			// 
			this.tbbPrintPreview.Tag = this.mnuPrintPreview;
			// 
			// tbbPrint
			// 
			this.tbbPrint.Tag = this.mnuPrint;
			// 
			// tbbSep2
			// 
			this.tbbSep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbAdd
			// 
			this.tbbAdd.Tag = this.mnuAdd;
			// 
			// tbbRename
			// 
			this.tbbRename.Enabled = false;
			this.tbbRename.Tag = this.mnuRename;
			// 
			// tbbDelete
			// 
			this.tbbDelete.Enabled = false;
			this.tbbDelete.Tag = this.mnuDelete;
			// 
			// tbbSep3
			// 
			this.tbbSep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbCut
			// 
			this.tbbCut.Enabled = false;
			this.tbbCut.Tag = this.mnuCut;
			// 
			// tbbCopy
			// 
			this.tbbCopy.Enabled = false;
			this.tbbCopy.Tag = this.mnuCopy;
			// 
			// tbbPaste
			// 
			this.tbbPaste.Enabled = false;
			this.tbbPaste.Tag = this.mnuPaste;
			// 
			// tbbSep4
			// 
			this.tbbSep4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbFind
			// 
			this.tbbFind.Tag = this.mnuFind;
			// 
			// tbbReplace
			// 
			this.tbbReplace.Tag = this.mnuReplace;
			// 
			// tbbPreview
			// 
			this.tbbPreview.Tag = this.mnuPreview;
			// 
			// tbbSep5
			// 
			this.tbbSep5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbConvert
			// 
			this.tbbConvert.Tag = this.mnuConvert;
			// 
			// tbbCombine
			// 
			this.tbbCombine.Tag = this.mnuCombine;
			// 
			// tbbRelate
			// 
			this.tbbRelate.Tag = this.mnuRelate;
			// 
			// stbMain
			// 
			this.stbMain.Name = "stbMain";
			this.stbMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																					   this.sbpFile,
																					   this.sbpCount});
			this.stbMain.ShowPanels = true;
			this.stbMain.TabIndex = 1;
			// 
			// sbpFile
			// 
			this.sbpFile.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			// 
			// sbpCount
			// 
			this.sbpCount.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(800, 560);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.stbMain,
																		  this.tlbMain});
			this.IsMdiContainer = true;
			this.Menu = this.mnuMain;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmMain";
			this.MdiChildActivate += new System.EventHandler(this.frmMain_MdiChildActivate);
			((System.ComponentModel.ISupportInitialize)(this.sbpFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpCount)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new frmMain());
		}

		private void mnuItem_Click(object sender, System.EventArgs e)
		{
			// MenuSelected receives the item's displayed, localized text rather than its field
			// name, and sender must be a MenuItem.
			myMenu.MenuSelected(((MenuItem)sender).Text);
		}

		/// <summary>
		/// A button click performs the Click of the item in its Tag, so it reaches mnuItem_Click
		/// exactly as the menu would. Every clickable button must carry its MenuItem in Tag.
		/// </summary>
		private void tlbMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			((MenuItem)e.Button.Tag).PerformClick();
		}

		private void frmMain_MdiChildActivate(object sender, System.EventArgs e)
		{
			ChangeStateBarState();
		}

		/// <summary>
		/// Shows the active document's path and number of resources, or nothing without one.
		/// </summary>
		public void ChangeStateBarState()
		{
			// ActiveMdiChild is null when no document is open; the cast lets null through and the
			// test below catches it. Any MDI child that is not a frmChild would make the cast
			// throw.
			frmChild p = (frmChild)this.ActiveMdiChild;
			if (p == null)
			{
				sbpFile.Text = "";
				sbpCount.Text = "";
			}
			else
			{
				sbpFile.Text = p.OpenFileName;
				// Example: a document holding 12 resources shows the localized prefix followed
				// directly by 12.
				sbpCount.Text = rmMain.GetString("strResourceCount") + p.myResHolder.ResCount;
			}
		}

		#region Licence
		/// <summary>
		/// Runs before New, Open, Convert and Combine; they run only when it returns true. An
		/// unregistered copy whose trial is over gets the expiry text.
		/// </summary>
		public bool Check()
		{
			// ReadLicence runs again instead of reusing IsRegistered and intLastDays, so a code
			// just entered, or a trial that ended while the program was open, is seen at once.
			if (ReadLicence())
			{
				return true;
			}
			MessageBox.Show(rmMain.GetString("lblLastDays2_Text"), rmMain.GetString("AppTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}

		/// <summary>
		/// Works the licence out again: the serial number of this machine, the code stored by
		/// frmRegister, and the days left of the trial, counted from the first start kept in the
		/// registry. Without a right code and with no days left, New, Open, Convert and Combine are
		/// disabled and false is returned.
		/// </summary>
		private bool ReadLicence()
		{
			// The serial depends only on the machine and user names, so another account on the
			// same machine gets a different serial.
			strSN = Digest(Environment.MachineName + Environment.UserName);
			strRegisterCode = myRegistry.Read("code");
			// When no code is stored yet, the value reads as null and becomes empty. The
			// comparison below then fails, because GetCode always returns nineteen characters.
			if (strRegisterCode == null)
			{
				strRegisterCode = "";
			}
			IsRegistered = (GetCode(strSN) == strRegisterCode);

			string strFirstDate = myRegistry.Read("date");
			// The first run stores today as the trial start, in invariant yyyy-MM-dd form, which
			// the ParseExact below reads back.
			if (strFirstDate == null)
			{
				strFirstDate = DateTime.Today.ToString("yyyy-MM-dd");
				myRegistry.Write("date", strFirstDate);
			}
			// Example: a start stored 10 days ago gives 10 used days and 20 left. After 45 days,
			// 30 - 45 clamps to 0. A clock set 5 days before the start gives -5, clamped to 0
			// used, so 30 are left.
			int intUsedDays = (DateTime.Today - DateTime.ParseExact(strFirstDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture)).Days;
			// A clock set back before the first start gives no more than the whole trial.
			intLastDays = Math.Max(0, intTrialDays - Math.Max(0, intUsedDays));

			// A right code passes whatever the day count, and an unregistered copy passes while
			// any days remain.
			if (IsRegistered || intLastDays > 0)
			{
				return true;
			}
			// These keys name the menu items. The toolbar buttons are turned off separately below,
			// because a button's Enabled state does not follow its menu item.
			myMenu.Menu_EnableDisableMDI("mnuNew", false);
			myMenu.Menu_EnableDisableMDI("mnuOpen", false);
			myMenu.Menu_EnableDisableMDI("mnuConvert", false);
			myMenu.Menu_EnableDisableMDI("mnuCombine", false);
			// The same buttons by position as frmRegister enables again.
			tlbMain.Buttons[0].Enabled = false;
			// Counting the separators, index 1 is tbbOpen, 21 is tbbConvert and 22 is tbbCombine.
			// Adding or moving a button before them shifts these positions.
			tlbMain.Buttons[1].Enabled = false;
			tlbMain.Buttons[21].Enabled = false;
			tlbMain.Buttons[22].Enabled = false;
			return false;
		}

		/// <summary>
		/// The registration code of a serial number.
		/// </summary>
		public string GetCode(string serial)
		{
			// The code is Digest of the serial behind a fixed prefix, so it has the same
			// XXXX-XXXX-XXXX-XXXX shape as the serial but a different value.
			return Digest("ResourceWorkshop/" + serial);
		}

		/// <summary>
		/// Sixteen hex digits of the MD5 of the text, in four groups of four.
		/// </summary>
		private static string Digest(string p_Text)
		{
			byte[] bytHash = System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(p_Text));
			// BitConverter writes the first 8 of the 16 hash bytes as dash-separated uppercase hex
			// pairs. Removing the dashes leaves 16 characters, which are regrouped below into four
			// groups of four.
			string strHex = BitConverter.ToString(bytHash, 0, 8).Replace("-", "");
			return strHex.Substring(0, 4) + "-" + strHex.Substring(4, 4) + "-" + strHex.Substring(8, 4) + "-" + strHex.Substring(12, 4);
		}
		#endregion

		#region Help
		public void ShowHelp()
		{
			// The help page is looked for beside the executable.
			Help.ShowHelp(this, System.IO.Path.Combine(Application.StartupPath, "ResourceWorkshop.htm"));
		}

		public void ShowHowToRegister()
		{
			MessageBox.Show(rmMain.GetString("dlgText1"), rmMain.GetString("AppTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion
	}
}
