using UnityEngine;

/// <summary>
/// The menu UI's sounds, set in the inspector; the instance sits on the UI root.
/// </summary>
public class UIAudioController : MonoBehaviour {
	private static UIAudioController _sharedUIAudio;

	public AudioSource bgMusic,
	                   StartGameAudio,
	                   PushMapGetRewardAudio,
	                   DailyTaskGetRewardAudio,
	                   taskBookTexiaoAudio,
	                   AchievementGetSuccessAudio,
	                   badgeUpgradeAudio,
	                   cardUpgradeAudio,
	                   cardEvalutionAudio,
	                   petAndTailUpgradeAudio,
	                   toolUpgradeAudio,
	                   buySuccessAudio;

	void Awake() {
		_sharedUIAudio = this;
	}

	public static UIAudioController sharedUIAudio() {
		return _sharedUIAudio;
	}

	public void PlayBgMusic() {
		if (!bgMusic.isPlaying) {
			bgMusic.Play();
		}
	}
}
