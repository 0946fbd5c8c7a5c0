namespace HeroesVLobby.CustomWidgets;

/// <summary>
/// A slider with a whole-number Value that moves in steps of Change. onChange runs when the user
/// moves it, not when Value is set in code.
/// </summary>
public class Slider : System.Windows.Controls.Slider
{
    private readonly Action<Slider> onChange;

    private bool isSetInCode;

    public Slider(Action<Slider> onChange)
    {
        this.onChange = onChange;
        IsSnapToTickEnabled = true;
    }

    public double Change
    {
        get => TickFrequency;
        set
        {
            TickFrequency = value;
            SmallChange = value;
        }
    }

    public new long Value
    {
        get => (long)Math.Round(base.Value);
        set
        {
            isSetInCode = true;
            base.Value = value;
            isSetInCode = false;
        }
    }

    protected override void OnValueChanged(double oldValue, double newValue)
    {
        base.OnValueChanged(oldValue, newValue);
        if (!isSetInCode)
        {
            onChange(this);
        }
    }
}
