/*
 * Subclasses the TCX.Configuration Extension type with auto-properties and methods that do no work
 * of their own: the methods return fixed defaults, and the properties only hold what is assigned
 * to them. The one member with an effect is ChangeInternal. It ignores this instance's state,
 * looks up an extension through PhoneSystem.Root by number, sets that extension's Internal flag
 * and saves it. Nothing in this class loads PBX data into its own properties.
 */
namespace TSconnector
{
    using System;
    using System.Collections.Generic;
    using TCX.Configuration;

    class Exts : Extension
    {
        /// <summary>
        /// Ten separate string slots; the index 0 to 9 exists only in the name, and no code links
        /// one slot to another.
        /// </summary>
        public string AddressNumberOrData0 { get; set; }
        public string AddressNumberOrData1 { get; set; }
        public string AddressNumberOrData2 { get; set; }
        public string AddressNumberOrData3 { get; set; }
        public string AddressNumberOrData4 { get; set; }
        public string AddressNumberOrData5 { get; set; }
        public string AddressNumberOrData6 { get; set; }
        public string AddressNumberOrData7 { get; set; }
        public string AddressNumberOrData8 { get; set; }
        public string AddressNumberOrData9 { get; set; }
        public string AuthID { get; set; }
        public string AuthPassword { get; set; }
        /// <summary>
        /// Each schedule, route and prompt property is an independent holder, so setting BreakTime
        /// leaves BreakTimeRoute and its prompt flag unchanged.
        /// </summary>
        public Schedule BreakTime { get; set; }
        public DestinationStruct BreakTimeRoute { get; set; }
        public string BreakTimeRoutePrompt { get; set; }
        public bool BreakTimeRoutePromptEnabled { get; set; }
        public BusyDetectionType BusyDetection { get; set; }
        public RuleHours CalendarHours { get; set; }
        public RuleHoursType CalendarHoursType { get; set; }
        public string ContactImage { get; set; }
        public FwdProfile CurrentProfile { get; set; }
        public FwdProfile CurrentProfileOverride { get; set; }
        public bool DeliverAudio { get; set; }
        public bool DialCodePrefix { get; set; }
        public string EmailAddress { get; set; }
        public bool Enabled { get; set; }
        public bool EnableSRTP { get; set; }
        public string FirstName { get; set; }
        public FwdProfile FallbackProfile { get; set; }
        public ExtensionRule[] ForwardingRules { get; set; }
        public FwdProfile[] FwdProfiles { get; set; }
        public GroupMember[] GroupMembership { get; set; }
        public Group[] Groups { get; set; }
        /// <summary>
        /// HasAttached, ID, IsOverrideActiveNow, IsRegistered, SystemDN and the get-only arrays are
        /// never assigned here, so they keep their defaults of false, 0 or null.
        /// </summary>
        public bool HasAttached { get; }
        public bool HidePresence { get; set; }
        public ExternalLineRule[] HolidayInboundReferences { get; }
        public HolidaysHandling HolidaysActivity { get; set; }
        public DestinationStruct HolidaysRoute { get; set; }
        public string HolidaysRoutePrompt { get; set; }
        public bool HolidaysRoutePromptEnabled { get; set; }
        public Schedule Hours { get; set; }
        public int ID { get; }
        public ExternalLineRule[] InOfficeInboundReferences { get; }
        public bool Internal { get; set; }
        public bool IsOverrideActiveNow { get; }
        public bool IsRegistered { get; }
        public string LastName { get; set; }
        public int NoAnswerTimeout { get; set; }
        public string Number { get; set; }
        public DestinationStruct OfficeHoursRoute { get; set; }
        public string OfficeHoursRoutePrompt { get; set; }
        public bool OfficeHoursRoutePromptEnabled { get; set; }
        public string OutboundCallerID { get; set; }
        public DestinationStruct OutOfOfficeHoursRoute { get; set; }
        public string OutOfOfficeHoursRoutePrompt { get; set; }
        public bool OutOfOfficeHoursRoutePromptEnabled { get; set; }
        public ExternalLineRule[] OutOfOfficeInboundReferences { get; }
        /// <summary>
        /// Until it is assigned, this reads as DateTime.MinValue, the default for a DateTime.
        /// </summary>
        public DateTime OverrideExpiresAt { get; set; }
        public FwdProfile OverrideProfile { get; set; }
        public PhoneBookEntry[] PhoneBookEntries { get; }
        public PhoneDevice[] PhoneDevices { get; set; }
        public DNProperty[] Properties { get; }
        public QueueAgent[] QueueMembership { get; }
        public QueueStatusType QueueStatus { get; set; }
        public bool RecordCalls { get; set; }
        public bool RemovePrefixOnDelivery { get; set; }
        public string SendTo { get; set; }
        public string SIPID { get; set; }
        public SRTPModeType SRTPMode { get; set; }
        public bool SupportReinvite { get; set; }
        public bool SupportReplaces { get; set; }
        public bool SystemDN { get; }
        public UserStatusType UserStatus { get; set; }
        public VMEmailOptionsType VMEmailOptions { get; set; }
        public bool VMEnabled { get; set; }
        /// <summary>
        /// VMPIN is the only virtual property in this class, so a further subclass can override its
        /// getter and setter.
        /// </summary>
        public virtual string VMPIN { get; set; }
        public bool VMPlayCallerID { get; set; }
        public VMPlayMsgDateTimeType VMPlayMsgDateTime { get; set; }
        public VMBInformation VoiceMailBox { get; set; }

        /// <summary>
        /// Returns null whatever the name and type are, so no profile is created.
        /// </summary>
        public FwdProfile AddCustomFwdProfile(string name, RoutingType type)
        {
            return null;
        }

        /// <summary>
        /// Both AttachOnSave overloads and both DeleteOnSave overloads discard their arguments.
        /// Nothing is queued, so the empty Save and Delete methods below have nothing to process.
        /// </summary>
        public void AttachOnSave(IEnumerable<IOMSnapshot> toSaveAfter)
        {
        }

        public void AttachOnSave(params IOMSnapshot[] toSaveAfter)
        {
        }

        /// <summary>
        /// This method, CheckForwarding, Clone, the Create methods and the Get and Find lookups
        /// return null for any input, so a caller must handle a null result.
        /// </summary>
        public Destination CheckExceptions(DateTime extensionTime, string callerID, DN sourceDN)
        {
            return null;
        }

        public Destination CheckForwarding(DateTime extensionTime, RuleConditionType forwardType, string callerID, DN sourceDN)
        {
            return null;
        }

        public IOMSnapshot Clone()
        {
            return null;
        }

        public ExtensionRule CreateForwardingRule()
        {
            return null;
        }

        public FwdProfile CreateFwdProfile(string name)
        {
            return null;
        }

        public PhoneBookEntry CreatePhoneBookEntry()
        {
            return null;
        }

        public PhoneDevice CreatePhoneDevice()
        {
            return null;
        }

        public void Delete()
        {
        }

        public void DeleteOnSave(IEnumerable<IOMSnapshot> toDeleteAfter)
        {
        }

        public void DeleteOnSave(params IOMSnapshot[] toDeleteAfter)
        {
        }

        /// <summary>
        /// DeleteProperty, Refresh, ResetPrimaryGroup and both SetProperty overloads return false
        /// whatever input they get.
        /// </summary>
        public bool DeleteProperty(string name)
        {
            return false;
        }

        /// <summary>
        /// min_len defaults to uint.MaxValue and is never read; the result is null for any number.
        /// </summary>
        public PhoneBookEntry[] FindContacts(string number, uint min_len = uint.MaxValue)
        {
            return null;
        }

        public ActiveConnection[] GetActiveConnections()
        {
            return null;
        }

        /// <summary>
        /// A constant hash code puts every Exts instance in the same bucket of a hash-based
        /// collection, and Equals(DN) below returns false even when passed the same object.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        public PhoneBookEntry[] GetPhoneBookEntries()
        {
            return null;
        }

        public DNProperty[] GetProperties()
        {
            return null;
        }

        public DNProperty GetPropertyByName(string name)
        {
            return null;
        }

        public DNProperty GetPropertyByName(string name, bool last_modified_value)
        {
            return null;
        }

        /// <summary>
        /// Unlike the lookups around it, this returns an empty string rather than null, so a caller
        /// can compare the result without a null check.
        /// </summary>
        public string GetPropertyValue(string name)
        {
            return string.Empty;
        }

        public Queue[] GetQueues()
        {
            return null;
        }

        public string[] GetRegistrarContacts()
        {
            return null;
        }

        public RegistrarRecord[] GetRegistrarContactsEx()
        {
            return null;
        }

        public RingGroup[] GetRingGroups()
        {
            return null;
        }

        public Tenant GetTenant()
        {
            return null;
        }

        public bool Refresh()
        {
            return false;
        }

        public void ResetCurrentProfileOverride()
        {
        }

        public bool ResetPrimaryGroup(Group group)
        {
            return false;
        }

        public void Save()
        {
        }

        public bool SetProperty(string name, string value)
        {
            return false;
        }

        public bool SetProperty(string name, string value, PropertyType type, string desc)
        {
            return false;
        }

        /// <summary>
        /// An Exts instance therefore prints as an empty string, for example when it is written to
        /// a log.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }

        public void Dispose()
        {
        }

        public bool Equals(DN dn)
        {
            return false;
        }

        /// <summary>
        /// Marks the PBX extension of that number internal unless external is set, and saves it; an
        /// unknown number throws.
        /// </summary>
        public void ChangeInternal(string number, bool external)
        {
            // The lookup goes through PhoneSystem.Root and does not use this object. If the result
            // is null, the cast passes and the next line throws NullReferenceException; if the DN
            // is not an Extension, the cast throws InvalidCastException.
            Extension ext = (Extension)PhoneSystem.Root.GetDNByNumber(number);
            // Internal is the inverse of external, so passing external true sets Internal to
            // false.
            ext.Internal = !external;
            // Save is called on the fetched extension, not on this instance, whose own Save does
            // nothing.
            ext.Save();
        }
    }
}
