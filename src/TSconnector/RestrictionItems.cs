/*
 * Data record for one restriction request. The constructor sets both dates to DateTime.MinValue,
 * extension to an empty string and disable_external to false, so no field starts as null.
 */
using System;

namespace TSconnector
{
    public class RestrictionItems
    {
        public int id;
        public DateTime request_date;
        public string extension;
        public bool disable_external;
        public DateTime execution_date;
        public RestrictionItems()
        {
            request_date = DateTime.MinValue;
            extension = string.Empty;
            disable_external = false;
            execution_date = DateTime.MinValue;
         
        }
    }
}
