/*
 * Hosts one resource file as an MDI child form. A ResHolder keeps the entries and a ResGrid
 * property grid shows them. Each edit (add, delete, rename, paste) changes the holder, rebinds the
 * grid by reassigning SelectedObject, and clears IsSaved. The parent frmMain supplies the
 * localized strings, the shared menu and toolbar state, a one-entry clipboard with its source
 * form, and the group of related forms with their update mode. When the form that started a
 * relation selects an entry, every other related form seeks the same name, and a missing or
 * differently typed entry can be copied over. Closing a related form dissolves the whole relation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace ResourceWorkshop
{
	/// <summary>
	/// 處理子 Form 的資源編輯方式
	/// </summary>
	public class frmChild : System.Windows.Forms.Form
	{
		/// <summary>
		/// The grid shows myResHolder. After each change to the holder, SelectedObject is assigned
		/// again so that the grid redraws.
		/// </summary>
		private ResGrid myResGrid;
		/// <summary>
		/// Public because a paste after a cut deletes the entry from the source form's holder.
		/// </summary>
		public ResHolder myResHolder;
		/// <summary>
		/// Disposed in Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Raised only when IsRelated or IsInitiative actually changes value. Both constructors
		/// subscribe this form to it so that the title suffix follows the relation state.
		/// </summary>
		public event System.EventHandler IsRelatedChanged;
				
		#region  Class Property Declarations

		/// <summary>
		/// Static, so all instances share it. It is only ever incremented, so closed new files
		/// never give their numbers back: the third new form opened gets NewFile3.
		/// </summary>
		protected static int NewFileNumber = 1;															//New File 的處理次數

		private string _OpenFileName			= "";
		private bool _IsNewFile				= false;                        //是否為新檔
		private bool _IsSaved				= true;							//是否已儲存
		private bool _IsRelated				= false;                        //是否關連
		/// <summary>
		/// True for the form whose selection drives the relation. Other related forms are passive.
		/// </summary>
		private bool _IsInitiative			= false;						//是否主動關連
		/// <summary>
		/// Suffix added to the window title. It is empty when the form is not related.
		/// </summary>
		private string strRelateInfo		= "";							//關連資訊												
		#endregion

		#region  Constructor

		/// <summary>
		/// Builds an untitled file under frmMain.DefaultWorkPath. IsNewFile must be set before
		/// OpenFile so that an empty holder is created instead of reading a file that does not
		/// exist.
		/// </summary>
		public frmChild() 
		{
			//
			// Windows Form 設計工具支援的必要項
			//
			InitializeComponent();

			IsRelatedChanged += new EventHandler(frmChild_IsRelatedChanged);

			//給予檔名建構 
			OpenFileName = frmMain.DefaultWorkPath + "\\" + "NewFile" +  NewFileNumber.ToString();

			//其次加入處理次數
			NewFileNumber++;

			//是否為新檔
			IsNewFile = true;

			//處理開啟檔作業
			OpenFile();
		}

		/// <summary>
		/// Opens an existing file. IsNewFile keeps its false default, so OpenFile reads the holder
		/// from p_OpenFileName.
		/// </summary>
		public frmChild(string p_OpenFileName)
		{
			//
			// Windows Form 設計工具支援的必要項
			//
			InitializeComponent();

			IsRelatedChanged += new EventHandler(frmChild_IsRelatedChanged);

			//給予檔名建構 
			OpenFileName = p_OpenFileName;

			//處理檔案的作業
			OpenFile();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region  Class Property Procedures
		
		public string OpenFileName
		{
			get
			{
				return _OpenFileName;
			}
			set
			{
				_OpenFileName = value;
				


			}
		}
		#endregion

		#region  Function Procedures

		private void InitializeComponent()
		{
			myResGrid = new ResGrid();
			SuspendLayout();
			// 
			// myResGrid
			// 
			myResGrid.CommandsVisibleIfAvailable = true;
			myResGrid.HelpVisible = false;
			myResGrid.LargeButtons = false;
			myResGrid.LineColor = SystemColors.ScrollBar;
			myResGrid.Name = "myResGrid";
			myResGrid.PropertySort = PropertySort.NoSort;
			myResGrid.Size = new Size(696, 352);
			myResGrid.TabIndex = 2;
			myResGrid.Text = "ResGrid";
			myResGrid.ViewBackColor = SystemColors.Window;
			myResGrid.ViewForeColor = SystemColors.WindowText;
			myResGrid.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(myResGrid_SelectedGridItemChanged);
			// 
			// frmChild
			// 
			AutoScaleBaseSize = new Size(6, 14);
			ClientSize = new Size(696, 381);
			Controls.AddRange(new Control[] {myResGrid});
			Name = "frmChild";
			StartPosition = FormStartPosition.CenterParent;
			Text = "frmChild";
			WindowState = FormWindowState.Maximized;
			Resize += new EventHandler(frmChild_Resize);
			Closing += new System.ComponentModel.CancelEventHandler(frmChild_Closing);
			Closed += new EventHandler(frmChild_Closed);
			Enter += new EventHandler(frmChild_Enter);
			// Mono raises no Enter when an MDI child becomes active, only Activated.
			Activated += new EventHandler(frmChild_Enter);
			ResumeLayout(false);

		}
			

		/// <summary>
		/// Either creates an empty holder or loads one from OpenFileName, then binds it to the
		/// grid. The title is the file name without its folder plus any relation suffix.
		/// </summary>
		private void OpenFile()
		{
			if(IsNewFile){
				myResHolder = new ResHolder();																		
			}else {
				myResHolder = new ResHolder(OpenFileName);
			}

			myResGrid.SelectedObject = myResHolder;
			this.Text = new System.IO.FileInfo(OpenFileName).Name + strRelateInfo ;
		}

		/// <summary>
		/// Writes the holder to p_FileName. When the name differs (a Save As), the title and status
		/// bar are updated, and the holder is reloaded from the new file and rebound.
		/// </summary>
		public void SaveFile(string p_FileName)
		{
			myResHolder.SaveToFile(p_FileName);
			IsNewFile								= false;
			IsSaved									= true;
			if(OpenFileName != p_FileName) {
				OpenFileName						=  p_FileName;
				this.Text							=  new System.IO.FileInfo(OpenFileName).Name + strRelateInfo;
				((frmMain)this.ParentForm).stbMain.Panels[0].Text		=	OpenFileName;
				myResHolder							= new ResHolder(OpenFileName);
				myResGrid.SelectedObject			= myResHolder;
			}


		}
		#endregion

		#region  Window Event Procedures

		/// <summary>
		/// Raises the prompt when either the form's flag or the holder's own dirty state says there
		/// is unsaved work. Yes saves and lets the close go on, No closes without saving, and
		/// Cancel keeps the form open.
		/// </summary>
		private void frmChild_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!IsSaved || (myResHolder != null && myResHolder.IsDirty)){
				string strText, strTitle;
				frmMain p_ParentForm				= ((frmMain)(this.ParentForm));
				strText								= p_ParentForm.rmMain.GetString("dlgText3") + "\r\n" + OpenFileName;
				strTitle							= p_ParentForm.rmMain.GetString("dlgTitle3");
				DialogResult result					= MessageBox.Show(strText, strTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if(result == DialogResult.Yes) {
					// Save works on the active child, so this one is activated first, as SaveAll does.
					this.Activate();
					p_ParentForm.myMenu.Save();
					return ;
				}
				if(result == DialogResult.Cancel) {
					e.Cancel						= true;
				}
						

			}
		}
		/// <summary>
		/// Keeps the grid filling the client area. The size set in InitializeComponent is only the
		/// starting size.
		/// </summary>
		private void frmChild_Resize(object sender, System.EventArgs e)
		{
			myResGrid.Size = this.ClientSize;
		}

		#endregion

		#region  Property Procedures
		public bool IsNewFile
		{
			get
			{
				return _IsNewFile;
			}
			set
			{
				_IsNewFile = value;

			}
		}
		public bool IsSaved
		{
			get
			{
				return _IsSaved;
			}
			set
			{
				_IsSaved = value;				


			}
		}
		public bool IsInitiative
		{
			get
			{
				return _IsInitiative;
			}
			set
			{
				// The event is raised only on a real change, so assigning the same value does not
				// rebuild the title.
				if( _IsInitiative != value) {
					_IsInitiative = value;
					OnIsRelatedChanged(EventArgs.Empty);
			
				}
				else {
					_IsInitiative = value;
				}

			}
		}

		public bool IsRelated
		{
			get
			{
				return _IsRelated;
			}
			set
			{
				// Same rule as IsInitiative: only a real change raises IsRelatedChanged.
				if( _IsRelated != value) {
					_IsRelated = value;
					OnIsRelatedChanged(EventArgs.Empty);
				}else {
					_IsRelated = value;
				}


			}
		}
        
		#endregion

		#region  Class Method Procedures

		/// <summary>
		/// 新增資源
		/// </summary>
		public void AddResource()
		{
			frmMain p_ParentForm = (frmMain)this.ParentForm;
			frmAddResource fAdd = new frmAddResource(p_ParentForm, this);
			if(fAdd.ShowDialog() == DialogResult.OK){
				string ResourceName										= fAdd.txtName.Text;
				// The type comes from the selected item's text, and that text also picks the
				// branch of the switch below. If the text matches no case, ResourceValue stays
				// null and null is passed to Add.
				Type ResourceType										= Type.GetType(fAdd.cobType.SelectedItem.ToString());
				object ResourceValue									= null;
				
				try 
				{
					switch (fAdd.cobType.SelectedItem.ToString())
					{
						case "System.String":
							ResourceValue							= fAdd.txtValue.Text;
							break;
						case "System.Windows.Forms.Cursor":
							ResourceValue							= new Cursor(fAdd.txtSource.Text);
							break;
						case "System.Drawing.Icon":
							ResourceValue							= new Icon(fAdd.txtSource.Text);
							break;
						case "System.Drawing.Bitmap":
							ResourceValue							= new Bitmap(fAdd.txtSource.Text);
							break;
						case "System.Drawing.Image":
							ResourceValue							= Image.FromFile(fAdd.txtSource.Text);
							break;
						case "System.Drawing.Color":
							// The value text is read as a packed ARGB integer, so 255 gives
							// Color.FromArgb(0,0,0,255).
							ResourceValue							= Color.FromArgb(Convert.ToInt32(fAdd.txtValue.Text));
							break;
					}
				
					// After a successful add, the grid is rebound and Seek selects the new entry,
					// so the user sees it at once.
					myResHolder.Add(ResourceName, ResourceValue);
					myResGrid.SelectedObject							= myResHolder;
					IsSaved												= false;
					Seek(ResourceName, ResourceType);
					((frmMain)this.ParentForm).ChangeStateBarState();
				}
				catch(ApplicationException ) 
				{
			
					// An ApplicationException gets the ErrorInfo1 message, while every other
					// failure gets ErrorInfo5.
					string strText			= p_ParentForm.rmMain.GetString("ErrorInfo1");
					string strTitle			= p_ParentForm.rmMain.GetString("AppTitle");
					MessageBox.Show(this, strText, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			
				}
				catch(Exception ) 
				{
					// Anything else comes from reading the value or its file: a file that is no image gives
					// ArgumentException or, from Image.FromFile, OutOfMemoryException; a missing file
					// FileNotFoundException; a Color value that is no number FormatException.
					string strText			= p_ParentForm.rmMain.GetString("ErrorInfo5");
					string strTitle			= p_ParentForm.rmMain.GetString("AppTitle");
					MessageBox.Show(this, strText, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			
				}
			
			}
		}


		/// <summary>
		/// 刪除資源
		/// </summary>
		public void DeleteResource()
		{
			// Does nothing when no grid item is selected. ChangeMenuState then runs because the
			// selection changed.
			if(myResGrid.SelectedGridItem != null) {
				myResHolder.Delete(myResGrid.SelectedGridItem.PropertyDescriptor);
				myResGrid.SelectedObject							= myResHolder;
				IsSaved												= false;
				ChangeMenuState();
				((frmMain)this.ParentForm).ChangeStateBarState();
			}
			
		}

		/// <summary>
		/// 修改資源名稱
		/// </summary>
		public void ResourceRename()
		{
			// Works only on the selected item. If that item is not a ResourceDescriptor (for
			// example a category row), the cast throws InvalidCastException, which is silently
			// ignored.
			frmMain p_ParentForm									= (frmMain)this.ParentForm;
			try
			{
				if(myResGrid.SelectedGridItem != null) {
					string strText									= p_ParentForm.rmMain.GetString("frmRename_Text");
					string strlblOld								= p_ParentForm.rmMain.GetString("lblOldName_Text");
					string strlblNew								= p_ParentForm.rmMain.GetString("lblNewName_Text");
					string strcmdRename								= p_ParentForm.rmMain.GetString("cmdRename_Text");
					string strcmdCancel								= p_ParentForm.rmMain.GetString("cmdCancel_Text");
					ResourceDescriptor rd							= (ResourceDescriptor)myResGrid.SelectedGridItem.PropertyDescriptor;
					string strName									= rd.ResourceName;
					string strNewName								= strName;
					frmRename fRename								= new frmRename( strName, strNewName, strText, strlblOld, strlblNew, strcmdRename, strcmdCancel);
					if(fRename.ShowDialog() == DialogResult.OK)	{
						// The holder and the descriptor are both renamed so that the grid label
						// matches the holder.
						myResHolder.Rename(fRename.txtNewName.Text);
						rd.ResourceName								= fRename.txtNewName.Text;
						myResGrid.SelectedObject					= myResHolder;
						IsSaved										= false;
					}
				}
			}
			catch(ApplicationException )
			{
				string strText										= p_ParentForm.rmMain.GetString("ErrorInfo1");
				string strTitle										= p_ParentForm.rmMain.GetString("AppTitle");
				MessageBox.Show(this, strText, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch(InvalidCastException ) 
			{
			}
			finally
			{
				// Rebinds the grid in every case, including after an error or a cancelled dialog.
				myResGrid.SelectedObject							= myResHolder;
			}

			
		}

		/// <summary>
		/// 將資源剪到剪貼簿上
		/// </summary>
		public void CutToClipboard()
		{
			// The clipboard keeps one descriptor plus the form it came from. IsCut tells
			// PasteFromClipboard to remove the entry from that source.
			if(myResGrid.SelectedGridItem != null) {
				frmMain.Clipboard.Clear();
				frmMain.Clipboard.Add(myResGrid.SelectedGridItem.PropertyDescriptor);
				frmMain.SourceChild = this;
				((frmMain)this.ParentForm).myMenu.Menu_EnableDisableMDI("mnuPaste", true);
				((frmMain)this.ParentForm).tlbMain.Buttons[15].Enabled		= true;
				((frmMain)this.ParentForm).IsCut							= true;
			}
	
		}

		/// <summary>
		/// 將資源複製到剪貼簿上
		/// </summary>
		public void CopyToClipboard()
		{
			// Same as CutToClipboard except IsCut is false, so pasting leaves the source
			// unchanged.
			if(myResGrid.SelectedGridItem != null) {
				frmMain.Clipboard.Clear();
				frmMain.Clipboard.Add(myResGrid.SelectedGridItem.PropertyDescriptor);
				frmMain.SourceChild = this;
				((frmMain)this.ParentForm).myMenu.Menu_EnableDisableMDI("mnuPaste", true);
				((frmMain)this.ParentForm).tlbMain.Buttons[15].Enabled	= true;
				((frmMain)this.ParentForm).IsCut						= false;
			}
		}

		/// <summary>
		/// 將剪貼簿上的內容複貼到目的地
		/// </summary>
		public void PasteFromClipboard()
		{
			// Pasting into the form the entry came from does nothing.
			if(!frmMain.SourceChild.Equals(this)) {
				foreach(ResourceDescriptor rd in frmMain.Clipboard.ToArray()) {
					// An entry with the same name is deleted first, so the paste overwrites it.
					if(myResHolder.CheckProperties(rd.ResourceName)) {
						myResHolder.Delete(rd.ResourceName);
					}	
					myResHolder.Add(rd.ResourceName, rd.ResourceValue);
					// A cut moves the entry: it is removed from the source, the source is marked
					// unsaved, and the clipboard and Paste commands are cleared. This happens
					// inside the loop, which runs over a copy of the clipboard for that; the
					// clipboard holds only one descriptor, so it runs once.
					if(((frmMain)this.ParentForm).IsCut) {
						frmMain.SourceChild.myResHolder.Delete(rd.ResourceName);
						frmMain.SourceChild.myResGrid.SelectedObject = frmMain.SourceChild.myResHolder;
						frmMain.SourceChild.IsSaved			= false;
						frmMain.SourceChild					= null;
						frmMain.Clipboard.Clear();
						((frmMain)this.ParentForm).myMenu.Menu_EnableDisableMDI("mnuPaste", false);
						((frmMain)this.ParentForm).tlbMain.Buttons[15].Enabled		= false;
					}
				}
				// The target form is marked unsaved and IsCut is reset whether or not the entry
				// was cut.
				IsSaved										= false;
	
				myResGrid.SelectedObject					= myResHolder;
				((frmMain)this.ParentForm).IsCut			= false;
	
				((frmMain)this.ParentForm).ChangeStateBarState();

			}

			
		}


		/// <summary>
		/// Grid 上的項目改變後的情況
		/// </summary>
		private void myResGrid_SelectedGridItemChanged(object sender, System.Windows.Forms.SelectedGridItemChangedEventArgs e)
		{
			// Menu state is refreshed for every selection. Relation syncing runs only for property
			// rows and only on the initiative form.
			ChangeMenuState();
			if(myResGrid.SelectedGridItem.GridItemType == GridItemType.Property) {
				GridItem SelectedItem							= myResGrid.SelectedGridItem;
				ResourceDescriptor SelectedResourceDescriptor	= ((ResourceDescriptor)SelectedItem.PropertyDescriptor);
				string strResourceName							= SelectedResourceDescriptor.ResourceName;
				Type ResourceType								= SelectedResourceDescriptor.ResourceValue.GetType();
				if(IsInitiative) {
					int intResult								= 0;
					for(int i = 0; i < frmMain.RelatingForms.Length; i++) {
						if(frmMain.RelatingForms[i] != this) {
							// Seek returns 0 when the name is absent, 1 when it is present with
							// another value type, and 2 when name and type both match. Only 0 and
							// 1 lead to a copy.
							intResult							= frmMain.RelatingForms[i].Seek(strResourceName, ResourceType);
							if(IsInitiative && intResult < 2) {
								// Mode 0 only selects the entry. Mode 1 asks first, using
								// Infomation3 for a missing entry or Infomation6 for a type
								// mismatch. Mode 2 copies without asking.
								switch(frmMain.intUpdateMode) {
									case 0:
										break;
									case 1:
										frmMain					p_ParentForm = (frmMain)this.ParentForm;
										string					strInfoPrefix;
										if(intResult == 0) {
											strInfoPrefix		=	p_ParentForm.rmMain.GetString("Infomation3");
										}
										else {
											strInfoPrefix		=	p_ParentForm.rmMain.GetString("Infomation6");
										}
										string					strInfoPrefix2	= p_ParentForm.rmMain.GetString("Infomation4");
										string					strInfoSuffix	= p_ParentForm.rmMain.GetString("Infomation5");
										string					strText			= strInfoPrefix 
											                                  + "\r\n" 
																			  + strInfoPrefix2 
																			  + frmMain.RelatingForms[i].OpenFileName 
																			  + "\r\n" 
																			  + strInfoSuffix 
																			  + strResourceName;
										string					strTitle		= p_ParentForm.rmMain.GetString("dlgTitle3");
										DialogResult			result			= MessageBox.Show(strText, strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
										// Copies through the shared clipboard, pastes into the
										// related form, then seeks again so that the pasted entry
										// is selected there.
										if(result == DialogResult.Yes) {
											CopyToClipboard();
											frmMain.RelatingForms[i].PasteFromClipboard();
											frmMain.RelatingForms[i].Seek(strResourceName, ResourceType);										
										}
										break;
									case 2:
										CopyToClipboard();
										frmMain.RelatingForms[i].PasteFromClipboard();
										frmMain.RelatingForms[i].Seek(strResourceName, ResourceType);
										break;
								}
							}

						}
					}
					// Selects the originally chosen item again in this grid after the other forms
					// were updated.
					myResGrid.SelectedGridItem					= SelectedItem;
				}
			}


		}

		/// <summary>
		///  尋找方式
		/// </summary>
		public int Seek(string ResourceName, Type ResourceType)
		{
			// Needs a current selection to find the root. With nothing selected it returns 0 and
			// changes nothing.
			int intResult										= 0;
			GridItem CurrentItem								= SeekRoot();
			if(CurrentItem != null) {
				CurrentItem.Expanded							= true;
				foreach(GridItem FirstChild in CurrentItem.GridItems) {
					// In categorized views, resources sit one level below a category, so each
					// category is expanded and its children are compared. Otherwise the root's
					// children are compared directly. Property rows passed over are collapsed.
					if(myResGrid.PropertySort == PropertySort.CategorizedAlphabetical || myResGrid.PropertySort == PropertySort.Categorized)	{
						FirstChild.Expanded						= true;
						foreach(GridItem SecondChild in FirstChild.GridItems) {
							SecondChild.Expanded				= false;
							if(SecondChild.Label == ResourceName) {
								intResult						= 1;
								myResGrid.SelectedGridItem		= SecondChild;
								// Example: seeking "Logo" as Bitmap when "Logo" holds a string
								// selects it and returns 1.
								if(SecondChild.Value.GetType() == ResourceType) {
									intResult					= 2;
								}
								return intResult;
								
							}

						}
					}
					else {
						FirstChild.Expanded						= false;
						if(FirstChild.Label == ResourceName) {
							intResult							= 1;
							myResGrid.SelectedGridItem			= FirstChild;
							if(FirstChild.Value.GetType() == ResourceType) {
								intResult						= 2;
							}
							return intResult;
								
						}
					}

				}
				// No match was found, so the first item under the root is selected. In categorized
				// views this item is a category.
				myResGrid.SelectedGridItem						= CurrentItem.GridItems[0];
			}
			return intResult;

		}

		/// <summary>
		/// 取得根節點
		/// </summary>
		public GridItem SeekRoot()
		{
			// Walks Parent links up from the selection to the Root item. Returns null when nothing
			// is selected.
			if(myResGrid.SelectedGridItem != null) {
				GridItem CurrentItem				= myResGrid.SelectedGridItem;
				while(CurrentItem.GridItemType != GridItemType.Root) {
					CurrentItem						= CurrentItem.Parent;
				}
				return CurrentItem;
			}
			return null;
	
		}
		#endregion
		
		#region IsRelatedChanged Method
		private void frmChild_Closed(object sender, EventArgs e)
		{
			// Closing any related form clears the flags on every relating form, which rebuilds
			// their titles, and resets the shared relation array, InitiativeForm and update mode.
			if(_IsRelated) {
				// 當目前被關門的 frmChild 有關連時
				// 1. 將關連的 frmChils 解除
				for(int i = 0; i < frmMain.RelatingForms.Length; i++) {
					frmMain.RelatingForms[i].IsInitiative		= false;
					frmMain.RelatingForms[i].IsRelated			= false;
                }
				frmMain.RelatingForms							= new frmChild[0];
				frmMain.InitiativeForm							= null;
				frmMain.intUpdateMode							= 0;
			}
		
		}

		/// <summary>
		/// 觸發事件
		/// </summary>
		protected virtual void OnIsRelatedChanged(EventArgs e)
		{
			if (IsRelatedChanged != null) IsRelatedChanged(this, e);
		}

		/// <summary>
		/// 是否關連的狀態改變時，修改文字框
		/// </summary>
		private void frmChild_IsRelatedChanged(object sender, EventArgs e)
		{
			// Picks the initiative or passive label from the parent's resources. The label is kept
			// in strRelateInfo so that OpenFile and SaveFile append it too.
			if(IsRelated) {
				if(IsInitiative) {
					strRelateInfo								= ((frmMain)this.ParentForm).rmMain.GetString("strRelateInitiative");
				}
				else {
					strRelateInfo								= ((frmMain)this.ParentForm).rmMain.GetString("strRelatePassive");
				}
			}else {
				strRelateInfo									= "";
			}
			this.Text											= new System.IO.FileInfo(OpenFileName).Name + strRelateInfo;


		}
		#endregion

		#region  Menu State Method

		private void ChangeMenuState()
		{
			// Rename, Delete, Cut and Copy (menu items and toolbar buttons 10, 11, 13 and 14) are
			// enabled only when the holder has entries and the selection is a top-level resource.
			// A nested row, such as a sub-property of a Bitmap entry, has a Property parent and
			// disables them.
			if(myResHolder.ResCount > 0 && myResGrid.SelectedGridItem.GridItemType == GridItemType.Property && 
				(myResGrid.SelectedGridItem.Parent.GridItemType == GridItemType.Root || 
				myResGrid.SelectedGridItem.Parent.GridItemType == GridItemType.Category)) {
				((frmMain)this.ParentForm).myMenu.Menu_EnableDisableMDI("mnuRename", true);
				((frmMain)this.ParentForm).tlbMain.Buttons[10].Enabled		= true;
				((frmMain)this.ParentForm).myMenu.Menu_EnableDisableMDI("mnuDelete", true);
				((frmMain)this.ParentForm).tlbMain.Buttons[11].Enabled		= true;
				((frmMain)this.ParentForm).myMenu.Menu_EnableDisableMDI("mnuCut", true);
				((frmMain)this.ParentForm).tlbMain.Buttons[13].Enabled		= true;
				((frmMain)this.ParentForm).myMenu.Menu_EnableDisableMDI("mnuCopy", true);
				((frmMain)this.ParentForm).tlbMain.Buttons[14].Enabled		= true;
			}else {
				((frmMain)this.ParentForm).myMenu.Menu_EnableDisableMDI("mnuRename", false);
				((frmMain)this.ParentForm).tlbMain.Buttons[10].Enabled		= false;
				((frmMain)this.ParentForm).myMenu.Menu_EnableDisableMDI("mnuDelete", false);
				((frmMain)this.ParentForm).tlbMain.Buttons[11].Enabled		= false;
				((frmMain)this.ParentForm).myMenu.Menu_EnableDisableMDI("mnuCut", false);
				((frmMain)this.ParentForm).tlbMain.Buttons[13].Enabled		= false;
				((frmMain)this.ParentForm).myMenu.Menu_EnableDisableMDI("mnuCopy", false);
				((frmMain)this.ParentForm).tlbMain.Buttons[14].Enabled		= false;
			}
		}
		private void frmChild_Enter(object sender, EventArgs e)
		{
			// The menus and toolbar belong to the parent and are shared, so they are reset for
			// this form's selection whenever it becomes active.
			ChangeMenuState();
		}
		#endregion
	}
}
