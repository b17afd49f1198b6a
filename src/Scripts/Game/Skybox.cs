/*
 * Builds or reuses the scene's sky backdrop and picks its sky, cloud and silhouette sprites by
 * time of day. SetSilhouette is the only entry point: it finds the Skybox object, instantiating
 * the prefab under Stage if it is absent, refreshes the three child renderers, and then loads the
 * sprites by path.
 */
using UnityEngine;

public class Skybox
{
	static GameObject skybox;
	static SpriteRenderer sky, clouds, silhouette;

	public static void SetSilhouette(string customSilhouette)
	{
		CreateSkybox();
		SetSkybox(customSilhouette);
	}

	static void CreateSkybox() {
		skybox = GameObject.Find("Skybox");
		if (skybox == null) {
			skybox = GameObject.Instantiate(Resources.Load("Prefabs/System/Skybox") as GameObject);
			skybox.transform.position = new Vector3(0, 0, -100);
			skybox.transform.name = "Skybox";
			skybox.transform.parent = GameObject.Find("Stage").transform;
		}
		sky = skybox.transform.FindChild("Sky").GetComponent<SpriteRenderer>();
		clouds = skybox.transform.FindChild("Clouds").GetComponent<SpriteRenderer>();
		silhouette = skybox.transform.FindChild("Silhouette").GetComponent<SpriteRenderer>();
	}

	static void SetSkybox(string customSilhouette) {
		var roomName = Application.loadedLevelName;
		// Example: at dusk with no custom name, the silhouette path ends in sil-dusk-generic.
		var silString = (string.IsNullOrEmpty(customSilhouette) ? "generic" : customSilhouette);
		// Any time other than dawn, day or dusk uses the night sprites.
		var timeString = Clock.CurrentTime == TimeOfDay.Dawn ? "dawn" : Clock.CurrentTime == TimeOfDay.Day ? "day" : Clock.CurrentTime == TimeOfDay.Dusk ? "dusk" : "night";

		sky.sprite = Resources.Load<Sprite>("Graphics/Skybox/Sky/sky-" + timeString);
		clouds.sprite = Resources.Load<Sprite>("Graphics/Skybox/Clouds/clouds-" + timeString);
		silhouette.sprite = Resources.Load<Sprite>("Graphics/Skybox/Silhouette/sil-" + timeString + "-" + silString);
		if (silString == "forest") silhouette.GetComponent<Parallax>().multiplicator.x = 0.5f; // trees are too close!
	}
}
