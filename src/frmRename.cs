/*
 * Asks for a new name beside the read-only old one, with every caption passed in by the caller,
 * who reads the public txtNewName after the dialog closes. Rename and Cancel close it through
 * their DialogResult values and also act as its Enter and Escape buttons.
 */
namespace ResourceWorkshop
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for frmRename.
	/// </summary>
	public class frmRename : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtOldName;
		public System.Windows.Forms.TextBox txtNewName;
		private System.Windows.Forms.Label lblOldName;
		private System.Windows.Forms.Label lblNewName;
		private System.Windows.Forms.Button cmdRename;
		private System.Windows.Forms.Button cmdCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmRename(string p_OldName, string p_NewName, string p_FormText, string p_LblOldName, string p_LblNewName, string p_CmdRename, string p_CmdCancel)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The old name is filled in first so that, when the next assignment raises
			// TextChanged, the Rename button's state is computed against it.
			txtOldName.Text=p_OldName;
			txtNewName.Text=p_NewName;

			this.Text=p_FormText;
			lblOldName.Text=p_LblOldName;
			lblNewName.Text=p_LblNewName;
			cmdRename.Text=p_CmdRename;
			cmdCancel.Text=p_CmdCancel;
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
			this.lblOldName = new System.Windows.Forms.Label();
			this.lblNewName = new System.Windows.Forms.Label();
			this.txtOldName = new System.Windows.Forms.TextBox();
			this.txtNewName = new System.Windows.Forms.TextBox();
			this.cmdRename = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblOldName
			// 
			this.lblOldName.Location = new System.Drawing.Point(16, 48);
			this.lblOldName.Name = "lblOldName";
			this.lblOldName.Size = new System.Drawing.Size(88, 23);
			this.lblOldName.TabIndex = 0;
			this.lblOldName.Text = "lblOldName";
			this.lblOldName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNewName
			// 
			this.lblNewName.Location = new System.Drawing.Point(16, 96);
			this.lblNewName.Name = "lblNewName";
			this.lblNewName.Size = new System.Drawing.Size(88, 23);
			this.lblNewName.TabIndex = 1;
			this.lblNewName.Text = "lblNewName";
			this.lblNewName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtOldName
			// 
			this.txtOldName.Enabled = false;
			this.txtOldName.Location = new System.Drawing.Point(128, 48);
			this.txtOldName.Name = "txtOldName";
			this.txtOldName.ReadOnly = true;
			this.txtOldName.Size = new System.Drawing.Size(216, 21);
			this.txtOldName.TabIndex = 2;
			this.txtOldName.Text = "txtOldName";
			// 
			// txtNewName
			// 
			this.txtNewName.Location = new System.Drawing.Point(128, 96);
			this.txtNewName.Name = "txtNewName";
			this.txtNewName.Size = new System.Drawing.Size(216, 21);
			this.txtNewName.TabIndex = 3;
			this.txtNewName.Text = "txtNewName";
			this.txtNewName.TextChanged += new System.EventHandler(this.txtNewName_TextChanged);
			// 
			// cmdRename
			// 
			this.cmdRename.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdRename.Enabled = false;
			this.cmdRename.Location = new System.Drawing.Point(160, 144);
			this.cmdRename.Name = "cmdRename";
			this.cmdRename.Size = new System.Drawing.Size(80, 24);
			this.cmdRename.TabIndex = 4;
			this.cmdRename.Text = "cmdRename";
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(264, 144);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(80, 24);
			this.cmdCancel.TabIndex = 5;
			this.cmdCancel.Text = "cmdCancel";
			// 
			// frmRename
			// 
			this.AcceptButton = this.cmdRename;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(394, 210);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cmdCancel,
																		  this.cmdRename,
																		  this.txtNewName,
																		  this.txtOldName,
																		  this.lblNewName,
																		  this.lblOldName});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmRename";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		#endregion

		private void txtNewName_TextChanged(object sender, System.EventArgs e)
		{
			// The comparison is exact and case-sensitive: old "Report" with new "report" enables
			// Rename, while an empty box or unchanged text disables it.
			cmdRename.Enabled=(txtNewName.Text!="" && txtNewName.Text!=txtOldName.Text);
		}
	
	}
}
