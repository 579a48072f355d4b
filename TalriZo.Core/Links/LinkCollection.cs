/*
 * Mutable list of links. The parameterless constructor starts empty, and the other rejects a null
 * sequence before adding its items through AddRange.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalriZo.Common;

namespace TalriZo.Links
{
    public class LinkCollection : Collection<Link>
    {
        public LinkCollection() { }

        public LinkCollection(IEnumerable<Link> links)
        {
            if (links == null)
            {
                throw new ArgumentNullException(nameof(links));
            }

            this.AddRange(links);
        }
    }
}
