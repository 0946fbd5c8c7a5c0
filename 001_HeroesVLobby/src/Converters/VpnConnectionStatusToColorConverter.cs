/*
 * One-way WPF converter that maps a VpnConnectionStatus to a SolidColorBrush resource. Connecting
 * and Connected get their own brushes, and every other status gets DisconnectedColor.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using HeroesVLobby.Enums;
using HeroesVLobby.Helpers;

namespace HeroesVLobby.Converters;

public class VpnConnectionStatusToColorConverter : IValueConverter
{
    public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Non-status input returns null here, so the type test below always succeeds and serves
        // only to bind status.
        if (value is not VpnConnectionStatus)
        {
            return null;
        }

        if (value is VpnConnectionStatus status)
        {
            switch (status)
            {
                case VpnConnectionStatus.Connecting:
                    return ResorcesHelper.GetResource<System.Windows.Media.SolidColorBrush>("ConnectingColor");
                case VpnConnectionStatus.Connected:
                    return ResorcesHelper.GetResource<System.Windows.Media.SolidColorBrush>("ConnectedColor");
            }
        }

        // The brush is looked up by resource key through ResorcesHelper on every call.
        return ResorcesHelper.GetResource<System.Windows.Media.SolidColorBrush>("DisconnectedColor");
    }

    public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return null;
    }
}
