/*
 * Shows a PDF given as bytes in an iframe, on an area in the configured background colour, with an
 * info button in the configured icon colour. The info button reads the PDF's metadata and shows
 * the Internal.PdfMetadata card over the document; the card's Close clears it again. The viewer
 * cascades itself so the card can read its LocalizedStrings.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Syvezo.BlazorPdf.MudBlazor.Config;

namespace Syvezo.BlazorPdf.MudBlazor;

public class MudPdfViewer : ComponentBase
{
    [Parameter]
    public byte[]? Pdf { get; set; }
    [Parameter]
    public MudPdfColorConfig ColorConfig { get; set; } = new();
    [Parameter]
    public MudPdfLocalizedStrings LocalizedStrings { get; set; } = new();

    private Syvezo.BlazorPdf.Pdf.PdfMetadata? _metadata;
    private string? _source;

    // Encoded once per parameter set, so opening and closing the card does not encode the PDF again.
    protected override void OnParametersSet() =>
        _source = Pdf is null ? null : "data:application/pdf;base64," + Convert.ToBase64String(Pdf);

    private void ShowMetadata() => _metadata = Pdf is null ? null : Syvezo.BlazorPdf.Pdf.PdfMetadata.FromBytes(Pdf);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<MudPdfViewer>>(0);
        builder.AddComponentParameter(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderViewer);
        builder.CloseComponent();
    }

    private void RenderViewer(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style",
            $"position: relative; background-color: var(--mud-palette-{ColorConfig.BackgroundColor.ToString().ToLowerInvariant()})");
        builder.OpenComponent<MudIconButton>(2);
        builder.AddComponentParameter(3, "Icon", Icons.Material.Filled.Info);
        builder.AddComponentParameter(4, "Color", ColorConfig.IconColor);
        builder.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowMetadata));
        builder.CloseComponent();
        if (_source is not null)
        {
            builder.OpenElement(6, "iframe");
            builder.AddAttribute(7, "src", _source);
            builder.AddAttribute(8, "style", "display: block; width: 100%; height: 80vh; border: 0");
            builder.CloseElement();
        }
        if (_metadata is not null)
        {
            builder.OpenComponent<Internal.PdfMetadata>(9);
            builder.AddComponentParameter(10, "Metadata", _metadata);
            builder.AddComponentParameter(11, "ClearMetadata", EventCallback.Factory.Create(this, () => _metadata = null));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}
