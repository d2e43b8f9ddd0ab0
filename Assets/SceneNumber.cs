using UnityEngine;

public class SceneNumber : MonoBehaviour {

	void Awake () {
		// Scene names shorter than five characters make Substring throw.
		TextMesh textMesh = this.GetComponent<TextMesh>();

		// assuming 5 first characters are "Scene", assign the rest to this TextMesh
		textMesh.text = Application.loadedLevelName.Substring(5);
	}
}
