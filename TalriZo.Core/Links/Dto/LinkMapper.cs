/*
 * Converts deserialized link DTOs into Link objects, copying every field unchanged and collecting
 * the results into a LinkCollection.
 */
using System;
using System.Linq;

namespace TalriZo.Links.Dto
{
    public static class LinkMapper
    {
        public static LinkCollection Map(LinksRootDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            // A null Links array makes Select throw ArgumentNullException.
            return new LinkCollection(dto.Links.Select(Map));
        }

        public static Link Map(LinkDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            return new Link(dto.Id, dto.Title, dto.Subtitle, dto.Url);
        }
    }
}
