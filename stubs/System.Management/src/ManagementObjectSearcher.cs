// Stand-in for WMI (System.Management): queries are answered from the stand-in machine ($WINHOST_ROOT).
using System.Collections.Generic;

namespace System.Management
{
    public class WqlObjectQuery
    {
        public WqlObjectQuery(string query) { QueryString = query; }
        public string QueryString { get; set; }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private ManagementScope m_Scope;

        public ManagementObjectSearcher(WqlObjectQuery query) : this(WmiMachine.DefaultNamespace, query.QueryString) { }
        public ManagementObjectSearcher(string queryString) : this(WmiMachine.DefaultNamespace, queryString) { }
        public ManagementObjectSearcher(string scope, string queryString)
        {
            m_Scope = new ManagementScope(scope);
            Query = new WqlObjectQuery(queryString);
        }

        public WqlObjectQuery Query { get; set; }

        public ManagementObjectCollection Get() { return WmiMachine.Select(m_Scope, Query.QueryString); }

        public void Dispose() { }
    }

    public class ManagementObjectCollection : List<ManagementObject>, IDisposable
    {
        /// <summary>
        /// Dispose frees nothing here, nor does the searcher's; in System.Management both release
        /// the WMI resources behind them.
        /// </summary>
        public void Dispose() { }
    }
}
