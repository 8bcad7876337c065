/*
 * Collects a new resource's name, its type, and either a typed value or a file path, then closes
 * with OK or Cancel so the caller can read the public controls. Every edit of the name and every
 * change of type calls ChangeControlState, which keeps OK and the value and file boxes in step
 * with the entries. The browse button only fills the path box. Labels and captions are loaded from
 * frmMain.rmMain, so the dialog needs a live main window.
 */
namespace ResourceWorkshop
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Dialog for Edit > Add: a name, one of the six types frmChild.AddResource knows, and a value
	/// (String, Color) or a file (Cursor, Icon, Bitmap, Image). OK is enabled only once a name is
	/// entered and a type chosen.
	/// </summary>
	public class frmAddResource : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.Label lblValue;
		private System.Windows.Forms.Label lblSource;
		/// <summary>
		/// Public so the caller can read the entries after the dialog closes.
		/// </summary>
		public System.Windows.Forms.TextBox txtName;
		public System.Windows.Forms.ComboBox cobType;
		public System.Windows.Forms.TextBox txtValue;
		public System.Windows.Forms.TextBox txtSource;
		private System.Windows.Forms.Button cmdSource;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;

		/// <summary>
		/// Kept for the string lookup when the file dialog opens, which happens after the
		/// constructor has returned.
		/// </summary>
		private frmMain myFrmMain;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmAddResource(frmMain p_FrmMain, frmChild p_FrmChild)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			myFrmMain = p_FrmMain;

			//Retrieve resources.
			this.Text = myFrmMain.rmMain.GetString("frmAddResource_Text");
			lblName.Text = myFrmMain.rmMain.GetString("lblName_Text");
			lblType.Text = myFrmMain.rmMain.GetString("lblType_Text");
			lblValue.Text = myFrmMain.rmMain.GetString("lblValue_Text");
			lblSource.Text = myFrmMain.rmMain.GetString("lblSource_Text");
			cmdSource.Text = myFrmMain.rmMain.GetString("cmdSource_Text");
			cmdOK.Text = myFrmMain.rmMain.GetString("cmdOK_Text");
			cmdCancel.Text = myFrmMain.rmMain.GetString("cmdCancel_Text");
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
			this.lblName = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.lblValue = new System.Windows.Forms.Label();
			this.lblSource = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.cobType = new System.Windows.Forms.ComboBox();
			this.txtValue = new System.Windows.Forms.TextBox();
			this.txtSource = new System.Windows.Forms.TextBox();
			this.cmdSource = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(16, 24);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(88, 23);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "lblName";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(112, 24);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(256, 21);
			this.txtName.TabIndex = 1;
			this.txtName.Text = "";
			this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			// 
			// lblType
			// 
			this.lblType.Location = new System.Drawing.Point(16, 64);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(88, 23);
			this.lblType.TabIndex = 2;
			this.lblType.Text = "lblType";
			this.lblType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cobType
			// 
			this.cobType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobType.Items.AddRange(new object[] {
														 "System.String",
														 "System.Drawing.Color",
														 "System.Drawing.Bitmap",
														 "System.Drawing.Image",
														 "System.Drawing.Icon",
														 "System.Windows.Forms.Cursor"});
			this.cobType.Location = new System.Drawing.Point(112, 64);
			this.cobType.Name = "cobType";
			this.cobType.Size = new System.Drawing.Size(256, 20);
			this.cobType.TabIndex = 3;
			this.cobType.SelectedIndexChanged += new System.EventHandler(this.cobType_SelectedIndexChanged);
			// 
			// lblValue
			// 
			this.lblValue.Location = new System.Drawing.Point(16, 104);
			this.lblValue.Name = "lblValue";
			this.lblValue.Size = new System.Drawing.Size(88, 23);
			this.lblValue.TabIndex = 4;
			this.lblValue.Text = "lblValue";
			this.lblValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtValue
			// 
			this.txtValue.Enabled = false;
			this.txtValue.Location = new System.Drawing.Point(112, 104);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(256, 21);
			this.txtValue.TabIndex = 5;
			this.txtValue.Text = "";
			// 
			// lblSource
			// 
			this.lblSource.Location = new System.Drawing.Point(16, 144);
			this.lblSource.Name = "lblSource";
			this.lblSource.Size = new System.Drawing.Size(88, 23);
			this.lblSource.TabIndex = 6;
			this.lblSource.Text = "lblSource";
			this.lblSource.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtSource
			// 
			this.txtSource.Enabled = false;
			this.txtSource.Location = new System.Drawing.Point(112, 144);
			this.txtSource.Name = "txtSource";
			this.txtSource.Size = new System.Drawing.Size(168, 21);
			this.txtSource.TabIndex = 7;
			this.txtSource.Text = "";
			// 
			// cmdSource
			// 
			this.cmdSource.Enabled = false;
			this.cmdSource.Location = new System.Drawing.Point(288, 144);
			this.cmdSource.Name = "cmdSource";
			this.cmdSource.Size = new System.Drawing.Size(80, 24);
			this.cmdSource.TabIndex = 8;
			this.cmdSource.Text = "cmdSource";
			this.cmdSource.Click += new System.EventHandler(this.cmdSource_Click);
			// 
			// cmdOK
			// 
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Enabled = false;
			this.cmdOK.Location = new System.Drawing.Point(184, 192);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(80, 24);
			this.cmdOK.TabIndex = 9;
			this.cmdOK.Text = "cmdOK";
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(288, 192);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(80, 24);
			this.cmdCancel.TabIndex = 10;
			this.cmdCancel.Text = "cmdCancel";
			// 
			// frmAddResource
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(394, 240);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cmdCancel,
																		  this.cmdOK,
																		  this.cmdSource,
																		  this.txtSource,
																		  this.lblSource,
																		  this.txtValue,
																		  this.lblValue,
																		  this.cobType,
																		  this.lblType,
																		  this.txtName,
																		  this.lblName});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmAddResource";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only OK in the file dialog overwrites the path; cancelling keeps whatever was already
		/// typed or chosen.
		/// </summary>
		private void cmdSource_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog ofdSelectFile = new System.Windows.Forms.OpenFileDialog();
			ofdSelectFile.Title = myFrmMain.rmMain.GetString("dlgTitle4");
			if (ofdSelectFile.ShowDialog() == DialogResult.OK)
			{
				this.txtSource.Text = ofdSelectFile.FileName;
			}
		}

		private void txtName_TextChanged(object sender, System.EventArgs e)
		{
			ChangeControlState();
		}

		private void cobType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ChangeControlState();
		}

		/// <summary>
		/// OK needs a name and a type. String and Color take the value box, the other four types
		/// the file box.
		/// </summary>
		private void ChangeControlState()
		{
			// Example: the name "Logo" with System.Drawing.Bitmap chosen enables OK, disables the
			// value box, and enables the path box and its button. Clearing the name disables OK
			// again but leaves the other boxes as they are.
			cmdOK.Enabled = (txtName.Text != "" && cobType.SelectedIndex != -1);

			bool IsValueType = (cobType.Text == "System.String" || cobType.Text == "System.Drawing.Color");
			txtValue.Enabled = IsValueType;
			// With no type chosen, cobType.Text is empty and IsValueType is false, so only this
			// SelectedIndex test keeps the path box off.
			txtSource.Enabled = (cobType.SelectedIndex != -1 && !IsValueType);
			cmdSource.Enabled = txtSource.Enabled;
		}
	}
}
