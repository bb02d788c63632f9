/*
 * Detects the computer's maker through WMI and records it as a Brand value under an HKLM registry
 * key, then sets a completion flag in the same key. Main calls CheckMachineType to write the brand
 * and then Finish to mark the check done. The key path ETFReg is the only state these steps share.
 * Other helpers scan processor names in the registry, create the key, or start a monitor program
 * from a folder stored in the key. Both methods Main calls swallow every exception, so a failed
 * registry or WMI call ends the program quietly.
 */
using System;
using System.Management;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WMIAlririoCheck
{
	class WMIAlririoCheck
	{
		/// <summary>
		/// Relative to HKEY_LOCAL_MACHINE; CheckMachineType creates it when absent.
		/// </summary>
		static readonly string ETFReg = @"Software\Alririo\Empowering Technology 3.0\Framework";
		static readonly string CPUReg = @"Hardware\Description\System\CentralProcessor";
		/// <summary>
		/// Lowercase because processor names are lowercased before the substring test.
		/// </summary>
		static readonly string filter = "celeron";
		static readonly string wmiCSPQuery = "Win32_ComputerSystemProduct";
		static readonly string wmiCSQuery = "Win32_ComputerSystem";
		static bool nbSelected = true;
		
		[DllImport ("user32.dll")]
		public static extern IntPtr FindWindow (string lpClassName,string lpWindowName);

		[STAThread]
		static void Main(string[] args)
		{
			CheckMachineType();
			Finish();
		}

		static void CheckProcessorType()
		{
			try
			{
				RegistryKey CPURoot = Registry.LocalMachine.OpenSubKey(CPUReg,false);
				if (CPURoot != null)
				{
					// Each subkey is one processor entry; the scan stops at the first name
					// containing the filter, for example a name containing "Celeron" becomes
					// "celeron".
					string[] subKeys = CPURoot.GetSubKeyNames();
					foreach (string key in subKeys)
					{
						RegistryKey subkey = CPURoot.OpenSubKey(key,false);
						if (subkey != null)
						{
							object oCPUNStr = subkey.GetValue("ProcessorNameString",null);
							if ((oCPUNStr != null) && (oCPUNStr.ToString() != string.Empty) && (oCPUNStr.ToString().ToLower().IndexOf(filter) > -1))
							{
								break;
							}
							subkey.Close();
						}
					}
					CPURoot.Close();
				}
			}
			catch
			{
				
			}
		}

		static void CreateETFKey()
		{
			// Opened writable, and created when missing, so later SetValue calls have a key to
			// write to.
			RegistryKey ETFRoot = Registry.LocalMachine.OpenSubKey(ETFReg, true);
			if (ETFRoot == null)
			{
				ETFRoot = Registry.LocalMachine.CreateSubKey(ETFReg);
			}
			ETFRoot.Close();
		}

		static void CheckMachineType()
		{
			RegistryKey ETFRoot = null;
			ManagementObjectSearcher searcher = null;
			try
			{
				ETFRoot = Registry.LocalMachine.OpenSubKey(ETFReg, true);
				if (ETFRoot == null)
				{
					ETFRoot = Registry.LocalMachine.CreateSubKey(ETFReg);
				}

				string brand = "Brand";

				if (ETFRoot != null)
				{
					bool done = true;
					string manuf = "";

					WqlObjectQuery wmiQuery = new WqlObjectQuery("Select * from "+wmiCSQuery);
					searcher = new ManagementObjectSearcher(wmiQuery);
					if (searcher != null)
					{
						// done is reset for every object with a Manufacturer, so the last such
						// object decides whether the fallback query runs.
						foreach (ManagementObject sys in searcher.Get())
						{
							if (sys["Manufacturer"] != null)
							{
								manuf = sys["Manufacturer"].ToString().ToLower();
								done = false;
									
								// Substring match: "Gateway Inc." lowercases to "gateway inc.",
								// which contains "gatewa", so Brand becomes GATEWAY.
								if (manuf.IndexOf("alririo") >= 0)
								{
									ETFRoot.SetValue(brand,"ALRIRIO");
								}
								else if (manuf.IndexOf("gatewa") >=0)
								{
									ETFRoot.SetValue(brand,"GATEWAY");
								}
								else if (manuf.IndexOf("emachi") >=0)
								{
									ETFRoot.SetValue(brand,"EMACHINES");
								}
								else
								{
									done = true;
								}
							}
						}
					}

					if (done)
					{
						// The same searcher is reused with the product query, whose Vendor must
						// start with a prefix rather than merely contain it.
						wmiQuery.QueryString = "Select * from "+wmiCSPQuery;
						searcher.Query = wmiQuery;
						if (searcher != null)
						{
							foreach (ManagementObject sys in searcher.Get())
							{
								// Once a recognised vendor sets done to false, later objects are
								// skipped; an unrecognised vendor sets done back to true, so the
								// next object is still tried.
								if ((done) && (sys["Vendor"] != null))
								{
									manuf = sys["Vendor"].ToString().ToLower();
									done = false;
									if (manuf.StartsWith("alririo"))
									{
										ETFRoot.SetValue(brand,"ALRIRIO");
									}
									else if (manuf.StartsWith("gatewa"))
									{
										ETFRoot.SetValue(brand,"GATEWAY");
									}
									else if (manuf.StartsWith("emachi"))
									{
										ETFRoot.SetValue(brand,"EMACHINES");
									}
									else
									{
										done = true;
									}
								}
							}
						}
					}
					
					// Reached when neither query gave a known maker; stores 0 under Alririo
					// instead of writing a Brand.
					if (done)
					{
						ETFRoot.SetValue("Alririo",0);
					}
				}
			}
			catch
			{
			}
			finally
			{
				// Closed also when a query fails part-way.
				if (ETFRoot != null)
					ETFRoot.Close();
				if (searcher != null)
					searcher.Dispose();
			}
		}

		static void LaunchETFMonitor()
		{
			RegistryKey ETFRoot = Registry.LocalMachine.OpenSubKey(ETFReg,false);
			if (ETFRoot != null)
			{
				object oSelected = ETFRoot.GetValue("MachineType",null);
				// The monitor is started only when MachineType exists and nbSelected is false.
				if ((oSelected != null) && (nbSelected == false))
				{
					object oBasefolder = ETFRoot.GetValue("BaseFolder",null);
					if (oBasefolder != null)
					{
						string BaseFolder = oBasefolder.ToString();
						string monitorExe = String.Format("{0}\\{1}",BaseFolder,"SysMonitor.exe");
						// Starts the program only if the file exists and FindWindow finds no
						// window titled Monitor, so a second copy is not launched.
						if ((System.IO.File.Exists(monitorExe)) && (FindWindow("","Monitor") == IntPtr.Zero))
						{
							try
							{
								System.Diagnostics.Process p = new System.Diagnostics.Process();
								p.StartInfo.WorkingDirectory = BaseFolder;
								p.StartInfo.FileName = "SysMonitor.exe";
								p.Start();
							}
							catch{}
						}
					}
				}
			}
		}

		static void Finish()
		{
			try
			{
				RegistryKey ETFRoot = Registry.LocalMachine.OpenSubKey(ETFReg,true);
				if (ETFRoot != null)
				{
					// An int is stored as a REG_DWORD. Failures to open or write are ignored.
					ETFRoot.SetValue("AlririoCheckDone",1);
					ETFRoot.Close();
				}
			}
			catch
			{}
		}
	}
}
