/*
 * Gathers waveform and multi-waveform settings in a modal two-page dialog. The Waveform page is a
 * separate WaveformPoperties object hosted in the first tab, and the rest are controls on the
 * second tab. On OK, the hosted page must apply its values first. The Multi Waveform values are
 * sent only if one of their controls raised a change event after construction.
 */
using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Waveform properties sheet of the main window, page 0 Waveform (WaveformPoperties: instrument,
	/// points, clock, resampling) and page 1 Multi Waveform (where an opened or new waveform goes:
	/// a new window or one of the Wave Books, keeping the book's clock or taking the new
	/// waveform's). OK hands the waveform values to MainForm.SetWaveformProperties and, when the
	/// Multi Waveform page was changed, its values to MainForm.SetMultiWfmProp. Opened from the
	/// standard waveform dialog or the equation editor, m_bStdWfm or m_bEqnEd is set: the values
	/// then go to the waveform being made and the main window resizes nothing.
	/// </summary>
	public class WfmProperties : System.Windows.Forms.Form
	{
		public bool m_bStdWfm;
		public bool m_bEqnEd;

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tab_Waveform;
		private System.Windows.Forms.TabPage tab_MultiWfm;
		private System.Windows.Forms.RadioButton rb_NewWnd;
		private System.Windows.Forms.RadioButton rb_ExistingWnd;
		private System.Windows.Forms.ComboBox cmb_WaveBook;
		private System.Windows.Forms.Panel pnl_Clock;
		private System.Windows.Forms.RadioButton rb_KeepClock;
		private System.Windows.Forms.RadioButton rb_NewClock;
		private System.Windows.Forms.Button btn_Ok;
		private System.Windows.Forms.Button btn_Cancel;
		private WaveformPoperties m_objWfmPage;
		private MainForm m_objMainForm;
		/// <summary>
		/// Set by any of the five Multi Waveform controls, and it decides whether OK sends their
		/// values.
		/// </summary>
		private bool m_bMultiWfmChanged;

		/// <summary>
		/// p_oCollWaveBook holds the names of the open Wave Books (p_dwCount of them, p_nSelected
		/// the one chosen in the main window); p_nActivePage is the page shown first.
		/// </summary>
		public WfmProperties(MainForm p_objMainForm, ComboBox.ObjectCollection p_oCollWaveBook, uint p_dwCount, int p_nSelected, ushort p_nActivePage)
		{
			m_objMainForm = p_objMainForm;
			// Must run first, because it creates tab_Waveform, into which the page is then placed.
			InitializeComponent();
			m_objWfmPage = new WaveformPoperties(p_objMainForm);
			m_objWfmPage.ShowAsPage(tab_Waveform);

			// Copies only the first p_dwCount names. A count of 0 leaves the list empty and
			// disables the Wave Book option.
			for (int i = 0; i < p_dwCount; i++)
				cmb_WaveBook.Items.Add(p_oCollWaveBook[i]);
			// An index such as -1 leaves nothing selected, so SelectedItem is null when OK is
			// pressed.
			if (p_nSelected >= 0 && p_nSelected < cmb_WaveBook.Items.Count)
				cmb_WaveBook.SelectedIndex = p_nSelected;
			rb_ExistingWnd.Enabled = (p_dwCount > 0);
			rb_NewWnd.Checked = true;
			rb_NewClock.Checked = p_objMainForm.ChangeExistingWfm;
			rb_KeepClock.Checked = !p_objMainForm.ChangeExistingWfm;
			// Checking the radio buttons above fires their CheckedChanged handlers, which set the
			// flag. Resetting it here means only the user's changes count.
			m_bMultiWfmChanged = false;

			// There are two pages, so an index of 2 or more leaves the first page showing.
			if (p_nActivePage < tabControl1.TabCount)
				tabControl1.SelectedIndex = p_nActivePage;
		}

		public WfmProperties(MainForm p_objMainForm, ComboBox.ObjectCollection p_oCollWaveBook, uint p_dwCount, int p_nSelected, ushort p_nActivePage,
							bool p_bStdWfm, ref CalibMDIDoc p_objStdWfmDoc, StdWaveform p_objStdWfm)
			: this(p_objMainForm, p_oCollWaveBook, p_dwCount, p_nSelected, p_nActivePage)
		{
			m_bStdWfm = p_bStdWfm;
		}

		public WfmProperties(MainForm p_objMainForm, ComboBox.ObjectCollection p_oCollWaveBook, uint p_dwCount, int p_nSelected, ushort p_nActivePage,
							bool p_bStdWfm, ref CalibMDIDoc p_objStdWfmDoc, CEquationEditorDlg p_objEqnEditor)
			: this(p_objMainForm, p_oCollWaveBook, p_dwCount, p_nSelected, p_nActivePage)
		{
			m_bStdWfm = p_bStdWfm;
			m_bEqnEd = true;
		}

		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tab_Waveform = new System.Windows.Forms.TabPage();
			this.tab_MultiWfm = new System.Windows.Forms.TabPage();
			this.rb_NewWnd = new System.Windows.Forms.RadioButton();
			this.rb_ExistingWnd = new System.Windows.Forms.RadioButton();
			this.cmb_WaveBook = new System.Windows.Forms.ComboBox();
			this.pnl_Clock = new System.Windows.Forms.Panel();
			this.rb_KeepClock = new System.Windows.Forms.RadioButton();
			this.rb_NewClock = new System.Windows.Forms.RadioButton();
			this.btn_Ok = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tab_MultiWfm.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tab_Waveform);
			this.tabControl1.Controls.Add(this.tab_MultiWfm);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Size = new System.Drawing.Size(332, 252);
			// 
			// tab_Waveform
			// 
			this.tab_Waveform.Name = "tab_Waveform";
			this.tab_Waveform.Text = "Waveform";
			// 
			// tab_MultiWfm
			// 
			this.tab_MultiWfm.Controls.Add(this.rb_NewWnd);
			this.tab_MultiWfm.Controls.Add(this.rb_ExistingWnd);
			this.tab_MultiWfm.Controls.Add(this.cmb_WaveBook);
			this.tab_MultiWfm.Controls.Add(this.pnl_Clock);
			this.tab_MultiWfm.Name = "tab_MultiWfm";
			this.tab_MultiWfm.Text = "Multi Waveform";
			// 
			// rb_NewWnd
			// 
			this.rb_NewWnd.Location = new System.Drawing.Point(16, 16);
			this.rb_NewWnd.Name = "rb_NewWnd";
			this.rb_NewWnd.Size = new System.Drawing.Size(280, 20);
			this.rb_NewWnd.Text = "Open waveforms in a &new window";
			this.rb_NewWnd.CheckedChanged += new System.EventHandler(this.MultiWfm_Changed);
			// 
			// rb_ExistingWnd
			// 
			this.rb_ExistingWnd.Location = new System.Drawing.Point(16, 40);
			this.rb_ExistingWnd.Name = "rb_ExistingWnd";
			this.rb_ExistingWnd.Size = new System.Drawing.Size(280, 20);
			this.rb_ExistingWnd.Text = "Open waveforms in the &Wave Book";
			this.rb_ExistingWnd.CheckedChanged += new System.EventHandler(this.MultiWfm_Changed);
			// 
			// cmb_WaveBook
			// 
			this.cmb_WaveBook.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_WaveBook.Location = new System.Drawing.Point(36, 64);
			this.cmb_WaveBook.Name = "cmb_WaveBook";
			this.cmb_WaveBook.Size = new System.Drawing.Size(180, 21);
			this.cmb_WaveBook.SelectedIndexChanged += new System.EventHandler(this.MultiWfm_Changed);
			// 
			// pnl_Clock: the clock choice, a radio group of its own
			// 
			this.pnl_Clock.Controls.Add(this.rb_KeepClock);
			this.pnl_Clock.Controls.Add(this.rb_NewClock);
			this.pnl_Clock.Location = new System.Drawing.Point(36, 92);
			this.pnl_Clock.Name = "pnl_Clock";
			this.pnl_Clock.Size = new System.Drawing.Size(270, 52);
			// 
			// rb_KeepClock
			// 
			this.rb_KeepClock.Location = new System.Drawing.Point(0, 4);
			this.rb_KeepClock.Name = "rb_KeepClock";
			this.rb_KeepClock.Size = new System.Drawing.Size(260, 20);
			this.rb_KeepClock.Text = "&Keep the Wave Book clock";
			this.rb_KeepClock.CheckedChanged += new System.EventHandler(this.MultiWfm_Changed);
			// 
			// rb_NewClock
			// 
			this.rb_NewClock.Location = new System.Drawing.Point(0, 28);
			this.rb_NewClock.Name = "rb_NewClock";
			this.rb_NewClock.Size = new System.Drawing.Size(260, 20);
			this.rb_NewClock.Text = "&Use the new waveform clock";
			this.rb_NewClock.CheckedChanged += new System.EventHandler(this.MultiWfm_Changed);
			// 
			// btn_Ok
			// 
			this.btn_Ok.Location = new System.Drawing.Point(172, 268);
			this.btn_Ok.Name = "btn_Ok";
			this.btn_Ok.Size = new System.Drawing.Size(80, 23);
			this.btn_Ok.Text = "&OK";
			this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(260, 268);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(80, 23);
			this.btn_Cancel.Text = "&Cancel";
			// 
			// WfmProperties
			// 
			this.AcceptButton = this.btn_Ok;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(348, 300);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btn_Ok);
			this.Controls.Add(this.btn_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WfmProperties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Properties";
			this.tab_MultiWfm.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shared by both radio groups and the combo box.
		/// </summary>
		private void MultiWfm_Changed(object sender, System.EventArgs e)
		{
			m_bMultiWfmChanged = true;
		}

		private void btn_Ok_Click(object sender, System.EventArgs e)
		{
			// If the page rejects its values, the dialog stays open and no Multi Waveform values
			// are sent.
			if (!m_objWfmPage.ApplyProperties())
				return;
			// The main window's own choice stands unless it was changed here.
			if (m_bMultiWfmChanged)
				m_objMainForm.SetMultiWfmProp(rb_ExistingWnd.Checked ? 1 : 0, (string)cmb_WaveBook.SelectedItem, rb_NewClock.Checked ? 1 : 0);
			// Closes the modal dialog with OK. Cancel closes it through its own DialogResult,
			// without this handler.
			this.DialogResult = DialogResult.OK;
		}
	}
}
