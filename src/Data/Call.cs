/*
 * A plain data record for one call, holding call and agent identifiers, the telephone number,
 * result codes, two UTC times and two UTC offset values, with no logic of its own.
 */
using System;

namespace FenreVan.Data
{
    public class Call
    {
        public int CallID { get; set; }
        public DateTime StartTimeUTC { get; set; }
        public string TelephoneNumber { get; set; }
        public string Agent { get; set; }
        public int AgentID { get; set; }
        public int Result { get; set; }
        public int SubResult { get; set; }
        public int Derivation { get; set; }
        public DateTime RecoverTimeUTC { get; set; }
        public int ShiftNr { get; set; }
        public int UTCOffsetAgent { get; set; }
        public int UTCOffsetRespondent { get; set; }
    }
}
