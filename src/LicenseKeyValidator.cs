/*
 * Reads disk drive serial numbers through WMI and checks a decoded key against them. The
 * constructor fills a static list that the static methods share, so an instance must be created
 * before any of them is called. A key matches when its serial equals any local drive's serial
 * after both are trimmed. On a match, checkValid stores the key's fields in application
 * properties, and showVail returns the decoded key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace XMLBHYT
{
    class HardDriveValidator
    {

        private static List<HardDrive> hardDrives;
        public HardDriveValidator()
        {
            hardDrives = new List<HardDrive>();
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(
           "SELECT * FROM Win32_DiskDrive");
            foreach (ManagementObject wmi_HD in searcher.Get())
            {
                HardDrive hd = new HardDrive();
                hd.SerialNo = wmi_HD.GetPropertyValue("SerialNumber").ToString();
                hardDrives.Add(hd);
            }
        }

        /// <summary>
        /// Returns the first listed drive's serial, or the text "No disk" when WMI listed no
        /// drives.
        /// </summary>
        public static string getSerialNumber()
        {
            if (hardDrives.Count > 0)
            {
                return hardDrives.First().SerialNo;
            }
            else
                return "No disk";
        }
        public static void checkValid(string input)
        {
            HardDrive din = CompressString.decodekey(input);
            foreach (HardDrive hd in hardDrives)
            {
                // A key with a null serial gives null here, which never equals a trimmed local
                // serial.
                if (hd.SerialNo.Trim() == din.SerialNo?.Trim())
                {
                    // Properties.Add throws if the key already exists, so a second matching call
                    // in the same run fails here.
                    System.Windows.Application.Current.Properties.Add("MACSKCB", din.macskcb);
                    System.Windows.Application.Current.Properties.Add("Expiry", din.date);
         
                    return;
                }
            }
        }
        public static HardDrive showVail(string input)
        {
            HardDrive din = CompressString.decodekey(input);
            foreach (HardDrive hd in hardDrives)
            {
                if (hd.SerialNo.Trim() == din.SerialNo?.Trim())
                {
                    return din;
                }
            }
            // Returned when no drive matches: empty serial and code, and date "0".
            return new HardDrive
            {
                date = "0",
                macskcb = "",
                SerialNo = ""
            };
        }

    }

    class HardDrive
    {
        public string SerialNo { get; set; }
        public string macskcb { get; set; }

        public string date { get; set; }

        public override string ToString()
        {
            return "SerialNo: " + SerialNo + ";\r\nMã CS: " + macskcb + ";\r\nHạn dùng: " + date + "\r\nToday: " + DateTime.Today.ToString(@"yyyyMMddHHmm");
        }
    }
}
