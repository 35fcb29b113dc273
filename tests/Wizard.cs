using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GarteTo.DataModel.UI.Windows.Forms;

namespace Tests
{
	/// <summary>
	/// A host's form with a WizardControl, shown, and the means to click through it as a user does.
	/// </summary>
	internal sealed class Wizard : IDisposable
	{
		internal readonly Form form = new Form();
		private readonly Timer dialogTimer = new Timer();
		internal readonly WizardControl Control = new WizardControl();
		internal readonly List<string> Messages = new List<string>();

		/// <summary>
		/// Called once with the next other dialog that opens, from the dialog's own message loop.
		/// </summary>
		internal Action<Form> OnDialog;

		internal Wizard(Action<WizardControl> host)
		{
			Control.Dock = DockStyle.Fill;
			host(Control);
			form.ClientSize = new System.Drawing.Size(820, 720);
			form.Controls.Add(Control);
			dialogTimer.Interval = 50;
			dialogTimer.Tick += new EventHandler(dialogTimer_Tick);
			dialogTimer.Start();
			form.Show();
		}

		internal Wizard() : this(control => { })
		{
		}

		/// <summary>
		/// Message boxes are closed at once; their texts are kept in Messages.
		/// </summary>
		private void dialogTimer_Tick(object sender, EventArgs e)
		{
			foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
			{
				if (dialog.GetType().Name == "MessageBoxForm")
				{
					Messages.Add((string)Field<object>(dialog, "msgbox_text"));
					dialog.Close();
				}
				else if (OnDialog != null && dialog.Visible)
				{
					Action<Form> handler = OnDialog;
					OnDialog = null;
					dialog.BeginInvoke(new Action(() => handler(dialog)));
				}
			}
		}

		internal static WizardContext Context
		{
			get { return WizardControl.WizardContext; }
		}

		internal object Step
		{
			get { return Context.WizardStepCollection[Context.CurrentStep].Control; }
		}

		internal string StepName
		{
			get { return Step.GetType().Name; }
		}

		internal string Header
		{
			get { return Field<Label>(Control, "headerTitleLabel").Text + " | " + Field<Label>(Control, "headerTextLabel").Text + " | " + Field<Label>(Control, "operationDescriptionLabel").Text; }
		}

		internal void Click(string button)
		{
			Field<Button>(Control, button).PerformClick();
		}

		internal void Next()
		{
			Click("nextButton");
		}

		/// <summary>
		/// On the operation step, checks the operation's radio button and goes on.
		/// </summary>
		internal void Choose(string radioButton)
		{
			Next();
			Field<RadioButton>(Step, radioButton).Checked = true;
			Next();
		}

		/// <summary>
		/// On a database step, chooses the recent connection that contains the text and goes on.
		/// </summary>
		internal void ChooseConnection(string text)
		{
			ComboBox connections = Field<ComboBox>(Field<object>(Step, "connectToDbControl"), "connectionComboBox");
			connections.SelectedIndex = connections.Items.Cast<object>().ToList().FindIndex(item => item.ToString().Contains(text));
			Next();
		}

		internal void ChooseSnapshot(string fileName)
		{
			Field<RadioButton>(Step, "snapshotRadioButton").Checked = true;
			Field<ComboBox>(Field<object>(Step, "loadSnapshotControl"), "snapshotComboBox").Text = fileName;
			Next();
		}

		internal static T Field<T>(object target, string name)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
					return (T)field.GetValue(target);
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}

		public void Dispose()
		{
			dialogTimer.Dispose();
			form.Dispose();
		}
	}
}
