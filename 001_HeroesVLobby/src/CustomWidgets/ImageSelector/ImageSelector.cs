using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace HeroesVLobby.CustomWidgets.ImageSelector;

/// <summary>
/// Shows ImageSelectorModels as pictures with their names; a click selects one. SelectedItem
/// (two-way by default) is written only by a click, so rebuilding the list never clears it, and
/// the item equal to it shows as selected. A click on another item raises
/// Selector.SelectionChanged, which SelectionCommand.Command answers.
/// </summary>
public class ImageSelector : ItemsControl
{
    public static readonly DependencyProperty SelectedItemProperty =
        DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(ImageSelector),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, _) => ((ImageSelector)d).ShowSelection()));

    public ImageSelector()
    {
        ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
    }

    public object SelectedItem
    {
        get => GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }

    protected override bool IsItemItsOwnContainerOverride(object item) => item is ToggleButton;

    protected override DependencyObject GetContainerForItemOverride() => new ToggleButton();

    protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
    {
        base.PrepareContainerForItemOverride(element, item);
        var button = (ToggleButton)element;
        if (item is ImageSelectorModel model)
        {
            button.Content = new StackPanel
            {
                Width = 64,
                Children =
                {
                    new Image { Source = model.Image, Height = 48 },
                    new TextBlock { Text = model.Name, TextAlignment = TextAlignment.Center, TextTrimming = TextTrimming.CharacterEllipsis }
                }
            };
        }

        button.IsChecked = Equals(item, SelectedItem);
        button.Click -= OnItemClick;
        button.Click += OnItemClick;
    }

    private void OnItemClick(object sender, RoutedEventArgs e)
    {
        var item = ItemContainerGenerator.ItemFromContainer((DependencyObject)sender);
        var isChanged = !Equals(item, SelectedItem);
        SetCurrentValue(SelectedItemProperty, item);
        // A click on the selected item unchecks its button; this checks it again.
        ShowSelection();
        if (isChanged)
        {
            RaiseEvent(new SelectionChangedEventArgs(Selector.SelectionChangedEvent, Array.Empty<object>(), new[] { item }));
        }
    }

    private void ShowSelection()
    {
        foreach (var item in Items)
        {
            if (ItemContainerGenerator.ContainerFromItem(item) is ToggleButton button)
            {
                button.IsChecked = Equals(item, SelectedItem);
            }
        }
    }
}
