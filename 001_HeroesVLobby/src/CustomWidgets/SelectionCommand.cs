using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace HeroesVLobby.CustomWidgets;

/// <summary>
/// Runs a command after the selection of the element it is set on changes, with the newly
/// selected item (or null) as parameter: cw:SelectionCommand.Command="{Binding X}". By then the
/// element's SelectedItem binding has already written the new item to its source.
/// </summary>
public static class SelectionCommand
{
    public static readonly DependencyProperty CommandProperty =
        DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(SelectionCommand),
            new PropertyMetadata(null, OnCommandChanged));

    public static ICommand GetCommand(DependencyObject element) => (ICommand)element.GetValue(CommandProperty);

    public static void SetCommand(DependencyObject element, ICommand value) => element.SetValue(CommandProperty, value);

    private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not UIElement element)
        {
            return;
        }

        element.RemoveHandler(Selector.SelectionChangedEvent, (SelectionChangedEventHandler)OnSelectionChanged);
        if (e.NewValue != null)
        {
            element.AddHandler(Selector.SelectionChangedEvent, (SelectionChangedEventHandler)OnSelectionChanged);
        }
    }

    private static void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // A selection bubbling up from a selector inside the element is not the element's own.
        if (e.OriginalSource != sender)
        {
            return;
        }

        var parameter = e.AddedItems.Count > 0 ? e.AddedItems[0] : null;
        var command = GetCommand((DependencyObject)sender);
        if (command != null && command.CanExecute(parameter))
        {
            command.Execute(parameter);
        }
    }
}
