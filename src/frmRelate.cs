/*
 * Lets the user mark which open MDI child documents are related, choose one of them as the
 * initiative document and pick an update mode, all kept in frmMain's static RelatingForms,
 * InitiativeForm and intUpdateMode. The constructor rebuilds the current choice from those fields,
 * and the check list drives what the initiative combo box offers. ChangeControlState keeps OK
 * disabled until a checked set has an initiative. cmdOK_Click writes the choice back along with
 * each child's IsRelated and IsInitiative flags, while Cancel leaves the shared state as it was.
 */
namespace ResourceWorkshop
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for frmRelate.
	/// </summary>
	public class frmRelate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox gruRelate;
		private System.Windows.Forms.CheckedListBox lstRelatingFiles;
		private System.Windows.Forms.GroupBox gruUpdateMode;
		private System.Windows.Forms.RadioButton rdoAskForUpdate;
		private System.Windows.Forms.RadioButton rdoAutoUpdate;
		private System.Windows.Forms.Label lblRelatingFiles;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.RadioButton rdoUnUpdate;
		private System.Windows.Forms.Label lblInitiativeFile;
		private System.Windows.Forms.ComboBox cboInitiativeFile;

		private frmMain myFrmMain;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmRelate(frmMain p_FrmMain)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			

			myFrmMain = p_FrmMain;

			//Retrieve resources.
			this.Text=myFrmMain.rmMain.GetString("frmRelate_Text");

			gruRelate.Text=myFrmMain.rmMain.GetString("gruRelate_Text");
			gruUpdateMode.Text=myFrmMain.rmMain.GetString("gruUpdateMode_Text");

			lblInitiativeFile.Text=myFrmMain.rmMain.GetString("lblInitiativeFile_Text");
			lblRelatingFiles.Text=myFrmMain.rmMain.GetString("lblRelatingFiles_Text");
			rdoUnUpdate.Text=myFrmMain.rmMain.GetString("rdoUnUpdate_Text");
			rdoAskForUpdate.Text=myFrmMain.rmMain.GetString("rdoAskForUpdate_Text");
			rdoAutoUpdate.Text=myFrmMain.rmMain.GetString("rdoAutoUpdate_Text");
			
			cmdOK.Text=myFrmMain.rmMain.GetString("cmdOK_Text");
			cmdCancel.Text=myFrmMain.rmMain.GetString("cmdCancel_Text");

			// Every MDI child is cast to frmChild, so another child form type would throw
			// InvalidCastException. Items are added in MdiChildren order, and Count-1 is the item
			// just added.
			foreach(frmChild myFrmChild in myFrmMain.MdiChildren)
			{
				lstRelatingFiles.Items.Add(myFrmChild.OpenFileName);
				Console.WriteLine(frmMain.RelatingForms.Length.ToString());
				for (int i=0;i<frmMain.RelatingForms.Length ;i++)
				{
					if (frmMain.RelatingForms[i].OpenFileName==myFrmChild.OpenFileName)
					{
						lstRelatingFiles.SetItemChecked(lstRelatingFiles.Items.Count-1, true);
						lstRelatingFiles_SelectedIndexChanged(this, null);
					}
				}
			}

			if (frmMain.InitiativeForm!=null)
			{
				// The index found in RelatingForms is used directly as the combo index, which
				// relies on the combo listing the checked files in the same order cmdOK_Click
				// stored them. Setting SelectedIndex raises
				// cboInitiativeFile_SelectedIndexChanged.
				for (int i=0;i<frmMain.RelatingForms.Length ;i++)
				{
					if (frmMain.InitiativeForm.Equals(frmMain.RelatingForms[i]))
					{
						cboInitiativeFile.SelectedIndex=i;
						break;
					}
				}
			}

			// 0 and 1 select their own buttons; any other value falls through to automatic update,
			// matching the 0, 1 and 2 that cmdOK_Click writes.
			if (frmMain.intUpdateMode==0)
			{
				rdoUnUpdate.Checked=true;
			}
			else if(frmMain.intUpdateMode==1)
			{
				rdoAskForUpdate.Checked=true;
			}
			else
			{
				rdoAutoUpdate.Checked=true;
			}
			
			// The designer starts OK disabled, so this sets its first real state once the list and
			// combo are filled.
			ChangeControlState();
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
			this.gruRelate = new System.Windows.Forms.GroupBox();
			this.cboInitiativeFile = new System.Windows.Forms.ComboBox();
			this.lblInitiativeFile = new System.Windows.Forms.Label();
			this.lblRelatingFiles = new System.Windows.Forms.Label();
			this.lstRelatingFiles = new System.Windows.Forms.CheckedListBox();
			this.gruUpdateMode = new System.Windows.Forms.GroupBox();
			this.rdoAutoUpdate = new System.Windows.Forms.RadioButton();
			this.rdoAskForUpdate = new System.Windows.Forms.RadioButton();
			this.rdoUnUpdate = new System.Windows.Forms.RadioButton();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.gruRelate.SuspendLayout();
			this.gruUpdateMode.SuspendLayout();
			this.SuspendLayout();
			// 
			// gruRelate
			// 
			this.gruRelate.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.cboInitiativeFile,
																					this.lblInitiativeFile,
																					this.lblRelatingFiles,
																					this.lstRelatingFiles});
			this.gruRelate.Location = new System.Drawing.Point(52, 24);
			this.gruRelate.Name = "gruRelate";
			this.gruRelate.Size = new System.Drawing.Size(536, 256);
			this.gruRelate.TabIndex = 1;
			this.gruRelate.TabStop = false;
			this.gruRelate.Text = "gruRelate";
			// 
			// cboInitiativeFile
			// 
			this.cboInitiativeFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboInitiativeFile.Enabled = false;
			this.cboInitiativeFile.Location = new System.Drawing.Point(16, 216);
			this.cboInitiativeFile.Name = "cboInitiativeFile";
			this.cboInitiativeFile.Size = new System.Drawing.Size(496, 20);
			this.cboInitiativeFile.TabIndex = 8;
			this.cboInitiativeFile.SelectedIndexChanged += new System.EventHandler(this.cboInitiativeFile_SelectedIndexChanged);
			// 
			// lblInitiativeFile
			// 
			this.lblInitiativeFile.Location = new System.Drawing.Point(16, 192);
			this.lblInitiativeFile.Name = "lblInitiativeFile";
			this.lblInitiativeFile.Size = new System.Drawing.Size(496, 16);
			this.lblInitiativeFile.TabIndex = 7;
			this.lblInitiativeFile.Text = "lblInitiativeFile";
			// 
			// lblRelatingFiles
			// 
			this.lblRelatingFiles.Location = new System.Drawing.Point(16, 32);
			this.lblRelatingFiles.Name = "lblRelatingFiles";
			this.lblRelatingFiles.Size = new System.Drawing.Size(496, 24);
			this.lblRelatingFiles.TabIndex = 6;
			this.lblRelatingFiles.Text = "lblRelatingFiles";
			// 
			// lstRelatingFiles
			// 
			this.lstRelatingFiles.CheckOnClick = true;
			this.lstRelatingFiles.HorizontalScrollbar = true;
			this.lstRelatingFiles.Location = new System.Drawing.Point(16, 56);
			this.lstRelatingFiles.Name = "lstRelatingFiles";
			this.lstRelatingFiles.Size = new System.Drawing.Size(496, 116);
			this.lstRelatingFiles.TabIndex = 2;
			this.lstRelatingFiles.SelectedIndexChanged += new System.EventHandler(this.lstRelatingFiles_SelectedIndexChanged);
			this.lstRelatingFiles.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstRelatingFiles_ItemCheck);
			// 
			// gruUpdateMode
			// 
			this.gruUpdateMode.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.rdoAutoUpdate,
																						this.rdoAskForUpdate,
																						this.rdoUnUpdate});
			this.gruUpdateMode.Location = new System.Drawing.Point(52, 296);
			this.gruUpdateMode.Name = "gruUpdateMode";
			this.gruUpdateMode.Size = new System.Drawing.Size(536, 56);
			this.gruUpdateMode.TabIndex = 2;
			this.gruUpdateMode.TabStop = false;
			this.gruUpdateMode.Text = "gruUpdateMode";
			// 
			// rdoAutoUpdate
			// 
			this.rdoAutoUpdate.Location = new System.Drawing.Point(400, 24);
			this.rdoAutoUpdate.Name = "rdoAutoUpdate";
			this.rdoAutoUpdate.Size = new System.Drawing.Size(120, 24);
			this.rdoAutoUpdate.TabIndex = 2;
			this.rdoAutoUpdate.Text = "rdoAutoUpdate";
			// 
			// rdoAskForUpdate
			// 
			this.rdoAskForUpdate.Location = new System.Drawing.Point(192, 24);
			this.rdoAskForUpdate.Name = "rdoAskForUpdate";
			this.rdoAskForUpdate.Size = new System.Drawing.Size(152, 24);
			this.rdoAskForUpdate.TabIndex = 1;
			this.rdoAskForUpdate.Text = "rdoAskForUpdate";
			// 
			// rdoUnUpdate
			// 
			this.rdoUnUpdate.Checked = true;
			this.rdoUnUpdate.Location = new System.Drawing.Point(16, 24);
			this.rdoUnUpdate.Name = "rdoUnUpdate";
			this.rdoUnUpdate.Size = new System.Drawing.Size(152, 24);
			this.rdoUnUpdate.TabIndex = 0;
			this.rdoUnUpdate.TabStop = true;
			this.rdoUnUpdate.Text = "rdoUnUpdate";
			// 
			// cmdOK
			// 
			this.cmdOK.Enabled = false;
			this.cmdOK.Location = new System.Drawing.Point(360, 384);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(80, 24);
			this.cmdOK.TabIndex = 3;
			this.cmdOK.Text = "cmdOK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(488, 384);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(80, 24);
			this.cmdCancel.TabIndex = 4;
			this.cmdCancel.Text = "cmdCancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// frmRelate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(640, 453);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cmdCancel,
																		  this.cmdOK,
																		  this.gruUpdateMode,
																		  this.gruRelate});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmRelate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmRelate";
			this.gruRelate.ResumeLayout(false);
			this.gruUpdateMode.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void lstRelatingFiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing the items also clears the selection, so after any change to the checked
			// files the user must pick the initiative again before OK is enabled while files are
			// checked.
			cboInitiativeFile.Items.Clear();
			
			if(lstRelatingFiles.CheckedItems.Count==0)
			{
				cboInitiativeFile.Enabled=false;
			}
			else
			{	
				cboInitiativeFile.Enabled=true;
				
				foreach(object item in lstRelatingFiles.CheckedItems)
				{
					cboInitiativeFile.Items.Add(item);
				}
			}
			ChangeControlState();
		}

		private void lstRelatingFiles_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// A check toggled by the space bar, or on the row already selected, changes no
			// selection. CheckedItems follows only after this event, so the combo is rebuilt once it
			// has. The constructor rebuilds it itself, before the form has a handle.
			if (this.IsHandleCreated)
			{
				this.BeginInvoke(new EventHandler(lstRelatingFiles_SelectedIndexChanged), new object[] {this, EventArgs.Empty});
			}
		}

		private void cboInitiativeFile_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ChangeControlState();
		}


		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			frmMain.RelatingForms=new frmChild[lstRelatingFiles.CheckedItems.Count];
			int k=0;
			// Flags on every child are cleared first so that files unchecked in this dialog lose
			// their related or initiative marking.
			foreach(frmChild myFrmChild in myFrmMain.MdiChildren)
			{
				myFrmChild.IsRelated=false;
				myFrmChild.IsInitiative=false;
			}

			foreach (object checkedItem in lstRelatingFiles.CheckedItems) 
			{
				foreach(frmChild myFrmChild in myFrmMain.MdiChildren)
				{
					// k advances once per checked item whether or not a child matched, keeping
					// slot k aligned with the combo index. If two children share a file name, the
					// later one in MdiChildren ends up in the slot.
					if (myFrmChild.OpenFileName==(string)checkedItem)
					{
						frmMain.RelatingForms[k] = myFrmChild;
						frmMain.RelatingForms[k].IsRelated=true;
					}
				}

				k++;
			}

			// -1 can only be reached here with nothing checked, because ChangeControlState
			// disables OK in that state otherwise.
			if (cboInitiativeFile.SelectedIndex==-1)
			{
				frmMain.InitiativeForm=null;
			}
			else
			{
				frmMain.InitiativeForm=frmMain.RelatingForms[cboInitiativeFile.SelectedIndex];
				frmMain.InitiativeForm.IsInitiative=true;
			}

			if (rdoUnUpdate.Checked)
			{
				frmMain.intUpdateMode=0;
			}
			else if(rdoAskForUpdate.Checked)
			{
				frmMain.intUpdateMode=1;
			}
			else
			{
				frmMain.intUpdateMode=2;
			}

			this.Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void ChangeControlState()
		{
			// OK is blocked only when files are checked but no initiative is chosen. Two checked
			// files with no selection disable it, while nothing checked enables it so all
			// relations can be cleared.
			if (cboInitiativeFile.SelectedIndex==-1 && lstRelatingFiles.CheckedItems.Count>0)
			{
				cmdOK.Enabled=false;
			}
			else
			{
				cmdOK.Enabled=true;
			}
		}
	}
}
