using UnityEngine;

namespace tk2dRuntime
{
	/// <summary>
	/// This is used by asset pre-processing. Overridden versions of tk2d tend to modify Awake, Start, 
	/// etc, which causes changes to take effect on the scene being loaded, rather than the one being
	/// edited. This causes excess workload when building, where none is necessary.
	/// 
	/// If possible, workload can be reduced by hooking into this interface, which causes built content
	/// to be *guaranteed* to be built correctly
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// Called by AssetDatabase when sprite collection data is being rebuilt.
		/// </summary>
		/// <param name="spriteCollection">
		/// A <see cref="tk2dSpriteCollectionData"/> that represents the sprite collection data being built.
		/// </param>
		/// <returns>
		/// A <see cref="System.Boolean"/> returns true if the object is using this spriteCollection.
		/// </returns>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		
		/// <summary>
		/// Called in preference to Awake if implemented.
		/// Instantiates as much of the sprite/animation data as possible, so massively reducing workload.
		/// </summary>
		void ForceBuild();
	}
}
