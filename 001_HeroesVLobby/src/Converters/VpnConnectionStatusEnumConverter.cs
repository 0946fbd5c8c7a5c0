/*
 * Two-way WPF converter between VpnConnectionStatus values and their localized labels. The
 * constructor builds both lookup tables once from AppLocalization, so the labels follow the
 * language that is active when the converter is created. Input of the wrong type converts to null
 * in both directions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using HeroesVLobby.Enums;
using HOMM5.Localization;

namespace HeroesVLobby.Converters;

public class VpnConnectionStatusEnumConverter : IValueConverter
{
    private readonly Dictionary<VpnConnectionStatus, string> descriptionByStatus = new();
    private readonly Dictionary<string, VpnConnectionStatus> statusByDescription;

    public VpnConnectionStatusEnumConverter()
    {
        descriptionByStatus.Add(VpnConnectionStatus.Disconnected, AppLocalization.ClientQueryString("CLIENT/VPN_CONNECTION_STATUS/DISCONNECTED"));
        descriptionByStatus.Add(VpnConnectionStatus.Connected, AppLocalization.ClientQueryString("CLIENT/VPN_CONNECTION_STATUS/CONNECTED"));
        descriptionByStatus.Add(VpnConnectionStatus.Connecting,AppLocalization.ClientQueryString("CLIENT/VPN_CONNECTION_STATUS/CONNECTING"));
        descriptionByStatus.Add(VpnConnectionStatus.ConnectionError, AppLocalization.ClientQueryString("CLIENT/VPN_CONNECTION_STATUS/CONNECTION_ERROR"));
        descriptionByStatus.Add(VpnConnectionStatus.IsNotConfigured, AppLocalization.ClientQueryString("CLIENT/VPN_CONNECTION_STATUS/IS_NOT_CONFIGURED"));
        descriptionByStatus.Add(VpnConnectionStatus.Disabled, AppLocalization.ClientQueryString("CLIENT/VPN_CONNECTION_STATUS/DISABLED"));
        // ToDictionary throws ArgumentException if two statuses localize to the same text, so
        // every label must be distinct.
        statusByDescription = descriptionByStatus.ToDictionary(e => e.Value, e => e.Key);
    }

    public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not VpnConnectionStatus status)
        {
            return null;
        }

        // A status outside the six added here yields null.
        return descriptionByStatus.GetValueOrDefault(status);
    }

    public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not string description)
        {
            return null;
        }

        // An unknown label yields default(VpnConnectionStatus) rather than null, because the value
        // type is an enum and its default is returned boxed.
        return statusByDescription.GetValueOrDefault(description);
    }
}
