/*
 * Callback contract for long operations: start, report text and value, then end.
 */
using System;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal interface IProgress
	{
		void Start(bool loadFromFile);
		void Progress(string progressText, int progressValue);
		void End();
	}
}
