using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace WaveExpress.Tests
{
	// Answers each modal box while the program waits on it: a message box is closed and its text
	// kept, any other dialog is handed to p_Answer.
	sealed class ModalAnswerer : IDisposable
	{
		readonly Timer m_objTimer = new Timer { Interval = 50 };
		public readonly List<string> Messages = new List<string>();

		public ModalAnswerer(Action<Form> p_Answer)
		{
			m_objTimer.Tick += delegate
			{
				foreach (Form form in new ArrayList(Application.OpenForms))
				{
					if (!form.Modal || !form.Visible)
						continue;
					FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					if (text != null)
					{
						Messages.Add((string)text.GetValue(form));
						form.Close();
					}
					else
						p_Answer(form);
				}
			};
			m_objTimer.Start();
		}

		public void Dispose() { m_objTimer.Dispose(); }
	}
}
