/*
 * A stack panel with two untyped bindable properties, SelectedValue and TargetType, which it
 * stores for bindings but never reads. It also has two content alignments, which it copies onto
 * each child as that child is added.
 */
using System.Windows;
using System.Windows.Controls;

namespace HeroesVLobby.CustomWidgets;

/// <summary>
/// A stack panel that carries a bindable SelectedValue and TargetType, and aligns each child as
/// its content alignments say.
/// </summary>
public class BindableStackPanel : StackPanel
{
    public static readonly DependencyProperty SelectedValueProperty =
        DependencyProperty.Register(nameof(SelectedValue), typeof(object), typeof(BindableStackPanel));

    public static readonly DependencyProperty TargetTypeProperty =
        DependencyProperty.Register(nameof(TargetType), typeof(object), typeof(BindableStackPanel));

    /// <summary>
    /// AddOwner reuses Control's property, so the defaults are Control's own: Left here and Top
    /// below.
    /// </summary>
    public static readonly DependencyProperty HorizontalContentAlignmentProperty =
        Control.HorizontalContentAlignmentProperty.AddOwner(typeof(BindableStackPanel));

    public static readonly DependencyProperty VerticalContentAlignmentProperty =
        Control.VerticalContentAlignmentProperty.AddOwner(typeof(BindableStackPanel));

    public object SelectedValue
    {
        get => GetValue(SelectedValueProperty);
        set => SetValue(SelectedValueProperty, value);
    }

    public object TargetType
    {
        get => GetValue(TargetTypeProperty);
        set => SetValue(TargetTypeProperty, value);
    }

    public HorizontalAlignment HorizontalContentAlignment
    {
        get => (HorizontalAlignment)GetValue(HorizontalContentAlignmentProperty);
        set => SetValue(HorizontalContentAlignmentProperty, value);
    }

    public VerticalAlignment VerticalContentAlignment
    {
        get => (VerticalAlignment)GetValue(VerticalContentAlignmentProperty);
        set => SetValue(VerticalContentAlignmentProperty, value);
    }

    /// <summary>
    /// The alignments are copied only when a child is added, so changing them later leaves existing
    /// children as they are. For example, with the defaults a child gets Left instead of the usual
    /// Stretch, so it shrinks to its own width.
    /// </summary>
    protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
    {
        base.OnVisualChildrenChanged(visualAdded, visualRemoved);
        // Visuals that are not FrameworkElements, and removals, are passed over.
        if (visualAdded is FrameworkElement child)
        {
            child.HorizontalAlignment = HorizontalContentAlignment;
            child.VerticalAlignment = VerticalContentAlignment;
        }
    }
}
