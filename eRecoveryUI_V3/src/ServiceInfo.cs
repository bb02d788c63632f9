/*
 * Holds one service's name, whether it exists and whether it is running, as a plain mutable record
 * that implements IServiceInfo.
 */
namespace eRecoveryUI_V3
{
    class ServiceInfo : IServiceInfo            // 服务信息
    {
        private string serviceName;
        private bool isPresent;
        private bool isActive;

        public string ServiceName                   // 服务名
        {
            get { return serviceName; }
            set { serviceName = value; }
        }
        public bool Present                         // 是否存在
        {
            get { return isPresent; }
            set { isPresent = value; }
        }
        public bool Active                          // 是否在运行
        {
            get { return isActive; }
            set { isActive = value; }
        }

        /// <summary>
        /// Only the name is set here, so Present and Active stay false until they are assigned
        /// through their setters.
        /// </summary>
        public ServiceInfo(string name)
        {
            serviceName = name;
        }
        public ServiceInfo(string name, bool present, bool active)
        {
            serviceName = name;
            isPresent = present;
            isActive = active;
        }
    }
}
