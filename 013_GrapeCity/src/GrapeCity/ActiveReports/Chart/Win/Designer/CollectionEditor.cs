using System;
using System.Collections;
using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer
{
	/// <summary>
	/// A list of a chart collection's items with Add and Remove buttons. Add asks the page for a new item
	/// (ItemAdd) and appends it; a change of selection is handed to the page (SelectionChange).
	/// </summary>
	internal class CollectionEditor : UserControl
	{
		public delegate void ItemAddEvent(out object newItem);

		public delegate void SelectionChangeEvent(object newSelection);

		public event ItemAddEvent ItemAdd;

		public event SelectionChangeEvent SelectionChange;

		private readonly ListBox listBox = new ListBox();
		private readonly Button buttonAdd = new Button();
		private readonly Button buttonRemove = new Button();
		private IList itemList;
		private int componentMaxLastIndex;

		public CollectionEditor()
		{
			buttonAdd.Text = "+";
			buttonRemove.Text = "-";
			buttonAdd.Dock = buttonRemove.Dock = DockStyle.Bottom;
			listBox.Dock = DockStyle.Fill;
			listBox.IntegralHeight = false;
			listBox.DisplayMember = "Name";
			Controls.Add(listBox);
			Controls.Add(buttonRemove);
			Controls.Add(buttonAdd);
			buttonAdd.Click += (s, e) => AddItem();
			buttonRemove.Click += (s, e) => RemoveSelected();
			listBox.SelectedIndexChanged += (s, e) => SelectionChange?.Invoke(listBox.SelectedItem);
		}

		public IList ItemList
		{
			get { return itemList; }
			set
			{
				itemList = value;
				componentMaxLastIndex = value == null ? 0 : value.Count;
				RefreshList();
			}
		}

		public int ItemCount
		{
			get { return itemList == null ? 0 : itemList.Count; }
		}

		/// <summary>The number for the next item's name: one more than any item this list has held.</summary>
		public int ComponentMaxLastIndex
		{
			get { return componentMaxLastIndex + 1; }
		}

		public object SelectedItem
		{
			get { return listBox.SelectedItem; }
			set
			{
				if (value == null)
					listBox.ClearSelected();
				else
					listBox.SelectedItem = value;
			}
		}

		public void UpdateItemName(object item)
		{
			int index = listBox.Items.IndexOf(item);
			if (index >= 0)
				listBox.Items[index] = item;
		}

		public void AddItem()
		{
			if (itemList == null || ItemAdd == null)
				return;
			object newItem;
			ItemAdd(out newItem);
			if (newItem == null)
				return;
			itemList.Add(newItem);
			componentMaxLastIndex++;
			RefreshList();
			SelectedItem = newItem;
		}

		public void RemoveSelected()
		{
			object item = listBox.SelectedItem;
			if (itemList == null || item == null)
				return;
			itemList.Remove(item);
			RefreshList();
			SelectedItem = itemList.Count > 0 ? itemList[itemList.Count - 1] : null;
			if (itemList.Count == 0)
				SelectionChange?.Invoke(null);
		}

		private void RefreshList()
		{
			listBox.Items.Clear();
			if (itemList != null)
				foreach (object item in itemList)
					listBox.Items.Add(item);
		}
	}
}
