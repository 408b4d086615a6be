/*
 * Holds the labels of the viewer's metadata card, in English unless the app gives its own.
 */
namespace Syvezo.BlazorPdf.MudBlazor.Config;

public class MudPdfLocalizedStrings
{
    public string MetadataHeader { get; set; } = "Document properties";
    public string MetadataTitle { get; set; } = "Title";
    public string MetadataSubject { get; set; } = "Subject";
    public string MetadataAuthor { get; set; } = "Author";
    public string MetadataCreator { get; set; } = "Creator";
    public string MetadataProducer { get; set; } = "Producer";
    public string MetadataPdfFormatVersion { get; set; } = "PDF version";
    public string MetadataKeywords { get; set; } = "Keywords";
    public string MetadataCreationDate { get; set; } = "Created";
    public string MetadataModifiedDate { get; set; } = "Modified";
}
