/*
 * Plain record of one owned card: its character, level, stars and experience.
 */
using UnityEngine;

public class Card
{
	public int id;
	public int characterId;
	public int level;
	public int star;
	public int exp;
	public int topStar;
}
