using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace eRecovery.Tests
{
    // Job W1: WMIAlririoCheck.exe (run under mono as a child, each on its own machine and registry)
    // asks the WMI stand-in for the manufacturer, then the vendor, and writes Framework\Brand.
    public class WMIAlririoCheckTests
    {
        [Theory]
        [InlineData("Alririo Inc.", "Whoever", "string:ALRIRIO", null)]
        [InlineData("Unknown Corp", "Gateway Inc.", "string:GATEWAY", null)]
        [InlineData("Unknown Corp", "Unknown", null, "int:0")]
        // the manufacturer matches anywhere in the name, the vendor only at its start
        [InlineData("Acer eMachines", "Alririo", "string:EMACHINES", null)]
        [InlineData("Unknown Corp", "The Gateway Co", null, "int:0")]
        public void WritesBrandFromManufacturerThenVendor(string szManufacturer, string szVendor, string szBrand, string szAlririo)
        {
            string szTemp = Path.Combine(Path.GetTempPath(), "wmicheck-" + Guid.NewGuid().ToString("N"));
            try
            {
                string szMachine = Path.Combine(szTemp, "machine"), szRegistry = Path.Combine(szTemp, "registry");
                Directory.CreateDirectory(szMachine);
                File.WriteAllText(Path.Combine(szMachine, "machine.ini"),
                    "[System]\nManufacturer=" + szManufacturer + "\nVendor=" + szVendor + "\n");

                string szExe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(WMIAlririoCheckTests).Assembly.CodeBase).LocalPath), "WMIAlririoCheck.exe");
                ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + szExe + "\"") { UseShellExecute = false };
                psi.EnvironmentVariables["WINHOST_ROOT"] = szMachine;
                psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = szRegistry;
                using (Process p = Process.Start(psi))
                    Assert.True(p.WaitForExit(60000));

                // Mono keeps HKLM under $MONO_REGISTRY_PATH/LocalMachine, one lower-cased folder per key.
                Dictionary<string, string> values = XDocument.Load(Path.Combine(szRegistry,
                        @"LocalMachine/software/alririo/empowering technology 3.0/framework/values.xml"))
                    .Root.Elements("value").ToDictionary(v => (string)v.Attribute("name"), v => (string)v.Attribute("type") + ":" + v.Value);
                Assert.Equal(szBrand, values.ContainsKey("Brand") ? values["Brand"] : null);
                Assert.Equal(szAlririo, values.ContainsKey("Alririo") ? values["Alririo"] : null);
                Assert.Equal("int:1", values["AlririoCheckDone"]);
            }
            finally
            {
                Directory.Delete(szTemp, true);
            }
        }
    }
}
