/*
 * Turns a spreadsheet dropped onto this window into semicolon-separated lines in SkillSQL.csv.
 * DragEnter accepts the drag only when it carries files. DragDrop passes the first dropped path to
 * ReadExcel, which opens it through Excel interop, reads fixed columns of the first sheet into
 * listItems, and then calls SaveToCsv. SaveToCsv writes that same list, so it must run after the
 * rows are read. Two labels show the total row count and the number of the row last read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
namespace ASOTool
{
	public class SkillForm : Form
	{
		private IContainer components;

		private Label label4;

		/// <summary>
		/// Shows the number of the row last read, updated on each loop pass, to the right of the
		/// "/" in label4.
		/// </summary>
		private Label label3;

		/// <summary>
		/// Shows the total row count of the sheet's used range before the loop starts.
		/// </summary>
		private Label label2;

		private Label label1;

		/// <summary>
		/// Holds the rows of the file being read; ReadExcel clears it, so each drop writes only its own rows.
		/// </summary>
		private List<Skill.newSkill> listItems = new List<Skill.newSkill>();

		public SkillForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs on the UI thread, so the window does not respond to input while Excel reads the
		/// file. Every row of the used range is read as data, starting at its first row.
		/// </summary>
		public void ReadExcel(string pathToExcelFile)
		{
			listItems.Clear();
			// Excel runs hidden behind this Application: the workbook is closed and Excel quit once the
			// drop is done, whether it succeeded or failed.
			Excel.Application application = new Excel.Application();
			Excel.Workbook workbook = null;
			try
			{
				// The third argument opens the workbook read-only, and Close(false) in the finally
				// block discards any changes, so the source file is left as it was.
				workbook = application.Workbooks.Open(pathToExcelFile, 0, true, 5, "", "", true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);
				// Excel collections are 1-based, so index 1 is the first sheet in the workbook.
				Excel._Worksheet worksheet = (Excel._Worksheet)workbook.Sheets[1];
				// Cells on this range are addressed relative to its top-left cell. If the used
				// range does not begin at A1, every column number below points to a different
				// sheet column.
				Excel.Range range = worksheet.UsedRange;
				int count = range.Rows.Count;
				label2.Text = count.ToString();
				// The loop index is the row within the used range. For a range of 3 rows, i runs
				// 1, 2, 3 and label3 ends at "3".
				for (int i = 1; i <= count; i++)
				{
					Skill.newSkill newSkill = new Skill.newSkill();
					// Every cell read in this loop must be non-empty. An empty cell has a null Value2,
					// the ToString call throws, and the method exits before SaveToCsv, so nothing
					// from that drop is written.
					newSkill.ID = Convert.ToString((range.Cells[i, 2] as Excel.Range).Value2.ToString());
					newSkill.Book_id = Convert.ToString((range.Cells[i, 121] as Excel.Range).Value2.ToString());
					newSkill.Name = Convert.ToString((range.Cells[i, 3] as Excel.Range).Value2.ToString());
					newSkill.Target = Convert.ToString((range.Cells[i, 9] as Excel.Range).Value2.ToString());
					newSkill.Passive_type = Convert.ToString((range.Cells[i, 10] as Excel.Range).Value2.ToString());
					newSkill.Type = Convert.ToString((range.Cells[i, 14] as Excel.Range).Value2.ToString());
					newSkill.Max_Plus = Convert.ToString((range.Cells[i, 19] as Excel.Range).Value2.ToString());
					newSkill.Slot = Convert.ToString((range.Cells[i, 20] as Excel.Range).Value2.ToString());
					newSkill.Base_Duration = Convert.ToString((range.Cells[i, 47] as Excel.Range).Value2.ToString());
					newSkill.Additional_Duration = Convert.ToString((range.Cells[i, 48] as Excel.Range).Value2.ToString());
					newSkill.Cast_Time = Convert.ToString((range.Cells[i, 45] as Excel.Range).Value2.ToString());
					newSkill.Base_Chi = Convert.ToString((range.Cells[i, 51] as Excel.Range).Value2.ToString());
					newSkill.Additional_Chi = Convert.ToString((range.Cells[i, 52] as Excel.Range).Value2.ToString());
					newSkill.Base_min_multiplier = Convert.ToString((range.Cells[i, 57] as Excel.Range).Value2.ToString());
					newSkill.Additional_min_multiplier = Convert.ToString((range.Cells[i, 58] as Excel.Range).Value2.ToString());
					newSkill.Base_max_multiplier = Convert.ToString((range.Cells[i, 59] as Excel.Range).Value2.ToString());
					newSkill.Additional_max_multiplier = Convert.ToString((range.Cells[i, 60] as Excel.Range).Value2.ToString());
					newSkill.Base_Radius = Convert.ToString((range.Cells[i, 63] as Excel.Range).Value2.ToString());
					newSkill.Additional_Radius = Convert.ToString((range.Cells[i, 64] as Excel.Range).Value2.ToString());
					// Column 13 is compared as text. A numeric Value2 of 0 prints as "0" and gives
					// "False"; any other value, such as 1 or "x", gives "True".
					if (Convert.ToString((range.Cells[i, 13] as Excel.Range).Value2.ToString()) == "0")
					{
						newSkill.Passive = "False";
					}
					else
					{
						newSkill.Passive = "True";
					}
					newSkill.Base_Passive = Convert.ToString((range.Cells[i, 68] as Excel.Range).Value2.ToString());
					newSkill.Additional_Passive = Convert.ToString((range.Cells[i, 69] as Excel.Range).Value2.ToString());
					newSkill.Infection_ID = Convert.ToString((range.Cells[i, 125] as Excel.Range).Value2.ToString());
					newSkill.Area_center = Convert.ToString((range.Cells[i, 11] as Excel.Range).Value2.ToString());
					newSkill.Cooldown = Convert.ToString((range.Cells[i, 65] as Excel.Range).Value2.ToString());
					newSkill.Poison_damage = Convert.ToString((range.Cells[i, 70] as Excel.Range).Value2.ToString());
					newSkill.Additional_Poison_damage = Convert.ToString((range.Cells[i, 71] as Excel.Range).Value2.ToString());
					newSkill.Confusion_damage = Convert.ToString((range.Cells[i, 74] as Excel.Range).Value2.ToString());
					newSkill.Additional_Confusion_damage = Convert.ToString((range.Cells[i, 75] as Excel.Range).Value2.ToString());
					newSkill.Para_damage = Convert.ToString((range.Cells[i, 78] as Excel.Range).Value2.ToString());
					newSkill.Additional_Para_damage = Convert.ToString((range.Cells[i, 79] as Excel.Range).Value2.ToString());
					newSkill.Base_Min_HP = Convert.ToString((range.Cells[i, 102] as Excel.Range).Value2.ToString());
					newSkill.Additional_Min_HP = Convert.ToString((range.Cells[i, 103] as Excel.Range).Value2.ToString());
					newSkill.Base_Max_HP = Convert.ToString((range.Cells[i, 104] as Excel.Range).Value2.ToString());
					newSkill.Additional_Max_HP = Convert.ToString((range.Cells[i, 105] as Excel.Range).Value2.ToString());
					listItems.Add(newSkill);
					label3.Text = i.ToString();
				}
				// The CSV is written only after every row has been read, so a failure partway
				// through writes nothing.
				SaveToCsv();
			}
			finally
			{
				// The workbook is still null when Open throws, and then only Excel is quit.
				if (workbook != null)
				{
					workbook.Close(false);
				}
				application.Quit();
			}
		}

		/// <summary>
		/// Writes one line per record with 35 fields in a fixed order that differs from the column
		/// order of the reads. Passive, for example, comes after Additional_Radius.
		/// </summary>
		public void SaveToCsv()
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (Skill.newSkill listItem in listItems)
			{
				stringBuilder.Append(listItem.ID + ";");
				stringBuilder.Append(listItem.Book_id + ";");
				stringBuilder.Append(listItem.Name + ";");
				stringBuilder.Append(listItem.Target + ";");
				stringBuilder.Append(listItem.Passive_type + ";");
				stringBuilder.Append(listItem.Type + ";");
				stringBuilder.Append(listItem.Max_Plus + ";");
				stringBuilder.Append(listItem.Slot + ";");
				stringBuilder.Append(listItem.Base_Duration + ";");
				stringBuilder.Append(listItem.Additional_Duration + ";");
				stringBuilder.Append(listItem.Cast_Time + ";");
				stringBuilder.Append(listItem.Base_Chi + ";");
				stringBuilder.Append(listItem.Additional_Chi + ";");
				stringBuilder.Append(listItem.Base_min_multiplier + ";");
				stringBuilder.Append(listItem.Additional_min_multiplier + ";");
				stringBuilder.Append(listItem.Base_max_multiplier + ";");
				stringBuilder.Append(listItem.Additional_max_multiplier + ";");
				stringBuilder.Append(listItem.Base_Radius + ";");
				stringBuilder.Append(listItem.Additional_Radius + ";");
				stringBuilder.Append(listItem.Passive + ";");
				stringBuilder.Append(listItem.Base_Passive + ";");
				stringBuilder.Append(listItem.Additional_Passive + ";");
				stringBuilder.Append(listItem.Infection_ID + ";");
				stringBuilder.Append(listItem.Area_center + ";");
				stringBuilder.Append(listItem.Cooldown + ";");
				stringBuilder.Append(listItem.Poison_damage + ";");
				stringBuilder.Append(listItem.Additional_Poison_damage + ";");
				stringBuilder.Append(listItem.Confusion_damage + ";");
				stringBuilder.Append(listItem.Additional_Confusion_damage + ";");
				stringBuilder.Append(listItem.Para_damage + ";");
				stringBuilder.Append(listItem.Additional_Para_damage + ";");
				stringBuilder.Append(listItem.Base_Min_HP + ";");
				stringBuilder.Append(listItem.Additional_Min_HP + ";");
				stringBuilder.Append(listItem.Base_Max_HP + ";");
				// The last field ends the line with "\n" instead of ";".
				stringBuilder.Append(listItem.Additional_Max_HP + "\n");
			}
			// The path is taken from the current working directory at the moment of writing. With
			// append set, the file is created if it is absent, and each later drop adds its lines
			// after the earlier ones.
			using (StreamWriter streamWriter = new StreamWriter(Directory.GetCurrentDirectory() + "\\SkillSQL.csv", append: true))
			{
				streamWriter.Write(stringBuilder.ToString());
				streamWriter.Close();
			}
		}

		private void SkillForm_DragDrop(object sender, DragEventArgs e)
		{
			// The drop data is cast to a string array, and only its first path is read; any other
			// dropped files are ignored.
			ReadExcel(((string[])e.Data.GetData(DataFormats.FileDrop, false))[0]);
		}

		private void SkillForm_DragEnter(object sender, DragEventArgs e)
		{
			// If Effect is not set here, it stays None, Windows refuses the drop, and DragDrop
			// never fires.
			if (e.Data.GetDataPresent(DataFormats.FileDrop, autoConvert: false))
			{
				e.Effect = DragDropEffects.All;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// AllowDrop must be true for the form to receive DragEnter and DragDrop, and both handlers
		/// are attached at the end of this method.
		/// </summary>
		private void InitializeComponent()
		{
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			base.SuspendLayout();
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(116, 414);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(12, 17);
			this.label4.TabIndex = 7;
			this.label4.Text = "/";
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(134, 414);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(46, 17);
			this.label3.TabIndex = 6;
			this.label3.Text = "label3";
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(70, 414);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(46, 17);
			this.label2.TabIndex = 5;
			this.label2.Text = "label2";
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 414);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 17);
			this.label1.TabIndex = 4;
			this.label1.Text = "Items";
			base.AllowDrop = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(800, 450);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.Name = "SkillForm";
			this.Text = "SkillForm";
			base.DragDrop += new System.Windows.Forms.DragEventHandler(SkillForm_DragDrop);
			base.DragEnter += new System.Windows.Forms.DragEventHandler(SkillForm_DragEnter);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
