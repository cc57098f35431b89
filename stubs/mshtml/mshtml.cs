// A stand-in for the mshtml interop assembly (Microsoft.mshtml.dll, the primary interop assembly of Internet
// Explorer's MSHTML), because it is not served on NuGet. It declares only the members that the program calls, as
// dispatch interfaces with the Windows SDK interface ids: without a DispId the runtime looks each member up by its
// name (IDispatch::GetIDsOfNames), so the declarations need no vtable order. Under Mono the WebBrowser has no
// document, so these calls are reached on Windows only.
using System.Runtime.InteropServices;

namespace mshtml
{
    [ComImport, Guid("3050F28B-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLScriptElement
    {
        string text { get; set; }
    }

    [ComImport, Guid("3050F25A-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLSelectionObject
    {
        string type { get; }
    }

    [ComImport, Guid("332C4425-26CB-11D0-B483-00C04FD90119"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDocument2
    {
        IHTMLSelectionObject selection { get; }
    }
}
