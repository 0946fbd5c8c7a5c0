/*
 * WPF value converter that shows a long byte count as text through FormatBytes; ConvertBack throws
 * NotSupportedException, so bindings using it must be one-way.
 */
using HeroesVLobby.Extensions;
using System;
using System.Globalization;
using System.Windows.Data;

namespace HeroesVLobby.SelfUpdate;

public class LongToByteRepresentationConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object? parameter, CultureInfo culture)
    {
        return ((long)value).FormatBytes();
    }

    public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
