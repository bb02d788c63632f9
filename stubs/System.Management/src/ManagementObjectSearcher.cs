// Stand-in for WMI's System.Management (placeholder until its issue lands).
namespace System.Management
{
    public class WqlObjectQuery
    {
        public WqlObjectQuery(string query) { QueryString = query; }
        public string QueryString { get; set; }
    }
    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(WqlObjectQuery query) { Query = query; }
        public WqlObjectQuery Query { get; set; }
        public ManagementObjectCollection Get() { throw new NotImplementedException(); }
        public void Dispose() { }
    }
    public class ManagementObjectCollection : System.Collections.Generic.List<ManagementObject> { }
}
namespace System.Management
{
    public class ManagementObject { public object this[string name] { get { return null; } } }
}
