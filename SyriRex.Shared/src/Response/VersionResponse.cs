/*
 * Lists database versions per domain, with each entry pairing a Domain with the DateTime of its
 * version.
 */
using System;
using System.Collections.Generic;

namespace SyriRex.Shared.Response
{
    public class VersionResponse
    {
        public List<DatabaseDomainVersion> DatabaseDomainVersions { get; set; }
    }

    public class DatabaseDomainVersion
    {
        public Enum.Domain Domain { get; set; }
        public DateTime VersionDate { get; set; }
    }
}
