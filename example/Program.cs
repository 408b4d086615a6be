/*
 * The example host: a Blazor Web App with interactive server rendering that shows MudPdfViewer.
 * Static web assets are served in every environment, so `dotnet run` works in Production too.
 */
using MudBlazor.Services;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddMudServices();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<Example.App>().AddInteractiveServerRenderMode();
app.Run();
