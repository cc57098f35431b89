using System.ComponentModel;
using System.Windows.Forms;

namespace FenreVan.Designer
{
    public partial class WizardForm : Form
    {

        /// <summary>
        /// Does no setup of its own; callers supply the component through SetComponent.
        /// </summary>
        public WizardForm()
        {
        }

    }
}
