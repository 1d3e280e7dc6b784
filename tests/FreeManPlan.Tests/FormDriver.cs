using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace se.alvotix.FreeManPlan.Tests
{
	/// <summary>
	/// Drives the program's forms as a user does: calls a control's event handler, reads a
	/// designer field, and answers the modal dialogs (message boxes included) that a step opens.
	/// </summary>
	public static class FormDriver
	{
		private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static T Get<T>(object owner, string field)
		{
			return (T)owner.GetType().GetField(field, All).GetValue(owner);
		}

		/// <summary>Calls the named handler as the control's event would: (sender, EventArgs).</summary>
		public static void Raise(object owner, string handler, EventArgs args = null)
		{
			MethodInfo m = owner.GetType().GetMethod(handler, All);
			m.Invoke(owner, new object[] { owner, args ?? EventArgs.Empty });
		}

		/// <summary>
		/// While it lives, each modal form that opens is closed with the given answer, and its
		/// caption and message are kept in Shown (texts of a message box are read from Mono's form).
		/// </summary>
		public sealed class Answer : IDisposable
		{
			public readonly List<string> Shown = new List<string>();
			private readonly Timer timer = new Timer { Interval = 50 };

			public Answer(DialogResult answer)
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					{
						FieldInfo text = f.GetType().GetField("msgbox_text", All);
						Shown.Add(f.Text + ": " + (text != null ? text.GetValue(f) : ""));
						f.DialogResult = answer;
					}
				};
				timer.Start();
			}

			public void Dispose()
			{
				timer.Dispose();
			}
		}
	}
}
