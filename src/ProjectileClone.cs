using UnityEngine;

public class ProjectileClone : MonoBehaviour {
	public static ProjectileClone instance;
	// Use this for initialization
	void Start () {
		// The first ProjectileClone to start becomes the shared instance. Later ones are not
		// registered.
		if (instance == null) {
			instance = this;	
		}
	}
	// Update is called once per frame
	void Update () {
	}

	public void CloneAsteroid(){
	}
}
