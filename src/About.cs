/*
 * Displays a fixed about window with the program title, version text, author and contact labels,
 * and an icon loaded from the form's resources. Its only action is the close button. Form1 opens
 * it without blocking, through Show.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyScreenCapture
{
	public class About : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label VersionePrg;
		private System.Windows.Forms.Label TitoloPrg;
		private System.Windows.Forms.LinkLabel LinkSito;
		private System.Windows.Forms.Label TitoloSito;
		private System.Windows.Forms.LinkLabel LinkMail;
		private System.Windows.Forms.Label TitoloMail;
		private System.Windows.Forms.Button BottoneMostra;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox IconaProgramma;

		public About()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void BottoneMostra_Click(object sender, System.EventArgs e)
		{

		}

		private void BottoneMostra_Click_1(object sender, System.EventArgs e)
		{

			// The form is shown modelessly, so closing it also disposes it. Each Info click
			// therefore creates a new instance.
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit Dispose, not on the finalizer
			// path.
			if( disposing && components != null )
			{
				components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( About ) );
            this.VersionePrg = new System.Windows.Forms.Label();
            this.TitoloPrg = new System.Windows.Forms.Label();
            this.LinkSito = new System.Windows.Forms.LinkLabel();
            this.TitoloSito = new System.Windows.Forms.Label();
            this.LinkMail = new System.Windows.Forms.LinkLabel();
            this.TitoloMail = new System.Windows.Forms.Label();
            this.BottoneMostra = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.IconaProgramma = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // VersionePrg
            // 
            this.VersionePrg.Location = new System.Drawing.Point( 0, 29 );
            this.VersionePrg.Name = "VersionePrg";
            this.VersionePrg.Size = new System.Drawing.Size( 240, 20 );
            this.VersionePrg.Text = "1.1.0.0";
            this.VersionePrg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TitoloPrg
            // 
            this.TitoloPrg.Dock = System.Windows.Forms.DockStyle.Top;
            this.TitoloPrg.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Bold );
            this.TitoloPrg.Location = new System.Drawing.Point( 0, 0 );
            this.TitoloPrg.Name = "TitoloPrg";
            this.TitoloPrg.Size = new System.Drawing.Size( 240, 29 );
            this.TitoloPrg.Text = "MyScreenCapture";
            this.TitoloPrg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LinkSito
            // 
            this.LinkSito.Location = new System.Drawing.Point( 3, 179 );
            this.LinkSito.Name = "LinkSito";
            this.LinkSito.Size = new System.Drawing.Size( 234, 20 );
            this.LinkSito.TabIndex = 14;
            this.LinkSito.Text = "http://tordavo.example";
            // 
            // TitoloSito
            // 
            this.TitoloSito.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold );
            this.TitoloSito.Location = new System.Drawing.Point( 3, 160 );
            this.TitoloSito.Name = "TitoloSito";
            this.TitoloSito.Size = new System.Drawing.Size( 66, 19 );
            this.TitoloSito.Text = "SitoWeb";
            // 
            // LinkMail
            // 
            this.LinkMail.Location = new System.Drawing.Point( 3, 131 );
            this.LinkMail.Name = "LinkMail";
            this.LinkMail.Size = new System.Drawing.Size( 234, 20 );
            this.LinkMail.TabIndex = 13;
            this.LinkMail.Text = "tordavo@mail.example";
            // 
            // TitoloMail
            // 
            this.TitoloMail.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold );
            this.TitoloMail.Location = new System.Drawing.Point( 3, 112 );
            this.TitoloMail.Name = "TitoloMail";
            this.TitoloMail.Size = new System.Drawing.Size( 66, 19 );
            this.TitoloMail.Text = "Email:";
            // 
            // BottoneMostra
            // 
            this.BottoneMostra.Location = new System.Drawing.Point( 3, 242 );
            this.BottoneMostra.Name = "BottoneMostra";
            this.BottoneMostra.Size = new System.Drawing.Size( 234, 49 );
            this.BottoneMostra.TabIndex = 17;
            this.BottoneMostra.Text = "Chiudi";
            this.BottoneMostra.Click += new System.EventHandler( this.BottoneMostra_Click_1 );
            // 
            // linkLabel1
            // 
            this.linkLabel1.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular );
            this.linkLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.linkLabel1.Location = new System.Drawing.Point( 3, 78 );
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size( 234, 20 );
            this.linkLabel1.TabIndex = 19;
            this.linkLabel1.Text = "My Lost Blog";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold );
            this.label1.Location = new System.Drawing.Point( 3, 59 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 66, 19 );
            this.label1.Text = "Autore:";
            // 
            // IconaProgramma
            // 
            this.IconaProgramma.Image = ( (System.Drawing.Image)( resources.GetObject( "IconaProgramma.Image" ) ) );
            this.IconaProgramma.Location = new System.Drawing.Point( 182, 29 );
            this.IconaProgramma.Name = "IconaProgramma";
            this.IconaProgramma.Size = new System.Drawing.Size( 58, 58 );
            this.IconaProgramma.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size( 240, 294 );
            this.Controls.Add( this.IconaProgramma );
            this.Controls.Add( this.linkLabel1 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.BottoneMostra );
            this.Controls.Add( this.LinkSito );
            this.Controls.Add( this.TitoloSito );
            this.Controls.Add( this.LinkMail );
            this.Controls.Add( this.TitoloMail );
            this.Controls.Add( this.VersionePrg );
            this.Controls.Add( this.TitoloPrg );
            this.Name = "About";
            this.Text = "About";
            this.ResumeLayout( false );
        }
		#endregion

	}
}
