using System.Windows;
using System.Windows.Controls;

namespace HeroesVLobby.CustomWidgets;

/// <summary>
/// A button showing its icon (blank, IconWidth by IconHeight) before its Title.
/// </summary>
public class ButtonBI : Button
{
    public string Title { get; set; }

    public double IconHeight { get; set; }

    public double IconWidth { get; set; }

    public PackIconKind PackIconKind { get; set; }

    /// <summary>
    /// The content is built once the XAML has set the properties above.
    /// </summary>
    protected override void OnInitialized(EventArgs e)
    {
        base.OnInitialized(e);
        Content = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Children =
            {
                new PackIconBorder
                {
                    Width = IconWidth,
                    Height = IconHeight,
                    Margin = new Thickness(0, 0, 5, 0),
                    PackIconKind = PackIconKind
                },
                new TextBlock { Text = Title, VerticalAlignment = VerticalAlignment.Center }
            }
        };
    }
}
