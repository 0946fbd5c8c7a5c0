using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using HeroesVLobby.Configs;
using HeroesVLobby.IoC;
using HeroesVLobby.Managers;
using HeroesVLobby.Wrappers;

namespace HeroesVLobby.AuthForm;

/// <summary>
/// The first window, and the one a logout returns to: log in, or register a new user. The server's
/// answer comes from GrpcConnectionManager, which keeps the credentials in AuthSettings, so the
/// next start logs in with them; a success runs the rest of the start (App.StartSession). Closing
/// it ends the client.
/// </summary>
public partial class AuthWindow : Window
{
    public Prop<string> Email { get; } = new();

    public Prop<string> UserName { get; } = new();

    public AuthWindow()
    {
        InitializeComponent();
        DataContext = this;
    }

    /// <summary>
    /// Shows the window and, when credentials are kept from the last login, logs in with them.
    /// </summary>
    public async Task Open()
    {
        Show();
        if (KernelHelper.AuthSettings.TryGetCredentials(out var email, out var password))
        {
            Email.Value = email;
            await SignIn(() => KernelHelper.Get<GrpcConnectionManager>().Login(email, password));
        }
    }

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);
        Application.Current.Shutdown();
    }

    private async void LogIn_OnClick(object sender, RoutedEventArgs e)
    {
        if (IsValid(EmailBox))
        {
            await SignIn(() => KernelHelper.Get<GrpcConnectionManager>().Login(Email.Value, PasswordInput.Password));
        }
    }

    private async void Register_OnClick(object sender, RoutedEventArgs e)
    {
        // Both fields are checked, so both show their message.
        if (IsValid(EmailBox) & IsValid(UserNameBox))
        {
            await SignIn(() => KernelHelper.Get<GrpcConnectionManager>().Register(Email.Value, UserName.Value, PasswordInput.Password));
        }
    }

    /// <summary>
    /// Runs the field's rule on its text, untouched or not; a failed rule shows its message under
    /// the field and leaves the value unset.
    /// </summary>
    private static bool IsValid(TextBox field)
    {
        field.GetBindingExpression(TextBox.TextProperty)!.UpdateSource();
        return !Validation.GetHasError(field);
    }

    private async Task SignIn(Func<Task<bool>> signIn)
    {
        IsEnabled = false;
        try
        {
            if (await signIn())
            {
                PasswordInput.Clear();
                await App.StartSession();
            }
        }
        finally
        {
            IsEnabled = true;
        }
    }
}
