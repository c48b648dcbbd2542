using System;
using System.Drawing;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Splash window shown while the program starts. Main shows it after creating the main window
	/// and the main window closes it on its first layout. Both run on the UI thread.
	/// </summary>
	public class BeltaraSplashScreen : System.Windows.Forms.Form
	{
		private static BeltaraSplashScreen m_objSplash = null;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblStatus;

		/// <summary>
		/// The splash window while it is shown, otherwise null.
		/// </summary>
		public static Form SplashForm
		{
			get { return m_objSplash; }
		}

		public BeltaraSplashScreen()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// lblTitle
			this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
			this.lblTitle.ForeColor = System.Drawing.Color.White;
			this.lblTitle.Text = "WaveExpress";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// lblStatus
			this.lblStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblStatus.ForeColor = System.Drawing.Color.White;
			this.lblStatus.Height = 24;
			this.lblStatus.Text = "Loading...";
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// BeltaraSplashScreen
			this.BackColor = System.Drawing.Color.FromArgb(0, 51, 102);
			this.ClientSize = new System.Drawing.Size(400, 200);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "BeltaraSplashScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WaveExpress";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows the splash window; a second call while it is shown does nothing.
		/// </summary>
		public static void ShowSplashScreen()
		{
			if (m_objSplash != null)
				return;
			m_objSplash = new BeltaraSplashScreen();
			m_objSplash.Show();
			m_objSplash.Update();
		}

		/// <summary>
		/// Closes the splash window if it is shown.
		/// </summary>
		public static void CloseForm()
		{
			if (m_objSplash == null)
				return;
			m_objSplash.Close();
			m_objSplash.Dispose();
			m_objSplash = null;
		}
	}
}
