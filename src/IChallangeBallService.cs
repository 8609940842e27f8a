using System.Collections.Generic;
using UnityEngine;

using SimpleJson;

public interface IChallangeBallService{

	IList<ChallangeBall> GetChallangeBalls(int id,bool isNewBool);

}
