/*
 * A reusable settings row that shows a label and a description and hosts any FrameworkElement. All
 * three are exposed as dependency properties, so each row can set or bind them in XAML. When they
 * are not set, Text and Description show visible placeholder strings, and InternalControl stays
 * null because it has no default.
 */
using System.Windows;
using System.Windows.Controls;

namespace HeroesVLobby.Settings
{
    /// <summary>
    /// Interaction logic for SettingElementRow.xaml
    /// </summary>
    public partial class SettingElementRow : UserControl
    {
		/// <summary>
		/// The placeholder default makes a row that was never given a label easy to spot on screen.
		/// </summary>
		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register(nameof(Text), typeof(string), typeof(SettingElementRow), new PropertyMetadata("UNKNOWN_STRING"));

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public static readonly DependencyProperty DescriptionProperty =
			DependencyProperty.Register(nameof(Description), typeof(string), typeof(SettingElementRow), new PropertyMetadata("UNKNOWN_STRING_DESC"));

		public string Description
		{
			get { return (string)GetValue(DescriptionProperty); }
			set { SetValue(DescriptionProperty, value); }
		}

		/// <summary>
		/// No PropertyMetadata is given, so the property starts as null until a control is
		/// assigned.
		/// </summary>
		public static readonly DependencyProperty InternalControlProperty =
			DependencyProperty.Register(nameof(InternalControl), typeof(FrameworkElement), typeof(SettingElementRow));

		public FrameworkElement InternalControl
		{
			get { return (FrameworkElement)GetValue(InternalControlProperty); }
			set { SetValue(InternalControlProperty, value); }
		}

		public SettingElementRow()
        {
            InitializeComponent();
        }
    }
}
