/*
 * Captures the primary screen into one reusable bitmap, shows it in a stretched preview, and lets
 * the user save it as BMP or copy it to the clipboard. Each capture hides the form, pumps
 * messages, waits, copies the screen pixels with GDI BitBlt from coredll, then shows the form
 * again. The delay setting, the capture mode and the counts of captured and saved shots are kept
 * under a LocalMachine registry key. Load creates that key if it is missing, restores the settings
 * and takes a first capture at once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace MyScreenCapture
{
	public class Form1 : System.Windows.Forms.Form
	{
		private const int SRCCOPY = 0x00CC0020;

		/// <summary>
		/// GetDC with a zero handle returns the device context of the whole screen. CatturaImmagine
		/// must hand it back with ReleaseDC.
		/// </summary>
		[DllImport("coredll")]
		private static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("coredll")]
		private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("coredll")]
		private static extern int BitBlt(IntPtr hdcDest, int xDest, int yDest,
			int cxDest, int cyDest, IntPtr hdcSrc, int xSrc, int ySrc, int ROP2);


		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.PictureBox AnteprimaScreenShot;
		private System.Windows.Forms.SaveFileDialog FinestaSalvataggio;

		/// <summary>
		/// Every capture overwrites this same bitmap, which is sized once from Schermo. The preview
		/// and the clipboard both reference this object.
		/// </summary>
		Bitmap BMPTemporanea = new Bitmap( Form1.Schermo.Larghezza, Form1.Schermo.Altezza, PixelFormat.Format24bppRgb );
		private System.Windows.Forms.MenuItem Info;
		private System.Windows.Forms.MenuItem Impostazioni;
		private System.Windows.Forms.MenuItem Esci;
		/// <summary>
		/// This field is null when the subkey does not exist yet. Form1_Load creates the key before
		/// any later handler uses it.
		/// </summary>
		Microsoft.Win32.RegistryKey key = Registry.LocalMachine.OpenSubKey( @"Software\MyScreenCapture", true );
		private System.Windows.Forms.Button PulsanteCattura;
		/// <summary>
		/// Set to false by each capture and to true when Salva is clicked, even if the dialog is
		/// then cancelled.
		/// </summary>
		public bool salvato = true;
		private System.Windows.Forms.RadioButton CatturaSubito;
		private System.Windows.Forms.RadioButton CatturaDopo;
		private System.Windows.Forms.NumericUpDown RitardoCattura;
		private System.Windows.Forms.Button PulsanteSalva;
		private System.Windows.Forms.MenuItem Statistiche;
		private System.Windows.Forms.MenuItem Opzioni;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem2;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public void CatturaImmagine()
		{
			salvato = false;
			Graphics g = System.Drawing.Graphics.FromImage( BMPTemporanea );
			// The HDC must be released before the Graphics is disposed. While the HDC is held,
			// GDI+ cannot use the bitmap.
			IntPtr hdcPic = g.GetHdc();
			IntPtr hdcSchermo = GetDC( System.IntPtr.Zero );
			BitBlt( hdcPic, 0, 0, Form1.Schermo.Larghezza, Form1.Schermo.Altezza, hdcSchermo, 0, 0, SRCCOPY );
			ReleaseDC( System.IntPtr.Zero, hdcSchermo );
			g.ReleaseHdc( hdcPic );
			g.Dispose();
			AnteprimaScreenShot.SizeMode = PictureBoxSizeMode.StretchImage;
			AnteprimaScreenShot.Image = BMPTemporanea;
			// Brings back the form that callers hid before the capture.
			this.Show();
			IncrementaNumeroCatturati();
		}

		public void IncrementaNumeroCatturati()
		{
			int numScr;

			try
			{
				// Convert.ToInt32 turns a missing (null) value into 0, so the first capture stores
				// 1. A stored 4 becomes 5.
				numScr = Convert.ToInt32( key.GetValue( "NTSC" ) );
			}
			catch( NullReferenceException )
			{
				key.SetValue( "NTSC", 0 );
				numScr = 0;
			}
			numScr++;
			key.SetValue( "NTSC", numScr );
		}

		public void IncrementaNumeroSalvati()
		{
			int numScr;

			try
			{
				numScr = Convert.ToInt32( key.GetValue( "NTSS" ) );
			}
			catch( NullReferenceException )
			{
				key.SetValue( "NTSS", 0 );
				numScr = 0;
			}
			numScr++;
			key.SetValue( "NTSS", numScr );
		}

		public static class Schermo
		{
			public static int Larghezza;

			public static int Altezza;

			/// <summary>
			/// Runs once, on first access. The BMPTemporanea initializer triggers it, so a later
			/// resolution change does not resize the bitmap.
			/// </summary>
			static Schermo()
			{
				//Dichiaro un oggetto di tipo Rectangle
				Rectangle Sfondo;
				//Inizializzo l'oggetto con le dimensioni del mio schermo
				Sfondo = Screen.PrimaryScreen.Bounds;
				//Inizializzo le variabili prendendole dall'oggetto rectangle (.width è la larghezza e .height è l'altezza)
				Schermo.Larghezza = Sfondo.Width;
				Schermo.Altezza = Sfondo.Height;
			}
		}

		/// <summary>
		/// Values below 1 MiB give kilobytes rounded to two decimals, so 1536 gives "1.5 Kb".
		/// Values below 1 GiB give megabytes, so 3145728 gives "3 Mb". Anything larger returns an
		/// empty string.
		/// </summary>
		public string convertByteInOther( long stBytes )
		{
			string messaggio = "";
			double byt = Convert.ToInt32( stBytes );

			if( byt < ( 1024 * 1024 ) )
			{
				messaggio = Convert.ToString( Math.Round( ( ( byt / 1024 ) ), 2 ) ) + " Kb";
			}
			else
			{
				if( byt < ( 1024 * 1024 ) * 1024 )
				{
					messaggio = Convert.ToString( Math.Round( ( ( ( byt / 1024 ) / 1024 ) ), 2 ) ) + " Mb";
				}
			}
			return messaggio;
		}

		private void ClickPulsanteCattura( object sender, System.EventArgs e )
		{
			if( CatturaSubito.Checked == true )
			{

				this.Hide();
				// DoEvents lets the hide repaint before the sleep blocks the UI thread, so the
				// form is not in the shot. With a delay of 10, the delayed branch waits 1 + 10 =
				// 11 seconds.
				Application.DoEvents();
				Thread.Sleep( 1000 );
				CatturaImmagine();
			}
			else
			{
				this.Hide();
				Application.DoEvents();
				Thread.Sleep( 1000 );
				int t = Convert.ToInt32( this.RitardoCattura.Value ) * 1000;
				Thread.Sleep( t );
				CatturaImmagine();
			}
		}

		private void ClickPulsanteSalva( object sender, System.EventArgs e )
		{
			salvato = true;
			// The default name uses the capture counter: NTSC 7 gives "Immagine 7".
			this.FinestaSalvataggio.FileName = "Immagine " + Convert.ToString( key.GetValue( "NTSC" ) );
			if( FinestaSalvataggio.ShowDialog() != DialogResult.OK )
			{
				return;
			}
			string fullPath = FinestaSalvataggio.FileName;
			// The file is written as BMP whatever extension the user typed.
			BMPTemporanea.Save( fullPath, ImageFormat.Bmp );
			IncrementaNumeroSalvati();
		}

		private void Form1_Load( object sender, System.EventArgs e )
		{
			if( key == null ) // Per non crare eccezzioni al primo avvio dell'applicazione oppure se la chiave non esiste creo la chiave
			{
				key = Registry.LocalMachine.CreateSubKey( @"Software\MyScreenCapture" );
			}
			byte temporanea;

			try
			{
				// The second argument supplies 10 when the value is absent. Setting Value fires
				// ValueChanged, which writes the delay back.
				temporanea = Convert.ToByte( key.GetValue( "TempoRitardo", 10 ) );
				RitardoCattura.Value = temporanea;
			}
			catch( NullReferenceException )
			{
				key.SetValue( "TempoRitardo", 10 );
				RitardoCattura.Value = 10;
			}

			try
			{
				temporanea = Convert.ToByte( key.GetValue( "RitardoCattura" ) );
				// Stored mode 1 means delayed capture. Unchecking CatturaSubito writes 0 and
				// checking CatturaDopo then writes 1, so the stored value ends at 1.
				if( temporanea == 1 )
				{
					CatturaSubito.Checked = false;
					CatturaDopo.Checked = true;
				}
			}
			catch( NullReferenceException )
			{
				key.SetValue( "RitardoCattura", 0 );
			}

			this.Hide();
			Application.DoEvents();
			Thread.Sleep( 1000 );
			CatturaImmagine();
		}

		private void RitardoCattura_ValueChanged( object sender, System.EventArgs e )
		{
			key.SetValue( "TempoRitardo", RitardoCattura.Value );
		}

		private void CatturaSubito_CheckedChanged( object sender, System.EventArgs e )
		{
			// CheckedChanged fires on both checking and unchecking. The mode that Load reads is
			// whichever handler wrote last.
			key.SetValue( "RitardoCattura", 0 );
		}

		private void CatturaDopo_CheckedChanged( object sender, System.EventArgs e )
		{
			key.SetValue( "RitardoCattura", 1 );
		}

		private void Esci_Click( object sender, System.EventArgs e )
		{
			Close();
		}

		private void Info_Click( object sender, System.EventArgs e )
		{
			About wndAbout = new About();
			// The About window opens modelessly, so several can be open at once.
			wndAbout.Show();
		}

		private void Statistiche_Click( object sender, System.EventArgs e )
		{
			int numSalvati;
			try
			{
				numSalvati = Convert.ToInt32( key.GetValue( "NTSS" ) );
			}
			catch( NullReferenceException )
			{
				key.SetValue( "NTSS", 0 );
				numSalvati = 0;
			}

			int numCatturati;
			try
			{
				numCatturati = Convert.ToInt32( key.GetValue( "NTSC" ) );
			}
			catch( NullReferenceException )
			{
				key.SetValue( "NTSC", 0 );
				numCatturati = 0;
			}
			// Counters that are absent show as 0.
			MessageBox.Show( "Schermate Acquisite: " + numCatturati + "\nSchermate Salvate :" + numSalvati, "MyScreenCapture" );
		}

		private void menuItem2_Click( object sender, System.EventArgs e )
		{
            // Copies the shared capture bitmap that the preview displays.
            System.Windows.Forms.Clipboard.SetDataObject( this.AnteprimaScreenShot.Image );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Info = new System.Windows.Forms.MenuItem();
            this.Impostazioni = new System.Windows.Forms.MenuItem();
            this.Statistiche = new System.Windows.Forms.MenuItem();
            this.Opzioni = new System.Windows.Forms.MenuItem();
            this.Esci = new System.Windows.Forms.MenuItem();
            this.AnteprimaScreenShot = new System.Windows.Forms.PictureBox();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.FinestaSalvataggio = new System.Windows.Forms.SaveFileDialog();
            this.PulsanteCattura = new System.Windows.Forms.Button();
            this.CatturaSubito = new System.Windows.Forms.RadioButton();
            this.CatturaDopo = new System.Windows.Forms.RadioButton();
            this.RitardoCattura = new System.Windows.Forms.NumericUpDown();
            this.PulsanteSalva = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add( this.Impostazioni );
            this.mainMenu1.MenuItems.Add( this.Info );
            this.mainMenu1.MenuItems.Add( this.Esci );
            // 
            // Info
            // 
            this.Info.Text = "Info";
            this.Info.Click += new System.EventHandler( this.Info_Click );
            // 
            // Impostazioni
            // 
            this.Impostazioni.MenuItems.Add( this.Statistiche );
            this.Impostazioni.MenuItems.Add( this.Opzioni );
            this.Impostazioni.Text = "Impostazioni";
            // 
            // Statistiche
            // 
            this.Statistiche.Text = "Statistiche";
            this.Statistiche.Click += new System.EventHandler( this.Statistiche_Click );
            // 
            // Opzioni
            // 
            this.Opzioni.Enabled = false;
            this.Opzioni.Text = "Opzioni";
            // 
            // Esci
            // 
            this.Esci.Text = "Esci";
            this.Esci.Click += new System.EventHandler( this.Esci_Click );
            // 
            // AnteprimaScreenShot
            // 
            this.AnteprimaScreenShot.ContextMenu = this.contextMenu1;
            this.AnteprimaScreenShot.Location = new System.Drawing.Point( 64, 3 );
            this.AnteprimaScreenShot.Name = "AnteprimaScreenShot";
            this.AnteprimaScreenShot.Size = new System.Drawing.Size( 113, 151 );
            this.AnteprimaScreenShot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add( this.menuItem2 );
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Copia Negli Appunti";
            this.menuItem2.Click += new System.EventHandler( this.menuItem2_Click );
            // 
            // FinestaSalvataggio
            // 
            this.FinestaSalvataggio.FileName = "Immagine";
            this.FinestaSalvataggio.Filter = "BMP - Immagine|*.bmp";
            // 
            // PulsanteCattura
            // 
            this.PulsanteCattura.Location = new System.Drawing.Point( 3, 214 );
            this.PulsanteCattura.Name = "PulsanteCattura";
            this.PulsanteCattura.Size = new System.Drawing.Size( 114, 47 );
            this.PulsanteCattura.TabIndex = 15;
            this.PulsanteCattura.Text = "Cattura";
            this.PulsanteCattura.Click += new System.EventHandler( this.ClickPulsanteCattura );
            // 
            // CatturaSubito
            // 
            this.CatturaSubito.Checked = true;
            this.CatturaSubito.Location = new System.Drawing.Point( 3, 161 );
            this.CatturaSubito.Name = "CatturaSubito";
            this.CatturaSubito.Size = new System.Drawing.Size( 234, 20 );
            this.CatturaSubito.TabIndex = 16;
            this.CatturaSubito.Text = "Cattura subito";
            this.CatturaSubito.CheckedChanged += new System.EventHandler( this.CatturaSubito_CheckedChanged );
            // 
            // CatturaDopo
            // 
            this.CatturaDopo.Location = new System.Drawing.Point( 3, 187 );
            this.CatturaDopo.Name = "CatturaDopo";
            this.CatturaDopo.Size = new System.Drawing.Size( 234, 20 );
            this.CatturaDopo.TabIndex = 17;
            this.CatturaDopo.TabStop = false;
            this.CatturaDopo.Text = "Cattura dopo                  secondi";
            this.CatturaDopo.CheckedChanged += new System.EventHandler( this.CatturaDopo_CheckedChanged );
            // 
            // RitardoCattura
            // 
            this.RitardoCattura.Location = new System.Drawing.Point( 109, 185 );
            this.RitardoCattura.Name = "RitardoCattura";
            this.RitardoCattura.Size = new System.Drawing.Size( 50, 22 );
            this.RitardoCattura.TabIndex = 22;
            this.RitardoCattura.Value = new decimal( new int[] {
            10,
            0,
            0,
            0} );
            this.RitardoCattura.ValueChanged += new System.EventHandler( this.RitardoCattura_ValueChanged );
            // 
            // PulsanteSalva
            // 
            this.PulsanteSalva.Location = new System.Drawing.Point( 123, 214 );
            this.PulsanteSalva.Name = "PulsanteSalva";
            this.PulsanteSalva.Size = new System.Drawing.Size( 114, 47 );
            this.PulsanteSalva.TabIndex = 20;
            this.PulsanteSalva.Text = "Salva";
            this.PulsanteSalva.Click += new System.EventHandler( this.ClickPulsanteSalva );
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size( 240, 268 );
            this.Controls.Add( this.PulsanteSalva );
            this.Controls.Add( this.RitardoCattura );
            this.Controls.Add( this.CatturaDopo );
            this.Controls.Add( this.CatturaSubito );
            this.Controls.Add( this.PulsanteCattura );
            this.Controls.Add( this.AnteprimaScreenShot );
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.Text = "MyScreenCapture";
            this.Load += new System.EventHandler( this.Form1_Load );
            this.ResumeLayout( false );
        }
		#endregion
	}
}
