/*
 * Base data object whose constructor stamps LastUpdate with the current local time and starts
 * Deleted as false.
 */
using System;

namespace lanvaNix.Models
{
    public class BaseDTO
    {
        public BaseDTO()
        {
            LastUpdate = DateTimeOffset.Now;
            Deleted = false;
        }

        public string RegistroID { get; set; }
        public DateTimeOffset LastUpdate { get; set; }
        public bool Deleted { get; set; }
    }
}
