/*
 * Pet quality tiers as plain ints, from 1 (R) up to 4 (SSSR).
 */
using UnityEngine;

public class PetQuality
{
	public const int R = 1;
	public const int SR = 2;
	public const int SSR = 3;
	public const int SSSR = 4;
}
