// Stand-in for the item classes of DevComponents.DotNetBar, a third-party WinForms control library that
// no registry here serves: BaseItem, ButtonItem, LabelItem, ControlContainerItem, DockContainerItem and
// SubItemsCollection, shown with Windows Forms ToolStrip items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>
	/// An item of a bar: menu entry, toolbar button, status label or hosted control. One item may stand
	/// in several places at once (the same channel item goes into a toolbar drop-down and into a menu);
	/// each place shows its own ToolStripItem, and every property set here is passed on to all of them.
	/// </summary>
	public class BaseItem
	{
		private string m_strName = "";
		private string m_strText = "";
		private bool m_bEnabled = true;
		private bool m_bExpanded;
		private SubItemsCollection m_objSubItems;
		/// <summary>Each shown ToolStripItem of this item, with the bar it is shown on.</summary>
		private Dictionary<ToolStripItem, Bar> m_dicShown = new Dictionary<ToolStripItem, Bar>();

		public BaseItem()
		{
			m_objSubItems = new SubItemsCollection(OnSubItemsChanged);
		}

		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; ApplyAll(); }
		}

		public string Text
		{
			get { return m_strText; }
			set { m_strText = value; ApplyAll(); }
		}

		public bool Enabled
		{
			get { return m_bEnabled; }
			set { m_bEnabled = value; ApplyAll(); }
		}

		/// <summary>
		/// True while the item's drop-down is open; setting it opens or closes the drop-down of the
		/// first place where the item is on screen.
		/// </summary>
		public bool Expanded
		{
			get { return m_bExpanded; }
			set
			{
				m_bExpanded = value;
				foreach (ToolStripItem l_objShown in m_dicShown.Keys)
				{
					ToolStripDropDownItem l_objDropDown = l_objShown as ToolStripDropDownItem;
					if (l_objDropDown == null || l_objDropDown.Owner == null || !l_objDropDown.Owner.Visible)
						continue;
					if (value)
						l_objDropDown.ShowDropDown();
					else
						l_objDropDown.HideDropDown();
					break;
				}
			}
		}

		public SubItemsCollection SubItems
		{
			get { return m_objSubItems; }
		}

		/// <summary>
		/// Makes the ToolStripItem that shows this item on a bar (p_bMenu: inside a menu bar or a
		/// drop-down), with its sub-items in its drop-down.
		/// </summary>
		internal ToolStripItem CreateShown(Bar p_objBar, bool p_bMenu)
		{
			ToolStripItem l_objShown = CreateToolStripItem(p_bMenu);
			l_objShown.Tag = this;
			m_dicShown[l_objShown] = p_objBar;
			Apply(l_objShown, p_objBar);
			ToolStripDropDownItem l_objDropDown = l_objShown as ToolStripDropDownItem;
			if (l_objDropDown != null)
			{
				FillDropDown(l_objDropDown, p_objBar);
				l_objDropDown.DropDownOpened += delegate { OnShownExpandedChange(p_objBar, true); };
				l_objDropDown.DropDownClosed += delegate { OnShownExpandedChange(p_objBar, false); };
			}
			if (l_objShown is ToolStripSplitButton)
				((ToolStripSplitButton)l_objShown).ButtonClick += new EventHandler(OnShownClick);
			else
				l_objShown.Click += new EventHandler(OnShownClick);
			return l_objShown;
		}

		/// <summary>Drops a shown ToolStripItem (and those of its drop-down) that a bar no longer shows.</summary>
		internal void Forget(ToolStripItem p_objShown)
		{
			m_dicShown.Remove(p_objShown);
			ToolStripDropDownItem l_objDropDown = p_objShown as ToolStripDropDownItem;
			if (l_objDropDown != null)
				ForgetDropDown(l_objDropDown);
		}

		protected virtual ToolStripItem CreateToolStripItem(bool p_bMenu)
		{
			return new ToolStripLabel();
		}

		/// <summary>Passes the item's state on to one shown ToolStripItem.</summary>
		protected virtual void Apply(ToolStripItem p_objShown, Bar p_objBar)
		{
			p_objShown.Name = m_strName;
			p_objShown.Text = m_strText;
			p_objShown.Enabled = m_bEnabled;
		}

		protected void ApplyAll()
		{
			foreach (KeyValuePair<ToolStripItem, Bar> l_objPair in m_dicShown)
				Apply(l_objPair.Key, l_objPair.Value);
		}

		/// <summary>Sub-items added or removed: the drop-downs already shown are filled again.</summary>
		protected virtual void OnSubItemsChanged()
		{
			foreach (KeyValuePair<ToolStripItem, Bar> l_objPair in m_dicShown)
			{
				ToolStripDropDownItem l_objDropDown = l_objPair.Key as ToolStripDropDownItem;
				if (l_objDropDown == null)
					continue;
				ForgetDropDown(l_objDropDown);
				l_objDropDown.DropDownItems.Clear();
				FillDropDown(l_objDropDown, l_objPair.Value);
			}
		}

		private void FillDropDown(ToolStripDropDownItem p_objDropDown, Bar p_objBar)
		{
			foreach (BaseItem l_objSub in m_objSubItems)
				p_objDropDown.DropDownItems.Add(l_objSub.CreateShown(p_objBar, true));
		}

		private static void ForgetDropDown(ToolStripDropDownItem p_objDropDown)
		{
			foreach (ToolStripItem l_objSubShown in p_objDropDown.DropDownItems)
			{
				BaseItem l_objSub = l_objSubShown.Tag as BaseItem;
				if (l_objSub != null)
					l_objSub.Forget(l_objSubShown);
			}
		}

		private void OnShownClick(object sender, EventArgs e)
		{
			Bar l_objBar;
			if (m_dicShown.TryGetValue((ToolStripItem)sender, out l_objBar) && l_objBar.Manager != null)
				l_objBar.Manager.OnItemClick(this);
		}

		private void OnShownExpandedChange(Bar p_objBar, bool p_bExpanded)
		{
			m_bExpanded = p_bExpanded;
			if (p_objBar.Manager != null)
				p_objBar.Manager.OnExpandedChange(this);
		}
	}

	/// <summary>
	/// A command: a menu entry in a menu bar or drop-down, a button on a toolbar. With sub-items it shows
	/// them in a submenu, or on a toolbar as a split button whose arrow opens them.
	/// </summary>
	public class ButtonItem : BaseItem
	{
		private bool m_bChecked;
		private int m_nImageIndex = -1;

		public ButtonItem()
		{
		}

		public ButtonItem(string p_strName, string p_strText)
		{
			Name = p_strName;
			Text = p_strText;
		}

		public bool Checked
		{
			get { return m_bChecked; }
			set { m_bChecked = value; ApplyAll(); }
		}

		/// <summary>Index of the item's image in the manager's Images; -1 for none.</summary>
		public int ImageIndex
		{
			get { return m_nImageIndex; }
			set { m_nImageIndex = value; ApplyAll(); }
		}

		protected override ToolStripItem CreateToolStripItem(bool p_bMenu)
		{
			if (p_bMenu)
				return new ToolStripMenuItem();
			if (SubItems.Count > 0)
				return new ToolStripSplitButton();
			return new ToolStripButton();
		}

		protected override void Apply(ToolStripItem p_objShown, Bar p_objBar)
		{
			base.Apply(p_objShown, p_objBar);
			if (p_objShown is ToolStripMenuItem)
				((ToolStripMenuItem)p_objShown).Checked = m_bChecked;
			else if (p_objShown is ToolStripButton)
				((ToolStripButton)p_objShown).Checked = m_bChecked;
			ImageList l_objImages = p_objBar.Manager != null ? p_objBar.Manager.Images : null;
			if (l_objImages != null && m_nImageIndex >= 0 && m_nImageIndex < l_objImages.Images.Count)
				p_objShown.Image = l_objImages.Images[m_nImageIndex];
			else
				p_objShown.Image = null;
		}
	}

	/// <summary>A text on a bar, such as a field of the status bar.</summary>
	public class LabelItem : BaseItem
	{
		private Color m_objForeColor = Color.Empty;

		public LabelItem()
		{
		}

		public LabelItem(string p_strName, string p_strText)
		{
			Name = p_strName;
			Text = p_strText;
		}

		public Color ForeColor
		{
			get { return m_objForeColor; }
			set { m_objForeColor = value; ApplyAll(); }
		}

		protected override ToolStripItem CreateToolStripItem(bool p_bMenu)
		{
			return new ToolStripStatusLabel();
		}

		protected override void Apply(ToolStripItem p_objShown, Bar p_objBar)
		{
			base.Apply(p_objShown, p_objBar);
			if (!m_objForeColor.IsEmpty)
				p_objShown.ForeColor = m_objForeColor;
		}
	}

	/// <summary>An item that holds a control; the ExplorerBar shows it inside its group.</summary>
	public class ControlContainerItem : BaseItem
	{
		private Control m_objControl;

		public ControlContainerItem()
		{
		}

		public Control Control
		{
			get { return m_objControl; }
			set { m_objControl = value; }
		}
	}

	/// <summary>
	/// The content of a dock window bar: a control that fills the bar. The manager raises
	/// ContainerLoadControl for an item whose Control is still unset when its form loads.
	/// </summary>
	public class DockContainerItem : BaseItem
	{
		private Control m_objControl;
		/// <summary>The panel of the dock window bar that shows the control, once the bar is shown.</summary>
		private Panel m_objHost;

		public DockContainerItem()
		{
		}

		public DockContainerItem(string p_strName, string p_strText)
		{
			Name = p_strName;
			Text = p_strText;
		}

		public Control Control
		{
			get { return m_objControl; }
			set { m_objControl = value; Host(m_objHost); }
		}

		internal void Host(Panel p_objHost)
		{
			m_objHost = p_objHost;
			if (m_objHost == null || m_objControl == null)
				return;
			m_objHost.Controls.Clear();
			m_objControl.Dock = DockStyle.Fill;
			m_objHost.Controls.Add(m_objControl);
		}
	}

	/// <summary>The items of a bar or the sub-items of an item, found by name or by index.</summary>
	public class SubItemsCollection : IEnumerable
	{
		private List<BaseItem> m_lstItems = new List<BaseItem>();
		/// <summary>Called after each change, so that what is shown follows.</summary>
		private Action m_Changed;

		internal SubItemsCollection(Action p_Changed)
		{
			m_Changed = p_Changed;
		}

		/// <summary>The item of that name, or null.</summary>
		public BaseItem this[string p_strName]
		{
			get
			{
				foreach (BaseItem l_objItem in m_lstItems)
					if (l_objItem.Name == p_strName)
						return l_objItem;
				return null;
			}
		}

		public BaseItem this[int p_nIndex]
		{
			get { return m_lstItems[p_nIndex]; }
		}

		public int Count
		{
			get { return m_lstItems.Count; }
		}

		public void Add(BaseItem p_objItem)
		{
			m_lstItems.Add(p_objItem);
			m_Changed();
		}

		public void AddRange(BaseItem[] p_aItems)
		{
			m_lstItems.AddRange(p_aItems);
			m_Changed();
		}

		public void Clear()
		{
			m_lstItems.Clear();
			m_Changed();
		}

		public IEnumerator GetEnumerator()
		{
			return m_lstItems.GetEnumerator();
		}
	}
}
