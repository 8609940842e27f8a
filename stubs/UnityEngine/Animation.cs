// Stand-in for Unity's legacy Animation and the Animator (engine not here): no clip or state is here, so nothing plays and nothing moves.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool Play() => false;
		public bool Play(string animation) => false;
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName) { }
	}
}
