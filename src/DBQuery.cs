/*
 * Holds one database query and its outcome: connection, query text or stored procedure, parameters
 * as parallel name and value arrays, result rows, code, error, a done flag and the running thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace FenreVan
{
    public class DBQuery
    {
        public Guid GUID { get; set; }
        public string ConnectionString { get; set; }
        public string Query { get; set; }
        public bool IsStoredProcedure { get; set; }
        public string[] ParameterNames { get; set; }
        public object[] ParameterValues { get; set; }
        public List<object[]> Result { get; set; }
        public int ResultCode { get; set; }
        public string Callback { get; set; }
        public bool Done { get; set; }
        public string Error { get; set; }
        public Thread Thread { get; set; }
    }
}
