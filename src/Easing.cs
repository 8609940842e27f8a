/// <summary>
/// Easing-function delegate over four doubles returning a double, plus a three-value Gender enum.
/// </summary>
public delegate double EaseDelegate(double t, double b, double c, double d);

public enum Gender
{
    UNKNOW,
    MALE,
    FEMALE
}
