namespace AddinExpress.AddIns.FindAndReplace
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.Drawing;
	using AddinExpress.AddIns.Templates;
	using AddinExpress.AddIns.AdxControls;
	using AddinExpress.NativeMethods;

	using AddinExpress.AddIns.Common;
	using AddinExpress.AddIns.FindAndReplace.Localization;
	using AddinExpress.AddIns.Windows;
	using AddinExpress.AddIns.XL;
	using Excel = Microsoft.Office.Interop.Excel;
	using System.Runtime.InteropServices;
	using System.Collections.Generic;
	using AddinExpress.AddIns.Templates.CustomControls;
	using global::AddIns.Templates.Statistic;

	[ComVisible(false)]
	public class FindPanel : System.Windows.Forms.UserControl
	{
		// Defines whether the search will be executed in the current sheet of the active workbook only
		private bool SearchInActiveSheet = false;

		private bool allowCheckedChanging = false;

		private Excel._Application excelApp;
		internal Logic FindLogic;
		private bool searchInTreeEvent;

		#region UserProperties
		// Indents, sizes, etc.
		private int defaultTopIndent = 14;
		private int defaultControlPadding = 6;
		private int topPanelHeight = 100;
		private int bottomPanelHeight = 53;
		public string usedSelectRange = "";
		#endregion

		public FindPanel()
		{
			//
			// Required for Windows Forms Designer support
			//
			InitializeComponent();
		}

		public FindPanel(Excel._Application excelApp)
			: this()
		{
			this.excelApp = excelApp;
			FindLogic = new Logic(excelApp);
			applyLanguage();
			// Value is checked in the designer before its handler is attached.
			updateLookInState();

			Excel.AppEvents_Event events = (Excel.AppEvents_Event)excelApp;
			events.WindowDeactivate += onExcel_WindowDeactivate;
			events.WindowActivate += onExcel_WindowActivate;
			events.SheetActivate += onExcel_SheetActivate;
			events.SheetSelectionChange += onExcel_SheetSelectionChange;
			events.WorkbookOpen += onExcel_WorkbookOpen;
			events.WorkbookActivate += onExcel_WorkbookActivate;
			events.WorkbookNewSheet += onExcel_WorkbookNewSheet;
		}

		private void onMainPanel_SizeChanged(object sender, System.EventArgs e)
		{
			if (mainTemplate == null)
				return;

			if (buttonFind == null)
				return;
			buttonFind.Location = new System.Drawing.Point(mainTemplate.ContentWidth - DPIUtils.DefaultPanelRightIndent - buttonFind.Width, buttonFind.Location.Y);
			comboBoxFind.Size = new System.Drawing.Size(mainTemplate.ContentWidth - comboBoxFind.Left - DPIUtils.DefaultPanelRightIndent * 2 - 1 - buttonFind.Width, comboBoxFind.Height);

			panelGroupShortCut.Location = new System.Drawing.Point(panelGroupShortCut.Left, panelGroupShortCut.Parent.Height - panelGroupShortCut.Height);

			treeResults.Location = new System.Drawing.Point(5, topPanelHeight);
			treeResults.Size = new System.Drawing.Size(treeResults.Parent.Width - 10, treeResults.Parent.Height - topPanelHeight - bottomPanelHeight);

			comboBoxReplace.Size = new Size(comboBoxReplace.Parent.Width - comboBoxReplace.Left - DPIUtils.DefaultPanelRightIndent, comboBoxReplace.Height);
			labelReplace.Location = new System.Drawing.Point(treeResults.Location.X + DPIUtils.GetSizeFromDpiInt(9), comboBoxReplace.Location.Y + Convert.ToInt32(comboBoxReplace.Height / 2 - labelReplace.Height / 2) - 1);

			buttonReplaceAll.Location = new Point(buttonReplaceAll.Parent.Width - DPIUtils.DefaultPanelRightIndent - buttonReplaceAll.Width, buttonReplaceAll.Location.Y);
			buttonReplace.Location = new Point(buttonReplace.Parent.Width - DPIUtils.DefaultPanelRightIndent - defaultControlPadding - buttonReplaceAll.Width - buttonReplace.Width, buttonReplace.Location.Y);

			buttonSelectPopup.Location = new System.Drawing.Point(buttonSelectPopup.Parent.Width - DPIUtils.DefaultPanelRightIndent - buttonSelectPopup.Width, buttonSelectPopup.Parent.Height - bottomPanelHeight + defaultTopIndent);
			buttonSelect.Location = new System.Drawing.Point(buttonSelect.Parent.Width - DPIUtils.DefaultPanelRightIndent - buttonSelect.Width - buttonSelectPopup.Width + 1, buttonSelect.Parent.Height - bottomPanelHeight + defaultTopIndent);

			buttonExportPopup.Location = new System.Drawing.Point(buttonExportPopup.Parent.Width - DPIUtils.DefaultPanelRightIndent - defaultControlPadding - buttonExportPopup.Width - buttonSelect.Width - buttonSelectPopup.Width, buttonExportPopup.Parent.Height - bottomPanelHeight + defaultTopIndent);
			buttonExport.Location = new System.Drawing.Point(buttonExport.Parent.Width - DPIUtils.DefaultPanelRightIndent - defaultControlPadding - buttonExport.Width - buttonSelect.Width - buttonSelectPopup.Width - buttonExportPopup.Width + 1, buttonExport.Parent.Height - bottomPanelHeight + defaultTopIndent);

		}

		private void onTabControl_TabChanged(object sender, System.EventArgs e)
		{
			if (tabControl.ActiveTab == tabPageSearchIn)
				BuildSearchInTree();
			else
				onMainPanel_SizeChanged(null, null);
		}

		private void applyLanguage()
		{
			this.buttonFind.Text = ui.btnFindText;
			this.labelFind.Text = ui.labelControl1Text;

			this.tabPageSearchIn.Text = ui.tabSearchInText;
			this.radioSelection.Text = ui.rbSelectionCaption;

			this.contextFindInSelection.Text = ui.btnFindInSelectionCaption;
			this.contextFindInResults.Text = ui.btnFindInResultsCaption;

			this.contextReplaceSelected.Text = ui.btnReplaceSelectedCaption;

			this.contextExportSelected.Text = ui.btnExportSelectedCaption;
			this.contextSelectSelected.Text = ui.btnSelectSelectedCaption;

			this.contextExportAll.Text = ui.btnExportAllCaption;
			this.contextSelectAll.Text = ui.btnSelectAllCaption;

			this.contextSelectAllRows.Text = ui.btnSelectAllRowsCaption;
			this.contextSelectSelectedRows.Text = ui.btnSelectSelectedRowsCaption;

			this.contextExportAllRows.Text = ui.barButtonItem1Caption;

			this.contextSelectAllColumns.Text = ui.btnSelectAllColumnsCaption;
			this.contextSelectSelectedColumns.Text = ui.btnSelectSelectedColumnsCaption;

			this.contextExportRows.Text = ui.btnExportRowsCaption;
			this.contextExportColumns.Text = ui.btnExportColumnsCaption;
			this.contextExportHLRows.Text = ui.btnExportHLRowsCaption;
			this.contextExportHLColumns.Text = ui.btnExportHLColumnsCaption;

			this.contextExport.Text = ui.barSubItem1Caption;
			this.contextExportRowsAll.Text = ui.barButtonItem2Caption;
			this.contextExportColumnsAll.Text = ui.barButtonItem3Caption;
			this.contextExportHighlighted.Text = ui.barButtonItem4Caption;
			this.contextExportRowsHighlighted.Text = ui.barButtonItem5Caption;
			this.contextExportColumnsHighlighted.Text = ui.barButtonItem6Caption;
			this.contextSelect.Text = ui.barSubItem2Caption;
			this.contextSelectRows.Text = ui.barButtonItem7Caption;
			this.contextSelectColumns.Text = ui.barButtonItem8Caption;
			this.contextSelectHighlighted.Text = ui.barButtonItem9Caption;
			this.contextSelectRowsHighlighted.Text = ui.barButtonItem10Caption;
			this.contextSelectColumnsHighlighted.Text = ui.barButtonItem11Caption;

			this.contextPopupSelectAll.Text = ui.btnPopupSelectAllCaption;
			this.contextPopupUnselectAll.Text = ui.btnPopupUnselectAllCaption;

			this.contextExpandAll.Text = ui.btnExpandAllCaption;
			this.contextCollapseAll.Text = ui.btnCollapseAllCaption;

			this.panelGroupLookIn.Text = ui.grLookInText;
			this.labelLookIn.Text = ui.grLookInText;

			this.panelGroupSelection.Text = ui.grSelectionText;
			this.labelSelection.Text = ui.grSelectionText;

			this.checkBoxHyperlink.Text = ui.rbHyperlinkCaption;
			this.checkBoxComment.Text = ui.rbCommentCaption;
			this.checkBoxFormula.Text = ui.rbFormulaCaption;
			this.checkBoxValue.Text = ui.rbValueCaption;

			this.panelGroupShortCut.Text = ui.rgShortCutText;
			this.labelShortCut.Text = ui.rgShortCutText;
			this.radioShotCutCAF.Text = ui.rbShotCutCAFCaption;
			this.radioShotCutCF.Text = ui.rbShotCutCFCaption;
			this.radioShotCutNone.Text = ui.rbShotCutNoneCaption;

			this.panelGroupOptions.Text = ui.grOptionsText;
			this.labelOptions.Text = ui.grOptionsText;
			this.checkBoxEntireCell.Text = ui.chEntireCellCaption;
			this.checkBoxMatchCase.Text = ui.chMatchCaseCaption;

			this.buttonSelect.Text = ui.btnSelectText;
			this.buttonSelect.SetTooltip(ui.btnSelectToolTip);
			this.buttonExport.Text = ui.btnExportText;
			this.buttonExport.SetTooltip(ui.btnExportToolTip);
			this.buttonReplace.Text = ui.btnReplaceText;
			this.buttonReplace.SetTooltip(ui.btnReplaceToolTip);
			this.buttonReplaceAll.Text = ui.btnReplaceAllText;
			this.buttonReplaceAll.SetTooltip(ui.btnReplaceAllToolTip);
			this.labelReplace.Text = ui.lblReplaceText;

			this.radioSelectActive.Text = ui.rbSelectActiveCaption;
			this.radioSelectAll.Text = ui.rbSelectAllCaption;

			this.tabPageResults.Text = ui.tabResultsText;

			tableColumnAddress.Caption = ui.treeListColumn2Caption;
			tableColumnResultsType.Caption = ui.treeListColumn3Caption;
			tableColumnResults.Caption = ui.treeListColumn4Caption;
			tableColumnKey.Caption = ui.trcolKeyCaption;
		}

		#region Excel event handlers

		private void onExcel_WindowDeactivate(Excel.Workbook Wb, Excel.Window Wn)
		{
			if (FindLogic.doFocusedNodeChanged)
				BuildSearchInTree();
		}

		private void onExcel_WindowActivate(Excel.Workbook Wb, Excel.Window Wn)
		{
			if (FindLogic.doFocusedNodeChanged)
			{
				BuildSearchInTree();
				if (Wb != null)
					SyncronizeSearchTreeSelection(Wb.Name, string.Empty);
			}
		}

		private void onExcel_SheetActivate(object sheet)
		{
			SetSelectExpandRange(false);

			if (FindLogic.doFocusedNodeChanged)
			{
				BuildSearchInTree();

				string sheetName = (string)sheet.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, sheet, null);
				Excel.Workbook workbook = null;
				try
				{
					workbook = excelApp.ActiveWorkbook;
					SyncronizeSearchTreeSelection(workbook.Name, sheetName);
				}
				finally
				{
					if (workbook != null)
						adxUtils.ReleaseComObject(workbook);
					workbook = null;
				}
			}
		}

		private void onExcel_SheetSelectionChange(object Sh, Excel.Range Target)
		{
			SetSelectExpandRange(false);
		}

		private void onExcel_WorkbookOpen(Excel.Workbook Wb)
		{
			if (FindLogic.doFocusedNodeChanged)
			{
				BuildSearchInTree();
				if (Wb != null)
					SyncronizeSearchTreeSelection(Wb.Name, string.Empty);
			}
		}

		private void onExcel_WorkbookActivate(Excel.Workbook Wb)
		{
			if (FindLogic.doFocusedNodeChanged)
			{
				BuildSearchInTree();
				if (Wb != null)
					SyncronizeSearchTreeSelection(Wb.Name, string.Empty);
			}
		}

		private void onExcel_WorkbookNewSheet(Excel.Workbook Wb, object Sh)
		{
			if (FindLogic.doFocusedNodeChanged)
				BuildSearchInTree();
		}
		#endregion

		~FindPanel()
		{
			if (excelApp != null)
				adxUtils.ReleaseComObject(excelApp);
		}

		public void SettingsSave()
		{
			if (AddinManager.Getinstance().Reg != null)
			{
				if (AddinManager.Getinstance().Reg.NotIgnoringDecimals)
					AddinManager.Getinstance().Reg.NotIgnoringDecimals = true;

				AddinManager.Getinstance().Reg.rbComment = checkBoxComment.Checked;
				AddinManager.Getinstance().Reg.rbFormula = checkBoxFormula.Checked;
				AddinManager.Getinstance().Reg.rbHyperlink = checkBoxHyperlink.Checked;
				AddinManager.Getinstance().Reg.rbValue = checkBoxValue.Checked;

				AddinManager.Getinstance().Reg.chEntireCell = checkBoxEntireCell.Checked;
				AddinManager.Getinstance().Reg.chMatchCase = checkBoxMatchCase.Checked;

				AddinManager.Getinstance().Reg.edFindText = comboBoxFind.Text;
				AddinManager.Getinstance().Reg.edReplaceText = comboBoxReplace.Text;

				AddinManager.Getinstance().Reg.rbSelectActive = radioSelectActive.Checked;
				AddinManager.Getinstance().Reg.rbSelectAll = radioSelectAll.Checked;
				AddinManager.Getinstance().Reg.rbSelection = radioSelection.Checked;

				string[] list = new string[comboBoxFind.Items.Count];
				for (int i = 0; i <= comboBoxFind.Items.Count - 1; i++)
					list[i] = comboBoxFind.Items[i].ToString();
				AddinManager.Getinstance().Reg.ListFind = list;

				string[] list1 = new string[comboBoxReplace.Items.Count];
				for (int i = 0; i <= comboBoxReplace.Items.Count - 1; i++)
					list1[i] = comboBoxReplace.Items[i].ToString();
				AddinManager.Getinstance().Reg.ListReplace = list1;
			}
		}

		public void SettingsLoad()
		{
			if (AddinManager.Getinstance().Reg != null)
			{
				checkBoxComment.Checked = AddinManager.Getinstance().Reg.rbComment;
				checkBoxFormula.Checked = AddinManager.Getinstance().Reg.rbFormula;
				checkBoxHyperlink.Checked = AddinManager.Getinstance().Reg.rbHyperlink;
				checkBoxValue.Checked = AddinManager.Getinstance().Reg.rbValue;

				checkBoxEntireCell.Checked = AddinManager.Getinstance().Reg.chEntireCell;
				checkBoxMatchCase.Checked = AddinManager.Getinstance().Reg.chMatchCase;

				radioSelectActive.Checked = AddinManager.Getinstance().Reg.rbSelectActive;
				radioSelectAll.Checked = AddinManager.Getinstance().Reg.rbSelectAll;
				radioSelection.Checked = AddinManager.Getinstance().Reg.rbSelection;
				textBoxRange.Enabled = radioSelection.Checked;

				comboBoxFind.Items.Clear();
				if (AddinManager.Getinstance().Reg.ListFind != null)
					comboBoxFind.Items.AddRange(AddinManager.Getinstance().Reg.ListFind);

				comboBoxReplace.Items.Clear();
				if (AddinManager.Getinstance().Reg.ListReplace != null)
					comboBoxReplace.Items.AddRange(AddinManager.Getinstance().Reg.ListReplace);

				tabControl.ActiveTab = tabPageSearchIn;
				comboBoxFind.Text = AddinManager.Getinstance().Reg.edFindText;
				comboBoxReplace.Text = AddinManager.Getinstance().Reg.edReplaceText;

				short i = 0;
				try
				{
					i = (short)AddinManager.Getinstance().Reg.chUseShortCut;
				}
				catch { }
				switch (i)
				{
					case 0:
						radioShotCutNone.Checked = true;
						break;
					case 1:
						radioShotCutCF.Checked = true;
						break;
					case 2:
						radioShotCutCAF.Checked = true;
						break;
				}
				AddinManager.Getinstance().ActivateShortCut(i);
			}
		}

		public void ResetResults()
		{
			this.tabPageResults.Text = ui.lblTabResults;
			this.treeResults.Nodes.Clear();
		}

		internal void EnableControl(Control control, bool enabled)
		{
			adxUtils.EnableControl(control, enabled);
		}

		private void updateLookInState()
		{
			if (checkBoxValue.Checked)
				FindLogic.FindLoc = FindLogic.FindLoc | FindLocation.Value;
			else if ((FindLogic.FindLoc & FindLocation.Value) == FindLocation.Value)
				FindLogic.FindLoc = FindLogic.FindLoc ^ FindLocation.Value;

			if (checkBoxFormula.Checked)
				FindLogic.FindLoc = FindLogic.FindLoc | FindLocation.Formula;
			else if ((FindLogic.FindLoc & FindLocation.Formula) == FindLocation.Formula)
				FindLogic.FindLoc = FindLogic.FindLoc ^ FindLocation.Formula;

			if (checkBoxComment.Checked)
				FindLogic.FindLoc = FindLogic.FindLoc | FindLocation.Comment;
			else if ((FindLogic.FindLoc & FindLocation.Comment) == FindLocation.Comment)
				FindLogic.FindLoc = FindLogic.FindLoc ^ FindLocation.Comment;

			if (checkBoxHyperlink.Checked)
				FindLogic.FindLoc = FindLogic.FindLoc | FindLocation.Hyperlink;
			else if ((FindLogic.FindLoc & FindLocation.Hyperlink) == FindLocation.Hyperlink)
				FindLogic.FindLoc = FindLogic.FindLoc ^ FindLocation.Hyperlink;

			if (FindLogic.FindLoc == 0)
				checkBoxValue.Checked = true;
		}

		public void SetSelectExpandRange(bool clickButton)
		{
			Excel.Range Sel = null;
			Excel.Range Target = null;
			try
			{
				Sel = (excelApp.Selection) as Excel.Range;
				if (Sel == null)
					return;

				if (clickButton)
					Target = adxRangeUtils.AutoExpandRange_FindReplace(Sel);
				else
					Target = Sel.get_Offset(0);

				usedSelectRange = adxRangeUtils.GetLocalAddress(Target);
				if (radioSelection.Checked)
					textBoxRange.Text = usedSelectRange;
			}
			finally
			{
				if (Sel != null)
					adxUtils.ReleaseComObject(Sel);
				Sel = null;
				if (Target != null)
					adxUtils.ReleaseComObject(Target);
				Target = null;
			}
		}

		internal void SyncronizeSearchTreeSelection(string workbookName, string worksheetName)
		{
			if (searchInTreeEvent) return;

			treeSearchIn.FocusedNodeChanged -= onTreeSearchIn_FocusedNodeChanged;
			try
			{
				//если лист не передан, то определяем активный лист активной книги 
				string worksheet = worksheetName;
				if (worksheet == string.Empty)
				{
					Excel._Workbook workbook = null;
					object workSheet = null;
					try
					{
						workbook = excelApp.Workbooks[workbookName];
						workSheet = workbook.ActiveSheet;
						worksheet = (string)workSheet.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, workSheet, null);
					}
					finally
					{
						if (workbook != null)
							adxUtils.ReleaseComObject(workbook);
						workbook = null;

						if (workSheet != null)
							adxUtils.ReleaseComObject(workSheet);
						workSheet = null;
					}
				}

				TableNode workBook = treeSearchIn.FindNode(0, workbookName);
				if (workBook != null)
				{
					TableNode workSheet = workBook.FindNode(0, worksheet);
					if (workSheet != null)
					{
						bool workBookFocused = workBook.Focused;
						workSheet.Focused = true;

						if (SearchInActiveSheet)
						{

							allowCheckedChanging = true;

							treeSearchIn.UncheckAllNodes();
							workSheet.Checked = true;

							allowCheckedChanging = false;
						}

						if (workBookFocused)
							workBook.Focused = true;
					}
				}
			}
			finally
			{
				treeSearchIn.FocusedNodeChanged += onTreeSearchIn_FocusedNodeChanged;
			}
			return;
		}

		internal void BuildSearchInTree()
		{
			ArrayList checkedNodes = new ArrayList();

			if (!SearchInActiveSheet)
			{
				//Save checked list and rebuild tree
				ScanCheckOperation save = new ScanCheckOperation(false);
				treeSearchIn.NodesIterator.DoOperation(save);
				checkedNodes = save.chList;
			}

			treeSearchIn.Nodes.Clear();

			//Workbook level
			Excel.Workbooks workbooks = null;
			try
			{
				workbooks = excelApp.Workbooks;
				for (int i = 1; i <= workbooks.Count; i++)
				{
					Excel.Workbook workbook = null;
					try
					{
						workbook = workbooks[i];
						if (workbook != null)
							buildWorkBook(workbook, checkedNodes);
					}
					finally
					{
						if (workbook != null)
							adxUtils.ReleaseComObject(workbook);
						workbook = null;
					}
				}
			}
			finally
			{
				if (workbooks != null)
				{
					adxUtils.ReleaseComObject(workbooks);
					workbooks = null;
				}
			}

			string sheet = string.Empty;
			object workSheet = null;
			Excel.Workbook Wb = null;

			try
			{
				//Set focused element
				workSheet = excelApp.ActiveSheet;
				if (workSheet != null)
					sheet = (string)workSheet.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, workSheet, null);

				Wb = excelApp.ActiveWorkbook;
				if (Wb != null)
					SyncronizeSearchTreeSelection(Wb.Name, sheet);
			}
			finally
			{
				if (workSheet != null)
					adxUtils.ReleaseComObject(workSheet);
				workSheet = null;

				if (Wb != null)
					adxUtils.ReleaseComObject(Wb);
				Wb = null;
			}
		}

		private void buildWorkBook(Excel.Workbook workbook, ArrayList checkedNodes)
		{
			treeSearchIn.FocusedNodeChanged -= onTreeSearchIn_FocusedNodeChanged;
			Excel.Windows workbookWindows = null;
			Excel.Window workbookWindow = null;
			Excel.Sheets workSheets = null;
			object Sheet = null;

			treeSearchIn.BeginLoadNodes();
			try
			{
				bool Visible = false;
				workbookWindows = workbook.Windows;
				if (workbookWindows != null && workbookWindows.Count > 0)
				{
					workbookWindow = workbookWindows[1];
					if (workbookWindow != null)
						if (workbookWindow.Visible)
							Visible = true;
				}

				if (Visible)
				{
					//Add workbook.
					TableNode BookNode = treeSearchIn.Nodes.Add(new object[] { workbook.Name });
					TableNode SheetNode = null;

					if (!SearchInActiveSheet && checkedNodes.IndexOf(workbook.Name) < 0)
						BookNode.Checked = true;

					//Add all tabs.
					workSheets = workbook.Sheets;
					for (int j = 1; j <= workSheets.Count; j++)
					{
						try
						{
							Sheet = workSheets[j];
							SheetNode = BookNode.Nodes.Add();
							if (Sheet != null)
							{
								string sheetName = (string)Sheet.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, Sheet, null);
								SheetNode.SetValue(0, sheetName);

								if (Sheet is Excel._Worksheet)
									if (!SearchInActiveSheet && (Sheet is Excel._Worksheet) && checkedNodes.IndexOf(workbook.Name + sheetName) < 0)
									{
										allowCheckedChanging = true;
										SheetNode.Checked = true;
										allowCheckedChanging = false;
									}
							}
						}
						finally
						{
							if (Sheet != null)
							{
								adxUtils.ReleaseComObject(Sheet);
								Sheet = null;
							}
						}
					}
					BookNode.Expanded = true;
				}
			}
			finally
			{
				treeSearchIn.EndLoadNodes();

				if (Sheet != null)
				{
					adxUtils.ReleaseComObject(Sheet);
					Sheet = null;
				}
				if (workbookWindows != null)
				{
					adxUtils.ReleaseComObject(workbookWindows);
					workbookWindows = null;
				}
				if (workbookWindow != null)
				{
					adxUtils.ReleaseComObject(workbookWindow);
					workbookWindow = null;
				}
				if (workSheets != null)
				{
					adxUtils.ReleaseComObject(workSheets);
					workSheets = null;
				}
				treeSearchIn.FocusedNodeChanged += onTreeSearchIn_FocusedNodeChanged;
			}
		}

		private TableNode getCheckedNode()
		{
			foreach (TableNode Book in treeSearchIn.Nodes)
			{
				if (Book.HasChilds)
					foreach (TableNode Sheet in Book.Nodes)
						if (Sheet.Checked)
							return Sheet;
			}
			return null;
		}

		#region TreeSearchIn
		private void onTreeSearchIn_NodeCheckedChanging(object sender, AddinExpress.AddIns.AdxControls.TableCheckedChangingEventArgs e)
		{
			if (!radioSelectAll.Checked)
				if (!allowCheckedChanging)
					e.Cancel = true;
		}

		private string book = string.Empty, sheet = string.Empty;
		private void onTreeSearchIn_FocusedNodeChanged(object sender, AddinExpress.AddIns.AdxControls.TableFocusedNodeChangedEventArgs e)
		{
			if (timerSelectionChange.Enabled)
				timerSelectionChange.Stop();

			searchInTreeEvent = true;

			book = string.Empty; sheet = string.Empty;
			if (e.Node != null)
			{
				if (!radioSelectAll.Checked)
				{
					TableNode prevChecked = getCheckedNode();
					allowCheckedChanging = true;
					if (prevChecked != null && prevChecked != e.Node)
						prevChecked.Checked = false;

					if (e.Node.Level == 1)
						e.Node.Checked = true;
					else if (e.Node.HasChilds)
					{
						treeSearchIn.AutoCheckChildNodes = false;
						e.Node.Checked = true;
						treeSearchIn.AutoCheckChildNodes = true;
						e.Node.Nodes[0].Checked = true;
					}

					allowCheckedChanging = false;
				}

				if (e.Node.Level == 1)
				{
					object value = e.Node.ParentNode.GetValue(0);
					if (value != null)
						book = value.ToString();

					value = e.Node.GetValue(0);
					if (value != null)
						sheet = value.ToString();

				}
				else
				{
					object value = e.Node.GetValue(0);
					if (value != null)
						book = value.ToString();

					value = e.Node.FirstNode.GetValue(0).ToString();
					if (value != null)
						sheet = value.ToString();
				}

				timerSelectionChange.Start();
			}
			searchInTreeEvent = false;
		}
		#endregion

		#region BuildResultsTree
		private void onTimerSelectionChange_Tick(object sender, EventArgs e)
		{
			timerSelectionChange.Stop();
			FindLogic.SelectRange(treeSearchIn, book, sheet, string.Empty);
			if (excelApp.Selection is Excel.Range)
			{
				Excel.Range Sel = (excelApp.Selection) as Excel.Range;
				try
				{
					textBoxRange.RangeAddress = adxRangeUtils.GetLocalAddress(Sel);
				}
				finally
				{
					if (Sel != null)
						adxUtils.ReleaseComObject(Sel);
				}
			}
		}

		private void buildResultsTree(AddinExpress.AddIns.Templates.ProgressValueArgs e)
		{
			try
			{
				if (e.DataObj is SearchResults)
				{
					SearchResults results = (e.DataObj as SearchResults);
					if (results.Count == 0)
					{
						this.tabPageResults.Text = ui.lblTabResults;
						Messages.ShowInformation(AddinImages.find_replace_all_16_64, ui.msgNotFound, strings.ProductNameShort);
					}
					else
					{
						e.Text = ui.msgBuildResultsTree;

						this.tabPageResults.Text = ui.lblTabResults + ": " + results.Count.ToString();
						buttonReplace.Enabled = true;
						treeResults.BeginLoadNodes();
						treeResults.FocusedNodeChanged -= onTreeResults_FocusedNodeChanged;
						treeResults.NodeValueChanged -= onTreeResults_NodeValueChanged;

						TableNode nodeToFocus = null;
						try
						{
							TableNode workbook = null;
							TableNode worksheet = null;
							TableNode parentNode = null;
							foreach (SearchResult result in results)
							{
								if (e.Cancel) break;

								//Workbooks
								workbook = treeResults.FindNode(tableColumnKey, "B" + result.BookName);
								if (workbook == null)
								{
									workbook = treeResults.Nodes.Add();
									workbook.SetValue(0, result.BookName);
									workbook.SetValue(tableColumnKey, "B" + result.BookName);
									workbook.Expanded = true;
								}

								//Sheets
								worksheet = workbook.FindNode(tableColumnKey, "S" + result.SheetName, 1);
								if (worksheet == null)
								{
									worksheet = workbook.Nodes.Add();
									worksheet.SetValue(0, result.SheetName);
									worksheet.SetValue(tableColumnKey, "S" + result.SheetName);
								}
								//Results
								parentNode = worksheet.Nodes.Add(result.Address, result.Located, result.Value.ToString().Replace("\n", " "));
								if (nodeToFocus == null)
									nodeToFocus = parentNode;
							}

							if (AddinManager.Getinstance().Reg.expandResults)
								treeResults.ExpandAll();
						}
						finally
						{
							treeResults.NodeValueChanged += onTreeResults_NodeValueChanged;
							treeResults.FocusedNodeChanged += onTreeResults_FocusedNodeChanged;
							treeResults.EndLoadNodes();
						}

						if (nodeToFocus != null)
						{
							nodeToFocus.Focused = true;
							treeResults.Focus();
						}
					}
				}
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("buildResultsTree()", ex);
			}
		}

		private void onButtonFind_Click(object sender, EventArgs e)
		{
			try
			{
				//Do we have nodes to search?
				ScanCheckOperation chkOperation = new ScanCheckOperation(true);
				treeSearchIn.NodesIterator.DoOperation(chkOperation);
				if (chkOperation.chList.Count == 0)
				{
					Messages.ShowMessage(new WindowWrapper(this.Handle), AddinImages.find_replace_all_16_64, ui.msgNothingChecked, strings.ProductNameShort);
					return;
				}

				//Set find value
				FindLogic.MaskString = this.comboBoxFind.Text;

				//Find
				EnableControl(this, false);
				treeResults.Nodes.Clear();
				this.tabPageResults.Text = ui.lblTabResults;

				//Текущая маска поиска всегда выделена в списке результатов
				treeResults.HighlightedText = comboBoxFind.Text;

				if (ProgressForm.DialogExecuteThread(doFindAll, true, null, strings.ProductNameShort) == DialogResult.OK)
					ProgressForm.DialogExecuteThread(buildResultsTree, (FindLogic.Results.Count > 5000), FindLogic.Results, strings.ProductNameShort);

				Statistic.Increase(Addin.FindReplace, IncreaseType.CallMethodOther);
			}
			finally
			{
				EnableControl(this, true);
				if (treeResults.Nodes.Count > 0)
					treeResults.Focus();
			}
		}

		private void doFindAll(AddinExpress.AddIns.Templates.ProgressValueArgs e)
		{
			try
			{
				ProgressForm.WaitOne();
				e.Text = ui.msgSearchAll;
				if (radioSelection.Checked)
					doFind(true, e);
				else
					doFind(false, e);
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("doFindAll()", ex);
			}
		}

		private void doFindSelection(AddinExpress.AddIns.Templates.ProgressValueArgs e)
		{
			try
			{
				ProgressForm.WaitOne();
				e.Text = ui.msgSearchInSelection;
				e.MaxValue = -1;
				doFind(true, e);
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("doFindSelection()", ex);
			}
		}

		private void onContextFindInResults_Click(object sender, EventArgs e)
		{
			FindLogic.MaskString = comboBoxFind.Text;
			ProgressForm.DialogExecuteThread(doFindInResults, true, null, strings.ProductNameShort);
		}

		private void doFindInResults(AddinExpress.AddIns.Templates.ProgressValueArgs e)
		{
			try
			{
				treeResults.FocusedNodeChanged -= onTreeResults_FocusedNodeChanged;
				try
				{
					FindInResultsOperation findoperation = new FindInResultsOperation(FindLogic);
					treeResults.NodesIterator.DoOperation(findoperation);
					e.MaxValue = findoperation.NodesToDelete.Count;
					e.Text = ui.msgSearchInResults;
					treeResults.BeginLoadNodes();
					for (int i = 0; i < findoperation.NodesToDelete.Count; i++)
					{
						if (e.Cancel) break;

						TableNode node = findoperation.NodesToDelete[i] as TableNode;
						if (node != null)
							treeResults.Nodes.Remove(node);

						e.UpdatePosition();
					}

					if (comboBoxFind.Items.IndexOf(FindLogic.MaskString) == -1)
						comboBoxFind.Items.Insert(0, FindLogic.MaskString);

					while (comboBoxFind.Items.Count > 10)
						comboBoxFind.Items.RemoveAt(comboBoxFind.Items.Count - 1);
				}
				finally
				{
					treeResults.EndLoadNodes();
					treeResults.FocusedNodeChanged += onTreeResults_FocusedNodeChanged;
				}
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("doFindInResults()", ex);
			}
		}

		private void onComboBoxFind_KeyDown(object sender, KeyEventArgs e)
		{
			if (buttonFind.Enabled)
				if (e.KeyCode == Keys.Return)
				{
					treeResults.Nodes.Clear();
					this.tabPageResults.Text = ui.lblTabResults;
					FindLogic.MaskString = comboBoxFind.Text;
					if (e.Shift)
					{
						ProgressForm.DialogExecuteThread(doFindSelection, true, null, strings.ProductNameShort);
						ProgressForm.DialogExecuteThread(buildResultsTree, (FindLogic.Results.Count > 5000), FindLogic.Results, strings.ProductNameShort);
					}
					else
					{
						if (ProgressForm.DialogExecuteThread(doFindAll, true, null, strings.ProductNameShort) == DialogResult.OK)
							ProgressForm.DialogExecuteThread(buildResultsTree, (FindLogic.Results.Count > 5000), FindLogic.Results, strings.ProductNameShort);
					}
				}
		}

		private void onComboBoxReplace_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (e.Shift)
					onButtonReplaceAll_Click(buttonReplaceAll, new EventArgs());
				else
					onButtonReplace_Click(buttonReplace, new EventArgs());
			}
		}

		private void onContextFindInSelection_Click(object sender, EventArgs e)
		{
			FindLogic.MaskString = comboBoxFind.Text;
			ProgressForm.DialogExecuteThread(doFindSelection, true, null, strings.ProductNameShort);
			this.tabPageResults.Text = ui.lblTabResults;
			treeResults.Nodes.Clear();
			ProgressForm.DialogExecuteThread(buildResultsTree, (FindLogic.Results.Count > 5000), FindLogic.Results, strings.ProductNameShort);
		}

		private void doFind(bool SelectionOnly, AddinExpress.AddIns.Templates.ProgressValueArgs e)
		{
			try
			{
				excelApp.ScreenUpdating = false;
				try
				{
					//Clear search results
					FindLogic.ClearResults();

					if (FindLogic.MaskString == string.Empty)
						return;

					adxRangeUtils.UpdateParam(excelApp);
					FindLogic.SearchInSelection = SelectionOnly;
					FindLogic.progressArgs = e;

					if (SelectionOnly)
					{
						object selection = null;
						Excel.Range Sel = null;
						try
						{
							selection = excelApp.Selection;
							if (selection is Excel.Range)
							{
								if ((FindLogic.FindLoc & FindLocation.Comment) == FindLocation.Comment)
									Sel = selection as Excel.Range;
								else
									Sel = adxRangeUtils.GetUsedDataRange(selection as Excel.Range);

								FindLogic.DoFindInRange(Sel);
							}
						}
						finally
						{
							if (selection != null)
								adxUtils.ReleaseComObject(selection);
							selection = null;

							if (Sel != null)
								adxUtils.ReleaseComObject(Sel);
							Sel = null;
						}
					}
					else
					{
						ScanTreeOperation findOperation = new ScanTreeOperation(FindLogic);
						treeSearchIn.NodesIterator.DoOperation(findOperation);
					}

					if (FindLogic.Results.Count > 0)
						tabControl.ActiveTab = tabPageResults;

					if (comboBoxFind.Items.IndexOf(FindLogic.MaskString) == -1)
						comboBoxFind.Items.Insert(0, FindLogic.MaskString);

					while (comboBoxFind.Items.Count > 10)
						comboBoxFind.Items.RemoveAt(comboBoxFind.Items.Count - 1);
				}
				finally
				{
					excelApp.ScreenUpdating = true;

					AddinManager.ShowMarketingNoticeIfNeeded();
					AddinExpress.AddIns.XL.adxExcelUtils.ReleaseMemory();
				}
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("doFind()", ex);
			}
		}
		#endregion

		#region Extented events
		private void on_Load(object sender, EventArgs e)
		{
			FindLogic.ClearResults();
			comboBoxFind.Focus();
			onMainPanel_SizeChanged(null, null);
		}

		private void onTreeSearchIn_MouseClick(object sender, MouseEventArgs e)
		{
			treeSearchIn.Focus();
		}

		private void onPopupButton_ItemClick(object sender, EventArgs e)
		{
			if (sender is ContextMenuItem)
				switch (System.Convert.ToInt32((sender as ContextMenuItem).Tag))
				{
					case 100:
						//Select all
						radioSelectAll.Checked = true;
						treeSearchIn.CheckAllNodes();
						break;
					case 200:
						//Unselect all
						treeSearchIn.UncheckAllNodes();
						break;
				}
		}

		private void checkTreeSearch(bool checkState)
		{
			if (checkState)
				treeSearchIn.CheckAllNodes();
			else
				treeSearchIn.UncheckAllNodes();
			treeSearchIn.ShowHeaderCheckBox = radioSelectAll.Checked;
		}

		private void onRadioSelectAll_CheckedChanged(object sender, EventArgs e)
		{
			checkTreeSearch(true);
			SearchInActiveSheet = false;
			FillSecondRange();
		}

		private void onRadioSelectActive_CheckedChanged(object sender, EventArgs e)
		{
			checkTreeSearch(false);
			SearchInActiveSheet = true;

			string sheet = string.Empty;
			object workSheet = null;
			Excel.Workbook Wb = null;

			try
			{
				workSheet = excelApp.ActiveSheet;
				if (workSheet != null)
					sheet = (string)workSheet.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, workSheet, null);

				Wb = excelApp.ActiveWorkbook;
				if (Wb != null)
					SyncronizeSearchTreeSelection(Wb.Name, sheet);

				FillSecondRange();
			}
			finally
			{
				if (workSheet != null)
					adxUtils.ReleaseComObject(workSheet);
				workSheet = null;

				if (Wb != null)
					adxUtils.ReleaseComObject(Wb);
				Wb = null;
			}
		}

		public void FillSecondRange()
		{
			if (radioSelection.Checked)
			{
				textBoxRange.SetValidRangeAddressTextWithoutEvents(usedSelectRange);
				textBoxRange.Text = usedSelectRange;
				setTopPanelSize(true);
			}
			else
			{
				setTopPanelSize(false);
			}
		}

		internal void SetValidRangeText(string address)
		{
			textBoxRange.SetValidRangeAddressTextWithoutEvents(address);
		}

		private void setTopPanelSize(bool boSelectRange)
		{
			if (boSelectRange && !this.textBoxRange.Enabled)
				this.textBoxRange.Enabled = true;
			else if (!boSelectRange && this.textBoxRange.Enabled)
				this.textBoxRange.Enabled = false;
		}

		private void onTreeResults_FocusedNodeChanged(object sender, AddinExpress.AddIns.AdxControls.TableFocusedNodeChangedEventArgs e)
		{
			if (e.Node != null)
				if (e.Node.Level == 2)
					FindLogic.SelectRange(treeResults, e.Node.ParentNode.ParentNode.GetValue(0).ToString(), e.Node.ParentNode.GetValue(0).ToString(), e.Node.GetValue(0).ToString());
		}

		#region Replace
		private void doReplaceOperation(AddinExpress.AddIns.Templates.ProgressValueArgs e)
		{
			doReplace((bool)e.DataObj, e);
		}

		private void doReplace(bool replaceAll, AddinExpress.AddIns.Templates.ProgressValueArgs e)
		{
			try
			{
				Logic replacelogic = new Logic(excelApp);
				ProgressForm.WaitOne();
				if (replaceAll)
					e.Text = ui.msgReplaceAll;
				else
					e.Text = ui.msgReplaceSelected;
				replacelogic.progressArgs = e;
				ReplaceResultsOperation replaceoperation = new ReplaceResultsOperation(replacelogic, FindLogic.MaskString, comboBoxReplace.Text, checkBoxMatchCase.Checked, checkBoxEntireCell.Checked, replaceAll);
				treeResults.NodesIterator.DoOperation(replaceoperation);

				if (treeResults.SelectedNodes != null)
					if (treeResults.SelectedNodes.Count == 1)
						if (treeResults.SelectedNode.Level == 2)
						{
							TableNode NextResult = treeResults.SelectedNode.NextNode;
							if (NextResult != null)
							{
								treeResults.ClearSelection();
								NextResult.Focused = true;
							}
						}

				if (comboBoxReplace.Items.IndexOf(comboBoxReplace.Text) == -1)
					comboBoxReplace.Items.Insert(0, comboBoxReplace.Text);

				while (comboBoxReplace.Items.Count > 10)
					comboBoxReplace.Items.RemoveAt(comboBoxReplace.Items.Count - 1);
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("doReplace()", ex);
				Messages.ShowWarning(new Win32WindowAdapter(e.ProgressFormHandle), AddinImages.find_replace_all_16_64, messages.msgProtectedCell, strings.ProductNameShort);
			}
			finally
			{
				adxExcelUtils.ReleaseMemory();
			}
		}

		private void onButtonReplace_Click(object sender, EventArgs e)
		{
			if (FindLogic.Results.Count == 0)
			{
				bool formWasShown = false;

				if (AddinManager.Getinstance().singleForm != null)
					if (AddinManager.Getinstance().singleForm.Visible)
					{
						AddinManager.Getinstance().singleForm.Visible = false;
						formWasShown = true;
					}

				if (AddinExpress.AddIns.Common.Messages.ShowMessage(new WindowWrapper(this.Handle), AddinImages.find_replace_all_16_64, ui.msgNotFound, strings.ProductNameShort) == DialogResult.OK && formWasShown)
					if (AddinManager.Getinstance().singleForm != null)
						AddinManager.Getinstance().singleForm.Show();

				return;
			}
			else
				try
				{
					bool showInfo = false;
					if (AddinManager.Getinstance().Reg != null)
						showInfo = AddinManager.Getinstance().Reg.ShowUndoInformationMessage;

					if (!showInfo)
					{
						if (AddinExpress.AddIns.Common.Messages.ShowWarning(AddinImages.find_replace_all_16_64, messages.msgUndoWarning, strings.ProductNameShort, MessageBoxButtons.OKCancel, AddinExpress.AddIns.Templates.Localization.ui.DoNotShowThisMessageAgain, ref showInfo) == DialogResult.Cancel)
						{
							if (AddinManager.Getinstance().Reg != null)
								AddinManager.Getinstance().Reg.ShowUndoInformationMessage = showInfo;
							return;
						}

						if (AddinManager.Getinstance().Reg != null)
							AddinManager.Getinstance().Reg.ShowUndoInformationMessage = showInfo;
					}

					EnableControl(this, false);
					bool runMethodDirect = treeResults.SelectedNodes == null || treeResults.SelectedNodes.Count != 1 || treeResults.SelectedNode.Level != 2;
					ProgressForm.DialogExecuteThread(doReplaceOperation, runMethodDirect, false, strings.ProductNameShort);

					Statistic.Increase(Addin.FindReplace, IncreaseType.CallMethodOther);
				}
				finally
				{
					EnableControl(this, true);
				}
		}

		private void onButtonReplaceAll_Click(object sender, EventArgs e)
		{
			if (FindLogic.Results.Count == 0)
			{
				bool formWasShown = false;

				if (AddinManager.Getinstance().singleForm != null)
					if (AddinManager.Getinstance().singleForm.Visible)
					{
						AddinManager.Getinstance().singleForm.Visible = false;
						formWasShown = true;
					}

				if (AddinExpress.AddIns.Common.Messages.ShowMessage(new WindowWrapper(this.Handle), AddinImages.find_replace_all_16_64, ui.msgNotFound, strings.ProductNameShort) == DialogResult.OK && formWasShown)
					if (AddinManager.Getinstance().singleForm != null)
						AddinManager.Getinstance().singleForm.Show();

				return;
			}
			else
				try
				{
					bool showInfo = false;
					if (AddinManager.Getinstance().Reg != null)
						showInfo = AddinManager.Getinstance().Reg.ShowUndoInformationMessage;

					if (!showInfo)
					{
						if (AddinExpress.AddIns.Common.Messages.ShowInformation(AddinImages.find_replace_all_16_64, messages.msgUndoWarning, strings.ProductNameShort, MessageBoxButtons.OKCancel, AddinExpress.AddIns.Templates.Localization.ui.DoNotShowThisMessageAgain, ref showInfo) == DialogResult.Cancel)
						{
							if (AddinManager.Getinstance().Reg != null)
								AddinManager.Getinstance().Reg.ShowUndoInformationMessage = showInfo;
							return;
						}

						if (AddinManager.Getinstance().Reg != null)
							AddinManager.Getinstance().Reg.ShowUndoInformationMessage = showInfo;
					}

					EnableControl(this, false);
					ProgressForm.DialogExecuteThread(replaceAll, FindLogic.Results.Count > 3000, null, strings.ProductNameShort);

					Statistic.Increase(Addin.FindReplace, IncreaseType.CallMethodOther);
				}
				finally
				{
					EnableControl(this, true);
				}
		}

		private string replaceEx(string original, string pattern, string replacement)
		{
			int position1 = 0;
			int startpos = 0;
			int outlen = 0;
			string upperString = original.ToUpper();
			string upperPattern = pattern.ToUpper();
			int inc = (original.Length / pattern.Length) *
				  (replacement.Length - pattern.Length);
			char[] chars = new char[original.Length + Math.Max(0, inc)];
			while ((position1 = upperString.IndexOf(upperPattern,
											  startpos)) != -1)
			{
				for (int i = startpos; i < position1; ++i)
					chars[outlen++] = original[i];
				for (int i = 0; i < replacement.Length; ++i)
					chars[outlen++] = replacement[i];
				startpos = position1 + pattern.Length;
			}
			if (startpos == 0)
				return original;

			for (int i = startpos; i < original.Length; ++i)
				chars[outlen++] = original[i];
			return new string(chars, 0, outlen);
		}

		private bool isWildCardSearch()
		{
			string replacedString = comboBoxFind.Text.Replace("~*", "*");
			replacedString = replacedString.Replace("~?", "?");

			if (!((replacedString.IndexOf("*") >= 0 || replacedString.IndexOf("?") >= 0) && checkBoxEntireCell.Checked))
				return false;
			else
				return true;
		}

		private void replaceAll(AddinExpress.AddIns.Templates.ProgressValueArgs e)
		{
			Excel.XlCalculation currCalculation = excelApp.Calculation;
			excelApp.Calculation = Excel.XlCalculation.xlCalculationManual;
			string pattern = FindLogic.MaskString;
			try
			{
				e.Text = ui.msgReplaceAll;
				if (FindLogic.Results.Count > 5000)
					e.MaxValue = FindLogic.Results.Count - 2;
				else
					e.MaxValue = 0;

				int unhandledExceptions = 0;
				for (int i = 0; i < FindLogic.Results.Count; i++)
				{
					SearchResult r = FindLogic.Results[i];
					e.UpdatePosition();

					if (e.Cancel)
						break;

					Excel.Range rCell = adxRangeUtils.RangeByAddressLocal(r.BookName, r.SheetName, r.Address);
					if (r.Located == FindLocation.Value)
					{
						if (isWildCardSearch()) r.Value = comboBoxReplace.Text;

						if (checkBoxMatchCase.Checked)
							r.Value = r.Value.ToString().Replace(pattern, comboBoxReplace.Text);
						else
							r.Value = replaceEx(r.Value.ToString(), pattern, comboBoxReplace.Text);
						try
						{
							rCell.Value2 = r.Value;
						}
						catch
						{
							rCell.Value2 = "'" + r.Value;
						}
					}
					if (r.Located == FindLocation.Formula)
					{
						if (checkBoxMatchCase.Checked)
							r.Value = r.Value.ToString().Replace(pattern, comboBoxReplace.Text);
						else
							r.Value = replaceEx(r.Value.ToString(), pattern, comboBoxReplace.Text);

						try
						{
							rCell.Formula = r.Value;
						}
						catch
						{
							unhandledExceptions++;
						}
					}
					if (r.Located == FindLocation.Comment)
					{
						if (checkBoxMatchCase.Checked)
							r.Value = r.Value.ToString().Replace(pattern, comboBoxReplace.Text);
						else
							r.Value = replaceEx(r.Value.ToString(), pattern, comboBoxReplace.Text);

						try
						{
							rCell.Comment.Text(r.Value, Type.Missing, Type.Missing);
						}
						catch
						{
							unhandledExceptions++;
						}
					}
					if (r.Located == FindLocation.Hyperlink)
					{
						object hyperlinks = rCell.GetType().InvokeMember("Hyperlinks", System.Reflection.BindingFlags.GetProperty, null, rCell, new object[] { });
						int hyperlcount = (int)hyperlinks.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, hyperlinks, new object[] { });
						for (int j = 1; j <= hyperlcount; j++)
						{
							object rHyperlink = ((Excel.Hyperlinks)hyperlinks)[j];
							if (rHyperlink != null)
							{
								string haddress = string.Empty;
								string addressPropertyName = "Address";
								object valAdr = rHyperlink.GetType().InvokeMember(addressPropertyName, System.Reflection.BindingFlags.GetProperty, null,
									rHyperlink, new object[] { });
								if (valAdr != null)
									haddress = (string)valAdr;
								else
								{
									addressPropertyName = "SubAddress";
									haddress = (string)rHyperlink.GetType().InvokeMember(addressPropertyName, System.Reflection.BindingFlags.GetProperty,
										null, rHyperlink, new object[] { });
								}

								if (checkBoxMatchCase.Checked)
								{
									try
									{
										rHyperlink.GetType().InvokeMember(addressPropertyName, System.Reflection.BindingFlags.SetProperty, null,
											rHyperlink, new object[] { haddress.Replace(pattern, comboBoxReplace.Text) });
									}
									catch
									{
										unhandledExceptions++;
									}
								}
								else
								{
									try
									{
										rHyperlink.GetType().InvokeMember(addressPropertyName, System.Reflection.BindingFlags.SetProperty, null, rHyperlink,
											new object[] { replaceEx(haddress, pattern, comboBoxReplace.Text) });
									}
									catch
									{
										unhandledExceptions++;
									}
								}

								r.Value = (string)rHyperlink.GetType().InvokeMember(addressPropertyName, System.Reflection.BindingFlags.GetProperty,
									null, rHyperlink, null);
								adxUtils.ReleaseComObject(rHyperlink);
							}
						}
						adxUtils.ReleaseComObject(hyperlinks);
					}
					adxUtils.ReleaseComObject(rCell);
					FindLogic.Results[i] = r;
				}

				if (unhandledExceptions != 0)
				{
					if (unhandledExceptions == 1)
						Messages.ShowWarning(new Win32WindowAdapter(e.ProgressFormHandle), AddinImages.find_replace_all_16_64, messages.msgNotValueChanged1, strings.ProductNameShort);
					else
						Messages.ShowWarning(new Win32WindowAdapter(e.ProgressFormHandle), AddinImages.find_replace_all_16_64, string.Format(messages.msgNotValueChangedFormat, unhandledExceptions), strings.ProductNameShort);
				}

				e.DataObj = FindLogic.Results;
				treeResults.Nodes.Clear();
				buildResultsTree(e);
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("replaceAll()", ex);
				Messages.ShowWarning(new Win32WindowAdapter(e.ProgressFormHandle), AddinImages.find_replace_all_16_64, messages.msgProtectedCells, strings.ProductNameShort);
			}
			finally
			{
				excelApp.Calculation = currCalculation;
			}
		}
		#endregion

		#region Export
		private void onTreeResults_NodeRightClick(object sender, AddinExpress.AddIns.AdxControls.TableNodeClickEventArgs e)
		{
			//Mouse pos
			contextMenuResults.Show(e.Location);
			contextMenuResults.Focus();
		}

		private void doResultsListAction(ResultsListAction action, bool toAll, AddinExpress.AddIns.Templates.ProgressValueArgs e)
		{
			FindLogic.progressArgs = e;
			ResultsListOperation Listoperation = new ResultsListOperation(FindLogic, action, toAll);
			treeResults.NodesIterator.DoOperation(Listoperation);
		}

		private void doResultsOperation(AddinExpress.AddIns.Templates.ProgressValueArgs e)
		{
			ResultsListAction action = (ResultsListAction)e.DataObj;

			ProgressForm.WaitOne();
			switch (action)
			{
				case ResultsListAction.Export:
					e.Text = ui.msgResultsExportAll;
					break;
				case ResultsListAction.Select:
					e.Text = ui.msgResultsSelectAll;
					break;
				case ResultsListAction.SelectRows:
					e.Text = ui.msgResultsSelectRowsAll;
					break;
				case ResultsListAction.SelectColumns:
					e.Text = ui.msgResultsSelectColumnsAll;
					break;
			}

			e.MaxValue = -1;
			doResultsListAction(action, true, e);
		}

		private void doResultsOperationSelected(AddinExpress.AddIns.Templates.ProgressValueArgs e)
		{
			ResultsListAction action = (ResultsListAction)e.DataObj;
			ProgressForm.WaitOne();
			switch (action)
			{
				case ResultsListAction.Export:
					e.Text = ui.msgResultsExportSelected;
					break;
				case ResultsListAction.Select:
					e.Text = ui.msgResultsSelectSelected;
					break;
				case ResultsListAction.SelectRows:
					e.Text = ui.msgResultsSelectRowsSelected;
					break;
				case ResultsListAction.SelectColumns:
					e.Text = ui.msgResultsSelectColumnsSelected;
					break;
			}

			e.MaxValue = -1;
			doResultsListAction(action, false, e);
		}

		private void onButtonExport_Click(object sender, EventArgs e)
		{
			ProgressForm.DialogExecuteThread(doResultsOperation, true, ResultsListAction.Export, strings.ProductNameShort);
		}

		private void onButtonSelect_Click(object sender, EventArgs e)
		{
			ProgressForm.DialogExecuteThread(doResultsOperation, true, ResultsListAction.Select, strings.ProductNameShort);
		}

		private void onContextExportSelected_Click(object sender, EventArgs e)
		{
			//Export selected rows
			ProgressForm.DialogExecuteThread(doResultsOperationSelected, true, ResultsListAction.Export, strings.ProductNameShort);
		}

		private void onButtonSelectSelected_Click(object sender, EventArgs e)
		{
			ProgressForm.DialogExecuteThread(doResultsOperationSelected, true, ResultsListAction.Select, strings.ProductNameShort);
		}

		private void onButtonSelectAllRows_Click(object sender, EventArgs e)
		{
			ProgressForm.DialogExecuteThread(doResultsOperation, true, ResultsListAction.SelectRows, strings.ProductNameShort);
		}

		private void onButtonSelectSelectedRows_Click(object sender, EventArgs e)
		{
			ProgressForm.DialogExecuteThread(doResultsOperationSelected, true, ResultsListAction.SelectRows, strings.ProductNameShort);
		}

		private void onButtonSelectAllColumns_Click(object sender, EventArgs e)
		{
			ProgressForm.DialogExecuteThread(doResultsOperation, true, ResultsListAction.SelectColumns, strings.ProductNameShort);
		}

		private void onButtonSelectSelectedColumns_Click(object sender, EventArgs e)
		{
			ProgressForm.DialogExecuteThread(doResultsOperationSelected, true, ResultsListAction.SelectColumns, strings.ProductNameShort);
		}

		private void onButtonExportRows_Click(object sender, EventArgs e)
		{
			ProgressForm.DialogExecuteThread(doResultsOperation, true, ResultsListAction.ExportRows, strings.ProductNameShort);
		}

		private void onContextExportColumns_Click(object sender, EventArgs e)
		{
			ProgressForm.DialogExecuteThread(doResultsOperation, true, ResultsListAction.ExportColumns, strings.ProductNameShort);
		}

		private void onButtonExportHLColumns_Click(object sender, EventArgs e)
		{
			ProgressForm.DialogExecuteThread(doResultsOperationSelected, true, ResultsListAction.ExportColumns, strings.ProductNameShort);
		}

		private void onContextExportHLRows_Click(object sender, EventArgs e)
		{
			ProgressForm.DialogExecuteThread(doResultsOperationSelected, true, ResultsListAction.ExportRows, strings.ProductNameShort);
		}
		#endregion

		#region Misk
		private void onRadioUseShortCut_CheckedChanged(object sender, EventArgs e)
		{
			short Id = Convert.ToInt16((sender as System.Windows.Forms.Control).Tag);
			AddinManager.Getinstance().ActivateShortCut(Id);
		}

		private void onTreeResults_BeforeEditorShown(object sender, AddinExpress.AddIns.AdxControls.TableEditorEventArgs e)
		{
			if (treeResults.FocusedNode.Level != 2)
				e.EditControl.Hide();
		}

		private void onTreeResults_NodeValueChanged(object sender, AddinExpress.AddIns.AdxControls.TableValueChangedEventArgs e)
		{
			string result = e.Node.GetText(tableColumnResults);
			object worksheet = excelApp.Workbooks[e.Node.ParentNode.ParentNode.GetValue(0).ToString()].Worksheets[e.Node.ParentNode.GetValue(0).ToString()];
			if (worksheet is Excel._Worksheet)
			{
				Excel.Range selectedCell = (worksheet as Excel._Worksheet).get_Range(e.Node.GetValue(0).ToString());

				if (e.Node.GetValue(1).ToString() == FindLocation.Value.ToString())
					selectedCell.Value2 = result;
				if (e.Node.GetValue(1).ToString() == FindLocation.Formula.ToString())
					selectedCell.Formula = result;
				if (e.Node.GetValue(1).ToString() == FindLocation.Comment.ToString())
					selectedCell.Comment.Text(result);
				if (e.Node.GetValue(1).ToString() == FindLocation.Hyperlink.ToString())
					selectedCell.Hyperlinks[1].Address = result;
			}
		}

		private void onCheckBoxValue_CheckedChanged(object sender, EventArgs e)
		{
			updateLookInState();
		}

		private void onCheckBoxEntireCell_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxEntireCell.Checked)
				FindLogic.LookAt = Excel.XlLookAt.xlWhole;
			else
				FindLogic.LookAt = Excel.XlLookAt.xlPart;

			FindLogic.MatchByte = checkBoxEntireCell.Checked;
		}

		private void onCheckBoxMatchCase_CheckedChanged(object sender, EventArgs e)
		{
			FindLogic.MatchCase = checkBoxMatchCase.Checked;
		}

		private void onContextMenuFind_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			contextFindInResults.Enabled = treeResults.Nodes.Count > 0;
		}
		#endregion

		#region second range and RangeSelectButtonEdit
		private void onTextBoxRange_ButtonClick(object sender, EventArgs e)
		{
			SelectRangeButtonEdit textBoxRange = sender as SelectRangeButtonEdit;
			string rangeAdress = textBoxRange.Text;
			string messageText = ui.lbSecondRangeText;

			bool aExternal = false, currRegion = true;

			try
			{
				if (showRangeSelectDialog(ref rangeAdress, textBoxRange, messageText, aExternal, currRegion))
				{
					Excel.Range selectRange = null;
					try
					{
						selectRange = adxRangeUtils.RangeByAddressLocal(rangeAdress);
						selectRange.Select();
					}
					finally
					{
						if (selectRange != null)
							adxUtils.ReleaseComObject(selectRange);
					}
					textBoxRange.Text = rangeAdress;
				}
			}
			catch (Exception ex)
			{
				AddinManager.Logger.AddException("onTextBoxRange_ButtonClick()", ex);
			}
		}

		private bool showRangeSelectDialog(ref string aRangeAddress, Control aUnderControl, string aMessageText, bool aExternalAddress, bool aSelectCurrentRegion)
		{
			bool res = true;

			if (aSelectCurrentRegion)
				try
				{
					//Флажок aSelectCurrentRegion теперь позволяет расширить выделенный диапазон до единой таблицы
					aRangeAddress = adxRangeUtils.GetLocalAddress(adxRangeUtils.AutoExpandRange_FindReplace(excelApp.Selection as Excel.Range), true, false);
				}
				catch (Exception ex)
				{
					AddinManager.Logger.AddException("showRangeSelectDialog()", ex);
					throw new Exception(AddinExpress.AddIns.Templates.Localization.messages.ProtectedSheet);
				} 

			Excel.Range rngSelection = null;

			NativeMethods.RECT rBorder = new NativeMethods.RECT();
			calcPosition(aUnderControl, ref rBorder);
			IntPtr prevActiveWindow = NativeMethods.GetFocus();

			EnableControl(this, false);

			object rangeResult = null;
			try
			{
				rangeResult = excelApp.InputBox(aMessageText, strings.ProductNameShort, aRangeAddress, rBorder.Left, rBorder.Top, Type.Missing, Type.Missing, 8);
			}
			finally
			{
				EnableControl(this, true);
				NativeMethods.SetFocus(prevActiveWindow);
			}

			if (rangeResult is Excel.Range)
			{
				rngSelection = rangeResult as Excel.Range;
				if (rngSelection != null)
				{
					try
					{
						if (rngSelection.Cells.Count == 0)
							aRangeAddress = "";
						else
							aRangeAddress = adxRangeUtils.GetLocalAddress(rngSelection, aExternalAddress);
					}
					finally
					{
						if (rngSelection != null)
							adxUtils.ReleaseComObject(rngSelection);
					}
				}
			}
			else if (rangeResult is bool && !((bool)rangeResult))
				res = false;
			else throw new Exception(AddinExpress.AddIns.Templates.Localization.messages.WarningInputBoxFailed);

			return res;
		}

		private void calcPosition(Control Ctrl, ref NativeMethods.RECT R)
		{
			R.Left = 0;
			R.Right = 0;
			float Xdpi = 0.0f;
			float Ydpi = 0.0f;
			IntPtr hWnd = NativeMethods.FindWindowEx(this.Handle, IntPtr.Zero, "XLDESK", IntPtr.Zero);
			if (hWnd != IntPtr.Zero)
				NativeMethods.GetWindowRect(hWnd, out R);

			IntPtr dc;
			dc = NativeMethods.GetDC(IntPtr.Zero);
			try
			{
				Ydpi = NativeMethods.GetDeviceCaps(dc, NativeMethods.DeviceCap.LOGPIXELSY) / 72f;
				Xdpi = NativeMethods.GetDeviceCaps(dc, NativeMethods.DeviceCap.LOGPIXELSX) / 72f;
			}
			finally
			{
				NativeMethods.ReleaseDC(IntPtr.Zero, dc);
			}

			R.Left = (int)((Ctrl.ClientRectangle.X - R.Left) / Xdpi);
			R.Top = (int)((Ctrl.ClientRectangle.Y - R.Top + Ctrl.Height + 5) / Ydpi);
		}
		#endregion

		private void onButtonExpandAll_Click(object sender, EventArgs e)
		{
			treeResults.ExpandAll();
		}

		private void onButtonCollapseAll_Click(object sender, EventArgs e)
		{
			treeResults.CollapseAll();
		}

		private void onButtonExportPopup_Click(object sender, EventArgs e)
		{
			showContextMenu(sender as AddinExpress.AddIns.AdxControls.Button);
		}

		private void showContextMenu(AddinExpress.AddIns.AdxControls.Button button)
		{
			Point p = button.PointToScreen(new Point(0, button.Height));
			if (button == buttonExportPopup)
			{
				contextMenuExport.Show(p);
				contextMenuExport.Focus();
			}
			if (button == buttonSelectPopup)
			{
				contextMenuSelect.Show(p);
				contextMenuSelect.Focus();
			}
		}
		#endregion

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindPanel));
			this.mainTemplate = new AddinExpress.AddIns.Templates.TaskPaneTemplate();
			this.buttonFind = new AddinExpress.AddIns.AdxControls.Button();
			this.labelFind = new AddinExpress.AddIns.AdxControls.Label();
			this.comboBoxFind = new AddinExpress.AddIns.AdxControls.ComboBox();
			this.panelMain = new AddinExpress.AddIns.AdxControls.Panel();
			this.tabControl = new AddinExpress.AddIns.AdxControls.TabControl();
			this.tabPageSearchIn = new AddinExpress.AddIns.AdxControls.TabPage();
			this.panelControl6 = new AddinExpress.AddIns.AdxControls.Panel();
			this.treeSearchIn = new AddinExpress.AddIns.AdxControls.Table();
			this.tableColumnNames = new AddinExpress.AddIns.AdxControls.TableColumn();
			this.panelControl1 = new AddinExpress.AddIns.AdxControls.Panel();
			this.panelGroupSelection = new AddinExpress.AddIns.AdxControls.Panel();
			this.labelSelection = new AddinExpress.AddIns.AdxControls.Label();
			this.textBoxRange = new AddinExpress.AddIns.Templates.CustomControls.SelectRangeButtonEdit();
			this.radioSelection = new AddinExpress.AddIns.AdxControls.RadioButton();
			this.radioSelectActive = new AddinExpress.AddIns.AdxControls.RadioButton();
			this.radioSelectAll = new AddinExpress.AddIns.AdxControls.RadioButton();
			this.panelGroupShortCut = new AddinExpress.AddIns.AdxControls.Panel();
			this.labelShortCut = new AddinExpress.AddIns.AdxControls.Label();
			this.radioShotCutCAF = new AddinExpress.AddIns.AdxControls.RadioButton();
			this.radioShotCutCF = new AddinExpress.AddIns.AdxControls.RadioButton();
			this.radioShotCutNone = new AddinExpress.AddIns.AdxControls.RadioButton();
			this.panelGroupOptions = new AddinExpress.AddIns.AdxControls.Panel();
			this.labelOptions = new AddinExpress.AddIns.AdxControls.Label();
			this.checkBoxEntireCell = new AddinExpress.AddIns.AdxControls.CheckBox();
			this.checkBoxMatchCase = new AddinExpress.AddIns.AdxControls.CheckBox();
			this.panelGroupLookIn = new AddinExpress.AddIns.AdxControls.Panel();
			this.labelLookIn = new AddinExpress.AddIns.AdxControls.Label();
			this.checkBoxHyperlink = new AddinExpress.AddIns.AdxControls.CheckBox();
			this.checkBoxComment = new AddinExpress.AddIns.AdxControls.CheckBox();
			this.checkBoxFormula = new AddinExpress.AddIns.AdxControls.CheckBox();
			this.checkBoxValue = new AddinExpress.AddIns.AdxControls.CheckBox();
			this.tabPageResults = new AddinExpress.AddIns.AdxControls.TabPage();
			this.buttonExportPopup = new AddinExpress.AddIns.AdxControls.Button();
			this.buttonSelectPopup = new AddinExpress.AddIns.AdxControls.Button();
			this.buttonSelect = new AddinExpress.AddIns.AdxControls.Button();
			this.buttonExport = new AddinExpress.AddIns.AdxControls.Button();
			this.labelReplace = new AddinExpress.AddIns.AdxControls.Label();
			this.buttonReplaceAll = new AddinExpress.AddIns.AdxControls.Button();
			this.comboBoxReplace = new AddinExpress.AddIns.AdxControls.ComboBox();
			this.buttonReplace = new AddinExpress.AddIns.AdxControls.Button();
			this.treeResults = new AddinExpress.AddIns.AdxControls.Table();
			this.tableColumnAddress = new AddinExpress.AddIns.AdxControls.TableColumn();
			this.tableColumnResultsType = new AddinExpress.AddIns.AdxControls.TableColumn();
			this.tableColumnResults = new AddinExpress.AddIns.AdxControls.TableColumn();
			this.tableColumnKey = new AddinExpress.AddIns.AdxControls.TableColumn();
			this.contextMenuSelect = new AddinExpress.AddIns.AdxControls.ContextMenu();
			this.contextSelectAllRows = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextSelectAllColumns = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextSelectSelected = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextSelectSelectedRows = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextSelectSelectedColumns = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextMenuExport = new AddinExpress.AddIns.AdxControls.ContextMenu();
			this.contextExportRows = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextExportColumns = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextExportSelected = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextExportHLRows = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextExportHLColumns = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextMenuFind = new AddinExpress.AddIns.AdxControls.ContextMenu();
			this.contextFindInSelection = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextFindInResults = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextMenuReplace = new AddinExpress.AddIns.AdxControls.ContextMenu();
			this.contextReplaceSelected = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextMenuResults = new AddinExpress.AddIns.AdxControls.ContextMenu();
			this.contextExportAll = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextExport = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextExportRowsAll = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextExportColumnsAll = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextExportHighlighted = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextExportRowsHighlighted = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextExportColumnsHighlighted = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextSelectAll = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextSelect = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextSelectRows = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextSelectColumns = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextSelectHighlighted = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextSelectRowsHighlighted = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextSelectColumnsHighlighted = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextExpandAll = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextCollapseAll = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextExportAllRows = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextPopupSelectAll = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextPopupUnselectAll = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.contextMinus = new AddinExpress.AddIns.AdxControls.ContextMenuItem();
			this.timerSelectionChange = new System.Windows.Forms.Timer(this.components);
			this.mainTemplate.HeaderPanel.SuspendLayout();
			this.mainTemplate.InnerPanel.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageSearchIn.SuspendLayout();
			this.panelControl6.SuspendLayout();
			this.panelControl1.SuspendLayout();
			this.panelGroupSelection.SuspendLayout();
			this.panelGroupShortCut.SuspendLayout();
			this.panelGroupOptions.SuspendLayout();
			this.panelGroupLookIn.SuspendLayout();
			this.tabPageResults.SuspendLayout();
			this.contextMenuSelect.SuspendLayout();
			this.contextMenuExport.SuspendLayout();
			this.contextMenuFind.SuspendLayout();
			this.contextMenuReplace.SuspendLayout();
			this.contextMenuResults.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainTemplate
			// 
			this.mainTemplate.BackColor = Color.White;
			this.mainTemplate.BackgroundImageLayout = ImageLayout.Stretch;
			this.mainTemplate.BottomPanel.AdditionalLeftIndent = -5;
			this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
			this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.BottomPanel.Name = "panelBottom";
			this.mainTemplate.BottomPanel.NeverShowActivateButton = false;
			this.mainTemplate.BottomPanel.ShowAboutButton = true;
			this.mainTemplate.BottomPanel.ShowActivateButton = false;
			this.mainTemplate.BottomPanel.ShowBarMenu = true;
			this.mainTemplate.BottomPanel.ShowCollectionHelp = false;
			this.mainTemplate.BottomPanel.ShowHelpButton = true;
			this.mainTemplate.BottomPanel.ShowHomeButton = false;
			this.mainTemplate.BottomPanel.ShowLogoButton = false;
			this.mainTemplate.BottomPanel.ShowNoticeButton = false;
			this.mainTemplate.BottomPanel.ShowOptionsButton = false;
			this.mainTemplate.BottomPanel.ShowSupportButton = true;
			this.mainTemplate.BottomPanel.TabIndex = 6;
			this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
			this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTemplate.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.mainTemplate.HeaderPanel.Controls.Add(this.buttonFind);
			this.mainTemplate.HeaderPanel.Controls.Add(this.labelFind);
			this.mainTemplate.HeaderPanel.Controls.Add(this.comboBoxFind);
			this.mainTemplate.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mainTemplate.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.HeaderPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.mainTemplate.HeaderPanel.Name = "Header";
			this.mainTemplate.HeaderPanel.PanelType = PanelType.ContainerOptionControl;
			this.mainTemplate.HeaderPanel.Size = new System.Drawing.Size(316, 63);
			this.mainTemplate.HeaderPanel.TabIndex = 0;
			this.mainTemplate.HeaderPanel.Text = null;
			this.mainTemplate.HeaderPanelHeight = 63;
			this.mainTemplate.InnerPanel.Controls.Add(this.panelMain);
			this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 63);
			this.mainTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(0);
			this.mainTemplate.InnerPanel.Name = "Panel";
			this.mainTemplate.InnerPanel.PanelType = PanelType.ContainerOptionControl;
			this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(316, 577);
			this.mainTemplate.InnerPanel.TabIndex = 1;
			this.mainTemplate.InnerPanel.Text = null;
			this.mainTemplate.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.mainTemplate.MinimumSize = new System.Drawing.Size(230, 580);
			this.mainTemplate.Name = "mainTemplate";
			this.mainTemplate.ShowAboutButton = true;
			this.mainTemplate.ShowActivateButton = false;
			this.mainTemplate.ShowBarMenu = true;
			this.mainTemplate.ShowHeaderPanel = true;
			this.mainTemplate.ShowHelpButton = true;
			this.mainTemplate.ShowLogoButton = false;
			this.mainTemplate.ShowNoticeButton = false;
			this.mainTemplate.ShowOptionsButton = false;
			this.mainTemplate.ShowSupportButton = true;
			this.mainTemplate.Size = new System.Drawing.Size(316, 640);
			this.mainTemplate.TabIndex = 0;
			this.mainTemplate.ThreadInfoProperties = null;
			this.mainTemplate.UseAutoScroll = false;
			this.mainTemplate.SizeChanged += new System.EventHandler(this.onMainPanel_SizeChanged);
			// 
			// buttonFind
			// 
			this.buttonFind.Badge = -1;
			this.buttonFind.BadgePaddings = new Padding(0);
			this.buttonFind.ButtonType = AddinExpress.AddIns.AdxControls.ButtonType.ActionsCommandPrimary;
			this.buttonFind.Image = null;
			this.buttonFind.Location = new System.Drawing.Point(269, 23);
			this.buttonFind.Name = "buttonFind";
			this.buttonFind.Size = new System.Drawing.Size(78, 24);
			this.buttonFind.TabIndex = 2;
			this.buttonFind.Text = "Find all";
			this.buttonFind.WithArrow = false;
			this.buttonFind.Click += new System.EventHandler(this.onButtonFind_Click);
			// 
			// labelFind
			// 
			this.labelFind.AutoSize = true;
			this.labelFind.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelFind.LabelType = AddinExpress.AddIns.AdxControls.LabelType.General;
			this.labelFind.Location = new System.Drawing.Point(11, 27);
			this.labelFind.Name = "labelFind";
			this.labelFind.Size = new System.Drawing.Size(55, 15);
			this.labelFind.TabIndex = 0;
			this.labelFind.Text = "Find what:";
			// 
			// comboBoxFind
			// 
			this.comboBoxFind.AllowDrop = true;
			this.comboBoxFind.AllowOnlyNumbers = false;
			this.comboBoxFind.AllowPopupWhenTextChanged = true;
			this.comboBoxFind.AutoResetErrorMode = true;
			this.comboBoxFind.ErrorMode = AddinExpress.AddIns.AdxControls.TextBoxErrorMode.SimpleMode;
			this.comboBoxFind.IsDropDown = false;
			this.comboBoxFind.IsSymbolsTyping = false;
			this.comboBoxFind.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxFind.Items")));
			this.comboBoxFind.Location = new System.Drawing.Point(71, 23);
			this.comboBoxFind.MaxLength = 32767;
			this.comboBoxFind.MaxPopupItemsCount = 10;
			this.comboBoxFind.Multiline = false;
			this.comboBoxFind.Name = "comboBoxFind";
			this.comboBoxFind.PasswordChar = '\0';
			this.comboBoxFind.Placeholder = null;
			this.comboBoxFind.SelectedIndex = -1;
			this.comboBoxFind.ShowDropButton = true;
			this.comboBoxFind.Size = new System.Drawing.Size(191, 24);
			this.comboBoxFind.TabIndex = 1;
			this.comboBoxFind.UseDefaultStyle = true;
			this.comboBoxFind.Value = "";
			this.comboBoxFind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onComboBoxFind_KeyDown);
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.tabControl);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Padding = new System.Windows.Forms.Padding(11, 14, 11, 16);
			this.panelMain.PanelType = PanelType.ContainerOptionControl;
			this.panelMain.Size = new System.Drawing.Size(316, 577);
			this.panelMain.TabIndex = 3;
			this.panelMain.Text = null;
			// 
			// tabControl
			// 
			this.tabControl.ActiveTabIndex = 0;
			this.tabControl.Controls.Add(this.tabPageSearchIn);
			this.tabControl.Controls.Add(this.tabPageResults);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(11, 14);
			this.tabControl.Name = "tabControl";
			this.tabControl.ShowHeader = true;
			this.tabControl.Size = new System.Drawing.Size(294, 547);
			this.tabControl.TabIndex = 0;
			this.tabControl.TabPages.Add(this.tabPageSearchIn);
			this.tabControl.TabPages.Add(this.tabPageResults);
			this.tabControl.TabType = AddinExpress.AddIns.AdxControls.TabType.Strip;
			this.tabControl.TabChanged += new System.EventHandler(this.onTabControl_TabChanged);
			// 
			// tabPageSearchIn
			// 
			this.tabPageSearchIn.BackColor = System.Drawing.Color.Transparent;
			this.tabPageSearchIn.Controls.Add(this.panelControl6);
			this.tabPageSearchIn.Controls.Add(this.panelControl1);
			this.tabPageSearchIn.Location = new System.Drawing.Point(1, 24);
			this.tabPageSearchIn.Margin = new System.Windows.Forms.Padding(0);
			this.tabPageSearchIn.Name = "tabPageSearchIn";
			this.tabPageSearchIn.Padding = new System.Windows.Forms.Padding(6, 6, 2, 3);
			this.tabPageSearchIn.PanelType = PanelType.General;
			this.tabPageSearchIn.Size = new System.Drawing.Size(292, 522);
			this.tabPageSearchIn.TabIndex = 0;
			this.tabPageSearchIn.Text = "Search in";
			// 
			// panelControl6
			// 
			this.panelControl6.Controls.Add(this.treeSearchIn);
			this.panelControl6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl6.Location = new System.Drawing.Point(6, 6);
			this.panelControl6.Margin = new System.Windows.Forms.Padding(0);
			this.panelControl6.Name = "panelControl6";
			this.panelControl6.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.panelControl6.PanelType = PanelType.General;
			this.panelControl6.Size = new System.Drawing.Size(153, 513);
			this.panelControl6.TabIndex = 1;
			this.panelControl6.Text = null;
			// 
			// treeSearchIn
			// 
			this.treeSearchIn.AutoHeightMaxValue = 0;
			this.treeSearchIn.ColumnHeadersVisible = true;
			this.treeSearchIn.Columns.Add(this.tableColumnNames);
			this.treeSearchIn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeSearchIn.EditorBehavior = AddinExpress.AddIns.AdxControls.TableEditorBehavior.None;
			this.treeSearchIn.HighlightCheckedNode = false;
			this.treeSearchIn.HighlightedText = null;
			this.treeSearchIn.Location = new System.Drawing.Point(0, 10);
			this.treeSearchIn.Margin = new System.Windows.Forms.Padding(4);
			this.treeSearchIn.MultiSelect = false;
			this.treeSearchIn.Name = "treeSearchIn";
			this.treeSearchIn.ShowCheckboxes = true;
			this.treeSearchIn.Size = new System.Drawing.Size(153, 503);
			this.treeSearchIn.TabIndex = 1;
			this.treeSearchIn.UseDefaultStyle = true;
			this.treeSearchIn.NodeCheckedChanging += new AddinExpress.AddIns.AdxControls.TableCheckedChangingEventHandler(this.onTreeSearchIn_NodeCheckedChanging);
			this.treeSearchIn.FocusedNodeChanged += new AddinExpress.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.onTreeSearchIn_FocusedNodeChanged);
			this.treeSearchIn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.onTreeSearchIn_MouseClick);
			this.tableColumnNames.AllowHighlightText = true;
			this.tableColumnNames.AllowSort = false;
			this.tableColumnNames.Caption = "Workbooks";
			this.tableColumnNames.Checked = false;
			this.tableColumnNames.ColumnType = AddinExpress.AddIns.AdxControls.TableColumnType.Text;
			this.tableColumnNames.FieldName = "Workbooks";
			this.tableColumnNames.Fixed = false;
			this.tableColumnNames.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnNames.Items")));
			this.tableColumnNames.MaxPopupItemsCount = 10;
			this.tableColumnNames.MinimumWidth = 5;
			this.tableColumnNames.NullValue = "";
			this.tableColumnNames.ShowHeaderCheckBox = false;
			this.tableColumnNames.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnNames.Visible = true;
			this.tableColumnNames.Width = 75;
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.panelGroupSelection);
			this.panelControl1.Controls.Add(this.panelGroupShortCut);
			this.panelControl1.Controls.Add(this.panelGroupOptions);
			this.panelControl1.Controls.Add(this.panelGroupLookIn);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelControl1.Location = new System.Drawing.Point(159, 6);
			this.panelControl1.Margin = new System.Windows.Forms.Padding(0);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.PanelType = PanelType.ContainerOptionControl;
			this.panelControl1.Size = new System.Drawing.Size(131, 513);
			this.panelControl1.TabIndex = 2;
			this.panelControl1.Text = null;
			// 
			// panelGroupSelection
			// 
			this.panelGroupSelection.Controls.Add(this.labelSelection);
			this.panelGroupSelection.Controls.Add(this.textBoxRange);
			this.panelGroupSelection.Controls.Add(this.radioSelection);
			this.panelGroupSelection.Controls.Add(this.radioSelectActive);
			this.panelGroupSelection.Controls.Add(this.radioSelectAll);
			this.panelGroupSelection.Location = new System.Drawing.Point(0, 224);
			this.panelGroupSelection.Name = "panelGroupSelection";
			this.panelGroupSelection.PanelType = PanelType.ContainerOptionControl;
			this.panelGroupSelection.Size = new System.Drawing.Size(128, 131);
			this.panelGroupSelection.TabIndex = 4;
			this.panelGroupSelection.Text = null;
			// 
			// labelSelection
			// 
			this.labelSelection.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelSelection.LabelType = AddinExpress.AddIns.AdxControls.LabelType.Group;
			this.labelSelection.Location = new System.Drawing.Point(12, 6);
			this.labelSelection.Name = "labelSelection";
			this.labelSelection.Size = new System.Drawing.Size(113, 19);
			this.labelSelection.TabIndex = 5;
			this.labelSelection.Text = "labelControl2";
			this.textBoxRange.AllowOnlyNumbers = false;
			this.textBoxRange.AutoResetErrorMode = true;
			this.textBoxRange.CheckRangeAddress = false;
			this.textBoxRange.Enabled = false;
			this.textBoxRange.EnableEvents = true;
			this.textBoxRange.ErrorFrame = false;
			this.textBoxRange.ErrorMode = AddinExpress.AddIns.AdxControls.TextBoxErrorMode.SimpleMode;
			this.textBoxRange.Location = new System.Drawing.Point(24, 104);
			this.textBoxRange.MaxLength = 32767;
			this.textBoxRange.Multiline = false;
			this.textBoxRange.Name = "textBoxRange";
			this.textBoxRange.PasswordChar = '\0';
			this.textBoxRange.Placeholder = null;
			this.textBoxRange.RangeAddress = "";
			this.textBoxRange.ReadOnly = false;
			this.textBoxRange.SelectRange = false;
			this.textBoxRange.SelectRangeButtonVisible = true;
			this.textBoxRange.ShowButtonsOnlyFocused = false;
			this.textBoxRange.Size = new System.Drawing.Size(102, 24);
			this.textBoxRange.TabIndex = 3;
			this.textBoxRange.UseDefaultStyle = true;
			this.textBoxRange.ButtonClick += new System.EventHandler(this.onTextBoxRange_ButtonClick);
			// 
			// radioSelection
			// 
			this.radioSelection.AutoSize = true;
			this.radioSelection.Location = new System.Drawing.Point(23, 76);
			this.radioSelection.Name = "radioSelection";
			this.radioSelection.Size = new System.Drawing.Size(69, 19);
			this.radioSelection.TabIndex = 2;
			this.radioSelection.Text = "Selection";
			this.radioSelection.UseDefaultStyle = true;
			this.radioSelection.CheckedChanged += new System.EventHandler(this.onRadioSelectActive_CheckedChanged);
			// 
			// radioSelectActive
			// 
			this.radioSelectActive.AutoSize = true;
			this.radioSelectActive.Location = new System.Drawing.Point(23, 52);
			this.radioSelectActive.Name = "radioSelectActive";
			this.radioSelectActive.Size = new System.Drawing.Size(85, 19);
			this.radioSelectActive.TabIndex = 1;
			this.radioSelectActive.Text = "Active sheet";
			this.radioSelectActive.UseDefaultStyle = true;
			this.radioSelectActive.CheckedChanged += new System.EventHandler(this.onRadioSelectActive_CheckedChanged);
			// 
			// radioSelectAll
			// 
			this.radioSelectAll.AutoSize = true;
			this.radioSelectAll.Checked = true;
			this.radioSelectAll.Location = new System.Drawing.Point(23, 28);
			this.radioSelectAll.Name = "radioSelectAll";
			this.radioSelectAll.Size = new System.Drawing.Size(71, 19);
			this.radioSelectAll.TabIndex = 0;
			this.radioSelectAll.TabStop = true;
			this.radioSelectAll.Text = "All sheets";
			this.radioSelectAll.UseDefaultStyle = true;
			this.radioSelectAll.CheckedChanged += new System.EventHandler(this.onRadioSelectAll_CheckedChanged);
			// 
			// panelGroupShortCut
			// 
			this.panelGroupShortCut.BorderStyle = BorderStyle;
			this.panelGroupShortCut.Controls.Add(this.labelShortCut);
			this.panelGroupShortCut.Controls.Add(this.radioShotCutCAF);
			this.panelGroupShortCut.Controls.Add(this.radioShotCutCF);
			this.panelGroupShortCut.Controls.Add(this.radioShotCutNone);
			this.panelGroupShortCut.Location = new System.Drawing.Point(0, 375);
			this.panelGroupShortCut.Name = "panelGroupShortCut";
			this.panelGroupShortCut.PanelType = PanelType.ContainerOptionControl;
			this.panelGroupShortCut.Size = new System.Drawing.Size(128, 106);
			this.panelGroupShortCut.TabIndex = 5;
			this.panelGroupShortCut.Text = null;
			// 
			// labelShortCut
			// 
			this.labelShortCut.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelShortCut.LabelType = AddinExpress.AddIns.AdxControls.LabelType.Group;
			this.labelShortCut.Location = new System.Drawing.Point(12, 8);
			this.labelShortCut.Name = "labelShortCut";
			this.labelShortCut.Size = new System.Drawing.Size(74, 15);
			this.labelShortCut.TabIndex = 5;
			this.labelShortCut.Text = "labelControl2";
			// 
			// radioShotCutCAF
			// 
			this.radioShotCutCAF.AutoSize = true;
			this.radioShotCutCAF.Location = new System.Drawing.Point(23, 78);
			this.radioShotCutCAF.Name = "radioShotCutCAF";
			this.radioShotCutCAF.Size = new System.Drawing.Size(77, 19);
			this.radioShotCutCAF.TabIndex = 2;
			this.radioShotCutCAF.Tag = "2";
			this.radioShotCutCAF.Text = "Ctrl+Alt+F";
			this.radioShotCutCAF.UseDefaultStyle = true;
			this.radioShotCutCAF.CheckedChanged += new System.EventHandler(this.onRadioUseShortCut_CheckedChanged);
			// 
			// radioShotCutCF
			// 
			this.radioShotCutCF.AutoSize = true;
			this.radioShotCutCF.Location = new System.Drawing.Point(23, 54);
			this.radioShotCutCF.Name = "radioShotCutCF";
			this.radioShotCutCF.Size = new System.Drawing.Size(54, 19);
			this.radioShotCutCF.TabIndex = 1;
			this.radioShotCutCF.Tag = "1";
			this.radioShotCutCF.Text = "Ctrl+F";
			this.radioShotCutCF.UseDefaultStyle = true;
			this.radioShotCutCF.CheckedChanged += new System.EventHandler(this.onRadioUseShortCut_CheckedChanged);
			// 
			// radioShotCutNone
			// 
			this.radioShotCutNone.AutoSize = true;
			this.radioShotCutNone.Checked = true;
			this.radioShotCutNone.Location = new System.Drawing.Point(23, 30);
			this.radioShotCutNone.Name = "radioShotCutNone";
			this.radioShotCutNone.Size = new System.Drawing.Size(50, 19);
			this.radioShotCutNone.TabIndex = 0;
			this.radioShotCutNone.TabStop = true;
			this.radioShotCutNone.Tag = "0";
			this.radioShotCutNone.Text = "None";
			this.radioShotCutNone.UseDefaultStyle = true;
			this.radioShotCutNone.CheckedChanged += new System.EventHandler(this.onRadioUseShortCut_CheckedChanged);
			// 
			// panelGroupOptions
			// 
			this.panelGroupOptions.Controls.Add(this.labelOptions);
			this.panelGroupOptions.Controls.Add(this.checkBoxEntireCell);
			this.panelGroupOptions.Controls.Add(this.checkBoxMatchCase);
			this.panelGroupOptions.Location = new System.Drawing.Point(0, 140);
			this.panelGroupOptions.Name = "panelGroupOptions";
			this.panelGroupOptions.PanelType = PanelType.ContainerOptionControl;
			this.panelGroupOptions.Size = new System.Drawing.Size(128, 78);
			this.panelGroupOptions.TabIndex = 3;
			this.panelGroupOptions.Text = null;
			// 
			// labelOptions
			// 
			this.labelOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelOptions.LabelType = AddinExpress.AddIns.AdxControls.LabelType.Group;
			this.labelOptions.Location = new System.Drawing.Point(12, 6);
			this.labelOptions.Name = "labelOptions";
			this.labelOptions.Size = new System.Drawing.Size(113, 19);
			this.labelOptions.TabIndex = 5;
			this.labelOptions.Text = "labelControl2";
			// 
			// checkBoxEntireCell
			// 
			this.checkBoxEntireCell.AutoSize = true;
			this.checkBoxEntireCell.Location = new System.Drawing.Point(23, 52);
			this.checkBoxEntireCell.Name = "checkBoxEntireCell";
			this.checkBoxEntireCell.Size = new System.Drawing.Size(72, 19);
			this.checkBoxEntireCell.TabIndex = 1;
			this.checkBoxEntireCell.Text = "Entire cell";
			this.checkBoxEntireCell.UseDefaultStyle = true;
			this.checkBoxEntireCell.CheckedChanged += new System.EventHandler(this.onCheckBoxEntireCell_CheckedChanged);
			// 
			// checkBoxMatchCase
			// 
			this.checkBoxMatchCase.AutoSize = true;
			this.checkBoxMatchCase.Location = new System.Drawing.Point(23, 28);
			this.checkBoxMatchCase.Name = "checkBoxMatchCase";
			this.checkBoxMatchCase.Size = new System.Drawing.Size(81, 19);
			this.checkBoxMatchCase.TabIndex = 0;
			this.checkBoxMatchCase.Text = "Match case";
			this.checkBoxMatchCase.UseDefaultStyle = true;
			this.checkBoxMatchCase.CheckedChanged += new System.EventHandler(this.onCheckBoxMatchCase_CheckedChanged);
			// 
			// panelGroupLookIn
			// 
			this.panelGroupLookIn.Controls.Add(this.labelLookIn);
			this.panelGroupLookIn.Controls.Add(this.checkBoxHyperlink);
			this.panelGroupLookIn.Controls.Add(this.checkBoxComment);
			this.panelGroupLookIn.Controls.Add(this.checkBoxFormula);
			this.panelGroupLookIn.Controls.Add(this.checkBoxValue);
			this.panelGroupLookIn.Location = new System.Drawing.Point(0, 5);
			this.panelGroupLookIn.Name = "panelGroupLookIn";
			this.panelGroupLookIn.PanelType = PanelType.ContainerOptionControl;
			this.panelGroupLookIn.Size = new System.Drawing.Size(128, 127);
			this.panelGroupLookIn.TabIndex = 2;
			this.panelGroupLookIn.Text = null;
			// 
			// labelLookIn
			// 
			this.labelLookIn.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelLookIn.LabelType = AddinExpress.AddIns.AdxControls.LabelType.Group;
			this.labelLookIn.Location = new System.Drawing.Point(12, 9);
			this.labelLookIn.Name = "labelLookIn";
			this.labelLookIn.Size = new System.Drawing.Size(113, 19);
			this.labelLookIn.TabIndex = 4;
			this.labelLookIn.Text = "labelControl2";
			// 
			// checkBoxHyperlink
			// 
			this.checkBoxHyperlink.AutoSize = true;
			this.checkBoxHyperlink.Location = new System.Drawing.Point(23, 103);
			this.checkBoxHyperlink.Name = "checkBoxHyperlink";
			this.checkBoxHyperlink.Size = new System.Drawing.Size(72, 19);
			this.checkBoxHyperlink.TabIndex = 3;
			this.checkBoxHyperlink.Text = "Hyperlink";
			this.checkBoxHyperlink.UseDefaultStyle = true;
			this.checkBoxHyperlink.CheckedChanged += new System.EventHandler(this.onCheckBoxValue_CheckedChanged);
			// 
			// checkBoxComment
			// 
			this.checkBoxComment.AutoSize = true;
			this.checkBoxComment.Location = new System.Drawing.Point(23, 79);
			this.checkBoxComment.Name = "checkBoxComment";
			this.checkBoxComment.Size = new System.Drawing.Size(75, 19);
			this.checkBoxComment.TabIndex = 2;
			this.checkBoxComment.Text = "Comment";
			this.checkBoxComment.UseDefaultStyle = true;
			this.checkBoxComment.CheckedChanged += new System.EventHandler(this.onCheckBoxValue_CheckedChanged);
			// 
			// checkBoxFormula
			// 
			this.checkBoxFormula.AutoSize = true;
			this.checkBoxFormula.Location = new System.Drawing.Point(23, 55);
			this.checkBoxFormula.Name = "checkBoxFormula";
			this.checkBoxFormula.Size = new System.Drawing.Size(65, 19);
			this.checkBoxFormula.TabIndex = 1;
			this.checkBoxFormula.Text = "Formula";
			this.checkBoxFormula.UseDefaultStyle = true;
			this.checkBoxFormula.CheckedChanged += new System.EventHandler(this.onCheckBoxValue_CheckedChanged);
			// 
			// checkBoxValue
			// 
			this.checkBoxValue.AutoSize = true;
			this.checkBoxValue.Checked = true;
			this.checkBoxValue.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxValue.Location = new System.Drawing.Point(23, 31);
			this.checkBoxValue.Name = "checkBoxValue";
			this.checkBoxValue.Size = new System.Drawing.Size(49, 19);
			this.checkBoxValue.TabIndex = 0;
			this.checkBoxValue.Text = "Value";
			this.checkBoxValue.UseDefaultStyle = true;
			this.checkBoxValue.CheckedChanged += new System.EventHandler(this.onCheckBoxValue_CheckedChanged);
			// 
			// tabPageResults
			// 
			this.tabPageResults.BackColor = System.Drawing.Color.Transparent;
			this.tabPageResults.Controls.Add(this.buttonExportPopup);
			this.tabPageResults.Controls.Add(this.buttonSelectPopup);
			this.tabPageResults.Controls.Add(this.buttonSelect);
			this.tabPageResults.Controls.Add(this.buttonExport);
			this.tabPageResults.Controls.Add(this.labelReplace);
			this.tabPageResults.Controls.Add(this.buttonReplaceAll);
			this.tabPageResults.Controls.Add(this.comboBoxReplace);
			this.tabPageResults.Controls.Add(this.buttonReplace);
			this.tabPageResults.Controls.Add(this.treeResults);
			this.tabPageResults.Location = new System.Drawing.Point(1, 24);
			this.tabPageResults.Margin = new System.Windows.Forms.Padding(0);
			this.tabPageResults.Name = "tabPageResults";
			this.tabPageResults.Padding = new System.Windows.Forms.Padding(5, 6, 5, 3);
			this.tabPageResults.PanelType = PanelType.General;
			this.tabPageResults.Size = new System.Drawing.Size(292, 522);
			this.tabPageResults.TabIndex = 1;
			this.tabPageResults.Text = "Search results";
			this.tabPageResults.SizeChanged += new System.EventHandler(this.onMainPanel_SizeChanged);
			// 
			// buttonExportPopup
			// 
			this.buttonExportPopup.Badge = -1;
			this.buttonExportPopup.BadgePaddings = new Padding(0);
			this.buttonExportPopup.ButtonType = AddinExpress.AddIns.AdxControls.ButtonType.SettingsSecondary;
			this.buttonExportPopup.Image = null;
			this.buttonExportPopup.Location = new System.Drawing.Point(165, 447);
			this.buttonExportPopup.Name = "buttonExportPopup";
			this.buttonExportPopup.Size = new System.Drawing.Size(24, 24);
			this.buttonExportPopup.TabIndex = 6;
			this.buttonExportPopup.Text = null;
			this.buttonExportPopup.UseVisualStyleBackColor = true;
			this.buttonExportPopup.WithArrow = true;
			this.buttonExportPopup.Click += new System.EventHandler(this.onButtonExportPopup_Click);
			// 
			// buttonSelectPopup
			// 
			this.buttonSelectPopup.Badge = -1;
			this.buttonSelectPopup.BadgePaddings = new Padding(0);
			this.buttonSelectPopup.ButtonType = AddinExpress.AddIns.AdxControls.ButtonType.SettingsSecondary;
			this.buttonSelectPopup.Image = null;
			this.buttonSelectPopup.Location = new System.Drawing.Point(286, 447);
			this.buttonSelectPopup.Name = "buttonSelectPopup";
			this.buttonSelectPopup.Size = new System.Drawing.Size(24, 24);
			this.buttonSelectPopup.TabIndex = 8;
			this.buttonSelectPopup.Text = null;
			this.buttonSelectPopup.UseVisualStyleBackColor = true;
			this.buttonSelectPopup.WithArrow = true;
			this.buttonSelectPopup.Click += new System.EventHandler(this.onButtonExportPopup_Click);
			// 
			// buttonSelect
			// 
			this.buttonSelect.Badge = -1;
			this.buttonSelect.BadgePaddings = new Padding(0);
			this.buttonSelect.ButtonType = AddinExpress.AddIns.AdxControls.ButtonType.SettingsSecondary;
			this.buttonSelect.Image = null;
			this.buttonSelect.Location = new System.Drawing.Point(198, 447);
			this.buttonSelect.Name = "buttonSelect";
			this.buttonSelect.Size = new System.Drawing.Size(91, 24);
			this.buttonSelect.TabIndex = 7;
			this.buttonSelect.Text = "Select cells";
			this.buttonSelect.WithArrow = false;
			this.buttonSelect.Click += new System.EventHandler(this.onButtonSelect_Click);
			// 
			// buttonExport
			// 
			this.buttonExport.Badge = -1;
			this.buttonExport.BadgePaddings = new Padding(0);
			this.buttonExport.ButtonType = AddinExpress.AddIns.AdxControls.ButtonType.SettingsSecondary;
			this.buttonExport.Image = null;
			this.buttonExport.Location = new System.Drawing.Point(79, 447);
			this.buttonExport.Name = "buttonExport";
			this.buttonExport.Size = new System.Drawing.Size(87, 24);
			this.buttonExport.TabIndex = 5;
			this.buttonExport.Text = "Export all";
			this.buttonExport.WithArrow = false;
			this.buttonExport.Click += new System.EventHandler(this.onButtonExport_Click);
			// 
			// labelReplace
			// 
			this.labelReplace.AutoSize = true;
			this.labelReplace.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelReplace.LabelType = AddinExpress.AddIns.AdxControls.LabelType.General;
			this.labelReplace.Location = new System.Drawing.Point(11, 20);
			this.labelReplace.Name = "labelReplace";
			this.labelReplace.Size = new System.Drawing.Size(70, 15);
			this.labelReplace.TabIndex = 0;
			this.labelReplace.Text = "Replace with:";
			// 
			// buttonReplaceAll
			// 
			this.buttonReplaceAll.Badge = -1;
			this.buttonReplaceAll.BadgePaddings = new Padding(0);
			this.buttonReplaceAll.ButtonType = AddinExpress.AddIns.AdxControls.ButtonType.SettingsSecondary;
			this.buttonReplaceAll.Image = null;
			this.buttonReplaceAll.Location = new System.Drawing.Point(220, 52);
			this.buttonReplaceAll.Name = "buttonReplaceAll";
			this.buttonReplaceAll.Size = new System.Drawing.Size(90, 24);
			this.buttonReplaceAll.TabIndex = 3;
			this.buttonReplaceAll.Text = "Replace all";
			this.buttonReplaceAll.WithArrow = false;
			this.buttonReplaceAll.Click += new System.EventHandler(this.onButtonReplaceAll_Click);
			// 
			// comboBoxReplace
			// 
			this.comboBoxReplace.AllowOnlyNumbers = false;
			this.comboBoxReplace.AllowPopupWhenTextChanged = true;
			this.comboBoxReplace.AutoResetErrorMode = true;
			this.comboBoxReplace.ErrorMode = AddinExpress.AddIns.AdxControls.TextBoxErrorMode.SimpleMode;
			this.comboBoxReplace.IsDropDown = false;
			this.comboBoxReplace.IsSymbolsTyping = false;
			this.comboBoxReplace.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxReplace.Items")));
			this.comboBoxReplace.Location = new System.Drawing.Point(86, 16);
			this.comboBoxReplace.MaxLength = 32767;
			this.comboBoxReplace.MaxPopupItemsCount = 10;
			this.comboBoxReplace.Multiline = false;
			this.comboBoxReplace.Name = "comboBoxReplace";
			this.comboBoxReplace.PasswordChar = '\0';
			this.comboBoxReplace.Placeholder = null;
			this.comboBoxReplace.SelectedIndex = -1;
			this.comboBoxReplace.ShowDropButton = true;
			this.comboBoxReplace.Size = new System.Drawing.Size(224, 24);
			this.comboBoxReplace.TabIndex = 1;
			this.comboBoxReplace.UseDefaultStyle = true;
			this.comboBoxReplace.Value = "";
			this.comboBoxReplace.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onComboBoxReplace_KeyDown);
			// 
			// buttonReplace
			// 
			this.buttonReplace.Badge = -1;
			this.buttonReplace.BadgePaddings = new Padding(0);
			this.buttonReplace.ButtonType = AddinExpress.AddIns.AdxControls.ButtonType.SettingsSecondary;
			this.buttonReplace.Image = null;
			this.buttonReplace.Location = new System.Drawing.Point(129, 52);
			this.buttonReplace.Name = "buttonReplace";
			this.buttonReplace.Size = new System.Drawing.Size(84, 24);
			this.buttonReplace.TabIndex = 2;
			this.buttonReplace.Text = "Replace";
			this.buttonReplace.WithArrow = false;
			this.buttonReplace.Click += new System.EventHandler(this.onButtonReplace_Click);
			// 
			// treeResults
			// 
			this.treeResults.AutoHeightMaxValue = 0;
			this.treeResults.ColumnHeadersVisible = true;
			this.treeResults.Columns.Add(this.tableColumnAddress);
			this.treeResults.Columns.Add(this.tableColumnResultsType);
			this.treeResults.Columns.Add(this.tableColumnResults);
			this.treeResults.Columns.Add(this.tableColumnKey);
			this.treeResults.EditorBehavior = AddinExpress.AddIns.AdxControls.TableEditorBehavior.None;
			this.treeResults.HighlightedText = null;
			this.treeResults.Location = new System.Drawing.Point(3, 93);
			this.treeResults.MultiSelect = true;
			this.treeResults.Name = "treeResults";
			this.treeResults.Size = new System.Drawing.Size(316, 336);
			this.treeResults.TabIndex = 4;
			this.treeResults.UseDefaultStyle = true;
			this.treeResults.NodeValueChanged += new AddinExpress.AddIns.AdxControls.TableValueChangedEventHandler(this.onTreeResults_NodeValueChanged);
			this.treeResults.FocusedNodeChanged += new AddinExpress.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.onTreeResults_FocusedNodeChanged);
			this.treeResults.NodeRightClick += new AddinExpress.AddIns.AdxControls.TableNodeClickEventHandler(this.onTreeResults_NodeRightClick);
			this.treeResults.BeforeEditorShown += new AddinExpress.AddIns.AdxControls.TableEditorEventHandler(this.onTreeResults_BeforeEditorShown);
			this.tableColumnAddress.AllowHighlightText = false;
			this.tableColumnAddress.AllowSort = false;
			this.tableColumnAddress.Caption = "Address";
			this.tableColumnAddress.Checked = false;
			this.tableColumnAddress.ColumnType = AddinExpress.AddIns.AdxControls.TableColumnType.Text;
			this.tableColumnAddress.FieldName = "Address";
			this.tableColumnAddress.Fixed = false;
			this.tableColumnAddress.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnAddress.Items")));
			this.tableColumnAddress.MaxPopupItemsCount = 10;
			this.tableColumnAddress.MinimumWidth = 5;
			this.tableColumnAddress.NullValue = "";
			this.tableColumnAddress.ShowHeaderCheckBox = false;
			this.tableColumnAddress.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnAddress.Visible = true;
			this.tableColumnAddress.Width = 110;
			this.tableColumnResultsType.AllowHighlightText = false;
			this.tableColumnResultsType.AllowSort = false;
			this.tableColumnResultsType.Caption = "Type";
			this.tableColumnResultsType.Checked = false;
			this.tableColumnResultsType.ColumnType = AddinExpress.AddIns.AdxControls.TableColumnType.Text;
			this.tableColumnResultsType.FieldName = "Type";
			this.tableColumnResultsType.Fixed = false;
			this.tableColumnResultsType.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnResultsType.Items")));
			this.tableColumnResultsType.MaxPopupItemsCount = 10;
			this.tableColumnResultsType.MinimumWidth = 5;
			this.tableColumnResultsType.NullValue = "";
			this.tableColumnResultsType.ShowHeaderCheckBox = false;
			this.tableColumnResultsType.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnResultsType.Visible = true;
			this.tableColumnResultsType.Width = 51;
			this.tableColumnResults.AllowHighlightText = true;
			this.tableColumnResults.AllowSort = true;
			this.tableColumnResults.Caption = "Value";
			this.tableColumnResults.Checked = false;
			this.tableColumnResults.ColumnType = AddinExpress.AddIns.AdxControls.TableColumnType.Text;
			this.tableColumnResults.FieldName = "Value";
			this.tableColumnResults.Fixed = false;
			this.tableColumnResults.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnResults.Items")));
			this.tableColumnResults.MaxPopupItemsCount = 10;
			this.tableColumnResults.MinimumWidth = 5;
			this.tableColumnResults.NullValue = "";
			this.tableColumnResults.ShowHeaderCheckBox = false;
			this.tableColumnResults.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnResults.Visible = true;
			this.tableColumnResults.Width = 100;
			this.tableColumnKey.AllowHighlightText = true;
			this.tableColumnKey.AllowSort = false;
			this.tableColumnKey.Caption = "Key";
			this.tableColumnKey.Checked = false;
			this.tableColumnKey.ColumnType = AddinExpress.AddIns.AdxControls.TableColumnType.Text;
			this.tableColumnKey.FieldName = "Key";
			this.tableColumnKey.Fixed = false;
			this.tableColumnKey.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnKey.Items")));
			this.tableColumnKey.MaxPopupItemsCount = 10;
			this.tableColumnKey.MinimumWidth = 5;
			this.tableColumnKey.NullValue = "";
			this.tableColumnKey.ShowHeaderCheckBox = false;
			this.tableColumnKey.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnKey.Visible = false;
			this.tableColumnKey.Width = 75;
			// 
			// contextMenuSelect
			// 
			this.contextMenuSelect.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.contextMenuSelect.Items.AddRange(new ContextMenuItem[] {
												this.contextSelectAllRows,
												this.contextSelectAllColumns,
												this.contextSelectSelected,
												this.contextSelectSelectedRows,
												this.contextSelectSelectedColumns});
			this.contextMenuSelect.Name = "mnuSelect";
			this.contextMenuSelect.Size = new System.Drawing.Size(303, 154);
			this.contextMenuSelect.UseDefaultStyle = true;
			// 
			// contextSelectAllRows
			// 
			this.contextSelectAllRows.Name = "contextSelectAllRows";
			this.contextSelectAllRows.Padding = new System.Windows.Forms.Padding(0);
			this.contextSelectAllRows.Size = new System.Drawing.Size(302, 30);
			this.contextSelectAllRows.Text = "Select rows with all found entries";
			this.contextSelectAllRows.UseDefaultStyle = true;
			this.contextSelectAllRows.Click += new System.EventHandler(this.onButtonSelectAllRows_Click);
			// 
			// contextSelectAllColumns
			// 
			this.contextSelectAllColumns.Name = "contextSelectAllColumns";
			this.contextSelectAllColumns.Padding = new System.Windows.Forms.Padding(0);
			this.contextSelectAllColumns.Size = new System.Drawing.Size(302, 30);
			this.contextSelectAllColumns.Text = "Select columns with all found entries";
			this.contextSelectAllColumns.UseDefaultStyle = true;
			this.contextSelectAllColumns.Click += new System.EventHandler(this.onButtonSelectAllColumns_Click);
			// 
			// contextSelectSelected
			// 
			this.contextSelectSelected.Name = "contextSelectSelected";
			this.contextSelectSelected.Padding = new System.Windows.Forms.Padding(0);
			this.contextSelectSelected.Size = new System.Drawing.Size(302, 30);
			this.contextSelectSelected.Text = "Select the highlighted entries";
			this.contextSelectSelected.UseDefaultStyle = true;
			this.contextSelectSelected.Click += new System.EventHandler(this.onButtonSelectSelected_Click);
			// 
			// contextSelectSelectedRows
			// 
			this.contextSelectSelectedRows.Name = "contextSelectSelectedRows";
			this.contextSelectSelectedRows.Padding = new System.Windows.Forms.Padding(0);
			this.contextSelectSelectedRows.Size = new System.Drawing.Size(302, 30);
			this.contextSelectSelectedRows.Text = "Select rows with the highlighted entries";
			this.contextSelectSelectedRows.UseDefaultStyle = true;
			this.contextSelectSelectedRows.Click += new System.EventHandler(this.onButtonSelectSelectedRows_Click);
			// 
			// contextSelectSelectedColumns
			// 
			this.contextSelectSelectedColumns.Name = "contextSelectSelectedColumns";
			this.contextSelectSelectedColumns.Padding = new System.Windows.Forms.Padding(0);
			this.contextSelectSelectedColumns.Size = new System.Drawing.Size(302, 30);
			this.contextSelectSelectedColumns.Text = "Select columns with the highlighted entries";
			this.contextSelectSelectedColumns.UseDefaultStyle = true;
			this.contextSelectSelectedColumns.Click += new System.EventHandler(this.onButtonSelectSelectedColumns_Click);
			// 
			// contextMenuExport
			// 
			this.contextMenuExport.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.contextMenuExport.Items.AddRange(new ContextMenuItem[] {
												this.contextExportRows,
												this.contextExportColumns,
												this.contextExportSelected,
												this.contextExportHLRows,
												this.contextExportHLColumns});
			this.contextMenuExport.Name = "mnuExport";
			this.contextMenuExport.Size = new System.Drawing.Size(305, 154);
			this.contextMenuExport.UseDefaultStyle = true;
			// 
			// contextExportRows
			// 
			this.contextExportRows.Name = "contextExportRows";
			this.contextExportRows.Padding = new System.Windows.Forms.Padding(0);
			this.contextExportRows.Size = new System.Drawing.Size(304, 30);
			this.contextExportRows.Text = "Export rows with all found entries";
			this.contextExportRows.UseDefaultStyle = true;
			this.contextExportRows.Click += new System.EventHandler(this.onButtonExportRows_Click);
			// 
			// contextExportColumns
			// 
			this.contextExportColumns.Name = "contextExportColumns";
			this.contextExportColumns.Padding = new System.Windows.Forms.Padding(0);
			this.contextExportColumns.Size = new System.Drawing.Size(304, 30);
			this.contextExportColumns.Text = "Export columns with all found entries";
			this.contextExportColumns.UseDefaultStyle = true;
			this.contextExportColumns.Click += new System.EventHandler(this.onContextExportColumns_Click);
			// 
			// contextExportSelected
			// 
			this.contextExportSelected.Name = "contextExportSelected";
			this.contextExportSelected.Padding = new System.Windows.Forms.Padding(0);
			this.contextExportSelected.Size = new System.Drawing.Size(304, 30);
			this.contextExportSelected.Text = "Export the highlighted entries";
			this.contextExportSelected.UseDefaultStyle = true;
			this.contextExportSelected.Click += new System.EventHandler(this.onContextExportSelected_Click);
			// 
			// contextExportHLRows
			// 
			this.contextExportHLRows.Name = "contextExportHLRows";
			this.contextExportHLRows.Padding = new System.Windows.Forms.Padding(0);
			this.contextExportHLRows.Size = new System.Drawing.Size(304, 30);
			this.contextExportHLRows.Text = "Export rows with the highlighted entries";
			this.contextExportHLRows.UseDefaultStyle = true;
			this.contextExportHLRows.Click += new System.EventHandler(this.onContextExportHLRows_Click);
			// 
			// contextExportHLColumns
			// 
			this.contextExportHLColumns.Name = "contextExportHLColumns";
			this.contextExportHLColumns.Padding = new System.Windows.Forms.Padding(0);
			this.contextExportHLColumns.Size = new System.Drawing.Size(304, 30);
			this.contextExportHLColumns.Text = "Export columns with the highlighted entries";
			this.contextExportHLColumns.UseDefaultStyle = true;
			this.contextExportHLColumns.Click += new System.EventHandler(this.onButtonExportHLColumns_Click);
			// 
			// contextMenuFind
			// 
			this.contextMenuFind.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.contextMenuFind.Items.AddRange(new ContextMenuItem[] {
												this.contextFindInSelection,
												this.contextFindInResults});
			this.contextMenuFind.Name = "mnuFind";
			this.contextMenuFind.Size = new System.Drawing.Size(214, 64);
			this.contextMenuFind.UseDefaultStyle = true;
			this.contextMenuFind.Opening += new System.ComponentModel.CancelEventHandler(this.onContextMenuFind_Opening);
			this.buttonFind.ContextMenuStrip = this.contextMenuFind;
			this.comboBoxFind.ContextMenuStrip = this.contextMenuFind;
			// 
			// contextFindInSelection
			// 
			this.contextFindInSelection.Name = "contextFindInSelection";
			this.contextFindInSelection.Padding = new System.Windows.Forms.Padding(0);
			this.contextFindInSelection.Size = new System.Drawing.Size(213, 30);
			this.contextFindInSelection.Text = "Find in the selected region";
			this.contextFindInSelection.UseDefaultStyle = true;
			this.contextFindInSelection.Click += new System.EventHandler(this.onContextFindInSelection_Click);
			// 
			// contextFindInResults
			// 
			this.contextFindInResults.Name = "contextFindInResults";
			this.contextFindInResults.Padding = new System.Windows.Forms.Padding(0);
			this.contextFindInResults.Size = new System.Drawing.Size(213, 30);
			this.contextFindInResults.Text = "Find within results";
			this.contextFindInResults.UseDefaultStyle = true;
			this.contextFindInResults.Click += new System.EventHandler(this.onContextFindInResults_Click);
			// 
			// contextMenuReplace
			// 
			this.contextMenuReplace.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.contextMenuReplace.Items.AddRange(new ContextMenuItem[] {
												this.contextReplaceSelected});
			this.contextMenuReplace.Name = "mnuReplace";
			this.contextMenuReplace.Size = new System.Drawing.Size(238, 34);
			this.contextMenuReplace.UseDefaultStyle = true;
			// 
			// contextReplaceSelected
			// 
			this.contextReplaceSelected.Name = "contextReplaceSelected";
			this.contextReplaceSelected.Padding = new System.Windows.Forms.Padding(0);
			this.contextReplaceSelected.Size = new System.Drawing.Size(237, 30);
			this.contextReplaceSelected.Text = "Replace the highlighted entries";
			this.contextReplaceSelected.UseDefaultStyle = true;
			// 
			// contextMenuResults
			// 
			this.contextMenuResults.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.contextMenuResults.Items.AddRange(new ContextMenuItem[] {
												this.contextExportAll,
												this.contextExport,
												this.contextSelectAll,
												this.contextSelect,
												this.contextExpandAll,
												this.contextCollapseAll});
			this.contextMenuResults.Name = "mnuResults";
			this.contextMenuResults.Size = new System.Drawing.Size(135, 184);
			this.contextMenuResults.UseDefaultStyle = true;
			// 
			// contextExportAll
			// 
			this.contextExportAll.Name = "contextExportAll";
			this.contextExportAll.Padding = new System.Windows.Forms.Padding(0);
			this.contextExportAll.Size = new System.Drawing.Size(134, 30);
			this.contextExportAll.Text = "Export all";
			this.contextExportAll.UseDefaultStyle = true;
			this.contextExportAll.Click += new System.EventHandler(this.onButtonExport_Click);
			// 
			// contextExport
			// 
			this.contextExport.DropDownItems.AddRange(new ContextMenuItem[] {
												this.contextExportRowsAll,
												this.contextExportColumnsAll,
												this.contextExportHighlighted,
												this.contextExportRowsHighlighted,
												this.contextExportColumnsHighlighted});
			this.contextExport.Name = "contextExport";
			this.contextExport.Padding = new System.Windows.Forms.Padding(0);
			this.contextExport.Size = new System.Drawing.Size(134, 30);
			this.contextExport.Text = "Export...";
			this.contextExport.UseDefaultStyle = true;
			// 
			// contextExportRowsAll
			// 
			this.contextExportRowsAll.Name = "contextExportRowsAll";
			this.contextExportRowsAll.Padding = new System.Windows.Forms.Padding(0);
			this.contextExportRowsAll.Size = new System.Drawing.Size(304, 30);
			this.contextExportRowsAll.Text = "Export rows with all found entries";
			this.contextExportRowsAll.UseDefaultStyle = true;
			this.contextExportRowsAll.Click += new System.EventHandler(this.onButtonExportRows_Click);
			// 
			// contextExportColumnsAll
			// 
			this.contextExportColumnsAll.Name = "contextExportColumnsAll";
			this.contextExportColumnsAll.Padding = new System.Windows.Forms.Padding(0);
			this.contextExportColumnsAll.Size = new System.Drawing.Size(304, 30);
			this.contextExportColumnsAll.Text = "Export columns with all found entries";
			this.contextExportColumnsAll.UseDefaultStyle = true;
			this.contextExportColumnsAll.Click += new System.EventHandler(this.onContextExportColumns_Click);
			// 
			// contextExportHighlighted
			// 
			this.contextExportHighlighted.Name = "contextExportHighlighted";
			this.contextExportHighlighted.Padding = new System.Windows.Forms.Padding(0);
			this.contextExportHighlighted.Size = new System.Drawing.Size(304, 30);
			this.contextExportHighlighted.Text = "Export the highlighted entries";
			this.contextExportHighlighted.UseDefaultStyle = true;
			this.contextExportHighlighted.Click += new System.EventHandler(this.onContextExportSelected_Click);
			// 
			// contextExportRowsHighlighted
			// 
			this.contextExportRowsHighlighted.Name = "contextExportRowsHighlighted";
			this.contextExportRowsHighlighted.Padding = new System.Windows.Forms.Padding(0);
			this.contextExportRowsHighlighted.Size = new System.Drawing.Size(304, 30);
			this.contextExportRowsHighlighted.Text = "Export rows with the highlighted entries";
			this.contextExportRowsHighlighted.UseDefaultStyle = true;
			this.contextExportRowsHighlighted.Click += new System.EventHandler(this.onContextExportHLRows_Click);
			// 
			// contextExportColumnsHighlighted
			// 
			this.contextExportColumnsHighlighted.Name = "contextExportColumnsHighlighted";
			this.contextExportColumnsHighlighted.Padding = new System.Windows.Forms.Padding(0);
			this.contextExportColumnsHighlighted.Size = new System.Drawing.Size(304, 30);
			this.contextExportColumnsHighlighted.Text = "Export columns with the highlighted entries";
			this.contextExportColumnsHighlighted.UseDefaultStyle = true;
			this.contextExportColumnsHighlighted.Click += new System.EventHandler(this.onButtonExportHLColumns_Click);
			// 
			// contextSelectAll
			// 
			this.contextSelectAll.Name = "contextSelectAll";
			this.contextSelectAll.Padding = new System.Windows.Forms.Padding(0);
			this.contextSelectAll.Size = new System.Drawing.Size(134, 30);
			this.contextSelectAll.Text = "Select cells";
			this.contextSelectAll.UseDefaultStyle = true;
			this.contextSelectAll.Click += new System.EventHandler(this.onButtonSelect_Click);
			// 
			// contextSelect
			// 
			this.contextSelect.DropDownItems.AddRange(new ContextMenuItem[] {
												this.contextSelectRows,
												this.contextSelectColumns,
												this.contextSelectHighlighted,
												this.contextSelectRowsHighlighted,
												this.contextSelectColumnsHighlighted});
			this.contextSelect.Name = "contextSelect";
			this.contextSelect.Padding = new System.Windows.Forms.Padding(0);
			this.contextSelect.Size = new System.Drawing.Size(134, 30);
			this.contextSelect.Text = "Select...";
			this.contextSelect.UseDefaultStyle = true;
			// 
			// contextSelectRows
			// 
			this.contextSelectRows.Name = "contextSelectRows";
			this.contextSelectRows.Padding = new System.Windows.Forms.Padding(0);
			this.contextSelectRows.Size = new System.Drawing.Size(302, 30);
			this.contextSelectRows.Text = "Select rows with all found entries";
			this.contextSelectRows.UseDefaultStyle = true;
			this.contextSelectRows.Click += new System.EventHandler(this.onButtonSelectAllRows_Click);
			// 
			// contextSelectColumns
			// 
			this.contextSelectColumns.Name = "contextSelectColumns";
			this.contextSelectColumns.Padding = new System.Windows.Forms.Padding(0);
			this.contextSelectColumns.Size = new System.Drawing.Size(302, 30);
			this.contextSelectColumns.Text = "Select columns with all found entries";
			this.contextSelectColumns.UseDefaultStyle = true;
			this.contextSelectColumns.Click += new System.EventHandler(this.onButtonSelectAllColumns_Click);
			// 
			// contextSelectHighlighted
			// 
			this.contextSelectHighlighted.Name = "contextSelectHighlighted";
			this.contextSelectHighlighted.Padding = new System.Windows.Forms.Padding(0);
			this.contextSelectHighlighted.Size = new System.Drawing.Size(302, 30);
			this.contextSelectHighlighted.Text = "Select the highlighted entries";
			this.contextSelectHighlighted.UseDefaultStyle = true;
			this.contextSelectHighlighted.Click += new System.EventHandler(this.onButtonSelectSelected_Click);
			// 
			// contextSelectRowsHighlighted
			// 
			this.contextSelectRowsHighlighted.Name = "contextSelectRowsHighlighted";
			this.contextSelectRowsHighlighted.Padding = new System.Windows.Forms.Padding(0);
			this.contextSelectRowsHighlighted.Size = new System.Drawing.Size(302, 30);
			this.contextSelectRowsHighlighted.Text = "Select rows with the highlighted entries";
			this.contextSelectRowsHighlighted.UseDefaultStyle = true;
			this.contextSelectRowsHighlighted.Click += new System.EventHandler(this.onButtonSelectSelectedRows_Click);
			// 
			// contextSelectColumnsHighlighted
			// 
			this.contextSelectColumnsHighlighted.Name = "contextSelectColumnsHighlighted";
			this.contextSelectColumnsHighlighted.Padding = new System.Windows.Forms.Padding(0);
			this.contextSelectColumnsHighlighted.Size = new System.Drawing.Size(302, 30);
			this.contextSelectColumnsHighlighted.Text = "Select columns with the highlighted entries";
			this.contextSelectColumnsHighlighted.UseDefaultStyle = true;
			this.contextSelectColumnsHighlighted.Click += new System.EventHandler(this.onButtonSelectSelectedColumns_Click);
			// 
			// contextExpandAll
			// 
			this.contextExpandAll.Name = "contextExpandAll";
			this.contextExpandAll.Padding = new System.Windows.Forms.Padding(0);
			this.contextExpandAll.Size = new System.Drawing.Size(134, 30);
			this.contextExpandAll.Text = "Expand all";
			this.contextExpandAll.UseDefaultStyle = true;
			this.contextExpandAll.Click += new System.EventHandler(this.onButtonExpandAll_Click);
			// 
			// contextCollapseAll
			// 
			this.contextCollapseAll.Name = "contextCollapseAll";
			this.contextCollapseAll.Padding = new System.Windows.Forms.Padding(0);
			this.contextCollapseAll.Size = new System.Drawing.Size(134, 30);
			this.contextCollapseAll.Text = "Collapse all";
			this.contextCollapseAll.UseDefaultStyle = true;
			this.contextCollapseAll.Click += new System.EventHandler(this.onButtonCollapseAll_Click);
			// 
			// contextExportAllRows
			// 
			this.contextExportAllRows.Name = "contextExportAllRows";
			this.contextExportAllRows.Padding = new System.Windows.Forms.Padding(0);
			this.contextExportAllRows.Size = new System.Drawing.Size(32, 19);
			this.contextExportAllRows.Text = "Export rows with all found entries";
			this.contextExportAllRows.UseDefaultStyle = true;
			// 
			// contextPopupSelectAll
			// 
			this.contextPopupSelectAll.Name = "contextPopupSelectAll";
			this.contextPopupSelectAll.Padding = new System.Windows.Forms.Padding(0);
			this.contextPopupSelectAll.Size = new System.Drawing.Size(32, 19);
			this.contextPopupSelectAll.Tag = "100";
			this.contextPopupSelectAll.Text = "Select all";
			this.contextPopupSelectAll.UseDefaultStyle = true;
			this.contextPopupSelectAll.Click += new System.EventHandler(this.onPopupButton_ItemClick);
			// 
			// contextPopupUnselectAll
			// 
			this.contextPopupUnselectAll.Name = "contextPopupUnselectAll";
			this.contextPopupUnselectAll.Padding = new System.Windows.Forms.Padding(0);
			this.contextPopupUnselectAll.Size = new System.Drawing.Size(32, 19);
			this.contextPopupUnselectAll.Tag = "200";
			this.contextPopupUnselectAll.Text = "Unselect all";
			this.contextPopupUnselectAll.UseDefaultStyle = true;
			this.contextPopupUnselectAll.Click += new System.EventHandler(this.onPopupButton_ItemClick);
			// 
			// contextMinus
			// 
			this.contextMinus.Name = "contextMinus";
			this.contextMinus.Padding = new System.Windows.Forms.Padding(0);
			this.contextMinus.Size = new System.Drawing.Size(32, 19);
			this.contextMinus.Text = "-";
			this.contextMinus.UseDefaultStyle = true;
			// 
			// timerSelectionChange
			// 
			this.timerSelectionChange.Interval = 500;
			this.timerSelectionChange.Tick += new System.EventHandler(this.onTimerSelectionChange_Tick);
			// 
			// FindPanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.mainTemplate);
			this.Name = "FindPanel";
			this.Size = new System.Drawing.Size(316, 640);
			this.Load += new System.EventHandler(this.on_Load);
			this.mainTemplate.HeaderPanel.ResumeLayout(false);
			this.mainTemplate.HeaderPanel.PerformLayout();
			this.mainTemplate.InnerPanel.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tabPageSearchIn.ResumeLayout(false);
			this.panelControl6.ResumeLayout(false);
			this.panelControl1.ResumeLayout(false);
			this.panelGroupSelection.ResumeLayout(false);
			this.panelGroupSelection.PerformLayout();
			this.panelGroupShortCut.ResumeLayout(false);
			this.panelGroupShortCut.PerformLayout();
			this.panelGroupOptions.ResumeLayout(false);
			this.panelGroupOptions.PerformLayout();
			this.panelGroupLookIn.ResumeLayout(false);
			this.panelGroupLookIn.PerformLayout();
			this.tabPageResults.ResumeLayout(false);
			this.tabPageResults.PerformLayout();
			this.contextMenuSelect.ResumeLayout(false);
			this.contextMenuExport.ResumeLayout(false);
			this.contextMenuFind.ResumeLayout(false);
			this.contextMenuReplace.ResumeLayout(false);
			this.contextMenuResults.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Designer controls

		private System.ComponentModel.IContainer components;
		private AddinExpress.AddIns.AdxControls.TabControl tabControl;
		private AddinExpress.AddIns.AdxControls.TabPage tabPageResults;
		private AddinExpress.AddIns.AdxControls.TabPage tabPageSearchIn;
		private AddinExpress.AddIns.AdxControls.Table treeSearchIn;
		private AddinExpress.AddIns.AdxControls.TableColumn tableColumnNames;
		private AddinExpress.AddIns.AdxControls.Table treeResults;
		private AddinExpress.AddIns.AdxControls.TableColumn tableColumnAddress;
		private AddinExpress.AddIns.AdxControls.TableColumn tableColumnResultsType;
		private AddinExpress.AddIns.AdxControls.TableColumn tableColumnResults;
		private AddinExpress.AddIns.AdxControls.TableColumn tableColumnKey;
		private AddinExpress.AddIns.AdxControls.ComboBox comboBoxReplace;
		private AddinExpress.AddIns.AdxControls.Panel panelControl1;
		private AddinExpress.AddIns.AdxControls.Panel panelGroupOptions;
		private AddinExpress.AddIns.AdxControls.Panel panelGroupLookIn;
		private AddinExpress.AddIns.AdxControls.CheckBox checkBoxHyperlink;
		private AddinExpress.AddIns.AdxControls.CheckBox checkBoxComment;
		private AddinExpress.AddIns.AdxControls.CheckBox checkBoxFormula;
		private AddinExpress.AddIns.AdxControls.CheckBox checkBoxValue;
		private AddinExpress.AddIns.AdxControls.CheckBox checkBoxEntireCell;
		private AddinExpress.AddIns.AdxControls.CheckBox checkBoxMatchCase;
		private AddinExpress.AddIns.AdxControls.ContextMenu contextMenuFind;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextFindInSelection;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextFindInResults;
		private AddinExpress.AddIns.AdxControls.ContextMenu contextMenuReplace;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextReplaceSelected;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExportSelected;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExportAll;
		private AddinExpress.AddIns.AdxControls.ContextMenu contextMenuResults;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextSelectSelected;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextSelectAll;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextSelectAllRows;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextSelectSelectedRows;
		private AddinExpress.AddIns.AdxControls.Label labelFind;
		private AddinExpress.AddIns.AdxControls.Button buttonSelect;
		private AddinExpress.AddIns.AdxControls.Button buttonExport;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExportAllRows;
		private AddinExpress.AddIns.AdxControls.ContextMenu contextMenuSelect;
		private AddinExpress.AddIns.AdxControls.ContextMenu contextMenuExport;
		private AddinExpress.AddIns.AdxControls.RadioButton radioShotCutCAF;
		private AddinExpress.AddIns.AdxControls.RadioButton radioShotCutCF;
		private AddinExpress.AddIns.AdxControls.RadioButton radioShotCutNone;
		private AddinExpress.AddIns.AdxControls.Label labelReplace;
		private AddinExpress.AddIns.AdxControls.Button buttonReplaceAll;
		private AddinExpress.AddIns.AdxControls.Button buttonReplace;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextSelectAllColumns;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextSelectSelectedColumns;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExportRows;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExportColumns;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExportHLRows;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExportHLColumns;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExport;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextSelect;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExportRowsAll;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExportColumnsAll;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExportHighlighted;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExportRowsHighlighted;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExportColumnsHighlighted;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextSelectRows;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextSelectColumns;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextSelectHighlighted;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextSelectRowsHighlighted;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextSelectColumnsHighlighted;
		private AddinExpress.AddIns.AdxControls.Button buttonFind;
		public AddinExpress.AddIns.AdxControls.RadioButton radioSelection;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextPopupSelectAll;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextPopupUnselectAll;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextMinus;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextExpandAll;
		private AddinExpress.AddIns.AdxControls.ContextMenuItem contextCollapseAll;
		private AddinExpress.AddIns.AdxControls.Button buttonExportPopup;
		private AddinExpress.AddIns.AdxControls.Button buttonSelectPopup;
		internal AddinExpress.AddIns.AdxControls.ComboBox comboBoxFind;
		public AddinExpress.AddIns.AdxControls.RadioButton radioSelectActive;
		public AddinExpress.AddIns.AdxControls.RadioButton radioSelectAll;
		public AddinExpress.AddIns.Templates.CustomControls.SelectRangeButtonEdit textBoxRange;
		private AddinExpress.AddIns.AdxControls.Panel panelControl6;
		private AddinExpress.AddIns.AdxControls.Label labelLookIn;
		private AddinExpress.AddIns.AdxControls.Label labelSelection;
		private AddinExpress.AddIns.AdxControls.Label labelShortCut;
		private AddinExpress.AddIns.AdxControls.Label labelOptions;
		public AddinExpress.AddIns.Templates.TaskPaneTemplate mainTemplate;
		private AddinExpress.AddIns.AdxControls.Panel panelMain;
		private System.Windows.Forms.Timer timerSelectionChange;
		public AddinExpress.AddIns.AdxControls.Panel panelGroupShortCut;
		private AddinExpress.AddIns.AdxControls.Panel panelGroupSelection;

		#endregion
	}
}
