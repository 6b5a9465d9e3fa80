/*
 * Builds a printable Document from a terminal Response for the requested report type.
 */
using Brarovo.Front.Api.Data.Print;
using Brarovo.Front.Api.RendaVik.Enums;
using Brarovo.Front.Api.RendaVik.Models;

namespace Brarovo.Front.Api.RendaVik.Interfaces
{
    internal interface IDocumentReport
    {
        Document Create(Response response, ReportType reportType);
    }
}
