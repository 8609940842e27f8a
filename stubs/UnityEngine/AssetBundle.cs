// Stand-in for Unity's AssetBundle (engine not here): what a bundle holds can't be had here, so Load finds nothing.
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public Object Load(string name) => null;
		public Object Load(string name, Type type) => null;
	}
}
