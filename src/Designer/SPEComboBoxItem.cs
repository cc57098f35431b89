/*
 * Pairs a ScriptItem with a description string; no logic.
 */
namespace FenreVan.Designer
{
    public class SPEComboBoxItem
    {
        public ScriptItem Item 
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

    }
}
