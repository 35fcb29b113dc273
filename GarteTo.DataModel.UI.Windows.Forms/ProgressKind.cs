/*
 * Names each reverse or update operation. The delegates run one with an IProgress reporter, and
 * the reverse delegate returns the resulting Database.
 */
using System;

using GarteTo.DataModel.MsSql;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal enum ProgressKind
	{
		ReverseSource,
		ReverseTarget,
		ReverseSourceAndTarget,
		UpdateTarget
	}
	internal delegate Database ReverseProgress(IProgress reverseProgress);
	internal delegate void UpdateProgress(IProgress updateProgress);
}
