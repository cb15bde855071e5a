// Stand-in for the PBX's configuration API (TCX.Configuration), which can't be had here. It keeps
// the PBX's extensions in a text file, one line an extension: "number internal", e.g. "101 False".
// The file is the one named by PBX_EXTENSIONS, else extensions.txt in the working directory.
namespace TCX.Configuration
{
    public interface IOMSnapshot
    {
        void Save();
    }

    public interface DN : IOMSnapshot
    {
        string Number { get; set; }
    }

    public interface Extension : DN
    {
        bool Internal { get; set; }
    }

    public class PhoneSystem
    {
        public static PhoneSystem Root { get; } = new PhoneSystem();

        // Where the PBX's configuration server is; the stand-in keeps them and reads its file.
        public static string CfgServerHost { get; set; }
        public static int CfgServerPort { get; set; }
        public static string CfgServerUser { get; set; }
        public static string CfgServerPassword { get; set; }

        internal static string FilePath => Environment.GetEnvironmentVariable("PBX_EXTENSIONS") ?? "extensions.txt";

        /// <summary>
        /// The extension of that number in the file, or null when the file has none.
        /// </summary>
        public DN GetDNByNumber(string number)
        {
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2 && parts[0] == number)
                {
                    return new FileExtension { Number = parts[0], Internal = bool.Parse(parts[1]) };
                }
            }
            return null;
        }
    }

    internal class FileExtension : Extension
    {
        public string Number { get; set; }
        public bool Internal { get; set; }

        /// <summary>
        /// Writes Internal back into this extension's line of the file.
        /// </summary>
        public void Save()
        {
            string[] lines = File.ReadAllLines(PhoneSystem.FilePath);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Split(' ', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() == Number)
                {
                    lines[i] = Number + " " + Internal;
                }
            }
            File.WriteAllLines(PhoneSystem.FilePath, lines);
        }
    }

    // Types that the project only names; they carry nothing here.
    public struct DestinationStruct { }
    public enum BusyDetectionType { }
    public enum RuleHoursType { }
    public enum HolidaysHandling { }
    public enum QueueStatusType { }
    public enum SRTPModeType { }
    public enum UserStatusType { }
    public enum VMEmailOptionsType { }
    public enum VMPlayMsgDateTimeType { }
    public enum RoutingType { }
    public enum RuleConditionType { }
    public enum PropertyType { }
    public class Schedule { }
    public class RuleHours { }
    public class FwdProfile { }
    public class ExtensionRule { }
    public class GroupMember { }
    public class Group { }
    public class ExternalLineRule { }
    public class PhoneBookEntry { }
    public class PhoneDevice { }
    public class DNProperty { }
    public class QueueAgent { }
    public class VMBInformation { }
    public class Destination { }
    public class ActiveConnection { }
    public class Queue { }
    public class RegistrarRecord { }
    public class RingGroup { }
    public class Tenant { }
}
