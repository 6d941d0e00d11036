/*
 * Drives SkillForm's drag and drop through a subclass that raises DragEnter and DragDrop directly.
 * One test drops two workbooks inside a temporary working directory and checks the progress labels
 * and SkillSQL.csv. The other checks that dragged text is refused.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
namespace ASOTool.Tests
{
	public class SkillFormTests
	{
		// The columns that SaveToCsv writes, in its order; column 13 becomes the Passive flag.
		private static readonly int[] written = { 2, 121, 3, 9, 10, 14, 19, 20, 47, 48, 45, 51, 52, 57, 58, 59, 60, 63, 64, 13, 68, 69, 125, 11, 65, 70, 71, 74, 75, 78, 79, 102, 103, 104, 105 };

		// Receives a drag as the window does: DragEnter, then DragDrop where the drag was accepted.
		private class DropForm : SkillForm
		{
			public DragDropEffects Drop(IDataObject data)
			{
				DragEventArgs e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
				OnDragEnter(e);
				// The effect starts as None, so DragDrop runs only if the form's DragEnter
				// accepted the data.
				if (e.Effect != DragDropEffects.None)
				{
					OnDragDrop(e);
				}
				return e.Effect;
			}

			public string Progress => Controls["label2"].Text + "/" + Controls["label3"].Text;
		}

		private static string Line(string prefix, int row, string passive)
		{
			// Line("r", 1, "False") gives 101;r1c121;r1c3;… with False in column 13's place and
			// "r1c" plus the column number in every other place.
			return string.Join(";", written.Select(column => column == 2 ? (100 + row).ToString() : column == 13 ? passive : prefix + row + "c" + column));
		}

		[Fact]
		public void DroppedSheetsAppendTheirRowsToSkillSQL()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			string previous = Directory.GetCurrentDirectory();
			// SkillSQL.csv is written to the working directory, so a fresh folder keeps each run's
			// file apart.
			Directory.SetCurrentDirectory(folder);
			try
			{
				using (DropForm form = new DropForm())
				{
					form.Drop(new DataObject(DataFormats.FileDrop, new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "skills.xlsx") }));
					Assert.Equal("2/2", form.Progress);
					form.Drop(new DataObject(DataFormats.FileDrop, new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "skill.xlsx") }));
					// The counters restart with each drop: the second workbook's single row shows
					// 1/1.
					Assert.Equal("1/1", form.Progress);
				}
				Assert.Equal(Line("r", 1, "False") + "\n" + Line("r", 2, "True") + "\n" + Line("s", 1, "True") + "\n", File.ReadAllText(Path.Combine(folder, "SkillSQL.csv")));
			}
			finally
			{
				// The working directory is restored first, so the folder is no longer in use when
				// it is deleted.
				Directory.SetCurrentDirectory(previous);
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void DragOfTextIsNotAccepted()
		{
			using (DropForm form = new DropForm())
			{
				Assert.Equal(DragDropEffects.None, form.Drop(new DataObject(DataFormats.Text, "skills")));
			}
		}
	}
}
