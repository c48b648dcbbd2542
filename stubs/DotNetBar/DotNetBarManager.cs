// Stand-in for the DotNetBarManager of DevComponents.DotNetBar, a third-party WinForms control library
// that no registry here serves. It holds the named bars of a form, shows them with Windows Forms strips
// and panels, and reports clicks on their items through ItemClick. The bar-definition files of the real
// library are lost; windows build their bars in code, and DefinitionName is only kept.
//
// How a window builds its bars (in its InitializeComponent):
//
//	this.dotNetBarManager1 = new DevComponents.DotNetBar.DotNetBarManager(this.components);
//	this.dotNetBarManager1.Images = this.imageList1;      // optional; ButtonItem.ImageIndex picks from it
//	this.dotNetBarManager1.ItemClick += new System.EventHandler(this.dotNetBarManager1_ItemClick);
//	this.dotNetBarManager1.ContainerLoadControl += new System.EventHandler(this.dotNetBarManager1_ContainerLoadControl);
//
//	Bar l_objMenu = new Bar("mainmenu", "Main Menu", eBarType.MenuBar);     // or eBarType.Toolbar
//	ButtonItem l_objFile = new ButtonItem("mnu_File", "&File");
//	l_objFile.SubItems.Add(new ButtonItem("mnu_Open", "&Open..."));         // sub-items: submenu, drop-down
//	l_objMenu.Items.Add(l_objFile);                                          // or Items.AddRange(new BaseItem[] {..})
//	this.dotNetBarManager1.Bars.Add(l_objMenu);
//
//	Bar l_objStatus = new Bar("Main_statusBar", "Status", eBarType.StatusBar);
//	l_objStatus.Items.Add(new LabelItem("st_InstrName", "Arb: "));
//	Bar l_objDock = new Bar("dockwindow4", "Shortcuts", eBarType.DockWindow);
//	l_objDock.Items.Add(new DockContainerItem("Arb_xplorer", "Shortcuts")); // ContainerLoadControl sets its Control
//	... Bars.Add(l_objStatus); Bars.Add(l_objDock);
//
//	this.dotNetBarManager1.ParentForm = this;            // puts the manager on the form
//
// Menu bar and toolbars go to the top edge of the form, one row each in the order added; the status bar
// to the bottom; a dock window to the left, 200 pixels wide. The edges are DockSite panels: a window may
// make its own and set TopDockSite .. RightDockSite (set all four), else the manager makes them. The bars
// are put on the form when it loads (bars added later, at once); ContainerLoadControl is then raised for
// each DockContainerItem whose Control is unset. An ExplorerBar (Groups of ExplorerBarGroupItem) is a
// control of its own, usually the Control of a DockContainerItem.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>Keys that a form lets through to its focused control.</summary>
	public enum eShortcut
	{
		F1 = Keys.F1,
		CtrlA = Keys.Control | Keys.A,
		CtrlC = Keys.Control | Keys.C,
		CtrlV = Keys.Control | Keys.V,
		CtrlX = Keys.Control | Keys.X,
		CtrlZ = Keys.Control | Keys.Z,
		Del = Keys.Delete,
		Ins = Keys.Insert
	}

	/// <summary>The bars of a form, and the events of their items.</summary>
	public class DotNetBarManager : Component
	{
		private BarCollection m_objBars;
		private Form m_objParentForm;
		private bool m_bLoaded;
		private ImageList m_objImages;
		private DockSite m_objTopDockSite;
		private DockSite m_objBottomDockSite;
		private DockSite m_objLeftDockSite;
		private DockSite m_objRightDockSite;
		private List<eShortcut> m_lstAutoDispatchShortcuts = new List<eShortcut>();
		private string m_strDefinitionName = "";
		private bool m_bShowCustomizeContextMenu = true;

		/// <summary>An item was clicked; the sender is the item.</summary>
		public event EventHandler ItemClick;
		/// <summary>A DockContainerItem needs its control; the sender is the item.</summary>
		public event EventHandler ContainerLoadControl;
		/// <summary>An item's drop-down opened or closed; the sender is the item.</summary>
		public event EventHandler ExpandedChange;

		public DotNetBarManager()
		{
			m_objBars = new BarCollection(this);
		}

		public DotNetBarManager(IContainer p_objContainer) : this()
		{
			p_objContainer.Add(this);
		}

		public BarCollection Bars
		{
			get { return m_objBars; }
		}

		/// <summary>The form that shows the bars; they are put on it when it loads.</summary>
		public Form ParentForm
		{
			get { return m_objParentForm; }
			set
			{
				m_objParentForm = value;
				m_objParentForm.Load += new EventHandler(OnParentFormLoad);
			}
		}

		public ImageList Images
		{
			get { return m_objImages; }
			set
			{
				m_objImages = value;
				foreach (Bar l_objBar in m_objBars)
					l_objBar.RecalcLayout();
			}
		}

		public DockSite TopDockSite
		{
			get { return m_objTopDockSite; }
			set { m_objTopDockSite = value; }
		}

		public DockSite BottomDockSite
		{
			get { return m_objBottomDockSite; }
			set { m_objBottomDockSite = value; }
		}

		public DockSite LeftDockSite
		{
			get { return m_objLeftDockSite; }
			set { m_objLeftDockSite = value; }
		}

		public DockSite RightDockSite
		{
			get { return m_objRightDockSite; }
			set { m_objRightDockSite = value; }
		}

		/// <summary>Kept as set: the stand-in's items take no shortcut keys, so every key reaches the focused control.</summary>
		public List<eShortcut> AutoDispatchShortcuts
		{
			get { return m_lstAutoDispatchShortcuts; }
		}

		/// <summary>Kept as set: the definition files are lost and the bars are built in code.</summary>
		public string DefinitionName
		{
			get { return m_strDefinitionName; }
			set { m_strDefinitionName = value; }
		}

		/// <summary>Kept as set: the stand-in offers no customize menu.</summary>
		public bool ShowCustomizeContextMenu
		{
			get { return m_bShowCustomizeContextMenu; }
			set { m_bShowCustomizeContextMenu = value; }
		}

		/// <summary>
		/// Called before a modal dialog shows. Nothing to do here: the WinForms strips close their
		/// drop-downs themselves, and the stand-in has no auto-hide pop-ups that could slide over the dialog.
		/// </summary>
		public void BeginModalDisplay()
		{
		}

		/// <summary>Called after a modal dialog closed; see BeginModalDisplay.</summary>
		public void EndModalDisplay()
		{
		}

		internal void OnItemClick(BaseItem p_objItem)
		{
			if (ItemClick != null)
				ItemClick(p_objItem, EventArgs.Empty);
		}

		internal void OnExpandedChange(BaseItem p_objItem)
		{
			if (ExpandedChange != null)
				ExpandedChange(p_objItem, EventArgs.Empty);
		}

		internal void OnBarAdded(Bar p_objBar)
		{
			if (m_bLoaded)
				PutOnForm(p_objBar);
		}

		private void OnParentFormLoad(object sender, EventArgs e)
		{
			m_bLoaded = true;
			foreach (Bar l_objBar in m_objBars)
				PutOnForm(l_objBar);
			foreach (Bar l_objBar in m_objBars)
				foreach (BaseItem l_objItem in l_objBar.Items)
					if (l_objItem is DockContainerItem && ((DockContainerItem)l_objItem).Control == null && ContainerLoadControl != null)
						ContainerLoadControl(l_objItem, EventArgs.Empty);
		}

		private void PutOnForm(Bar p_objBar)
		{
			// Left and right first, then top and bottom: the sites added last are docked first and so
			// take the whole width of the form.
			m_objLeftDockSite = m_objLeftDockSite ?? NewDockSite(DockStyle.Left);
			m_objRightDockSite = m_objRightDockSite ?? NewDockSite(DockStyle.Right);
			m_objTopDockSite = m_objTopDockSite ?? NewDockSite(DockStyle.Top);
			m_objBottomDockSite = m_objBottomDockSite ?? NewDockSite(DockStyle.Bottom);
			DockSite l_objSite = m_objTopDockSite;
			if (p_objBar.BarType == eBarType.StatusBar)
				l_objSite = m_objBottomDockSite;
			else if (p_objBar.BarType == eBarType.DockWindow)
				l_objSite = m_objLeftDockSite;
			Control l_objControl = p_objBar.CreateControl(this);
			l_objSite.AddBar(l_objControl);
			if (l_objControl is MenuStrip && m_objParentForm.MainMenuStrip == null)
				m_objParentForm.MainMenuStrip = (MenuStrip)l_objControl;
		}

		private DockSite NewDockSite(DockStyle p_eDock)
		{
			DockSite l_objSite = new DockSite();
			l_objSite.Dock = p_eDock;
			m_objParentForm.Controls.Add(l_objSite);
			return l_objSite;
		}
	}

	/// <summary>The bars of a manager, found by name.</summary>
	public class BarCollection : IEnumerable
	{
		private List<Bar> m_lstBars = new List<Bar>();
		private DotNetBarManager m_objManager;

		internal BarCollection(DotNetBarManager p_objManager)
		{
			m_objManager = p_objManager;
		}

		/// <summary>The bar of that name, or null.</summary>
		public Bar this[string p_strName]
		{
			get
			{
				foreach (Bar l_objBar in m_lstBars)
					if (l_objBar.Name == p_strName)
						return l_objBar;
				return null;
			}
		}

		public int Count
		{
			get { return m_lstBars.Count; }
		}

		public void Add(Bar p_objBar)
		{
			m_lstBars.Add(p_objBar);
			m_objManager.OnBarAdded(p_objBar);
		}

		public IEnumerator GetEnumerator()
		{
			return m_lstBars.GetEnumerator();
		}
	}
}
