/*
 * Merges several resource files into one: a multi-select open dialog fills the source list, a
 * second dialog or typing fills the destination, and the combine button loads every listed file,
 * in list order, into one ResHolder and saves it to the destination. Each handler that changes the
 * list, its selection or the destination text calls ChangeControlState. That keeps the remove,
 * clear and combine buttons enabled only when they have something to act on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ResourceWorkshop
{
	public class frmCombine : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cmdCombine;
		private System.Windows.Forms.GroupBox gruDestination;
		private System.Windows.Forms.Button cmdDestination;
		private System.Windows.Forms.TextBox txtDestination;
		private System.Windows.Forms.OpenFileDialog ofdSelectFile;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdAddToList;
		private System.Windows.Forms.Button cmdClearFromList;
		private System.Windows.Forms.Button cmdClearAll;
		private System.Windows.Forms.ListBox lstSource;
		private System.Windows.Forms.GroupBox gruSource;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private frmMain myFrmMain;
		public frmCombine(frmMain p_FrmMain)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must run after InitializeComponent, which creates the controls whose designer
			// placeholder texts these localized strings replace.
			myFrmMain = p_FrmMain;
			this.Text = myFrmMain.rmMain.GetString("frmCombine_Text");
			this.gruSource.Text = myFrmMain.rmMain.GetString("gruSource_Text");
			this.gruDestination.Text = myFrmMain.rmMain.GetString("gruDestination_Text");
			this.cmdAddToList.Text = myFrmMain.rmMain.GetString("cmdAddToList_Text");
			this.cmdClearFromList.Text = myFrmMain.rmMain.GetString("cmdClearFromList_Text");
			this.cmdClearAll.Text = myFrmMain.rmMain.GetString("cmdClearAll_Text");
			this.cmdDestination.Text = myFrmMain.rmMain.GetString("cmdDestination_Text");
			this.cmdCombine.Text = myFrmMain.rmMain.GetString("cmdCombine_Text");
			this.cmdCancel.Text = myFrmMain.rmMain.GetString("cmdCancel_Text");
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
			this.cmdCombine = new System.Windows.Forms.Button();
			this.gruDestination = new System.Windows.Forms.GroupBox();
			this.cmdDestination = new System.Windows.Forms.Button();
			this.txtDestination = new System.Windows.Forms.TextBox();
			this.ofdSelectFile = new System.Windows.Forms.OpenFileDialog();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.gruSource = new System.Windows.Forms.GroupBox();
			this.cmdClearAll = new System.Windows.Forms.Button();
			this.cmdClearFromList = new System.Windows.Forms.Button();
			this.lstSource = new System.Windows.Forms.ListBox();
			this.cmdAddToList = new System.Windows.Forms.Button();
			this.gruDestination.SuspendLayout();
			this.gruSource.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdCombine
			// 
			this.cmdCombine.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cmdCombine.Enabled = false;
			this.cmdCombine.Location = new System.Drawing.Point(448, 352);
			this.cmdCombine.Name = "cmdCombine";
			this.cmdCombine.Size = new System.Drawing.Size(100, 24);
			this.cmdCombine.TabIndex = 6;
			this.cmdCombine.Text = "cmdCombine";
			this.cmdCombine.Click += new System.EventHandler(this.cmdCombine_Click);
			// 
			// gruDestination
			// 
			this.gruDestination.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.gruDestination.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.cmdDestination,
																						 this.txtDestination});
			this.gruDestination.Location = new System.Drawing.Point(40, 256);
			this.gruDestination.Name = "gruDestination";
			this.gruDestination.Size = new System.Drawing.Size(696, 64);
			this.gruDestination.TabIndex = 5;
			this.gruDestination.TabStop = false;
			this.gruDestination.Text = "gruDestination";
			// 
			// cmdDestination
			// 
			this.cmdDestination.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cmdDestination.Location = new System.Drawing.Point(576, 24);
			this.cmdDestination.Name = "cmdDestination";
			this.cmdDestination.Size = new System.Drawing.Size(100, 24);
			this.cmdDestination.TabIndex = 5;
			this.cmdDestination.Text = "Destination";
			this.cmdDestination.Click += new System.EventHandler(this.cmdDestination_Click);
			// 
			// txtDestination
			// 
			this.txtDestination.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtDestination.Location = new System.Drawing.Point(16, 24);
			this.txtDestination.Name = "txtDestination";
			this.txtDestination.Size = new System.Drawing.Size(544, 21);
			this.txtDestination.TabIndex = 4;
			this.txtDestination.Text = "";
			this.txtDestination.TextChanged += new System.EventHandler(this.txtDestination_TextChanged);
			// 
			// ofdSelectFile
			// 
			this.ofdSelectFile.AddExtension = false;
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cmdCancel.Location = new System.Drawing.Point(616, 352);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(100, 24);
			this.cmdCancel.TabIndex = 7;
			this.cmdCancel.Text = "cmdCancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// gruSource
			// 
			this.gruSource.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.gruSource.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.cmdClearAll,
																					this.cmdClearFromList,
																					this.lstSource,
																					this.cmdAddToList});
			this.gruSource.Location = new System.Drawing.Point(40, 24);
			this.gruSource.Name = "gruSource";
			this.gruSource.Size = new System.Drawing.Size(696, 216);
			this.gruSource.TabIndex = 4;
			this.gruSource.TabStop = false;
			this.gruSource.Text = "gruSource";
			// 
			// cmdClearAll
			// 
			this.cmdClearAll.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.cmdClearAll.Enabled = false;
			this.cmdClearAll.Location = new System.Drawing.Point(576, 152);
			this.cmdClearAll.Name = "cmdClearAll";
			this.cmdClearAll.Size = new System.Drawing.Size(100, 24);
			this.cmdClearAll.TabIndex = 5;
			this.cmdClearAll.Text = "cmdClearAll";
			this.cmdClearAll.Click += new System.EventHandler(this.cmdClearAll_Click);
			// 
			// cmdClearFromList
			// 
			this.cmdClearFromList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.cmdClearFromList.Enabled = false;
			this.cmdClearFromList.Location = new System.Drawing.Point(576, 96);
			this.cmdClearFromList.Name = "cmdClearFromList";
			this.cmdClearFromList.Size = new System.Drawing.Size(100, 24);
			this.cmdClearFromList.TabIndex = 4;
			this.cmdClearFromList.Text = "cmdClearFromList";
			this.cmdClearFromList.Click += new System.EventHandler(this.cmdClearFromList_Click);
			// 
			// lstSource
			// 
			this.lstSource.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lstSource.HorizontalScrollbar = true;
			this.lstSource.ItemHeight = 12;
			this.lstSource.Location = new System.Drawing.Point(16, 32);
			this.lstSource.Name = "lstSource";
			this.lstSource.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstSource.Size = new System.Drawing.Size(544, 160);
			this.lstSource.TabIndex = 3;
			this.lstSource.SelectedIndexChanged += new System.EventHandler(this.lstSource_SelectedIndexChanged);
			// 
			// cmdAddToList
			// 
			this.cmdAddToList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.cmdAddToList.Location = new System.Drawing.Point(576, 40);
			this.cmdAddToList.Name = "cmdAddToList";
			this.cmdAddToList.Size = new System.Drawing.Size(100, 24);
			this.cmdAddToList.TabIndex = 2;
			this.cmdAddToList.Text = "cmdAddToList";
			this.cmdAddToList.Click += new System.EventHandler(this.cmdAddToList_Click);
			// 
			// frmCombine
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(776, 413);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.gruDestination,
																		  this.cmdCancel,
																		  this.gruSource,
																		  this.cmdCombine});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmCombine";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmCombine";
			this.TopMost = true;
			this.gruDestination.ResumeLayout(false);
			this.gruSource.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Appends each chosen path to the end of the list and keeps earlier entries; picking the
		/// same file twice adds it twice, since no duplicate check is made.
		/// </summary>
		private void cmdAddToList_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog ofdSelectFile = new System.Windows.Forms.OpenFileDialog();
			ofdSelectFile.Filter = myFrmMain.rmMain.GetString("strFilterResource");
			ofdSelectFile.Multiselect = true;
			ofdSelectFile.Title = myFrmMain.rmMain.GetString("dlgTitle8");
			if (ofdSelectFile.ShowDialog() == DialogResult.OK)
			{
				this.lstSource.BeginUpdate();
				foreach (string FilePath in ofdSelectFile.FileNames)
				{
					this.lstSource.Items.Add(FilePath);
				}
				this.lstSource.EndUpdate();
				// Refreshes button states, as the list now has items to clear and may satisfy the
				// combine condition.
				ChangeControlState();
			}
		}

		private void cmdClearFromList_Click(object sender, System.EventArgs e)
		{
			this.lstSource.BeginUpdate();
			// SelectedIndex gives the lowest selected index, and a removed item leaves the
			// selection, so each pass deletes one selected item until none remain; with items 1
			// and 3 selected, item 1 goes first, then the former item 3, now at index 2.
			while (this.lstSource.SelectedIndices.Count > 0)
			{
				this.lstSource.Items.RemoveAt(this.lstSource.SelectedIndex);
			}
			this.lstSource.EndUpdate();
			ChangeControlState();
		}

		private void cmdClearAll_Click(object sender, System.EventArgs e)
		{
			this.lstSource.Items.Clear();
			ChangeControlState();
		}

		private void cmdDestination_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog ofdSelectFile = new System.Windows.Forms.OpenFileDialog();
			ofdSelectFile.Filter = myFrmMain.rmMain.GetString("strFilterResource");
			// CheckFileExists is off so a not yet existing output file can be named; DefaultExt
			// adds .resources when the typed name has no extension.
			ofdSelectFile.CheckFileExists = false;
			ofdSelectFile.DefaultExt = "resources";
			ofdSelectFile.Title = myFrmMain.rmMain.GetString("dlgTitle7");
			if (ofdSelectFile.ShowDialog() == DialogResult.OK)
			{
				this.txtDestination.Text = ofdSelectFile.FileName;
			}
		}

		/// <summary>
		/// The outer try/finally closes the form after either the success or the error message, so
		/// one click always ends the dialog.
		/// </summary>
		private void cmdCombine_Click(object sender, System.EventArgs e)
		{
			try
			{
				ResHolder rhResult;
				string strInfomation, strTitle;
				string strErrorInfo, strErrorTitle;

				try
				{
					rhResult = new ResHolder();
					// Files are loaded into the same ResHolder in the order they appear in the
					// list; any failure while loading or saving skips the remaining steps and goes
					// to the catch.
					foreach (string strFilePath in this.lstSource.Items)
					{
						rhResult.LoadFromFile(strFilePath);
					}

					rhResult.SaveToFile(this.txtDestination.Text);
					strInfomation = myFrmMain.rmMain.GetString("Infomation2");
					strTitle = myFrmMain.rmMain.GetString("AppTitle");
					MessageBox.Show(this, 
						strInfomation, 
						strTitle, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
				}
				catch
				{
					strErrorInfo = myFrmMain.rmMain.GetString("ErrorInfo4");
					strErrorTitle = myFrmMain.rmMain.GetString("AppTitle");
					MessageBox.Show(this, 
						strErrorInfo, 
						strErrorTitle, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Stop);
				}
			}
			finally
			{
				this.Close();
			}
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void txtDestination_TextChanged(object sender, System.EventArgs e)
		{
			ChangeControlState();
		}

		private void lstSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ChangeControlState();
		}

		/// <summary>
		/// Recomputes the three dependent buttons from the current list and destination text; for
		/// example, two listed files with no selection and an empty destination give remove
		/// disabled, clear-all enabled and combine disabled.
		/// </summary>
		private void ChangeControlState()
		{
			if (this.lstSource.SelectedIndex == -1)
			{
				this.cmdClearFromList.Enabled = false;
			}
			else
			{
				this.cmdClearFromList.Enabled = true;
			}

			if (this.lstSource.Items.Count == 0)
			{
				this.cmdClearAll.Enabled = false;
			}
			else
			{
				this.cmdClearAll.Enabled = true;
			}

			if (this.txtDestination.Text == "" || this.lstSource.Items.Count == 0)
			{
				this.cmdCombine.Enabled = false;
			}
			else
			{
				this.cmdCombine.Enabled = true;
			}
		}
	}
}
