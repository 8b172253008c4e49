namespace BrivaVik.Common.ValueObjects
{
    /// <summary>
    /// The values of the WaItem.Group column. WaItemFactory compares them ordinally and
    /// case-sensitively, so the catalogue must hold exactly these strings.
    /// </summary>
    public static class WaGroups
    {
        /// <summary>
        /// The factory compares these exactly, so a renamed value or a changed letter case makes
        /// catalogue rows with the old text fall outside that group.
        /// </summary>
        public const string SocketOutlet = "Socket outlet";
        public const string USB = "USB";
        public const string RJ = "RJ";
        public const string Phone = "Phone";
        /// <summary>
        /// The "only rocker" values are their own groups, kept apart from the plain group of the
        /// same name.
        /// </summary>
        public const string PhoneOnlyRocker = "Phone only rocker";
        public const string USBOnlyRocker = "USB only rocker";
        public const string SoundOnlyRocker = "Sound only rocker";
        public const string CommandOnlyRocker = "Command only rocker";
        public const string RJOnlyRocker = "RJ only rocker";
        public const string HDMI = "HDMI";
        public const string AntennaOnlyRocker = "Antenna only rocker";
        public const string CableOutletOnlyRocker = "Cable outlet only rocker";
        public const string OpticalFibreOnlyRocker = "Optical fibre only rocker";
        public const string Antenna = "Antenna";
        public const string Dimmer = "Dimmer";
        public const string Switch = "Switch";
        public const string SwitchAndPushButton = "Switch and push button";
        public const string PushButton = "Push button";
        public const string CableOutlet = "Cable outlet";
        public const string Sound = "Sound";
        public const string Thermostat = "Thermostat";
        public const string Detector = "Detector";
    }
}
