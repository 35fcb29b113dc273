/*
 * Base control for wizard pages. Its virtual header texts, button set and step hooks have
 * permissive defaults that each page overrides as needed.
 */
using System;
using System.Windows.Forms;

using GarteTo.DataModel.Localization;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	/// <summary>
	/// Each value is a distinct bit, so several buttons combine with | into one mask.
	/// </summary>
	[Flags]
	internal enum StepControlButton
	{
		Back = 1,
		Cancel = 2,
		Finish = 4,
		Next = 8,
		Restart = 16
	}

	internal class StepControlBase : UserControl
	{
		#region Instance properties
		internal virtual StepControlButton AvailableButtons
		{
			// By default a page offers Back, Cancel and Next, but not Finish or Restart.
			get { return StepControlButton.Back | StepControlButton.Cancel | StepControlButton.Next; }
		}

		internal virtual string HeaderTitle
		{
			get { return String.Empty; }
		}

		internal virtual string HeaderText
		{
			get { return String.Empty; }
		}

		internal virtual string OperationDescription
		{
			get { return String.Empty; }
		}

		internal virtual bool NeedOperationDescription
		{
			get { return false; }
		}
		#endregion

		#region Methods to overide
		internal virtual void Activate()
		{
		}

		/// <summary>
		/// The base always returns true. Overrides return false to report that the step is not
		/// ready.
		/// </summary>
		internal virtual bool ActivateNext()
		{
			return true;
		}

		internal virtual bool GoingBack()
		{
			return true;
		}

		internal virtual void CancelStep()
		{
		}
		#endregion
	}
}
