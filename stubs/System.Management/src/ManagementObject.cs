// Stand-in for WMI (System.Management): WMI objects, classes and scopes of the stand-in machine.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
    }

    public class ManagementScope
    {
        internal string m_szPath;
        public ManagementScope(string path) { m_szPath = path; Options = new ConnectionOptions(); }
        public ConnectionOptions Options { get; set; }
    }

    public class InvokeMethodOptions { }

    public class ManagementBaseObject
    {
        internal string m_szClass;
        internal Dictionary<string, object> m_Properties;

        internal ManagementBaseObject(string szClass, Dictionary<string, object> properties)
        {
            m_szClass = szClass;
            m_Properties = new Dictionary<string, object>(properties, StringComparer.OrdinalIgnoreCase);
        }

        // Like WMI: a property the object does not have is "Not found"; one without a value is null.
        public object this[string propertyName]
        {
            get { CheckProperty(propertyName); return m_Properties[propertyName]; }
            set { CheckProperty(propertyName); m_Properties[propertyName] = value; }
        }

        public object GetPropertyValue(string propertyName) { return this[propertyName]; }

        private void CheckProperty(string propertyName)
        {
            if (!m_Properties.ContainsKey(propertyName))
                throw new ManagementException("Not found");
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(string szClass, Dictionary<string, object> properties, ManagementScope scope)
            : base(szClass, properties)
        {
            Scope = scope;
        }

        public ManagementScope Scope { get; set; }

        /// <summary>
        /// options is ignored in this stub; System.Management applies its timeout and context to
        /// the call.
        /// </summary>
        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            return WmiMachine.Invoke(this, methodName, inParameters);
        }
    }

    public class ManagementClass : ManagementObject
    {
        // path: a class name, optionally behind its namespace ("root\cimv2:Win32_OperatingSystem").
        public ManagementClass(string path)
            : base(path.Substring(path.LastIndexOf(':') + 1), new Dictionary<string, object>(),
                   new ManagementScope(path.LastIndexOf(':') < 0 ? WmiMachine.DefaultNamespace : path.Substring(0, path.LastIndexOf(':'))))
        {
        }

        /// <summary>
        /// Get only checks that the scope and class are known and drops the rows it reads; unlike
        /// System.Management, no class definition is loaded, so reading a property still throws Not
        /// found.
        /// </summary>
        public void Get() { WmiMachine.Instances(Scope, m_szClass); }

        public ManagementBaseObject GetMethodParameters(string methodName) { return WmiMachine.MethodParameters(m_szClass, methodName); }

        public ManagementObjectCollection GetInstances() { return WmiMachine.Instances(Scope, m_szClass); }
    }
}
