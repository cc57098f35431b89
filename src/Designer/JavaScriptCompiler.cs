using System;
using Esprima;

namespace FenreVan.Designer
{
    /// <summary>
    /// Checks the syntax of a script with the Esprima parser. After Compile, HasErrors tells whether the script
    /// failed to parse and ErrorMessage holds the parser's message with the line, e.g. "Line 1: Unexpected token ;".
    /// </summary>
    public class JavaScriptCompiler : IDisposable
    {
        public bool HasErrors { get; private set; }

        public string ErrorMessage { get; private set; }

        public void Compile(string script)
        {
            HasErrors = false;
            ErrorMessage = null;
            try
            {
                new JavaScriptParser().ParseScript(script);
            }
            catch (ParserException e)
            {
                HasErrors = true;
                ErrorMessage = e.Message;
            }
        }

        public void Dispose()
        {
        }
    }
}
