/*
 * Exercises Form1 through its own controls. Each test opens the form with Avvia, reaches private
 * controls by field name through Campo, clicks them, and checks the counters the form keeps under
 * the registry key through Valore. The constructor clears that key, and xUnit builds a new
 * instance per test, so every test starts without stored settings or counters. When a click opens
 * a modal dialog, Rispondi must be armed before the click, because PerformClick does not return
 * until the dialog closes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using MyScreenCapture;
using Xunit;

namespace MyScreenCapture.Tests
{
	/// <summary>
	/// Drives Form1 as a user does: shows it, clicks its own buttons and menu items, and answers a
	/// modal dialog from a timer. The registry lies in the folder that MONO_REGISTRY_PATH names.
	/// </summary>
	public class Form1Tests : IDisposable
	{
		public Form1Tests()
		{
			// Passing false makes a key that is already missing no error.
			Registry.LocalMachine.DeleteSubKeyTree( @"Software\MyScreenCapture", false );
		}

		public void Dispose()
		{
			// The list is copied first because each Close removes its form from OpenForms during
			// the loop.
			foreach( Form form in Application.OpenForms.Cast<Form>().ToArray() )
			{
				form.Close();
			}
		}

		static T Campo<T>( object oggetto, string nome )
		{
			// A wrong field name makes GetField return null, so the cast line throws instead of
			// returning a default.
			return (T)oggetto.GetType().GetField( nome, BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( oggetto );
		}

		static int Valore( string nome )
		{
			// A missing value comes back as null and Convert.ToInt32 turns it into 0, while a
			// missing key throws.
			return Convert.ToInt32( Registry.LocalMachine.OpenSubKey( @"Software\MyScreenCapture" ).GetValue( nome ) );
		}

		static Form1 Avvia()
		{
			Form1 form = new Form1();
			form.Show();
			// Lets pending messages run, so the startup capture and registry writes are done
			// before any assertion.
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Hands the next modal window to risposta, from a timer that ticks inside its message loop.
		/// </summary>
		static void Rispondi( Action<Form> risposta )
		{
			// A Windows Forms timer ticks on the UI thread, so it still fires inside the dialog's
			// own message loop.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 300;
			timer.Tick += delegate
			{
				Form modale = Application.OpenForms.Cast<Form>().FirstOrDefault( f => f.Modal );
				if( modale != null )
				{
					// Stopped before answering, so the callback runs for one dialog only.
					timer.Stop();
					risposta( modale );
				}
			};
			timer.Start();
		}

		static Control Cerca( Control padre, Func<Control, bool> condizione )
		{
			foreach( Control figlio in padre.Controls )
			{
				// Depth-first, taking the first match in Controls order, without looking inside a
				// control that already matches.
				Control trovato = condizione( figlio ) ? figlio : Cerca( figlio, condizione );
				if( trovato != null )
				{
					return trovato;
				}
			}
			return null;
		}

		[Fact]
		public void Avvio_CreaLaChiaveERiempieLAnteprima()
		{
			Form1 form = Avvia();

			Assert.NotNull( Registry.LocalMachine.OpenSubKey( @"Software\MyScreenCapture" ) );
			Assert.NotNull( Campo<PictureBox>( form, "AnteprimaScreenShot" ).Image );
			// Startup alone counts one capture.
			Assert.Equal( 1, Valore( "NTSC" ) );
		}

		[Fact]
		public void CatturaSubito_CopiaLoSchermo()
		{
			Form finestra = new Form();
			finestra.FormBorderStyle = FormBorderStyle.None;
			finestra.StartPosition = FormStartPosition.Manual;
			// The centre of this window, at (350, 250), is the pixel checked below.
			finestra.Bounds = new Rectangle( 300, 200, 100, 100 );
			finestra.BackColor = Color.Lime;
			finestra.Show();
			Form1 form = Avvia();
			// Turned red after startup, so only a fresh capture, not the startup one, can show
			// red.
			finestra.BackColor = Color.Red;

			Campo<Button>( form, "PulsanteCattura" ).PerformClick();

			Bitmap cattura = (Bitmap)Campo<PictureBox>( form, "AnteprimaScreenShot" ).Image;
			Assert.Equal( Color.Red.ToArgb(), cattura.GetPixel( 350, 250 ).ToArgb() );
			// Startup plus one click gives 2.
			Assert.Equal( 2, Valore( "NTSC" ) );
		}

		[Fact]
		public void CatturaDopo_AttendeIlRitardo()
		{
			Form1 form = Avvia();
			Campo<NumericUpDown>( form, "RitardoCattura" ).Value = 1;
			Campo<RadioButton>( form, "CatturaDopo" ).PerformClick();
			Stopwatch tempo = Stopwatch.StartNew();

			Campo<Button>( form, "PulsanteCattura" ).PerformClick();

			// With RitardoCattura set to 1, the click is expected to block for at least 2000 ms.
			Assert.True( tempo.ElapsedMilliseconds >= 2000 );
			Assert.Equal( 2, Valore( "NTSC" ) );
		}

		[Fact]
		public void Impostazioni_RitornanoAlProssimoAvvio()
		{
			Form1 prima = Avvia();
			Assert.Equal( 10, Campo<NumericUpDown>( prima, "RitardoCattura" ).Value );
			Campo<NumericUpDown>( prima, "RitardoCattura" ).Value = 3;
			Campo<RadioButton>( prima, "CatturaDopo" ).PerformClick();
			prima.Close();

			Form1 dopo = Avvia();

			Assert.Equal( 3, Campo<NumericUpDown>( dopo, "RitardoCattura" ).Value );
			Assert.True( Campo<RadioButton>( dopo, "CatturaDopo" ).Checked );
		}

		[Fact]
		public void Salva_ScriveLaBitmapSoloSeConfermato()
		{
			Form1 form = Avvia();
			string cartella = Directory.CreateDirectory( Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() ) ).FullName;
			string offerto = null;
			Rispondi( dialogo =>
			{
				// The file name box is found by its offered default, which is expected to be
				// "Immagine 1".
				Control nome = Cerca( dialogo, c => c is ComboBox && c.Text.StartsWith( "Immagine" ) );
				offerto = nome.Text;
				nome.Text = Path.Combine( cartella, "cattura.bmp" );
				dialogo.AcceptButton.PerformClick();
			} );

			Campo<Button>( form, "PulsanteSalva" ).PerformClick();

			Assert.Equal( "Immagine 1", offerto );
			using( Bitmap salvata = new Bitmap( Path.Combine( cartella, "cattura.bmp" ) ) )
			{
				Assert.Equal( Screen.PrimaryScreen.Bounds.Size, salvata.Size );
			}
			// One confirmed save counts 1 in NTSS.
			Assert.Equal( 1, Valore( "NTSS" ) );

			Rispondi( dialogo =>
			{
				Cerca( dialogo, c => c is ComboBox && c.Text.StartsWith( "Immagine" ) ).Text = Path.Combine( cartella, "annullata.bmp" );
				dialogo.CancelButton.PerformClick();
			} );

			Campo<Button>( form, "PulsanteSalva" ).PerformClick();

			// After the cancel, only the first file exists and NTSS is still 1.
			Assert.Single( Directory.GetFiles( cartella ) );
			Assert.Equal( 1, Valore( "NTSS" ) );
		}

		[Fact]
		public void Statistiche_MostraIConteggi()
		{
			Form1 form = Avvia();
			string testo = null;
			Rispondi( messaggio =>
			{
				// Reads the message box's private msgbox_text field.
				testo = Campo<string>( messaggio, "msgbox_text" );
				messaggio.Close();
			} );

			Campo<MenuItem>( form, "Statistiche" ).PerformClick();

			// One startup capture and no saves.
			Assert.Equal( "Schermate Acquisite: 1\nSchermate Salvate :0", testo );
		}

		[Fact]
		public void Info_MostraAboutEChiudiLoChiude()
		{
			Form1 form = Avvia();

			Campo<MenuItem>( form, "Info" ).PerformClick();

			// The About window must already be open when the click returns, so it is not expected
			// to be modal.
			About finestra = Application.OpenForms.OfType<About>().Single();
			Assert.NotNull( Campo<PictureBox>( finestra, "IconaProgramma" ).Image );
			Campo<Button>( finestra, "BottoneMostra" ).PerformClick();
			Assert.True( finestra.IsDisposed );
		}

		[Fact]
		public void Esci_ChiudeLaFinestra()
		{
			Form1 form = Avvia();

			Campo<MenuItem>( form, "Esci" ).PerformClick();

			Assert.True( form.IsDisposed );
		}

		[Fact]
		public void convertByteInOther_DaKbAMb()
		{
			// The invariant culture fixes the decimal separator as a point: 1536 / 1024 = 1.5, and
			// 1572864 / 1048576 = 1.5.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			Form1 form = new Form1();

			Assert.Equal( "1.5 Kb", form.convertByteInOther( 1536 ) );
			Assert.Equal( "1.5 Mb", form.convertByteInOther( 1572864 ) );
		}
	}
}
