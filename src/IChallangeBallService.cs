/*
 * Contract returning the challenge balls for an id and a flag.
 */
using System.Collections.Generic;
using UnityEngine;


public interface IChallangeBallService{

	IList<ChallangeBall> GetChallangeBalls(int id,bool isNewBool);

}
