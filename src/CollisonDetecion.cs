/*
 * Reacts to this object's collisions: any impact faster than 10 plays the crash sound, and hitting
 * the object named terrain faster than 8 shows a canvas panel, then after three seconds records
 * Condition 2 and loads the GameOver scene.
 */
using UnityEngine;

public class CollisonDetecion : MonoBehaviour {
	public GameObject hitObject;
	public AudioClip crashSound;
	AudioSource aud;
	Transform can;
	void Start(){
		aud=GetComponent<AudioSource> ();
		can = GameObject.Find ("Canvas").transform;
	}
	void OnCollisionEnter(Collision col){
		if (col.relativeVelocity.magnitude > 10f){
			aud.PlayOneShot (crashSound);
			print ("Crash");
		}
		if (col.gameObject.name == "terrain") {
			if(col.relativeVelocity.magnitude > 8f){
				can.GetChild(15).gameObject.SetActive(true);
				can.GetChild(15).GetChild(0).GetChild(2).gameObject.SetActive(true);
				aud.PlayOneShot (crashSound);
				Invoke("LoadLevel",3f);
				print ("GameOver");
			}
		}
	}
	void LoadLevel(){
		can.GetChild(can.childCount-3).gameObject.SetActive(true);
		PlayerPrefs.SetInt("Condition",2);
		Application.LoadLevel("GameOver");
	}
}
