/*
 * Shows the serial number and registration code held in frmMain's static fields, and says either
 * that the program is registered or how many trial days remain. The constructor takes every
 * caption from myFrmMain.rmMain and picks one of three states. cmdRegister_Click checks the typed
 * code against myFrmMain.GetCode for the serial. On a match it stores the code in the registry and
 * the INI file and enables the listed menu and toolbar commands. Cancel closes the form, warning
 * first while the program is still unregistered.
 */
namespace ResourceWorkshop
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for frmRegister.
	/// </summary>
	public class frmRegister : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblSN;
		private System.Windows.Forms.TextBox txtSN;
		private System.Windows.Forms.Label lblRegisterCode;
		private System.Windows.Forms.TextBox txtRegisterCode;
		private System.Windows.Forms.Label lblLastDays;
		private System.Windows.Forms.Button cmdRegister;
		private System.Windows.Forms.Button cmdCancel;

		/// <summary>
		/// Owning main form, which supplies the resource strings, registry and INI writers, menu
		/// and toolbar that this dialog reads and changes.
		/// </summary>
		private frmMain myFrmMain;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmRegister(frmMain p_FrmMain)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			myFrmMain = p_FrmMain;

			//Retrieve resources.
			this.Text=myFrmMain.rmMain.GetString("frmRegister_Text");

			lblSN.Text=myFrmMain.rmMain.GetString("lblSN_Text");
			lblRegisterCode.Text=myFrmMain.rmMain.GetString("lblRegisterCode_Text");
			cmdRegister.Text=myFrmMain.rmMain.GetString("cmdRegister_Text");
			cmdCancel.Text=myFrmMain.rmMain.GetString("cmdCancel_Text");

			txtSN.Text=frmMain.strSN;
			txtRegisterCode.Text=frmMain.strRegisterCode;

			// Being registered takes priority over the day count: the code box becomes read-only
			// and Register is disabled, so the stored code cannot be changed here. Otherwise zero
			// days has its own message, and any other count is appended to the lblLastDays3_Text
			// string, e.g. 12 gives that text followed by "12".
			if (frmMain.IsRegistered==true)
			{
				lblLastDays.Text=myFrmMain.rmMain.GetString("lblLastDays1_Text");
				txtRegisterCode.ReadOnly=true;
				cmdRegister.Enabled=false;
			}
			else if (frmMain.intLastDays==0)
			{
				lblLastDays.Text=myFrmMain.rmMain.GetString("lblLastDays2_Text");
			}
			else
			{
				lblLastDays.Text=myFrmMain.rmMain.GetString("lblLastDays3_Text")+frmMain.intLastDays;
			}
			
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
			this.lblSN = new System.Windows.Forms.Label();
			this.txtSN = new System.Windows.Forms.TextBox();
			this.lblRegisterCode = new System.Windows.Forms.Label();
			this.txtRegisterCode = new System.Windows.Forms.TextBox();
			this.lblLastDays = new System.Windows.Forms.Label();
			this.cmdRegister = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblSN
			// 
			this.lblSN.Location = new System.Drawing.Point(32, 76);
			this.lblSN.Name = "lblSN";
			this.lblSN.Size = new System.Drawing.Size(96, 24);
			this.lblSN.TabIndex = 0;
			this.lblSN.Text = "label1";
			// 
			// txtSN
			// 
			this.txtSN.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSN.Location = new System.Drawing.Point(128, 72);
			this.txtSN.Name = "txtSN";
			this.txtSN.ReadOnly = true;
			this.txtSN.Size = new System.Drawing.Size(192, 21);
			this.txtSN.TabIndex = 1;
			this.txtSN.Text = "textBox1";
			// 
			// lblRegisterCode
			// 
			this.lblRegisterCode.Location = new System.Drawing.Point(32, 124);
			this.lblRegisterCode.Name = "lblRegisterCode";
			this.lblRegisterCode.Size = new System.Drawing.Size(88, 16);
			this.lblRegisterCode.TabIndex = 2;
			this.lblRegisterCode.Text = "label2";
			// 
			// txtRegisterCode
			// 
			this.txtRegisterCode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtRegisterCode.Location = new System.Drawing.Point(128, 120);
			this.txtRegisterCode.Name = "txtRegisterCode";
			this.txtRegisterCode.Size = new System.Drawing.Size(192, 21);
			this.txtRegisterCode.TabIndex = 0;
			this.txtRegisterCode.Text = "textBox2";
			// 
			// lblLastDays
			// 
			this.lblLastDays.Location = new System.Drawing.Point(32, 32);
			this.lblLastDays.Name = "lblLastDays";
			this.lblLastDays.Size = new System.Drawing.Size(288, 24);
			this.lblLastDays.TabIndex = 4;
			this.lblLastDays.Text = "label3";
			// 
			// cmdRegister
			// 
			this.cmdRegister.Location = new System.Drawing.Point(128, 168);
			this.cmdRegister.Name = "cmdRegister";
			this.cmdRegister.Size = new System.Drawing.Size(80, 24);
			this.cmdRegister.TabIndex = 5;
			this.cmdRegister.Text = "button1";
			this.cmdRegister.Click += new System.EventHandler(this.cmdRegister_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(240, 168);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(80, 24);
			this.cmdCancel.TabIndex = 6;
			this.cmdCancel.Text = "button2";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// frmRegister
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(362, 226);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cmdCancel,
																		  this.cmdRegister,
																		  this.lblLastDays,
																		  this.txtRegisterCode,
																		  this.lblRegisterCode,
																		  this.txtSN,
																		  this.lblSN});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmRegister";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmRegister";
			this.ResumeLayout(false);

		}
		#endregion

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// The message appears only while unregistered; the form closes in both cases.
			if (frmMain.IsRegistered==false)
			{
				string dlgTitle=myFrmMain.rmMain.GetString("AppTitle");
				string dlgText=myFrmMain.rmMain.GetString("dlgText7");
				System.Windows.Forms.MessageBox.Show(dlgText,dlgTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);	
			}

			this.Close();
		}

		private void cmdRegister_Click(object sender, System.EventArgs e)
		{
			string dlgTitle;
			string dlgText;

			// Exact, case-sensitive string comparison with no trimming, so a stray space in the
			// typed code counts as a mismatch.
			if (myFrmMain.GetCode(frmMain.strSN)==this.txtRegisterCode.Text)
			{
				myFrmMain.myRegistry.Write("code",this.txtRegisterCode.Text);

				myFrmMain.myIniFile.WriteValue("Register", "RegisterCode", this.txtRegisterCode.Text);

				myFrmMain.myMenu.Menu_EnableDisableMDI("mnuNew",true);
				myFrmMain.myMenu.Menu_EnableDisableMDI("mnuOpen",true);
				myFrmMain.myMenu.Menu_EnableDisableMDI("mnuConvert",true);
				myFrmMain.myMenu.Menu_EnableDisableMDI("mnuCombine",true);
				// Toolbar buttons are addressed by position, so adding or reordering buttons in
				// tlbMain changes which ones indexes 0, 1, 21 and 22 enable.
				myFrmMain.tlbMain.Buttons[0].Enabled=true;
				myFrmMain.tlbMain.Buttons[1].Enabled=true;
				myFrmMain.tlbMain.Buttons[21].Enabled=true;
				myFrmMain.tlbMain.Buttons[22].Enabled=true;

				dlgTitle=myFrmMain.rmMain.GetString("AppTitle");
				dlgText=myFrmMain.rmMain.GetString("dlgText8");
				System.Windows.Forms.MessageBox.Show(dlgText,dlgTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
		
				this.Close();
			}
			else
			{
				// On a mismatch the form stays open so the user can correct the code and try
				// again.
				dlgTitle=myFrmMain.rmMain.GetString("AppTitle");
				dlgText=myFrmMain.rmMain.GetString("dlgText9");
				System.Windows.Forms.MessageBox.Show(dlgText,dlgTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
			}
		}

	}
}
