/*
 * Builds a printable Document from a terminal Response.
 */
using Brarovo.Front.Api.Data.Print;
using Brarovo.Front.Api.RendaVik.Models;

namespace Brarovo.Front.Api.RendaVik.Interfaces
{
    internal interface IDocumentTransaction
    {
        Document Create(Response response);
    }
}
