/// <summary>
/// A sign-in prize: its prize type code and how many are given.
/// </summary>
public class SignInPrize
{
	public string prizeTypeNumber;
	public int count;
}
