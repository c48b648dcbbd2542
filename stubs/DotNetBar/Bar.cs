// Stand-in for the Bar and DockSite classes of DevComponents.DotNetBar, a third-party WinForms control
// library that no registry here serves: a bar is shown as a MenuStrip, ToolStrip or StatusStrip, or as a
// side panel for a dock window, inside a DockSite panel at the edge of its form.
using System;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>What a bar is shown as, and where: menu bar and toolbars at the top of the form, the status
	/// bar at the bottom, a dock window at the left side.</summary>
	public enum eBarType
	{
		Toolbar,
		MenuBar,
		StatusBar,
		DockWindow
	}

	/// <summary>
	/// A named bar of items. Built in code (Name, Text, BarType, Items) and added to the manager's Bars;
	/// it is put on the form when the form loads.
	/// </summary>
	public class Bar
	{
		private string m_strName = "";
		private string m_strText = "";
		private eBarType m_eBarType = eBarType.Toolbar;
		private bool m_bVisible = true;
		private bool m_bAutoHide;
		private SubItemsCollection m_objItems;
		private DotNetBarManager m_objManager;
		/// <summary>What shows the bar once it is on its form: a ToolStrip, or a Panel for a dock window.</summary>
		private Control m_objControl;
		private Button m_objCaption;
		private Panel m_objContent;

		public Bar()
		{
			m_objItems = new SubItemsCollection(RecalcLayout);
		}

		public Bar(string p_strName, string p_strText, eBarType p_eBarType) : this()
		{
			m_strName = p_strName;
			m_strText = p_strText;
			m_eBarType = p_eBarType;
		}

		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		/// <summary>The caption of a dock window.</summary>
		public string Text
		{
			get { return m_strText; }
			set { m_strText = value; ShowAutoHide(); }
		}

		public eBarType BarType
		{
			get { return m_eBarType; }
			set { m_eBarType = value; }
		}

		public SubItemsCollection Items
		{
			get { return m_objItems; }
		}

		public bool Visible
		{
			get { return m_bVisible; }
			set
			{
				m_bVisible = value;
				if (m_objControl == null)
					return;
				m_objControl.Visible = value;
				if (m_objControl.Parent != null)
					m_objControl.Parent.PerformLayout();
			}
		}

		/// <summary>
		/// A dock window that auto-hides is folded to a narrow strip at the side of the form; its caption
		/// button folds it and unfolds it.
		/// </summary>
		public bool AutoHide
		{
			get { return m_bAutoHide; }
			set { m_bAutoHide = value; ShowAutoHide(); }
		}

		internal DotNetBarManager Manager
		{
			get { return m_objManager; }
		}

		public void Hide()
		{
			Visible = false;
		}

		public void Show()
		{
			Visible = true;
		}

		/// <summary>Shows the bar's items again as they now stand (after items or sub-items were added or removed).</summary>
		public void RecalcLayout()
		{
			if (m_objControl == null)
				return;
			if (m_eBarType == eBarType.DockWindow)
			{
				foreach (BaseItem l_objItem in m_objItems)
					if (l_objItem is DockContainerItem)
						((DockContainerItem)l_objItem).Host(m_objContent);
				return;
			}
			ToolStrip l_objStrip = (ToolStrip)m_objControl;
			l_objStrip.SuspendLayout();
			foreach (ToolStripItem l_objShown in l_objStrip.Items)
				((BaseItem)l_objShown.Tag).Forget(l_objShown);
			l_objStrip.Items.Clear();
			foreach (BaseItem l_objItem in m_objItems)
				l_objStrip.Items.Add(l_objItem.CreateShown(this, m_eBarType == eBarType.MenuBar));
			l_objStrip.ResumeLayout();
		}

		/// <summary>Makes the control that shows the bar, for the manager to put on the form.</summary>
		internal Control CreateControl(DotNetBarManager p_objManager)
		{
			m_objManager = p_objManager;
			if (m_eBarType == eBarType.DockWindow)
			{
				Panel l_objPanel = new Panel();
				m_objCaption = new Button();
				m_objCaption.Dock = DockStyle.Top;
				m_objCaption.FlatStyle = FlatStyle.Flat;
				m_objCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				m_objCaption.Click += new EventHandler(OnCaptionClick);
				m_objContent = new Panel();
				m_objContent.Dock = DockStyle.Fill;
				l_objPanel.Controls.Add(m_objCaption);
				l_objPanel.Controls.Add(m_objContent);
				m_objContent.BringToFront();
				m_objControl = l_objPanel;
			}
			else if (m_eBarType == eBarType.MenuBar)
				m_objControl = new MenuStrip();
			else if (m_eBarType == eBarType.StatusBar)
				m_objControl = new StatusStrip();
			else
				m_objControl = new ToolStrip();
			m_objControl.Name = m_strName;
			m_objControl.Tag = this;
			m_objControl.Visible = m_bVisible;
			RecalcLayout();
			ShowAutoHide();
			return m_objControl;
		}

		private void ShowAutoHide()
		{
			if (m_objContent == null)
				return;
			m_objContent.Visible = !m_bAutoHide;
			m_objCaption.Text = m_bAutoHide ? ">>" : m_strText + "  <<";
			m_objControl.Width = m_bAutoHide ? m_objCaption.Height + 8 : 200;
			if (m_objControl.Parent != null)
				m_objControl.Parent.PerformLayout();
		}

		private void OnCaptionClick(object sender, EventArgs e)
		{
			AutoHide = !m_bAutoHide;
		}
	}

	/// <summary>
	/// A panel at one edge of a form that holds the bars docked there, one row (or column) each, in the
	/// order they were added, and sizes itself to them.
	/// </summary>
	public class DockSite : Panel
	{
		private byte m_nBackgroundImageAlpha = 255;

		/// <summary>Kept as set; the stand-in draws no background image.</summary>
		public byte BackgroundImageAlpha
		{
			get { return m_nBackgroundImageAlpha; }
			set { m_nBackgroundImageAlpha = value; }
		}

		internal void AddBar(Control p_objBarControl)
		{
			p_objBarControl.Dock = Dock;
			Controls.Add(p_objBarControl);
			// Docking takes the controls from the back: bringing the new one to the front puts it
			// after (below, or right of) the bars already there.
			p_objBarControl.BringToFront();
			PerformLayout();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			bool l_bSide = Dock == DockStyle.Left || Dock == DockStyle.Right;
			int l_nSize = 0;
			foreach (Control l_objControl in Controls)
			{
				Bar l_objBar = l_objControl.Tag as Bar;
				if (l_objBar != null && l_objBar.Visible)
					l_nSize += l_bSide ? l_objControl.Width : l_objControl.Height;
			}
			if (l_bSide && Width != l_nSize)
				Width = l_nSize;
			else if (!l_bSide && Height != l_nSize)
				Height = l_nSize;
		}
	}
}
