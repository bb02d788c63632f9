/*
 * Read-only view of a service: its name, presence and activity.
 */
using System.ServiceProcess;

namespace eRecoveryUI_V3
{
    public interface IServiceInfo
    {
        string ServiceName {get;}

        bool Present{get;}
        
        bool Active{get;}
    }
}
