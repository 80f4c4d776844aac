/*
 * Records the machine's maker under a fixed HKLM registry key by asking WMI for the manufacturer
 * and, failing a match, the product vendor. Main runs CheckMachineType, which creates the key if
 * needed and writes a Brand value, then Finish stamps AlririoCheckDone = 1. Both steps swallow
 * every exception. So a failed WMI query or missing write access to HKLM ends quietly, and Finish
 * still runs.
 */
using System;
using System.Management;
using System.Security.Permissions;
using System.Security.Principal;
using Microsoft.Win32; 


namespace WMIAlririoChecker
{
	class MachineBrandChecker
	{
        private static readonly string eRYReg = @"Software\Alririo\eRecovery\Main";

        private static readonly string wmiCSPQuery = "Win32_ComputerSystemProduct";
        private static readonly string wmiCSQuery = "Win32_ComputerSystem";

        [STAThread]
        static void Main(string[] args)
	    {
            CheckMachineType();
            
            Finish();
        }

        private static void CheckMachineType()
        {
            try
            {
                RegistryKey classKey = Registry.LocalMachine;
                // The key is opened writable, which needs rights to change HKLM. Without them an
                // exception lands in the empty catch and nothing is written.
                RegistryKey AlririoKey = classKey.OpenSubKey(eRYReg, true);

                if (AlririoKey == null)
                    AlririoKey = classKey.CreateSubKey(eRYReg); 

                string propName = "Brand";
                if (AlririoKey != null)
                {
                    // Stays true until some instance reports a recognised maker. Only then is the
                    // product vendor query skipped and the "Alririo" = 0 marker left unwritten.
                    bool brandUnknown = true;  
                    string valueStr = ""; 
                    WqlObjectQuery query = new WqlObjectQuery("Select * from " + wmiCSQuery);
                    ManagementObjectSearcher ComputerSearch = new ManagementObjectSearcher(query);
                    if (ComputerSearch != null)
                    {
                        foreach (ManagementObject mo in ComputerSearch.Get())
                        {
                            // Instances without a Manufacturer leave the flag as it is. Each
                            // instance that has one sets the flag again, so the last such instance
                            // decides whether the vendor query runs.
                            if (mo["Manufacturer"] != null)
                            {
                                // Matching is case-insensitive and by substring. For example,
                                // "Gateway Inc." becomes "gateway inc.", which contains "gatewa",
                                // so Brand becomes "GATEWAY".
                                valueStr = mo["Manufacturer"].ToString().ToLower();
                                brandUnknown = false;
                                if (valueStr.IndexOf("alririo") >= 0)
                                {
                                    AlririoKey.SetValue(propName, "ALRIRIO");
                                }
                                else if (valueStr.IndexOf("gatewa") >= 0)
                                {
                                    AlririoKey.SetValue(propName, "GATEWAY");
                                }
                                else if (valueStr.IndexOf("emachi") >= 0)
                                {
                                    AlririoKey.SetValue(propName, "PELRAVO");
                                }
                                else
                                    brandUnknown = true;
                            }
                        }
                    }

                    if (brandUnknown)
                    {
                        // The same query object and searcher are reused with a new class name, so
                        // the later Dispose covers both queries.
                        query.QueryString = "Select * from " + wmiCSPQuery;
                        ComputerSearch.Query = query;
                        if (ComputerSearch != null)
                        {
                            foreach (ManagementObject mo in ComputerSearch.Get())
                            {
                                // The flag check stops further writes once one vendor matches. The
                                // first recognised instance wins here, unlike the manufacturer
                                // loop.
                                if ((brandUnknown) && (mo["Vendor"] != null))
                                {
                                    valueStr = mo["Vendor"].ToString().ToLower();
                                    brandUnknown = false;
                                    // Vendor matching uses a prefix rather than a substring. A
                                    // vendor such as "xyz gateway" would not match here even
                                    // though the manufacturer test would accept it.
                                    if (valueStr.StartsWith("alririo"))
                                    {
                                        AlririoKey.SetValue(propName, "ALRIRIO");
                                    }
                                    else if (valueStr.StartsWith("gatewa"))
                                    {
                                        AlririoKey.SetValue(propName, "GATEWAY");
                                    }
                                    else if (valueStr.StartsWith("emachi"))
                                    {
                                        AlririoKey.SetValue(propName, "PELRAVO");
                                    }
                                    else brandUnknown = true;
                                }
                            }
                        }
                    }

                    if (brandUnknown) 
                    {
                        // This marker is written only when neither query recognised a maker. Any
                        // Brand value from an earlier run stays untouched.
                        AlririoKey.SetValue("Alririo", 0);
                    }
                    AlririoKey.Close();
                    if (ComputerSearch != null)
                    {
                        ComputerSearch.Dispose();
                    }
                }
            }
            catch{}
        }

        /// <summary>
        /// Runs after CheckMachineType whether or not that step succeeded.
        /// </summary>
        private static void Finish()
        {
            try
            {
                RegistryKey classKey = Registry.LocalMachine;
                RegistryKey AlririoKey = classKey.OpenSubKey(eRYReg, true);

                // If the key was never created, no completion marker is written.
                if (AlririoKey == null)
                {
                    return;
                }

                AlririoKey.SetValue("AlririoCheckDone", 1);
                AlririoKey.Close();
            }
            catch
            {
            }
        }
	}
}
