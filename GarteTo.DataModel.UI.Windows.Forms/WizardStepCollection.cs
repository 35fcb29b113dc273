/*
 * An ordered list of WizardStep items that only this assembly can create.
 */
using System.Collections.ObjectModel;

namespace GarteTo.DataModel.UI.Windows.Forms
{
    internal class WizardStepCollection : Collection<WizardStep>
    {
        internal WizardStepCollection()
        {
        }
    }
}
