/*
 * Converts one resource file into another: the source and destination paths come from the text
 * boxes or from open dialogs, and the convert button builds a ResHolder from the source path and
 * saves it to the destination. Convert stays disabled until both boxes hold text, a rule the two
 * TextChanged handlers keep. A conversion attempt closes the form whether it succeeded or failed,
 * while a missing source file only shows a warning and leaves the form open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ResourceWorkshop
{
	public class frmConvert : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox gruSource;
		private System.Windows.Forms.TextBox txtSource;
		private System.Windows.Forms.GroupBox gruDestination;
		private System.Windows.Forms.Button cmdSource;
		private System.Windows.Forms.Button cmdConvert;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdDestination;
		private System.Windows.Forms.TextBox txtDestination;
		private System.Windows.Forms.OpenFileDialog ofdSelectFile;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private frmMain myFrmMain;
		public frmConvert(frmMain p_FrmMain)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Localized texts from the main form's rmMain overwrite the designer placeholders, so
			// this must follow InitializeComponent.
			myFrmMain = p_FrmMain;
			this.Text = myFrmMain.rmMain.GetString("frmConvert_Text");
			this.gruSource.Text = myFrmMain.rmMain.GetString("gruSource_Text");
			this.cmdSource.Text = myFrmMain.rmMain.GetString("cmdSource_Text");
			this.gruDestination.Text = myFrmMain.rmMain.GetString("gruDestination_Text");
			this.cmdDestination.Text = myFrmMain.rmMain.GetString("cmdDestination_Text");
			this.cmdConvert.Text = myFrmMain.rmMain.GetString("cmdConvert_Text");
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
			this.gruSource = new System.Windows.Forms.GroupBox();
			this.cmdSource = new System.Windows.Forms.Button();
			this.txtSource = new System.Windows.Forms.TextBox();
			this.gruDestination = new System.Windows.Forms.GroupBox();
			this.cmdDestination = new System.Windows.Forms.Button();
			this.txtDestination = new System.Windows.Forms.TextBox();
			this.cmdConvert = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.ofdSelectFile = new System.Windows.Forms.OpenFileDialog();
			this.gruSource.SuspendLayout();
			this.gruDestination.SuspendLayout();
			this.SuspendLayout();
			// 
			// gruSource
			// 
			this.gruSource.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.gruSource.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.cmdSource,
																					this.txtSource});
			this.gruSource.Location = new System.Drawing.Point(40, 32);
			this.gruSource.Name = "gruSource";
			this.gruSource.Size = new System.Drawing.Size(648, 64);
			this.gruSource.TabIndex = 0;
			this.gruSource.TabStop = false;
			this.gruSource.Text = "gruSource";
			// 
			// cmdSource
			// 
			this.cmdSource.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdSource.Location = new System.Drawing.Point(552, 24);
			this.cmdSource.Name = "cmdSource";
			this.cmdSource.Size = new System.Drawing.Size(80, 24);
			this.cmdSource.TabIndex = 2;
			this.cmdSource.Text = "cmdSource";
			this.cmdSource.Click += new System.EventHandler(this.cmdSource_Click);
			// 
			// txtSource
			// 
			this.txtSource.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.txtSource.Location = new System.Drawing.Point(16, 24);
			this.txtSource.Name = "txtSource";
			this.txtSource.Size = new System.Drawing.Size(520, 21);
			this.txtSource.TabIndex = 1;
			this.txtSource.Text = "";
			this.txtSource.Validating += new System.ComponentModel.CancelEventHandler(this.txtSource_Validating);
			this.txtSource.TextChanged += new System.EventHandler(this.txtSource_TextChanged);
			// 
			// gruDestination
			// 
			this.gruDestination.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.gruDestination.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.cmdDestination,
																						 this.txtDestination});
			this.gruDestination.Location = new System.Drawing.Point(40, 120);
			this.gruDestination.Name = "gruDestination";
			this.gruDestination.Size = new System.Drawing.Size(648, 56);
			this.gruDestination.TabIndex = 1;
			this.gruDestination.TabStop = false;
			this.gruDestination.Text = "gruDestination";
			// 
			// cmdDestination
			// 
			this.cmdDestination.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdDestination.Location = new System.Drawing.Point(552, 20);
			this.cmdDestination.Name = "cmdDestination";
			this.cmdDestination.Size = new System.Drawing.Size(80, 24);
			this.cmdDestination.TabIndex = 5;
			this.cmdDestination.Text = "Destination";
			this.cmdDestination.Click += new System.EventHandler(this.cmdDestination_Click);
			// 
			// txtDestination
			// 
			this.txtDestination.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.txtDestination.Location = new System.Drawing.Point(16, 20);
			this.txtDestination.Name = "txtDestination";
			this.txtDestination.Size = new System.Drawing.Size(520, 21);
			this.txtDestination.TabIndex = 4;
			this.txtDestination.Text = "";
			this.txtDestination.TextChanged += new System.EventHandler(this.txtDestination_TextChanged);
			// 
			// cmdConvert
			// 
			this.cmdConvert.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdConvert.Enabled = false;
			this.cmdConvert.Location = new System.Drawing.Point(472, 208);
			this.cmdConvert.Name = "cmdConvert";
			this.cmdConvert.Size = new System.Drawing.Size(80, 24);
			this.cmdConvert.TabIndex = 2;
			this.cmdConvert.Text = "cmdConvert";
			this.cmdConvert.Click += new System.EventHandler(this.cmdConvert_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdCancel.Location = new System.Drawing.Point(592, 208);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(80, 24);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "cmdCancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// ofdSelectFile
			// 
			this.ofdSelectFile.AddExtension = false;
			// 
			// frmConvert
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(730, 266);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cmdCancel,
																		  this.cmdConvert,
																		  this.gruDestination,
																		  this.gruSource});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmConvert";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmConvert";
			this.TopMost = true;
			this.gruSource.ResumeLayout(false);
			this.gruDestination.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void cmdSource_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog ofdSelectFile = new System.Windows.Forms.OpenFileDialog();
			ofdSelectFile.Filter = myFrmMain.rmMain.GetString("strFilterResource");
			ofdSelectFile.ReadOnlyChecked = true;
			ofdSelectFile.Title = myFrmMain.rmMain.GetString("dlgTitle5");
			if (ofdSelectFile.ShowDialog() == DialogResult.OK)
			{
				this.txtSource.Text = ofdSelectFile.FileName;
			}
		}

		private void cmdDestination_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog ofdSelectFile = new System.Windows.Forms.OpenFileDialog();
			ofdSelectFile.Filter = myFrmMain.rmMain.GetString("strFilterResource");
			// CheckFileExists is off so the output may be a file that does not exist yet;
			// DefaultExt supplies .resources when the typed name has no extension.
			ofdSelectFile.CheckFileExists = false;
			ofdSelectFile.DefaultExt = "resources";
			ofdSelectFile.Title = myFrmMain.rmMain.GetString("dlgTitle6");
			if (ofdSelectFile.ShowDialog() == DialogResult.OK)
			{
				this.txtDestination.Text = ofdSelectFile.FileName;
			}
		}

		private void cmdConvert_Click(object sender, System.EventArgs e)
		{
			// Checked at click time because the source box can be edited freely; File.Exists is
			// false for a missing file and also for an empty or malformed path, so all of these
			// take the warning branch.
			if (System.IO.File.Exists(this.txtSource.Text))
			{
				try
				{
					ResHolder rhResult = new ResHolder(this.txtSource.Text);
					rhResult.SaveToFile(this.txtDestination.Text);
					string strInfomation = myFrmMain.rmMain.GetString("Infomation1");
					string strTitle = myFrmMain.rmMain.GetString("AppTitle");
					MessageBox.Show(this, 
						strInfomation, 
						strTitle, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
				}
				catch
				{
					string strErrorInfo = myFrmMain.rmMain.GetString("ErrorInfo2");
					string strErrorTitle = myFrmMain.rmMain.GetString("AppTitle");
					MessageBox.Show(this, 
						strErrorInfo, 
						strErrorTitle, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Stop);
				}
				finally
				{
					// Runs after either message box, so the form closes on success and on failure
					// alike.
					this.Close();
				}
			}
			else
			{
				string strErrorInfo = this.txtSource.Text + myFrmMain.rmMain.GetString("ErrorInfo3");
				string strErrorTitle = myFrmMain.rmMain.GetString("AppTitle");
				MessageBox.Show(this, 
					strErrorInfo, 
					strErrorTitle, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning);

				// Returning without closing leaves both paths in place so the user can correct the
				// source.
				return;
			}
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void txtSource_TextChanged(object sender, System.EventArgs e)
		{
			// Both handlers apply the same test, since editing either box can complete or break
			// the pair; with source a.resources and an empty destination, typing b in the
			// destination enables convert, and clearing either box disables it again.
			if (this.txtSource.Text == "" || this.txtDestination.Text == "")
			{
				this.cmdConvert.Enabled = false;
			}
			else
			{
				this.cmdConvert.Enabled = true;
			}
		}

		private void txtDestination_TextChanged(object sender, System.EventArgs e)
		{
			if (this.txtSource.Text == "" || this.txtDestination.Text == "")
			{
				this.cmdConvert.Enabled = false;
			}
			else
			{
				this.cmdConvert.Enabled = true;
			}
		}

		private void txtSource_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only a non-empty path is checked, and focus may leave the box even when the file is
			// missing; that case is reported by cmdConvert_Click.
			if (this.txtSource.Text != "")
			{
				if (!System.IO.File.Exists(this.txtSource.Text))
				{
					e.Cancel = false;//为了容错不制作成取消这次改变
				}
			}
		}
	}
}
