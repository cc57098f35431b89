/*
 * Plain data holder: connection, query, parameters, result and stored-procedure flag.
 */
namespace FenreVan.Designer
{
    public class QueryObject
    {
        public string ConnectionString, QueryString, ParameterNames, ParameterValues, Result;
        public bool StoredProcedure;
    }
}
