/// <summary>
/// Extra score, coin and experience amounts, each with its top-start and form id.
/// </summary>
public class UIScoreDetailJieSuanExtra
{
	public float scoreExtra;
	public int scoreTopStart;
	public int scoreformId;
	public float coinExtra;
	public int coinTopStart;
	public int coinformId;
	public float expExtra;
	public int expTopStart;
	public int expformId;
}
