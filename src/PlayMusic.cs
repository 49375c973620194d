using UnityEngine;

public class PlayMusic : MonoBehaviour {

    public MusicName music;

	// Use this for initialization
	void Start () {
        // Music starts once per scene start, using the value set in the Inspector.
        SoundObject.instance.PlayMusic(this.music);
	}
}
