namespace FenreVan.Runtime
{
    /// <summary>
    /// A page script function to call, with the JSON text of its argument.
    /// </summary>
    public class FunctionCall
    {
        public string function;
        public string jsonData;
    }
}
