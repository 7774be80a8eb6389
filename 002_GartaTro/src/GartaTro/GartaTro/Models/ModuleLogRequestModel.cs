/*
 * A query for module logs: site, client, module and status filters, a page number and a from-to
 * time window.
 */
using System;

namespace GartaTro.Models
{
    public class ModuleLogRequestModel
    {
        public int SiteID { get; set; }

        public int ClientID { get; set; }

        public string ModuleID { get; set; }

        public int StatusID { get; set; }

        public int PageNo { get; set; }

        public DateTime FromDateTime { get; set; }

        public DateTime ToDateTime { get; set; }
    }
}
