using UnityEngine;
/// <summary>
/// 背景音乐物体上的音效播放
/// </summary>
public class MusicPlayerControl : BaseBehaviour {
	public AudioSource m_AudioSource;
	public AudioClip m_CrowClip;
	/// <summary>
	/// 播放龙叫声
	/// </summary>
	public void playCrowAudio(){
		m_AudioSource.PlayOneShot (m_CrowClip);
	}
}
