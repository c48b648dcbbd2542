// Stand-in for the ExplorerBar of DevComponents.DotNetBar, a third-party WinForms control library that no
// registry here serves: a scrolling panel of titled groups, each showing the controls of its
// ControlContainerItems one under another.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>A panel of titled groups (Groups[i].SubItems holds ControlContainerItems).</summary>
	public class ExplorerBar : Panel
	{
		private SubItemsCollection m_objGroups;

		public ExplorerBar()
		{
			m_objGroups = new SubItemsCollection(Rebuild);
			AutoScroll = true;
		}

		public SubItemsCollection Groups
		{
			get { return m_objGroups; }
		}

		/// <summary>Puts the group titles and the hosted controls on the panel again.</summary>
		internal void Rebuild()
		{
			SuspendLayout();
			Controls.Clear();
			foreach (BaseItem l_objGroup in m_objGroups)
			{
				ExplorerBarGroupItem l_objExplorerGroup = l_objGroup as ExplorerBarGroupItem;
				if (l_objExplorerGroup != null)
				{
					l_objExplorerGroup.m_objExplorerBar = this;
					l_objExplorerGroup.m_objTitle.Text = l_objGroup.Text;
					Controls.Add(l_objExplorerGroup.m_objTitle);
				}
				foreach (BaseItem l_objItem in l_objGroup.SubItems)
				{
					ControlContainerItem l_objContainer = l_objItem as ControlContainerItem;
					if (l_objContainer != null && l_objContainer.Control != null)
						Controls.Add(l_objContainer.Control);
				}
			}
			ResumeLayout(true);
		}

		/// <summary>Stacks the controls, in the order Rebuild added them, across the whole width.</summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			int l_nTop = AutoScrollPosition.Y;
			foreach (Control l_objControl in Controls)
			{
				l_objControl.SetBounds(0, l_nTop, ClientSize.Width, l_objControl.Height);
				l_nTop += l_objControl.Height;
			}
			AutoScrollMinSize = new Size(0, l_nTop - AutoScrollPosition.Y);
		}
	}

	/// <summary>A titled group of an ExplorerBar.</summary>
	public class ExplorerBarGroupItem : BaseItem
	{
		internal ExplorerBar m_objExplorerBar;
		internal Label m_objTitle = new Label();

		public ExplorerBarGroupItem()
		{
			m_objTitle.Font = new Font(m_objTitle.Font, FontStyle.Bold);
			m_objTitle.BackColor = SystemColors.ActiveCaption;
			m_objTitle.ForeColor = SystemColors.ActiveCaptionText;
			m_objTitle.Height = 22;
			m_objTitle.TextAlign = ContentAlignment.MiddleLeft;
		}

		public ExplorerBarGroupItem(string p_strName, string p_strText) : this()
		{
			Name = p_strName;
			Text = p_strText;
		}

		protected override void OnSubItemsChanged()
		{
			if (m_objExplorerBar != null)
				m_objExplorerBar.Rebuild();
		}
	}
}
