using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.AdxControls;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.ExcelTemplates;
using AddinExpress.AddIns.FindAndReplace;
using Microsoft.Win32;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FindAndReplace.Tests
{
    /// <summary>
    /// The stand-in Excel with two workbooks, the add-in loaded into it as the host loads it, and
    /// message boxes answered without windows.
    /// Book1/Sheet1: A1 apple, B1 Banana, C1 Apple pie, A2 1.5, B2 =A2*2, C2 cherry,
    /// B3 a comment "apple note", C3 a hyperlink to http://apple.example/; Book1/Sheet2: A1 apple;
    /// Book1/Chart1 a chart sheet; Book2/Sheet1: B2 APPLE. Book1/Sheet1 is active.
    /// </summary>
    internal sealed class TestHost : IDisposable
    {
        public readonly Excel.Application Excel = new Excel.Application();
        public readonly AddinModule Module = new AddinModule();
        public readonly Excel.Workbook Book1, Book2;
        public readonly Excel.Worksheet Sheet1, Sheet2;

        public TestHost(string version = "16.0")
        {
            Messages.Shown.Clear();
            Messages.AutoAnswer = text => DialogResult.OK;
            Messages.AutoCheck = false;
            Microsoft.Office.Interop.Excel.Application.InputBoxAnswer = null;
            using (RegistryKey options = Registry.CurrentUser.CreateSubKey(AddinManager.OptionsKey))
                foreach (string name in options.GetValueNames())
                    options.DeleteValue(name);
            Excel.Version = version;

            Book1 = Excel.Workbooks.Add();
            Book2 = Excel.Workbooks.Add();
            Cell(Book2.Sheets[1], "B2").Value2 = "APPLE";
            Sheet1 = (Excel.Worksheet)Book1.Sheets[1];
            Sheet2 = (Excel.Worksheet)Book1.Sheets.Add(Type.Missing, Sheet1);
            Book1.Charts.Add();
            Cell(Sheet2, "A1").Value2 = "apple";
            Cell(Sheet1, "A1").Value2 = "apple";
            Cell(Sheet1, "B1").Value2 = "Banana";
            Cell(Sheet1, "C1").Value2 = "Apple pie";
            Cell(Sheet1, "A2").Value2 = 1.5;
            Cell(Sheet1, "B2").Formula = "=A2*2";
            Cell(Sheet1, "C2").Value2 = "cherry";
            Cell(Sheet1, "B3").AddComment("apple note");
            Sheet1.Hyperlinks.Add(Cell(Sheet1, "C3"), "http://apple.example/");
            Book1.Activate();
            Sheet1.Activate();
            Cell(Sheet1, "A1").Select();

            Module.Connect(Excel, IntPtr.Zero);
        }

        public AddinManager Manager
        {
            get { return AddinManager.Getinstance(); }
        }

        public static Excel.Range Cell(object sheet, string address)
        {
            return ((Excel.Worksheet)sheet).get_Range(address);
        }

        /// <summary>Opens the form as the click does once the licence check has passed (the click
        /// has taken the host's application before its checks).</summary>
        public FindForm ShowForm()
        {
            typeof(AddinManager).GetField("xlApp", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Manager, Excel);
            Call(Manager, "showFindForm");
            Activate(Manager.singleForm);
            return Manager.singleForm;
        }

        /// <summary>Opens the task pane as the click does once the licence check has passed.</summary>
        public FindTaskPane ShowTaskPane()
        {
            Manager.enableTaskPane = true;
            XlTaskPanesManager.ShowTaskPane(Manager.TaskPaneItem, true);
            Activate((Form)Manager.TaskPaneItem.TaskPaneInstance);
            return (FindTaskPane)Manager.TaskPaneItem.TaskPaneInstance;
        }

        /// <summary>What the window manager does when the window comes to the front (Xvfb has none).</summary>
        public static void Activate(Form form)
        {
            Raise(form, "OnActivated", EventArgs.Empty);
            Application.DoEvents();
        }

        public void Dispose()
        {
            Module.Disconnect();
            XlTaskPanesManager.Initialize();
            Messages.AutoAnswer = null;
        }

        /// <summary>Every node of a tree, parents before children.</summary>
        public static List<TableNode> Nodes(Table table)
        {
            List<TableNode> nodes = new List<TableNode>();
            table.NodesIterator.DoOperation(new Collect(nodes));
            return nodes;
        }

        /// <summary>The result rows of a results tree as "Book/Sheet/Address Type Value", joined by "; ".</summary>
        public static string Results(Table table)
        {
            return string.Join("; ", Nodes(table).Where(n => n.Level == 2).Select(n =>
                n.ParentNode.ParentNode.GetValue(0) + "/" + n.ParentNode.GetValue(0) + "/" + n.GetValue(0) + " " + n.GetValue(1) + " " + n.GetValue(2)));
        }

        private class Collect : TableOperation
        {
            private readonly List<TableNode> nodes;

            public Collect(List<TableNode> nodes)
            {
                this.nodes = nodes;
            }

            public override void Execute(TableNode node)
            {
                nodes.Add(node);
            }
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>Raises a control's event as the control does when the user acts.</summary>
        public static void Raise(Control control, string onEvent, EventArgs args)
        {
            control.GetType().GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
        }
    }
}
