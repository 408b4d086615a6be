/*
 * Holds the viewer's icon and background colours, defaulting to Primary and Surface.
 */
using MudBlazor;

namespace Syvezo.BlazorPdf.MudBlazor.Config;

public class MudPdfColorConfig
{
    public Color IconColor { get; set; } = Color.Primary;
    public Color BackgroundColor { get; set; } = Color.Surface;
}
