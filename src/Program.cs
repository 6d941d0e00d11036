/*
 * Starts the program by running a SkillForm window on an STA thread.
 */
using System;
using System.Windows.Forms;
namespace ASOTool
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.Run(new SkillForm());
		}
	}
}
