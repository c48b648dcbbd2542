using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Xunit;

namespace WaveExpress.Tests
{
	// Every menu command and toolbar button of the windows is a DotNetBar item: the windows find items
	// by name through Bars[..].Items[..].SubItems[..] and dispatch clicks by the sender's name.
	[Collection("WinForms")]
	public class DotNetBarTests
	{
		static Form NewForm(out DotNetBarManager manager)
		{
			Form form = new Form();
			manager = new DotNetBarManager();
			Bar menu = new Bar("mainmenu", "Main Menu", eBarType.MenuBar);
			ButtonItem file = new ButtonItem("mnu_File", "&File");
			file.SubItems.Add(new ButtonItem("mnu_Open", "&Open"));
			menu.Items.Add(file);
			Bar toolbar = new Bar("TB_Standard", "Standard", eBarType.Toolbar);
			toolbar.Items.Add(new ButtonItem("tb_Save", "Save"));
			manager.Bars.Add(menu);
			manager.Bars.Add(toolbar);
			manager.ParentForm = form;
			return form;
		}

		// The shown ToolStripItem of that name, anywhere on the form or in a drop-down.
		static ToolStripItem Shown(Control parent, string name)
		{
			foreach (Control control in parent.Controls)
			{
				ToolStripItem item = control is ToolStrip ? Find(((ToolStrip)control).Items, name) : Shown(control, name);
				if (item != null)
					return item;
			}
			return null;
		}

		static ToolStripItem Find(ToolStripItemCollection items, string name)
		{
			foreach (ToolStripItem item in items)
			{
				ToolStripItem found = item.Name == name ? item
					: item is ToolStripDropDownItem ? Find(((ToolStripDropDownItem)item).DropDownItems, name) : null;
				if (found != null)
					return found;
			}
			return null;
		}

		[Fact]
		public void ClickOnAShownItemRaisesItemClickWithTheItemFoundByName()
		{
			DotNetBarManager manager;
			using (Form form = NewForm(out manager))
			{
				List<object> clicked = new List<object>();
				manager.ItemClick += (sender, e) => clicked.Add(sender);
				form.Show();
				Shown(form, "tb_Save").PerformClick();
				Shown(form, "mnu_Open").PerformClick();
				Assert.Equal(new object[] { manager.Bars["TB_Standard"].Items["tb_Save"],
					manager.Bars["mainmenu"].Items["mnu_File"].SubItems["mnu_Open"] }, clicked);
				Assert.Equal("mnu_Open", ((BaseItem)clicked[1]).Name);
			}
		}

		[Fact]
		public void DisablingHidingAndAddingSubItemsTakeEffectOnTheShownBars()
		{
			DotNetBarManager manager;
			using (Form form = NewForm(out manager))
			{
				form.Show();
				manager.Bars["TB_Standard"].Items["tb_Save"].Enabled = false;
				manager.Bars["TB_Standard"].Hide();
				manager.Bars["mainmenu"].Items["mnu_File"].SubItems.Add(new ButtonItem("mnuCh 1", "Channel 1"));
				Assert.False(Shown(form, "tb_Save").Enabled);
				Assert.False(Shown(form, "tb_Save").Owner.Visible);
				Assert.NotNull(Shown(form, "mnuCh 1"));
			}
		}
	}
}
