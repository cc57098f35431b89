namespace FenreVan.Reports
{
    /// <summary>
    /// Drives a WizardForm: the form's Next and Previous buttons call these.
    /// </summary>
    public interface WizardController
    {
        void NextScreen();
        void PreviousScreen();
    }
}
