using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace HeroesVLobby.CustomWidgets;

public enum DropDownAlignment
{
    /// <summary>
    /// The list opens on the right of the toggle, centred on it.
    /// </summary>
    v_center_right
}

/// <summary>
/// A toggle showing ToggleContent and Title; checking it opens a popup listing Items. The popup
/// opens below the toggle, or on its right: top-aligned with DropDownTopRight, centred with
/// DropDownAlignment v_center_right.
/// </summary>
public class DropDown : ContentControl
{
    public static readonly DependencyProperty TitleProperty =
        DependencyProperty.Register(nameof(Title), typeof(string), typeof(DropDown));

    /// <summary>
    /// The toggle button, set on the panel that holds Items, so that an item reads it as
    /// Parent.(DropDown.Toggle).
    /// </summary>
    public static readonly DependencyProperty ToggleProperty =
        DependencyProperty.RegisterAttached("Toggle", typeof(FrameworkElement), typeof(DropDown));

    public static FrameworkElement GetToggle(DependencyObject element) => (FrameworkElement)element.GetValue(ToggleProperty);

    public static void SetToggle(DependencyObject element, FrameworkElement value) => element.SetValue(ToggleProperty, value);

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public bool CanSelectOnlyFirstElement { get; set; }

    public bool DropDownTopRight { get; set; }

    public DropDownAlignment? DropDownAlignment { get; set; }

    public ObservableCollection<FrameworkElement> Items { get; } = new();

    public object ToggleContent { get; set; }

    /// <summary>
    /// Built once the XAML has set Items, ToggleContent and the placement.
    /// </summary>
    protected override void OnInitialized(EventArgs e)
    {
        base.OnInitialized(e);

        var title = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        title.SetBinding(TextBlock.TextProperty, new Binding(nameof(Title)) { Source = this });
        var toggle = new ToggleButton
        {
            Padding = Padding,
            Content = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Children = { new ContentControl { Content = ToggleContent }, title }
            }
        };

        var panel = new StackPanel { Background = SystemColors.WindowBrush };
        SetToggle(panel, toggle);
        foreach (var item in Items)
        {
            panel.Children.Add(item);
        }

        var popup = new Popup
        {
            Child = panel,
            StaysOpen = false,
            PlacementTarget = toggle,
            Placement = DropDownAlignment == CustomWidgets.DropDownAlignment.v_center_right
                ? PlacementMode.Custom
                : DropDownTopRight ? PlacementMode.Right : PlacementMode.Bottom,
            CustomPopupPlacementCallback = (size, target, _) => new[]
            {
                new CustomPopupPlacement(new Point(target.Width, (target.Height - size.Height) / 2), PopupPrimaryAxis.Vertical)
            }
        };
        popup.SetBinding(Popup.IsOpenProperty, new Binding(nameof(ToggleButton.IsChecked)) { Source = toggle, Mode = BindingMode.TwoWay });

        Content = new Grid { Children = { toggle, popup } };
    }
}
