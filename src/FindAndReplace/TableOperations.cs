/*
 * Three operations run over the nodes of a results or "Search in" tree. On a sheet row of the
 * tree, value 0 is the sheet name and its parent's value 0 is the book name. On a result row,
 * value 0 is the cell address, value 1 the FindLocation and value 2 the text; its parent and
 * grandparent are the sheet and the book. ScanTreeOperation feeds each checked sheet's used range
 * to Logic.DoFindInRange, and the Logic's progressArgs.Cancel flag stops the scan.
 * ReplaceResultsOperation and ResultsListOperation act on result rows, and the latter keeps
 * selection and export state across its Execute calls, so one instance serves one pass.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using AddinExpress.AddIns.AdxControls;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.XL;

namespace AddinExpress.AddIns.FindAndReplace
{
	/// <summary>
	/// Searches every checked sheet of the "Search in" tree; the results gather in the Logic.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ScanTreeOperation : TableOperation
	{
		private Logic FindLogic = null;

		public ScanTreeOperation(Logic logic)
			: base()
		{
			FindLogic = logic;
		}

		public override void Execute(TableNode node)
		{
			// Only sheet rows (level 1) that are checked are searched; after a cancel, every
			// remaining node returns at once.
			if (node.Level != 1 || !node.Checked || FindLogic.progressArgs.Cancel)
				return;
			Workbook workbook = FindLogic.ExcelApp.Workbooks[node.ParentNode.GetValue(0).ToString()];
			object sheet = workbook.Sheets[node.GetValue(0).ToString()];
			Range used = null;
			try
			{
				// A chart sheet is not a _Worksheet, so it is skipped, but its reference is still
				// released below.
				if (sheet is _Worksheet)
				{
					used = (sheet as _Worksheet).UsedRange;
					FindLogic.DoFindInRange(used);
				}
			}
			finally
			{
				// These releases run even when the search throws; used is still null for a chart
				// sheet, which ReleaseComObject leaves alone.
				adxUtils.ReleaseComObject(used);
				adxUtils.ReleaseComObject(sheet);
				adxUtils.ReleaseComObject(workbook);
			}
		}
	}

	/// <summary>
	/// Replaces the found text in the highlighted result rows (every row when replaceAll), in the
	/// value, formula, comment or hyperlink that the row names, and shows the new text in the row.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ReplaceResultsOperation : TableOperation
	{
		private Logic FindLogic = null;
		private string mask, replacement;
		private bool matchCase, entireCell, replaceAll;

		public ReplaceResultsOperation(Logic logic, string mask, string replacement, bool matchCase, bool entireCell, bool replaceAll)
			: base()
		{
			FindLogic = logic;
			this.mask = mask;
			this.replacement = replacement;
			this.matchCase = matchCase;
			this.entireCell = entireCell;
			this.replaceAll = replaceAll;
		}

		public override void Execute(TableNode node)
		{
			// Without replaceAll, only highlighted result rows change.
			if (node.Level != 2 || !(replaceAll || node.Selected))
				return;
			FindLocation located = (FindLocation)node.GetValue(1);
			string value = Convert.ToString(node.GetValue(2));
			// As in Replace all, a wildcard mask with Entire cell replaces the whole value.
			string wildcards = mask.Replace("~*", "*").Replace("~?", "?");
			// For example, with mask "a*" on a value row with Entire cell set, the whole value
			// becomes the replacement before the regex step.
			if (located == FindLocation.Value && entireCell && (wildcards.IndexOf("*") >= 0 || wildcards.IndexOf("?") >= 0))
				value = replacement;
			// The mask is escaped, so it matches literally, and "$" is doubled so the replacement
			// is never read as a group reference. For example, mask "apple" with replacement
			// "pear" and matchCase off turns "Apple pie" into "pear pie".
			value = Regex.Replace(value, Regex.Escape(mask), replacement.Replace("$", "$$"), matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);

			Range cell = adxRangeUtils.RangeByAddressLocal(node.ParentNode.ParentNode.GetValue(0).ToString(), node.ParentNode.GetValue(0).ToString(), node.GetValue(0).ToString());
			try
			{
				switch (located)
				{
					case FindLocation.Value:
						cell.Value2 = value;
						break;
					case FindLocation.Formula:
						cell.Formula = value;
						break;
					case FindLocation.Comment:
						cell.Comment.Text(value, Type.Missing, Type.Missing);
						break;
					case FindLocation.Hyperlink:
						// The cell's first hyperlink is changed: its Address when it has one,
						// otherwise its SubAddress.
						Hyperlink hyperlink = cell.Hyperlinks[1];
						if (hyperlink.Address != null)
							hyperlink.Address = value;
						else
							hyperlink.SubAddress = value;
						break;
				}
				// The row shows the new text only after the cell write has not thrown.
				node.SetValue(2, value);
			}
			finally
			{
				adxUtils.ReleaseComObject(cell);
			}
		}
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public enum ResultsListAction
	{
		Export,
		ExportRows,
		ExportColumns,
		Select,
		SelectRows,
		SelectColumns
	}

	/// <summary>
	/// Selects the found cells, rows or columns of all result rows (or of the highlighted ones),
	/// or copies the entries, rows or columns into a new workbook. Excel selects on one sheet at a
	/// time, so the results of each sheet are selected in turn and the last sheet's stay selected.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ResultsListOperation : TableOperation
	{
		private Logic FindLogic = null;
		private ResultsListAction action;
		private bool toAll;
		private string selectedSheet;
		private List<string> selectedAddresses = new List<string>();
		private Worksheet exportSheet;
		private int exportPosition;
		private HashSet<string> exported = new HashSet<string>();

		public ResultsListOperation(Logic logic, ResultsListAction action, bool toAll)
			: base()
		{
			FindLogic = logic;
			this.action = action;
			this.toAll = toAll;
		}

		public override void Execute(TableNode node)
		{
			if (node.Level != 2 || !(toAll || node.Selected) || FindLogic.progressArgs.Cancel)
				return;
			string book = node.ParentNode.ParentNode.GetValue(0).ToString();
			string sheet = node.ParentNode.GetValue(0).ToString();
			Range cell = adxRangeUtils.RangeByAddressLocal(book, sheet, node.GetValue(0).ToString());
			switch (action)
			{
				case ResultsListAction.Select:
				case ResultsListAction.SelectRows:
				case ResultsListAction.SelectColumns:
					Range part = action == ResultsListAction.Select ? cell : action == ResultsListAction.SelectRows ? cell.EntireRow : cell.EntireColumn;
					// Addresses build up while the rows stay on one sheet and restart when the
					// sheet changes. Each call selects the whole list, so rows A1 and C1 of one
					// sheet end as "$A$1,$C$1".
					if (selectedSheet != book + "!" + sheet)
						selectedAddresses.Clear();
					selectedSheet = book + "!" + sheet;
					selectedAddresses.Add(adxRangeUtils.GetLocalAddress(part));
					Worksheet worksheet = cell.Worksheet;
					(worksheet.Parent as Workbook).Activate();
					worksheet.Activate();
					// Select works only on the active sheet, so the workbook and then the sheet
					// are activated first.
					worksheet.get_Range(string.Join(",", selectedAddresses.ToArray()), Type.Missing).Select();
					break;
				case ResultsListAction.Export:
					int line = newExportPosition();
					object[] entry = new object[] { book, sheet, node.GetValue(0), Convert.ToString(node.GetValue(1)), node.GetValue(2) };
					for (int i = 0; i < entry.Length; i++)
						exportCell(line, i + 1).Value2 = "'" + entry[i];
					break;
				default:
					bool rows = action == ResultsListAction.ExportRows;
					Range source = adxRangeUtils.GetUsedDataRange(rows ? cell.EntireRow : cell.EntireColumn);
					// The key holds the row or column number, so several results in one row copy
					// that row only once. A row or column outside the used range gives null and is
					// skipped.
					if (source != null && exported.Add(book + "!" + sheet + "!" + (rows ? cell.Row : cell.Column)))
					{
						int position = newExportPosition();
						// A copied row keeps its column and lands on the next free row; a copied
						// column keeps its row and lands on the next free column.
						source.Copy(rows ? exportCell(position, source.Column) : exportCell(source.Row, position));
					}
					break;
			}
		}

		private int newExportPosition()
		{
			// The export workbook is created on the first export, and positions count up from 1
			// for the rest of this instance's pass.
			if (exportSheet == null)
				exportSheet = FindLogic.ExcelApp.Workbooks.Add(Type.Missing).Worksheets[1] as Worksheet;
			return ++exportPosition;
		}

		private Range exportCell(int row, int column)
		{
			return exportSheet.Cells[row, column] as Range;
		}
	}
}
