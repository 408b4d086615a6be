/*
 * Renders MudPdfViewer as an app does, on small PDFs made here with PdfPig, and presses its buttons.
 */
using System;
using System.Globalization;
using Bunit;
using MudBlazor;
using MudBlazor.Services;
using Syvezo.BlazorPdf.MudBlazor.Config;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace Syvezo.BlazorPdf.MudBlazor.Tests;

/// <summary>
/// xUnit makes a new instance for each test, so each test gets its own bUnit services and JS
/// interop.
/// </summary>
public class MudPdfViewerTests : BunitContext
{
    public MudPdfViewerTests()
    {
        // The MudIconButton that MudPdfViewer renders needs the MudBlazor services, and loose JS
        // interop answers unplanned JavaScript calls with defaults instead of failing the render.
        Services.AddMudServices();
        JSInterop.Mode = JSRuntimeMode.Loose;
    }

    /// <summary>
    /// Builds a one-page A4 PDF whose information dictionary is filled by describe before Build
    /// serializes it.
    /// </summary>
    private static byte[] MakePdf(Action<PdfDocumentBuilder.DocumentInformationBuilder> describe)
    {
        var builder = new PdfDocumentBuilder();
        builder.AddPage(PageSize.A4);
        describe(builder.DocumentInformation);
        return builder.Build();
    }

    [Fact]
    public void Info_ShowsTheCard_AndCloseHidesIt()
    {
        // A German culture checks that the date follows the current culture (02.01.2024 03:04 from
        // 2024-01-02 03:04:05) while the PDF version stays "1.7".
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var pdf = MakePdf(info =>
        {
            info.Title = "Quarterly report";
            info.CreationDate = "D:20240102030405Z";
            // "Department" is not one of the standard keys, so it can only show up through
            // CustomMetadata.
            info.CustomMetadata["Department"] = "Sales";
        });
        var viewer = Render<MudPdfViewer>(parameters => parameters.Add(p => p.Pdf, pdf));

        // Before the card opens, the info button is the only button, so Find returns it.
        viewer.Find("button").Click();

        // TextContent joins each label to its value with no space between them, hence strings such
        // as "TitleQuarterly report".
        var card = viewer.Find(".mudpdf_metadata").TextContent;
        Assert.Contains("Document properties", card);
        Assert.Contains("TitleQuarterly report", card);
        Assert.Contains("SubjectN/A", card);
        Assert.Contains("PDF version1.7", card);
        Assert.Contains("Created02.01.2024 03:04", card);
        Assert.Contains("ModifiedN/A", card);
        Assert.Contains("DepartmentSales", card);
        // With no ColorConfig given, these asserts expect the defaults to give a primary-coloured
        // icon and the surface palette background.
        Assert.Contains("mud-primary-text", viewer.Markup);
        Assert.Contains("--mud-palette-surface", viewer.Markup);

        // The card's own button raises ClearMetadata, which sets the viewer's _metadata back to
        // null.
        viewer.Find(".mudpdf_metadata button").Click();

        Assert.Empty(viewer.FindAll(".mudpdf_metadata, .mudpdf_metadata__overlay"));
    }

    [Fact]
    public void GivenColours_Show()
    {
        var viewer = Render<MudPdfViewer>(parameters => parameters.Add(p => p.ColorConfig,
            new MudPdfColorConfig { IconColor = Color.Secondary, BackgroundColor = Color.Dark }));

        Assert.Contains("mud-secondary-text", viewer.Find("button").ClassName);
        // Color.Dark is lowercased into the CSS variable name, giving --mud-palette-dark.
        Assert.Contains("--mud-palette-dark", viewer.Markup);
    }

    [Fact]
    public void GivenLabel_ReplacesTheEnglishOne()
    {
        var viewer = Render<MudPdfViewer>(parameters => parameters
            .Add(p => p.Pdf, MakePdf(info => info.Title = "Bericht"))
            .Add(p => p.LocalizedStrings, new MudPdfLocalizedStrings { MetadataTitle = "Titel" }));

        viewer.Find("button").Click();

        Assert.Contains("TitelBericht", viewer.Find(".mudpdf_metadata").TextContent);
    }

    [Fact]
    public void Info_WithoutPdf_ShowsNoCard()
    {
        // With no Pdf, no iframe is rendered and ShowMetadata leaves _metadata null, so clicking
        // opens nothing.
        var viewer = Render<MudPdfViewer>();

        viewer.Find("button").Click();

        Assert.Empty(viewer.FindAll(".mudpdf_metadata"));
    }
}
