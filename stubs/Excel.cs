// A stand-in for Excel's interop assembly: Excel and COM can't run here, so Workbooks.Open hands the reading
// of the .xlsx or .xls file to ExcelDataReader. It holds only what SkillForm calls.
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;
namespace Microsoft.Office.Interop.Excel
{
	public enum XlPlatform
	{
		xlWindows
	}

	public class Application
	{
		public Workbooks Workbooks { get; } = new Workbooks();

		// No Excel process runs behind this stand-in, so there is none to end.
		public void Quit()
		{
		}
	}

	public class Workbooks
	{
		// Only the file name is used: the workbook is read once into memory and never written back.
		public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
		{
			Workbook workbook = new Workbook();
			using (FileStream stream = File.OpenRead(Filename))
			using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
			{
				do
				{
					_Worksheet worksheet = new _Worksheet();
					while (reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						for (int column = 0; column < row.Length; column++)
						{
							row[column] = reader.GetValue(column);
						}
						worksheet.Rows.Add(row);
					}
					workbook.Sheets.List.Add(worksheet);
				}
				while (reader.NextResult());
			}
			return workbook;
		}
	}

	public class Workbook
	{
		public Sheets Sheets { get; } = new Sheets();

		// The file was closed once read, and nothing is saved back: the sheets read are let go.
		public void Close(object SaveChanges)
		{
			Sheets.List.Clear();
		}
	}

	public class Sheets
	{
		internal List<_Worksheet> List = new List<_Worksheet>();

		public object this[int Index] => List[Index - 1];
	}

	public class _Worksheet
	{
		internal List<object[]> Rows = new List<object[]>();

		// From the first to the last row and column that hold a value; the cell A1 on an empty sheet.
		public Range UsedRange
		{
			get
			{
				int top = 0, bottom = 0, left = 0, right = 0;
				for (int row = 1; row <= Rows.Count; row++)
				{
					for (int column = 1; column <= Rows[row - 1].Length; column++)
					{
						if (Rows[row - 1][column - 1] != null)
						{
							if (top == 0)
							{
								top = row;
							}
							bottom = row;
							if (left == 0 || column < left)
							{
								left = column;
							}
							if (column > right)
							{
								right = column;
							}
						}
					}
				}
				return new Range(Rows, top == 0 ? 1 : top, left == 0 ? 1 : left, bottom - top + 1, right - left + 1);
			}
		}
	}

	public class Range
	{
		private readonly List<object[]> rows;

		private readonly int top;

		private readonly int left;

		private readonly int height;

		private readonly int width;

		internal Range(List<object[]> rows, int top, int left, int height, int width)
		{
			this.rows = rows;
			this.top = top;
			this.left = left;
			this.height = height;
			this.width = width;
		}

		// The number of cells, so that Rows.Count is the number of rows and Columns.Count that of columns.
		public int Count => height * width;

		public Range Rows => new Range(rows, top, left, height, 1);

		public Range Columns => new Range(rows, top, left, 1, width);

		public Range Cells => this;

		// Row and column count from 1 at the range's top left cell.
		public object this[int RowIndex, int ColumnIndex] => new Range(rows, top + RowIndex - 1, left + ColumnIndex - 1, 1, 1);

		// A double for a number, a string for text, null for an empty cell.
		public object Value2 => top <= rows.Count && left <= rows[top - 1].Length ? rows[top - 1][left - 1] : null;
	}
}
