/*
 * Brings the Forms, Web and MudBlazor namespaces into scope; the class and its Execute method are
 * empty.
 */
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Syvezo.BlazorPdf.MudBlazor;

public class _Imports
{
    protected void Execute()
    {
    }
}
