/*
 * Maps an item's group string to one of twelve concrete BaseItem subclasses. Create uses that
 * mapping to build a typed copy of a base item. The two Execute methods pass the matching Type to
 * a caller's delegate instead. Each kind has a static array of group strings with a getter and a
 * membership test, and all three entry points check the kinds in the same order, so the first
 * match wins. A group that matches no list throws NotImplementedException.
 */
using BrivaVik.Common.Entites.WA.Item;
using BrivaVik.Common.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrivaVik.Common.Factories
{
    internal static class WaItemFactory
    {
        /// <summary>
        /// Tests the group against each kind in a fixed order and returns a new typed item for the
        /// first match. If a group string were listed for two kinds, the earlier check would decide
        /// the type. The input is only read from: its base values are copied into a new object.
        /// </summary>
        public static BaseItem Create(BaseItem baseItem)
        {
            if (IsSocketOutlet(baseItem.Group)) return GenerateWaItem<SocketOutlet>(baseItem);
            if (IsUsbOutlet(baseItem.Group)) return GenerateWaItem<UsbOutlet>(baseItem);
            if (IsCommunicationOutlet(baseItem.Group)) return GenerateWaItem<CommunicationOutlet>(baseItem);
            if (IsCommunicationOutletOnlyRocker(baseItem.Group)) return GenerateWaItem<CommunicationOutletOnlyRocker>(baseItem);
            if (IsAntennaOutlet(baseItem.Group)) return GenerateWaItem<AntennaOutlet>(baseItem);
            if (IsDimmer(baseItem.Group)) return GenerateWaItem<Dimmer>(baseItem);
            if (IsSwitchAndPushButton(baseItem.Group)) return GenerateWaItem<SwitchAndPushButton>(baseItem);
            if (IsPushButton(baseItem.Group)) return GenerateWaItem<PushButton>(baseItem);
            if (IsCableOutlet(baseItem.Group)) return GenerateWaItem<CableOutlet>(baseItem);
            if (IsSoundOutlet(baseItem.Group)) return GenerateWaItem<SoundOutlet>(baseItem);
            if (IsThermostat(baseItem.Group)) return GenerateWaItem<Thermostat>(baseItem);
            if (IsDetector(baseItem.Group)) return GenerateWaItem<Detector>(baseItem);

            // Reached only when none of the twelve membership tests matched, including for a group
            // in a different letter case, because matching is exact.
            throw new NotImplementedException($"Item group '{baseItem.Group}' is not implemented.");
        }

        /// <summary>
        /// Resolves the group to a Type with the same ordered checks as Create and calls the action
        /// once with it. No item is created, so callers can act on the type itself.
        /// </summary>
        public static void ExecuteWaItemAction(string group, Action<Type> action)
        {
            Type waItemType;

            // This chain must stay in the same order as Create and ExecuteWaItemFunction, or one
            // group could resolve to different types in different paths.
            if (IsSocketOutlet(group)) waItemType = typeof(SocketOutlet);
            else if (IsUsbOutlet(group)) waItemType = typeof(UsbOutlet);
            else if (IsCommunicationOutlet(group)) waItemType = typeof(CommunicationOutlet);
            else if (IsCommunicationOutletOnlyRocker(group)) waItemType = typeof(CommunicationOutletOnlyRocker);
            else if (IsAntennaOutlet(group)) waItemType = typeof(AntennaOutlet);
            else if (IsDimmer(group)) waItemType = typeof(Dimmer);
            else if (IsSwitchAndPushButton(group)) waItemType = typeof(SwitchAndPushButton);
            else if (IsPushButton(group)) waItemType = typeof(PushButton);
            else if (IsCableOutlet(group)) waItemType = typeof(CableOutlet);
            else if (IsSoundOutlet(group)) waItemType = typeof(SoundOutlet);
            else if (IsThermostat(group)) waItemType = typeof(Thermostat);
            else if (IsDetector(group)) waItemType = typeof(Detector);
            else throw new NotImplementedException($"Item group '{group}' is not implemented.");

            action(waItemType);
        }

        /// <summary>
        /// Works like ExecuteWaItemAction but returns the delegate's result. An unknown group
        /// throws before the delegate is called.
        /// </summary>
        public static T ExecuteWaItemFunction<T>(string group, Func<Type, T> func)
        {
            Type waItemType;
            if (IsSocketOutlet(group)) waItemType = typeof(SocketOutlet);
            else if (IsUsbOutlet(group)) waItemType = typeof(UsbOutlet);
            else if (IsCommunicationOutlet(group)) waItemType = typeof(CommunicationOutlet);
            else if (IsCommunicationOutletOnlyRocker(group)) waItemType = typeof(CommunicationOutletOnlyRocker);
            else if (IsAntennaOutlet(group)) waItemType = typeof(AntennaOutlet);
            else if (IsDimmer(group)) waItemType = typeof(Dimmer);
            else if (IsSwitchAndPushButton(group)) waItemType = typeof(SwitchAndPushButton);
            else if (IsPushButton(group)) waItemType = typeof(PushButton);
            else if (IsCableOutlet(group)) waItemType = typeof(CableOutlet);
            else if (IsSoundOutlet(group)) waItemType = typeof(SoundOutlet);
            else if (IsThermostat(group)) waItemType = typeof(Thermostat);
            else if (IsDetector(group)) waItemType = typeof(Detector);
            else throw new NotImplementedException($"Item group '{group}' is not implemented.");

            return func(waItemType);
        }

        /// <summary>
        /// The new() constraint lets each kind be built with its parameterless constructor. The
        /// copy must come before UnpackJsonProperties, because unpacking deserializes from the new
        /// item itself and needs the copied values.
        /// </summary>
        private static T GenerateWaItem<T>(BaseItem baseItem) where T : BaseItem, new()
        {
            var waItem = new T();
            baseItem.CopyBasePropertiesTo(waItem);
            waItem.UnpackJsonProperties();

            return waItem;
        }


        /// <summary>
        /// Each list is an array exposed as IEnumerable. Its Is method uses Enumerable.Contains,
        /// which does exact, case-sensitive string equality.
        /// </summary>
        private static readonly IEnumerable<string> s_socketOutlets =
            new[] { WaGroups.SocketOutlet };
        /// <summary>
        /// Returns the shared static array itself, not a new copy per call.
        /// </summary>
        public static IEnumerable<string> GetSocketOutletGroups() => s_socketOutlets;
        public static bool IsSocketOutlet(string group) => s_socketOutlets.Contains(group);


        /// <summary>
        /// Groups whose WaGroups constants are RJ and Phone both map to CommunicationOutlet.
        /// </summary>
        private static readonly IEnumerable<string> s_communicationOutlets =
            new[] { WaGroups.RJ, WaGroups.Phone };
        public static IEnumerable<string> GetCommunicationOutletGroups() => s_communicationOutlets;
        public static bool IsCommunicationOutlet(string group) => s_communicationOutlets.Contains(group);


        /// <summary>
        /// Nine groups all map to CommunicationOutletOnlyRocker, including HDMI and the other "only
        /// rocker" variants. This check runs before the antenna, cable and sound checks, so a match
        /// here takes precedence.
        /// </summary>
        private static readonly IEnumerable<string> s_communicationOutletsOnlyRocker =
            new[] 
            {
                WaGroups.PhoneOnlyRocker,
                WaGroups.USBOnlyRocker,
                WaGroups.SoundOnlyRocker,
                WaGroups.CommandOnlyRocker,
                WaGroups.RJOnlyRocker,
                WaGroups.HDMI,
                WaGroups.AntennaOnlyRocker,
                WaGroups.CableOutletOnlyRocker,
                WaGroups.OpticalFibreOnlyRocker
            };
        public static IEnumerable<string> GetCommunicationOutletOnlyRockerGroups() => s_communicationOutletsOnlyRocker;
        public static bool IsCommunicationOutletOnlyRocker(string group) => s_communicationOutletsOnlyRocker.Contains(group);


        private static readonly IEnumerable<string> s_antennaOutlets =
            new[] { WaGroups.Antenna };
        public static IEnumerable<string> GetAntennaOutletGroups() => s_antennaOutlets;
        public static bool IsAntennaOutlet(string group) => s_antennaOutlets.Contains(group);


        private static readonly IEnumerable<string> s_dimmers = new[] { WaGroups.Dimmer };
        public static IEnumerable<string> GetDimmerGroups() => s_dimmers;
        public static bool IsDimmer(string group) => s_dimmers.Contains(group);


        /// <summary>
        /// Groups whose WaGroups constants are Switch and SwitchAndPushButton both map to
        /// SwitchAndPushButton. This check runs before IsPushButton, so the combined group resolves
        /// here.
        /// </summary>
        private static readonly IEnumerable<string> s_switchesAndPushButtons =
            new[] { WaGroups.Switch, WaGroups.SwitchAndPushButton };
        public static IEnumerable<string> GetSwitchAndPushButtonGroups() => s_switchesAndPushButtons;
        public static bool IsSwitchAndPushButton(string group) => s_switchesAndPushButtons.Contains(group);


        /// <summary>
        /// Checked after IsSwitchAndPushButton in all three entry points.
        /// </summary>
        private static readonly IEnumerable<string> s_pushButton = new[] { WaGroups.PushButton };
        public static IEnumerable<string> GetPushButtonGroups() => s_pushButton;
        public static bool IsPushButton(string group) => s_pushButton.Contains(group);


        /// <summary>
        /// In the resolution order, USB is checked second, right after socket outlets, even though
        /// its list is declared later.
        /// </summary>
        private static readonly IEnumerable<string> s_usbOutlets =
            new[] { WaGroups.USB };
        public static IEnumerable<string> GetUsbOutletGroups() => s_usbOutlets;
        public static bool IsUsbOutlet(string group) => s_usbOutlets.Contains(group);


        private static readonly IEnumerable<string> s_cableOutlets =
            new[] { WaGroups.CableOutlet };
        public static IEnumerable<string> GetCableOutletGroups() => s_cableOutlets;
        public static bool IsCableOutlet(string group) => s_cableOutlets.Contains(group);


        private static readonly IEnumerable<string> s_soundOutlets =
            new[] { WaGroups.Sound };
        public static IEnumerable<string> GetSoundOutletGroups() => s_soundOutlets;
        public static bool IsSoundOutlet(string group) => s_soundOutlets.Contains(group);


        private static readonly IEnumerable<string> s_thermostats =
            new[] { WaGroups.Thermostat };
        public static IEnumerable<string> GetThermostatGroups() => s_thermostats;
        public static bool IsThermostat(string group) => s_thermostats.Contains(group);


        /// <summary>
        /// Detector is the last kind checked; a group that fails this test throws in every entry
        /// point.
        /// </summary>
        private static readonly IEnumerable<string> s_detectors =
            new[] { WaGroups.Detector };
        public static IEnumerable<string> GetDetectorGroups() => s_detectors;
        public static bool IsDetector(string group) => s_detectors.Contains(group);
    }
}
