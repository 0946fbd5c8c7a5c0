using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace HeroesVLobby.CustomWidgets;

/// <summary>
/// Shows its content with a tooltip whose text is bound through ToolTipRequested, placed as
/// Placement and PlacementRectangle say.
/// </summary>
public class BindableToolTip : ContentControl
{
    public static readonly DependencyProperty ToolTipRequestedProperty =
        DependencyProperty.Register(nameof(ToolTipRequested), typeof(object), typeof(BindableToolTip),
            new PropertyMetadata(null, (d, e) => ((BindableToolTip)d).ToolTip = e.NewValue));

    public object ToolTipRequested
    {
        get => GetValue(ToolTipRequestedProperty);
        set => SetValue(ToolTipRequestedProperty, value);
    }

    public PlacementMode Placement
    {
        get => ToolTipService.GetPlacement(this);
        set => ToolTipService.SetPlacement(this, value);
    }

    public Rect PlacementRectangle
    {
        get => ToolTipService.GetPlacementRectangle(this);
        set => ToolTipService.SetPlacementRectangle(this, value);
    }
}
