using UnityEngine;

public class Video : MonoBehaviour {

	// Use this for initialization

	void Start () {
		
		// Play the full-screen intro video, then load scene 1.
		Handheld.PlayFullScreenMovie ("intro.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);//predvajaj uvodni video
		Application.LoadLevel (1);																													//NALOŽI LEVEL 1
	}

}
