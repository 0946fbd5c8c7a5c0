using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace HeroesVLobby.CustomWidgets;

/// <summary>
/// A border whose edge takes the theme's AccentBrush while the mouse is over it.
/// </summary>
public class HoverStateBorder : Border
{
    public HoverStateBorder()
    {
        // Transparent rather than none, so the whole area answers the mouse.
        Background = Brushes.Transparent;
    }

    protected override void OnMouseEnter(MouseEventArgs e)
    {
        base.OnMouseEnter(e);
        BorderBrush = TryFindResource("AccentBrush") as Brush;
    }

    protected override void OnMouseLeave(MouseEventArgs e)
    {
        base.OnMouseLeave(e);
        ClearValue(BorderBrushProperty);
    }
}
