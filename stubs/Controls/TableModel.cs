// Stand-in for the maker's tree grid data: columns, nodes, node collections and tree walks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.AddIns.AdxControls
{
	public enum TableColumnType { Text }

	public enum TableEditorBehavior { None }

	public class TableColumn
	{
		private string caption;
		private int width = 75;
		private bool visible = true;
		private List<object> items = new List<object>();

		internal Table Table;

		public int Index { get; internal set; }
		public string Caption { get { return caption; } set { caption = value; Refresh(); } }
		public int Width { get { return width; } set { width = value; Refresh(); } }
		public bool Visible { get { return visible; } set { visible = value; Refresh(); } }
		public List<object> Items { get { return items; } set { items = value ?? new List<object>(); } }
		public string FieldName { get; set; }
		public TableColumnType ColumnType { get; set; }
		public bool AllowHighlightText { get; set; }
		public bool AllowSort { get; set; }
		public bool Checked { get; set; }
		public bool Fixed { get; set; }
		public int MaxPopupItemsCount { get; set; }
		public int MinimumWidth { get; set; }
		public object NullValue { get; set; }
		public bool ShowHeaderCheckBox { get; set; }
		public SortOrder SortOrder { get; set; }

		public TableColumn()
		{
			Index = -1;
		}

		private void Refresh()
		{
			if (Table != null)
				Table.Invalidate();
		}
	}

	public class TableColumnCollection : IEnumerable<TableColumn>
	{
		private readonly List<TableColumn> list = new List<TableColumn>();
		private readonly Table table;

		internal TableColumnCollection(Table table)
		{
			this.table = table;
		}

		public int Count { get { return list.Count; } }
		public TableColumn this[int index] { get { return list[index]; } }

		public void Add(TableColumn column)
		{
			column.Index = list.Count;
			column.Table = table;
			list.Add(column);
			table.Invalidate();
		}

		public IEnumerator<TableColumn> GetEnumerator() { return list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
	}

	public class TableNode
	{
		private object[] values = new object[0];
		internal TableNode parent;
		internal Table table;
		internal bool expanded, isChecked, selected;

		internal TableNode(Table table, TableNode parent)
		{
			this.table = table;
			this.parent = parent;
			Nodes = new TableNodeCollection(table, this);
		}

		public TableNodeCollection Nodes { get; private set; }
		public TableNode ParentNode { get { return parent; } }
		public int Level { get { return parent == null ? 0 : parent.Level + 1; } }
		public bool HasChilds { get { return Nodes.Count > 0; } }
		public TableNode FirstNode { get { return Nodes.Count > 0 ? Nodes[0] : null; } }

		public TableNode NextNode
		{
			get
			{
				TableNodeCollection siblings = Siblings;
				if (siblings == null)
					return null;
				int index = siblings.IndexOf(this);
				return index >= 0 && index + 1 < siblings.Count ? siblings[index + 1] : null;
			}
		}

		internal TableNodeCollection Siblings
		{
			get { return parent != null ? parent.Nodes : table != null ? table.Nodes : null; }
		}

		public object GetValue(int columnIndex)
		{
			return columnIndex >= 0 && columnIndex < values.Length ? values[columnIndex] : null;
		}

		public object GetValue(TableColumn column)
		{
			return GetValue(column.Index);
		}

		public string GetText(TableColumn column)
		{
			return Convert.ToString(GetValue(column)) ?? string.Empty;
		}

		internal string GetText(int columnIndex)
		{
			return Convert.ToString(GetValue(columnIndex)) ?? string.Empty;
		}

		public void SetValue(int columnIndex, object value)
		{
			if (columnIndex < 0)
				throw new ArgumentOutOfRangeException("columnIndex");
			if (columnIndex >= values.Length)
				Array.Resize(ref values, columnIndex + 1);
			values[columnIndex] = value;
			if (table != null)
				table.Refresh(false);
		}

		public void SetValue(TableColumn column, object value)
		{
			SetValue(column.Index, value);
		}

		public bool Expanded
		{
			get { return expanded; }
			set
			{
				expanded = value;
				if (table != null)
					table.Refresh(true);
			}
		}

		public bool Checked
		{
			get { return isChecked; }
			set
			{
				if (table != null)
					table.SetChecked(this, value, true);
				else
					isChecked = value;
			}
		}

		public bool Focused
		{
			get { return table != null && table.FocusedNode == this; }
			set
			{
				if (table == null)
					return;
				if (value)
					table.FocusNode(this, true, true);
				else if (Focused)
					table.FocusNode(null, false, false);
			}
		}

		public bool Selected
		{
			get { return selected; }
			set
			{
				if (table != null)
					table.SetSelected(this, value);
			}
		}

		public TableNode FindNode(int column, string value)
		{
			return Nodes.Find(column, value, -1);
		}

		public TableNode FindNode(TableColumn column, string value)
		{
			return Nodes.Find(column.Index, value, -1);
		}

		public TableNode FindNode(TableColumn column, string value, int level)
		{
			return Nodes.Find(column.Index, value, level);
		}

		internal void SetValues(object[] newValues)
		{
			values = (object[])newValues.Clone();
		}

		// Calls action on this node and every node below it, parents first.
		internal void Walk(Action<TableNode> action)
		{
			action(this);
			for (int i = 0; i < Nodes.Count; i++)
				Nodes[i].Walk(action);
		}
	}

	public class TableNodeCollection : IEnumerable<TableNode>
	{
		private readonly List<TableNode> list = new List<TableNode>();
		private readonly Table table;
		private readonly TableNode owner;

		internal TableNodeCollection(Table table, TableNode owner)
		{
			this.table = table;
			this.owner = owner;
		}

		public int Count { get { return list.Count; } }
		public TableNode this[int index] { get { return list[index]; } }

		public TableNode Add()
		{
			return Add(new object[0]);
		}

		public TableNode Add(params object[] values)
		{
			TableNode node = new TableNode(table, owner);
			node.SetValues(values ?? new object[0]);
			list.Add(node);
			if (table != null)
				table.Refresh(true);
			return node;
		}

		public int IndexOf(TableNode node)
		{
			return list.IndexOf(node);
		}

		// Removes the node from whichever collection holds it.
		public void Remove(TableNode node)
		{
			if (node == null)
				return;
			TableNodeCollection holder = node.Siblings;
			if (holder == null || !holder.list.Remove(node))
				return;
			if (table != null)
				table.NodeRemoved(node);
			node.Walk(n => n.table = null);
			node.parent = null;
		}

		public void Clear()
		{
			foreach (TableNode node in list.ToArray())
				Remove(node);
		}

		internal TableNode Find(int column, string value, int level)
		{
			foreach (TableNode node in list)
			{
				if (level >= 0 && node.Level > level)
					return null;
				if ((level < 0 || node.Level == level) && node.GetText(column) == value)
					return node;
				TableNode found = node.Nodes.Find(column, value, level);
				if (found != null)
					return found;
			}
			return null;
		}

		public IEnumerator<TableNode> GetEnumerator() { return list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
	}

	public abstract class TableOperation
	{
		public abstract void Execute(TableNode node);
	}

	public class TableNodesIterator
	{
		private readonly Table table;

		internal TableNodesIterator(Table table)
		{
			this.table = table;
		}

		// Calls operation.Execute on every node, depth first, parents before children. The nodes
		// are listed first, so the operation may change values or nodes while it runs.
		public void DoOperation(TableOperation operation)
		{
			List<TableNode> all = new List<TableNode>();
			foreach (TableNode node in table.Nodes)
				node.Walk(all.Add);
			foreach (TableNode node in all)
				operation.Execute(node);
		}
	}

	public class TableCheckedChangingEventArgs : CancelEventArgs
	{
		public TableCheckedChangingEventArgs(TableNode node, bool newValue)
		{
			Node = node;
			NewValue = newValue;
		}

		public TableNode Node { get; private set; }
		public bool NewValue { get; private set; }
	}

	public class TableFocusedNodeChangedEventArgs : EventArgs
	{
		public TableFocusedNodeChangedEventArgs(TableNode node) { Node = node; }
		public TableNode Node { get; private set; }
	}

	public class TableValueChangedEventArgs : EventArgs
	{
		public TableValueChangedEventArgs(TableNode node, TableColumn column)
		{
			Node = node;
			Column = column;
		}

		public TableNode Node { get; private set; }
		public TableColumn Column { get; private set; }
	}

	public class TableNodeClickEventArgs : EventArgs
	{
		public TableNodeClickEventArgs(TableNode node, Point location)
		{
			Node = node;
			Location = location;
		}

		public TableNode Node { get; private set; }
		public Point Location { get; private set; }
	}

	public class TableEditorEventArgs : EventArgs
	{
		public TableEditorEventArgs(TableNode node, TableColumn column, Control editControl)
		{
			Node = node;
			Column = column;
			EditControl = editControl;
		}

		public TableNode Node { get; private set; }
		public TableColumn Column { get; private set; }
		public Control EditControl { get; private set; }
	}

	public delegate void TableCheckedChangingEventHandler(object sender, TableCheckedChangingEventArgs e);
	public delegate void TableFocusedNodeChangedEventHandler(object sender, TableFocusedNodeChangedEventArgs e);
	public delegate void TableValueChangedEventHandler(object sender, TableValueChangedEventArgs e);
	public delegate void TableNodeClickEventHandler(object sender, TableNodeClickEventArgs e);
	public delegate void TableEditorEventHandler(object sender, TableEditorEventArgs e);
}
