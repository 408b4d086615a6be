/*
 * A PDF's metadata as the viewer's card shows it: the document information dictionary's standard
 * entries, the file's PDF version, its dates, and every other entry of the dictionary as a custom one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Tokens;

namespace Syvezo.BlazorPdf.Pdf;

public class PdfMetadata
{
    /// <summary>
    /// Entries already exposed as typed properties; FromBytes leaves them out of CustomMetadata so
    /// none is listed twice. The match is exact and case-sensitive, so a key such as "title" would
    /// still count as custom.
    /// </summary>
    private static readonly string[] StandardKeys =
        ["Title", "Subject", "Author", "Creator", "Producer", "Keywords", "CreationDate", "ModDate"];

    public string? Title { get; init; }
    public string? Subject { get; init; }
    public string? Author { get; init; }
    public string? Creator { get; init; }
    public string? Producer { get; init; }
    /// <summary>
    /// Read from the file's version number with the invariant culture, so version 1.7 gives "1.7"
    /// even under de-DE, where the current culture would write "1,7".
    /// </summary>
    public string? FormatVersion { get; init; }
    public string? Keywords { get; init; }
    /// <summary>
    /// Null when the dictionary has no such date; the first test expects "ModifiedN/A" for a file
    /// without one.
    /// </summary>
    public DateTimeOffset? CreationDate { get; init; }
    public DateTimeOffset? ModifiedDate { get; init; }
    /// <summary>
    /// Null when the document has no information dictionary at all, because of the null-conditional
    /// operator in FromBytes.
    /// </summary>
    public IReadOnlyList<KeyValuePair<string, string>>? CustomMetadata { get; init; }

    public static PdfMetadata FromBytes(byte[] pdf)
    {
        // The document is disposed when FromBytes returns, so every value is copied out into
        // strings and dates first.
        using var document = PdfDocument.Open(pdf);
        var information = document.Information;
        // Custom entries keep the text of string tokens, so Department=Sales becomes
        // ("Department", "Sales"); any other token kind falls back to its ToString, or "" if that
        // is null.
        return new PdfMetadata
        {
            Title = information.Title,
            Subject = information.Subject,
            Author = information.Author,
            Creator = information.Creator,
            Producer = information.Producer,
            FormatVersion = document.Version.ToString(CultureInfo.InvariantCulture),
            Keywords = information.Keywords,
            CreationDate = information.GetCreatedDateTimeOffset(),
            ModifiedDate = information.GetModifiedDateTimeOffset(),
            CustomMetadata = information.DocumentInformationDictionary?.Data
                .Where(entry => !StandardKeys.Contains(entry.Key))
                .Select(entry => KeyValuePair.Create(entry.Key,
                    entry.Value is IDataToken<string> text ? text.Data : entry.Value.ToString() ?? ""))
                .ToList(),
        };
    }
}
