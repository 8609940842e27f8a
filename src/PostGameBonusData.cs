/// <summary>
/// Counts and percents of the score, coin and experience bonuses shown at game over.
/// </summary>
public class PostGameBonusData
{
	public int gameOverScoreCount;
	public float gameOverScorepercent;
	public int gameOverCoinCount;
	public float gameOverCoinpercent;
	public int gameOverExpCount;
	public float gameOverExppercent;
}
