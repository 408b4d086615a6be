/*
 * Renders a PDF metadata card above a backdrop div. BuildRenderTree emits the overlay and a
 * wrapper holding a MudCard, and RenderCard fills the card's header, content and actions.
 * RenderFields passes each standard field through RenderField, which stacks a subtitle-styled
 * label over the value using RenderText. Labels come from the cascaded MudPdfViewer's
 * LocalizedStrings, so this component must sit inside a viewer. Metadata is read without a null
 * check, so it must be set before rendering. The Close button only raises ClearMetadata, and the
 * parent decides what happens next.
 */
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.ComponentModel;

namespace Syvezo.BlazorPdf.MudBlazor.Internal;

/// <summary>
/// Hides the type from IntelliSense in consuming projects.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class PdfMetadata : ComponentBase
{
    [CascadingParameter]
    public required MudPdfViewer MudPdfViewer { get; set; }
    /// <summary>
    /// Fully qualified because this component is also named PdfMetadata.
    /// </summary>
    [Parameter, EditorRequired]
    public Syvezo.BlazorPdf.Pdf.PdfMetadata? Metadata { get; set; }
    [Parameter, EditorRequired]
    public EventCallback ClearMetadata { get; set; }

    /// <summary>
    /// Null or empty becomes "N/A", so an empty Title shows "N/A" rather than a blank line.
    /// </summary>
    private static string MetadataOrEmpty(string metadata) => string.IsNullOrEmpty(metadata) ? "N/A" : metadata;

    private async Task ClearPdfMetadata() => await ClearMetadata.InvokeAsync();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The overlay is emitted as a sibling before the card, as static markup with a fixed
        // sequence number.
        builder.AddMarkupContent(0, "<div class=\"mudpdf_metadata__overlay\"></div>\r\n");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "mudpdf_metadata ");
        builder.OpenComponent<MudCard>(3);
        builder.AddComponentParameter(4, "Class", "pa-2");
        builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderCard);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudCardHeader>(0);
        builder.AddAttribute(1, "CardHeaderContent", (RenderFragment)(header =>
            RenderText(header, 0, MudPdfViewer.LocalizedStrings.MetadataHeader, Typo.h5)));
        builder.CloseComponent();

        builder.OpenComponent<MudCardContent>(2);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudStack>(0);
            content.AddAttribute(1, "ChildContent", (RenderFragment)RenderFields);
            content.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudCardActions>(4);
        // Reverses the row so the single Close button sits at the right end.
        builder.AddComponentParameter(5, "Style", "flex-direction: row-reverse");
        builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderActions);
        builder.CloseComponent();
    }

    private void RenderFields(RenderTreeBuilder builder)
    {
        RenderField(builder, 0, MudPdfViewer.LocalizedStrings.MetadataTitle, MetadataOrEmpty(Metadata.Title));
        RenderField(builder, 1, MudPdfViewer.LocalizedStrings.MetadataSubject, MetadataOrEmpty(Metadata.Subject));
        RenderField(builder, 2, MudPdfViewer.LocalizedStrings.MetadataAuthor, MetadataOrEmpty(Metadata.Author));
        RenderField(builder, 3, MudPdfViewer.LocalizedStrings.MetadataCreator, MetadataOrEmpty(Metadata.Creator));
        RenderField(builder, 4, MudPdfViewer.LocalizedStrings.MetadataProducer, MetadataOrEmpty(Metadata.Producer));
        RenderField(builder, 5, MudPdfViewer.LocalizedStrings.MetadataPdfFormatVersion, MetadataOrEmpty(Metadata.FormatVersion));
        RenderField(builder, 6, MudPdfViewer.LocalizedStrings.MetadataKeywords, MetadataOrEmpty(Metadata.Keywords));
        // "g" is the culture's short date plus short time pattern, so the layout follows
        // CurrentCulture.
        RenderField(builder, 7, MudPdfViewer.LocalizedStrings.MetadataCreationDate,
            !Metadata.CreationDate.HasValue ? "N/A" : Metadata.CreationDate.Value.ToString("g", CultureInfo.CurrentCulture));
        RenderField(builder, 8, MudPdfViewer.LocalizedStrings.MetadataModifiedDate,
            !Metadata.ModifiedDate.HasValue ? "N/A" : Metadata.ModifiedDate.Value.ToString("g", CultureInfo.CurrentCulture));

        // Custom entries are rendered only when the collection exists and has items, and their
        // values skip MetadataOrEmpty.
        if (Metadata.CustomMetadata is not null && Metadata.CustomMetadata.Any())
        {
            foreach (var customMetadata in Metadata.CustomMetadata)
            {
                // Every entry reuses sequence 9. Each sits in its own region, so the diff matches
                // loop items by position.
                RenderField(builder, 9, customMetadata.Key, customMetadata.Value);
            }
        }
    }

    private static void RenderField(RenderTreeBuilder builder, int sequence, string? label, string? value)
    {
        // The region gives the field its own sequence space, so inner numbers 0–2 cannot clash
        // with the caller's.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Spacing", 0);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(field =>
        {
            RenderText(field, 0, label, Typo.subtitle1);
            RenderText(field, 1, value);
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void RenderText(RenderTreeBuilder builder, int sequence, string? text, Typo? typo = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        // Typo is set only when given, so value text keeps MudText's default style.
        if (typo.HasValue)
        {
            builder.AddComponentParameter(1, "Typo", typo.Value);
        }
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderActions(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Variant", Variant.Filled);
        builder.AddComponentParameter(2, "Color", Color.Success);
        // Binding to this makes the component re-render after the click is handled.
        builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearPdfMetadata));
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Close")));
        builder.CloseComponent();
    }
}
