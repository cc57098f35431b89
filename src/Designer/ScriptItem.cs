/*
 * Defines a five-level output message severity enum and a plain struct that bundles one script
 * item's texts, two flags, category and reflected parameter list.
 */
namespace FenreVan.Designer
{
    using System.Reflection;

    public enum OutputMessageType
    {
        error,
        info,
        warn,
        log,
        debug,
    }

    public struct ScriptItem
    {
        public string Insert;
        public string Name;
        public string Description;
        public string Function;
        public bool Simple;
        public ParameterInfo[] Parameters;
        public string Category;
        public bool Selectable;
    }
}
