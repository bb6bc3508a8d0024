/*
 * Entry point that runs the message loop with Form1 as the main window.
 */
using System;
using System.Windows.Forms;

namespace MyScreenCapture
{
	static class Program
	{
		[MTAThread]
		static void Main()
		{
			Application.Run( new Form1() );
		}
	}
}
