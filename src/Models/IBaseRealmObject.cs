/*
 * Common record contract with a string id, a last-update timestamp and a deleted flag.
 */
using System;

namespace lanvaNix.Models
{
    public interface IBaseRealmObject
    {
        string RegistroID { get; set; }
        DateTimeOffset LastUpdate { get; set; }
        bool Deleted { get; set; }
    }
}
