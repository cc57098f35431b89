/*
 * Event data carrying a label text that handlers may replace, or reject by setting Cancel, which
 * starts false.
 */
namespace FenreVan
{
    public class ValidateLabelEditEventArgs : System.ComponentModel.CancelEventArgs
    {
        private string label;

        public ValidateLabelEditEventArgs(string label)
        {
            this.label = label; Cancel = false;
        }

        public string Label { get { return label; } set { label = value; } }
    }
}
